/*
 * Wraps a System.Threading.Timer that is created disarmed and armed only by startTimer, and calls
 * the caller's callback with a stored state object on each tick. A one-shot start disarms itself
 * when it fires, while a periodic start keeps going until stopTimer. An optional monitor, a second
 * CTimer ticking every second, is started and stopped together with this one. The start time and
 * length recorded on each start feed the elapsed and remaining-time strings.
 */
using System;
using System.Threading;

namespace SharedCodeGuiControls
{
    public class CTimer
    {

        System.Threading.Timer mTimer;
        int mDueTime;
        int mPeriod;
        /// <summary>
        /// Period of the most recent start, which can differ from the constructor's mPeriod; the
        /// tick handler reads it to tell a one-shot start from a periodic one.
        /// </summary>
        int mTempPeriod;
        TimerCallback mCallback;
        object mObject;
        bool mOn;
        CTimer mMonitor;

        System.DateTime mStartTime;
        /// <summary>
        /// Whole seconds of the due time from the last start, used as the countdown length.
        /// </summary>
        int mLength;
        
        
        public bool running
        {
            get
            {
                return mOn;
            }
        }

        public bool hasMonitor
        {
            get 
            {
                return mMonitor != null;
            }
        }

        public CTimer(TimerCallback callback, object o, int dueTime, int period)
        {
            mTimer = new Timer(tCallback, this, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            mCallback = callback;
            mObject = o;
            // A periodic timer starts at once: new CTimer(cb, o, 5000, 1000) stores a due time of
            // 0, while a period of Infinite keeps 5000 as a one-shot delay.
            mDueTime = period != System.Threading.Timeout.Infinite ? 0 : dueTime;
            mPeriod = period;
        }

        public void Dispose()
        {
            try
            {
                if (mTimer != null)
                {
                    stopTimer();
                    mTimer.Dispose();
                }
                // With the fields nulled, a second Dispose does nothing and later starts return
                // early; exceptions raised during disposal are swallowed.
                mTimer = null;

                if (mMonitor != null)
                {
                    mMonitor.Dispose();
                }
                mMonitor = null;
            }
            catch 
            {
 
            }
        }

        // create a monitor timer, 1 second, no due time
        public void monintorCreate(TimerCallback callback, object o)
        {
            // ensure we have no existing monitors
            if (mMonitor != null)
            {
                mMonitor.Dispose();
            }
            // The new monitor is not armed here; it starts on the next call to startTimer.
            mMonitor = null;

            // start with 0 due, 1000 ms loops
            mMonitor = new CTimer(callback, o, 0, 1000);
        }

        public void monintorDispose()
        {
            if (mMonitor != null)
            {
                mMonitor.Dispose();
            }
            mMonitor = null;
        }

        public void startTimer()
        {
            startTimer(mDueTime, mPeriod);
        }

        public void startTimer(int dueTime)
        {
            // One-shot start: the tick handler stops the timer when it fires.
            startTimer(dueTime, System.Threading.Timeout.Infinite);
        }

        public void startTimer(int dueTime, int period)
        {
            if (mTimer == null)
            {
                return;
            }
            mOn = true;

            mTempPeriod = period;
            // Integer division drops the remainder, so startTimer(2500) records 2 seconds.
            mLength = dueTime / 1000;

            mTimer.Change(dueTime, period);

            // if we are starting our own timer, it ensures the monitors are on time
            if (mMonitor != null)
            {
                mMonitor.startTimer();
            }

            mStartTime = System.DateTime.Now;
        }

        public void stopTimer()
        {
            // Cleared even after Dispose, so running reads false once the timer is gone.
            mOn = false;
            if (mTimer == null)
            {
                return;
            }
            mTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            if (mMonitor != null)
            {
                mMonitor.stopTimer();
            }
        }

        //helper fn, allow programs to turn on and off timer
        public void turnOnOff(bool turnOn)
        {
            if (turnOn)
            {
                // Uses the constructor's due time and period, not the values from an earlier
                // explicit start.
                startTimer();
                return;
            }
            stopTimer();
            return;
        }

        /// <summary>
        /// The state handed to the Timer at construction is the owning instance, so this static
        /// handler forwards to it on a thread-pool thread.
        /// </summary>
        static private void tCallback(object o)
        {
            ((CTimer)o).tCallbackInvoke();
        }

        private void tCallbackInvoke()
        {
            if (mTempPeriod == System.Threading.Timeout.Infinite)
            {
                // Because the timer stops first, running is already false when the callback runs
                // after a one-shot start.
                stopTimer();
            }
            if (mCallback != null)
            {
                mCallback(mObject);
            }
        }

        public string getTimeElapsed()
        {
            int ts = getTimeElapsedSeconds();
            int minutesPassed = ts / 60;
            int secondsPassed = ts % 60;
            // For 125 seconds this gives "02:05"; the minutes grow past two digits after 99.
            string display = minutesPassed.ToString().PadLeft(2, '0') + ":" + secondsPassed.ToString().PadLeft(2, '0');

            return display;
        }

        /// <summary>
        /// Get the time elapsed in seconds
        /// </summary>
        /// <returns>TimeElapsedSeconds</returns>
        public int getTimeElapsedSeconds()
        {
            return (int)System.DateTime.Now.Subtract(mStartTime).TotalSeconds;
        }

        /// <summary>
        /// get time remaining
        /// </summary>
        /// <returns>time in countdown</returns>
        public string getTimeRemaining()
        {
            // After startTimer(90000) with 30 seconds elapsed, this is 90 - 30 = 60, shown as
            // "1:00"; minutes are not padded here.
            int secondsRemaining = mLength - getTimeElapsedSeconds();
            int minutesRemaining = secondsRemaining / 60;
            int extraseconds = secondsRemaining % 60;
            string display = minutesRemaining + ":" + extraseconds.ToString().PadLeft(2, '0');
            return display;           
        }


    }
}
