using System;
using System.Windows.Threading;

namespace ContentExplorer.Helpers
{
    public class DebounceDispatcher
    {
        DispatcherTimer Timer;
        DateTime TimerStarted { get; set; } = DateTime.UtcNow.AddYears(-1);

        public void Debounce(int interval, Action<object> action,
                                object param = null,
                                DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
                                Dispatcher disp = null)
        {

            // kill pending timer and pending ticks
            Timer?.Stop();
            Timer = null;

            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;

            // timer is recreated for each event and effectively
            // resets the timeout. Action only fires after timeout has fully
            // elapsed without other events firing in between
            Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
            {
                if (Timer == null)
                    return;

                Timer?.Stop();
                Timer = null;
                action.Invoke(param);
            }, disp);

            Timer.Start();
        }
        public void Throttle(int interval, Action<object> action,
                                object param = null,
                                DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
                                Dispatcher disp = null)
        {
            // kill pending timer and pending ticks
            Timer?.Stop();
            Timer = null;

            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;

            var curTime = DateTime.UtcNow;

            // if timeout is not up yet - adjust timeout to fire 
            // with potentially new Action parameters           
            if (curTime.Subtract(TimerStarted).TotalMilliseconds < interval)
                interval -= (int)curTime.Subtract(TimerStarted).TotalMilliseconds;

            Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
            {
                if (Timer == null)
                    return;

                Timer?.Stop();
                Timer = null;
                action.Invoke(param);
            }, disp);

            Timer.Start();
            TimerStarted = curTime;
        }

        public void StopTimer()
        {
            Timer?.Stop();
        }

    }
}
