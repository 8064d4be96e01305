/*
 * Shows a small progress dialog centered over a parent form, or over the primary screen, while the
 * caller does long work on the UI thread. The caller drives it through increment, setValues,
 * setStatusText and reset on the main bar, and their "2" versions on an optional second bar. Most
 * of these call Application.DoEvents so the form repaints and the Cancel button can run; Cancel
 * only sets abort for the caller to poll. While visible, the form reactivates itself whenever the
 * parent is activated, and when hidden or closed it gives activation back to the parent. An
 * optional elapsed-time label is refreshed by a CTimer whose callback runs the update on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

//Use case is to inform the user the app is busy working on an action so the form does not
//appear to be frozen. A timer may also be displayed that will track elapsed time.
namespace SharedCodeGuiControls
{
    public partial class frmProgress : Form
    {
        /// <summary>
        /// Message is always the fixed cancellation text.
        /// </summary>
        public class ExceptionUserCancelled : System.Exception
        {
            public override string Message
            {
                get
                {
                    return "Process cancelled by user.";
                }
            }
        }
        #region Constants

        private const long WM_ACTIVATE = 0x0006L;
        private const Int32 WM_LBUTTONDOWN = 0x0201;
        private const Int32 WM_LBUTTONUP = 0x0202;
        private const Int32 WM_LBUTTONDBLCLK = 0x0203;
        #endregion

        #region Variables

        private System.Windows.Forms.Form mParentForm;
        /// <summary>
        /// Kept so OnClosing can remove exactly the handler that was added to the parent's
        /// Activated event.
        /// </summary>
        private EventHandler mActivateEvent;
        private bool mActivateParentFormOnClose;

        private String mTitle; //Title at first, may be modified by progress amounts
        /// <summary>
        /// Set true by the Cancel button; the form keeps running, so the caller must poll abort and
        /// stop its own work.
        /// </summary>
        private bool mAbort;

        private Thread mTimerThread;
        private CTimer mElapsedTimer;
        private bool mShowElapsedTime;
        private bool mShowPercentCompleteInTitle;
        #endregion

        #region Variable Accessors
        public bool activateParentFormOnClose
        {
            get
            {
                return mActivateParentFormOnClose;
            }
            set
            {
                mActivateParentFormOnClose = value;
            }
        }
        public bool abort
        {
            get
            {
                return mAbort;
            }
            set
            {
                mAbort = value;
            }
        }
        public bool showElapsedTime
        {
            get
            {
                return mShowElapsedTime;
            }
            set
            {
                // Any existing timer is disposed and replaced, so setting true again (as
                // OnVisibleChanged does) gives a fresh timer rather than a second one running
                // alongside.
                if (mElapsedTimer != null)
                {
                    mElapsedTimer.Dispose();
                }
                mElapsedTimer = null;
                
                mShowElapsedTime = value;
                if (value)
                {
                    // The form itself is the timer's state object, which the static
                    // displayElapsedTime casts back to frmProgress.
                    mElapsedTimer = new CTimer(displayElapsedTime, this, Timeout.Infinite, 1000);
                    mElapsedTimer.startTimer();
                }
            }
        }
        public bool showPercentCompleteInTitle
        {
            get
            {
                return mShowPercentCompleteInTitle;
            }
            set
            {
                mShowPercentCompleteInTitle = value;
                // Turning the percentage off restores the plain title at once; turning it on shows
                // up at the next increment.
                if (!mShowPercentCompleteInTitle)
                {
                    this.Text = mTitle;
                }
            }
        }
        public ProgressBarStyle style
        {
            get
            {
                return progress.Style;
            }
            set
            {
                progress.Style = value;
            }
        }
        public ProgressBarStyle style2
        {
            get
            {
                return progress2.Style;
            }
            set
            {
                // Setting a style is enough to reveal the second bar, which starts hidden.
                progress2.Style = value;
                if (!progress2.Visible)
                {
                    progress2.Visible = true;
                }
            }
        }
        public Label progressLabel
        {
            get
            {
                return lProgress;
            }
        }
        #endregion

        #region Creation/Displaying/Hiding
        public frmProgress(Form parentForm, String title, string headerText, String progressText, int numberOfIncrements)
        {
            InitializeComponent();
            mAbort = false;
            mShowElapsedTime = false;
            mShowPercentCompleteInTitle = true; //default to showing the percent complete if in the title bar
            mElapsedTimer = null;
            mActivateParentFormOnClose = true; //Default the parent form to be brought to focus on close

            mParentForm = parentForm;
            if (mParentForm != null)
            {
                // With this handler, whenever the user activates the parent, mParentForm_Activated
                // pulls focus back to this form.
                mActivateEvent += new EventHandler(mParentForm_Activated);
                mParentForm.Activated += mActivateEvent;
            }

            mTitle = title;
            this.Text = title;
            lHeader.Text = headerText;
            lProgress.Text = progressText;
            progress.Minimum = 0; progress.Value = 0; progress.Maximum = numberOfIncrements;

            //Position form in the middle of the given form
            int x = (parentForm == null) ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Left : parentForm.Location.X;
            int y = (parentForm == null) ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Top : parentForm.Location.Y;
            int width = (parentForm == null) ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width : parentForm.Width;
            int height = (parentForm == null) ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height : parentForm.Height;

            // Centering uses the form's size before the resize below: a parent at (100, 50) sized
            // 800x600 puts the left edge at 100 + 400 - Width/2.
            this.Location = new System.Drawing.Point(x + width / 2 - this.Width / 2, y + height / 2 - this.Height / 2);

            this.Size = new System.Drawing.Size(356, 144);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The timer is dropped before the form goes away; displayElapsedTimeSafe checks for
            // this null in case a tick was already queued.
            if (mElapsedTimer != null)
            {
                mElapsedTimer.stopTimer();
                mElapsedTimer.Dispose();
            }
            mElapsedTimer = null;
            if (mTimerThread != null)
            {
                mTimerThread.Abort();
            }
            // Without this the parent would keep a reference to this form and keep calling its
            // handler after it closes.
            if (mParentForm != null && mActivateEvent != null)
            {//remove the event
                mParentForm.Activated -= mActivateEvent;
            }
            base.OnClosing(e);
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // activateParentFormOnClose can turn this off, but hiding the form reactivates the
            // parent regardless in OnVisibleChanged.
            if (mParentForm != null && mActivateParentFormOnClose)
            {
                mParentForm.Activate();
            }
        }
        void mParentForm_Activated(object sender, EventArgs e)
        {
            //Keep focus on the progress form.
            if (this.Visible)
            {
                this.Activate();
            }
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding always reactivates the parent, if there is one, regardless of
            // activateParentFormOnClose.
            if (!this.Visible)
            {
                if (mParentForm != null)
                {
                    mParentForm.Activate();
                }
            }
            else
            {
                if (showElapsedTime)
                {//recall showElapsedTime to start the timer
                    showElapsedTime = true;
                }
            }
        }
        #endregion

        #region Increment functions
        /// <summary>
        /// The shorter overloads all lead to the three-argument version, reusing the current label
        /// texts and a step of one when none is given.
        /// </summary>
        public void increment()
        {
            increment(lHeader.Text, lProgress.Text);
        }
        public void increment(int incrementCount)
        {
            increment(incrementCount, lHeader.Text, lProgress.Text);
        }
        public void increment(String progressText)
        {
            increment(lHeader.Text, progressText);
        }
        public void increment(String headerText, String progressText)
        {
            increment(1, headerText, progressText);
        }
        public void increment(int incrementCount, String headerText, String progressText)
        {
            // Capped at Maximum: value 8, maximum 10, count 5 gives 10 rather than an out-of-range
            // value.
            if (progress.Value < progress.Maximum)
            {
                progress.Value = Math.Min(progress.Value + incrementCount, progress.Maximum);
            }
            lHeader.Text = headerText;
            // A null progressText keeps the current status line, but headerText is always assigned
            // as given.
            if (progressText != null)
            {
                lProgress.Text = progressText;
            }
            
            // The title is rebuilt from mTitle on each call so percent suffixes never pile up.
            this.Text = mTitle;
            if (style != ProgressBarStyle.Marquee && mShowPercentCompleteInTitle)
            {//show the percent complete in the title bar.
                // The percentage is truncated: value 3 of 8 is 37.5, shown as 37%. Marquee bars
                // have no meaningful value, so they keep the plain title.
                this.Text += " - " + (((int)((((double)progress.Value) / (double)progress.Maximum) * 100))).ToString() + "%";
            }
            
            // DoEvents handles pending messages so the form repaints and a Cancel click reaches
            // pbCancel_Click while the caller's loop goes on.
            System.Windows.Forms.Application.DoEvents();
        }



        public void increment2()
        {
            increment2(null);
        }
        /// <summary>
        /// Advances the second bar by exactly one step, capped at its maximum, and leaves the title
        /// alone.
        /// </summary>
        public void increment2(String progressText)
        {
            if (progress2.Value < progress2.Maximum)
            {
                progress2.Value += 1;
            }
            if (progressText != null)
            {
                lProgress.Text = progressText;
            }
            
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion
        #region Display and Reset functions
        public void setStatusText(String progressText)
        {
            setStatusText(lHeader.Text, progressText);
        }
        public void setStatusText(String headerText, String progressText)
        {
            lHeader.Text = headerText;
            lProgress.Text = progressText;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Only the main bar is reset; labels and title keep their text until the next increment.
        /// </summary>
        public void reset(int numberOfIncrements)
        {
            progress.Minimum = 0;
            progress.Value = 0;
            progress.Maximum = numberOfIncrements;
            
            System.Windows.Forms.Application.DoEvents();
        }
        public void reset2(int numberOfIncrements)
        {
            progress2.Minimum = 0;
            progress2.Value = 0;
            progress2.Maximum = numberOfIncrements;
            progress2.Visible = true;
            
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion


        private void pbCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; stopping the work is up to the caller.
            mAbort = true;
        }



        /// <summary>
        /// When the new total is below the current value, the bar is zeroed first so its value is
        /// in range before the new maximum is applied. progressCurrent must lie between 0 and
        /// progressTotal or ProgressBar throws. Unlike increment, this neither refreshes the title
        /// nor calls DoEvents.
        /// </summary>
        public void setValues(int progressCurrent, int progressTotal, String headerText, String statusMsg)
        {
            if (progress.Value > progressTotal)
            {//amounts reseting, throw flag so title bar gets updated from reset, too
                progress.Value = 0;
            }
            if (progress.Maximum != progressTotal)
            {
                progress.Maximum = progressTotal;
            }
            progress.Value = progressCurrent;

            if (headerText != null)
            {
                lHeader.Text = headerText;
            }
            if (statusMsg != null)
            {
                lProgress.Text = statusMsg;
            }
        }

        /// <summary>
        /// Same as setValues but for the second bar, which it also makes visible.
        /// </summary>
        public void setValues2(int progressCurrent, int progressTotal, string headerText, string statusMsg)
        {
            if (progress2.Value > progressTotal)
            {//amounts reseting, throw flag so title bar gets updated from reset, too
                progress2.Value = 0;
            }
            if (progress2.Maximum != progressTotal)
            {
                progress2.Maximum = progressTotal;
            }
            progress2.Value = progressCurrent;
            if (!progress2.Visible)
            {
                progress2.Visible = true;
            }

            if (headerText != null)
            {
                lHeader.Text = headerText;
            }
            if (statusMsg != null)
            {
                lProgress.Text = statusMsg;
            }
        }

        //Handled by timer.
        #region Timer functions
        static displayElapsedTimeDelegate _displayElapsedTime = displayElapsedTimeSafe;
        /// <summary>
        /// The static delegate instance lets displayElapsedTime pass displayElapsedTimeSafe to
        /// Control.Invoke.
        /// </summary>
        delegate void displayElapsedTimeDelegate(frmProgress progress);

        /// <summary>
        /// Timer callback, with the form as its state object. Off the UI thread it blocks in Invoke
        /// until the UI thread runs displayElapsedTimeSafe; any exception, such as one from
        /// invoking on a closed form, is swallowed.
        /// </summary>
        static void displayElapsedTime(object o)
        {
            try
            {
                frmProgress progress = (frmProgress)o;
                if (progress.lTimeElapsed.InvokeRequired)
                {//from GUI
                    progress.lTimeElapsed.Invoke(_displayElapsedTime, (frmProgress)o);
                }
                else
                {//From this thread
                    displayElapsedTimeSafe(progress);
                }
            }
            catch (System.Exception)
            {
            }

        }

        private static void displayElapsedTimeSafe(frmProgress progress)
        {
            if (progress.mElapsedTimer == null)
            {//This is to prevent errors where the elapsedTimer was set to null, but the invoke hasn't been processed yet.
                return;
            }
            progress.lTimeElapsed.Text = "Time Elapsed: " + progress.mElapsedTimer.getTimeElapsed();
        }
        /// <summary>
        /// Updates the label once per second in an endless loop that ends only when an exception
        /// escapes, such as the abort from OnClosing, which the catch absorbs.
        /// </summary>
        private static void threadProc(Object o)
        {
            frmProgress progress = (frmProgress)o;

            try
            {
                while (true)
                {//show elapsed time
                    displayElapsedTime(o);

                    System.Threading.Thread.Sleep(1000);
                }
            }
            catch (System.Exception) //thread abort exception
            {
            }
        }
        #endregion
    }
}
