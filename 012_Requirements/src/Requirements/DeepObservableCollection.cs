/*
 * Keeps a collection that reports when it or any of its items has changed. Adding or replacing
 * items subscribes to each item's PropertyChanged, while removing, replacing or clearing
 * unsubscribes. Any collection change or item property change sets Dirty to true, and setting it
 * raises PropertyChanged for "Dirty" only when the value actually flips. Item notifications are
 * also passed on through ItemPropertyChanged with the item as sender. Nothing here resets Dirty to
 * false; callers do that through the setter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using RequirementsAuthoringUIHelper;

namespace Requirements
{
    public class DeepObservableCollection<T> : ObservableCollection<T>, IDirtyPropertyProvider, INotifyPropertyChanged
    {
        // http://stackoverflow.com/questions/4927365/detecting-changes-of-item-properties-within-observablecollection

        private bool mDirty;

        public DeepObservableCollection() : base()
        {
            mDirty = false;
        }

        /// <summary>
        /// Change flag; repeated sets of the same value raise nothing, so listeners see one
        /// notification per transition.
        /// </summary>
        public bool Dirty
        {
            get { return mDirty; }
            set
            {
                if (mDirty != value)
                {
                    mDirty = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Dirty"));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangedEventHandler ItemPropertyChanged;

        /// <summary>
        /// Raises the base notification and then this class's own PropertyChanged event, which
        /// hides the inherited one.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        protected override void ClearItems()
        {
            // Unhooks every item before clearing, because the Reset notification that follows
            // carries no old items to unhook.
            foreach (INotifyPropertyChanged INPC in this)
            {
                INPC.PropertyChanged -= new
                    PropertyChangedEventHandler(InternalItemPropertyChanged);
            }
            base.ClearItems();
        }

        protected override void OnCollectionChanged(
            NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);

            // Handle Collection properties
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                // Replace supplies OldItems while Add leaves it null.
                if (e.OldItems != null)
                {
                    foreach (INotifyPropertyChanged INPC in e.OldItems)
                    {
                        // A fresh delegate still detaches the earlier handler, since delegates
                        // compare equal by target and method.
                        INPC.PropertyChanged -= new
                            PropertyChangedEventHandler(InternalItemPropertyChanged);
                    }
                }
                foreach (INotifyPropertyChanged INPC in e.NewItems)
                {
                    INPC.PropertyChanged += new
                        PropertyChangedEventHandler(InternalItemPropertyChanged);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (INotifyPropertyChanged INPC in e.OldItems)
                {
                    INPC.PropertyChanged -= new
                        PropertyChangedEventHandler(InternalItemPropertyChanged);
                }
            }

            // Move and Reset fall through both branches but still mark the collection dirty.
            Dirty = true;
        }

        /// <summary>
        /// Runs for any subscribed item and passes the original sender and arguments to
        /// ItemPropertyChanged.
        /// </summary>
        private void InternalItemPropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            // Handle item properties
            Dirty = true;
            if (ItemPropertyChanged != null)
            {
                ItemPropertyChanged(sender, e);
            }
        }
    }
}
