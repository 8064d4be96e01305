/*
 * A tree of profile groups, each holding observable lists of profiles and child groups. The lists
 * can only be set in the constructor, so callers change them in place. Clone deep-copies the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Requirements.Repository
{
    public class ProfileGroup: ICloneable
    {
        public string Name { get; set; }
        public IList<AllowedProfile> Profiles { get; private set; }
        public IList<ProfileGroup> ChildGroups { get; private set; }

        public ProfileGroup()
        {
            Profiles = new ObservableCollection<AllowedProfile>();
            ChildGroups = new ObservableCollection<ProfileGroup>();
        }

        /// <summary>
        /// Child groups are cloned recursively and each profile through its own Clone, so the copy
        /// shares no list with the original.
        /// </summary>
        public object Clone()
        {
            ProfileGroup copy = new ProfileGroup{Name = Name};
            foreach (var prof in Profiles)
            {
                copy.Profiles.Add((AllowedProfile)prof.Clone());
            }
            foreach (var profGrp in ChildGroups)
            {
                copy.ChildGroups.Add((ProfileGroup)profGrp.Clone());
            }
            return copy;
        }
    }
}
