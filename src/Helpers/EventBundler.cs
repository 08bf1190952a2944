/*
 * Collects events from any thread and hands them over as one list when a DispatcherTimer ticks, so
 * a burst of events reaches the callback once. A lock guards the list between Add and the tick,
 * and the list is cleared after each dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace ContentExplorer.Helpers
{
    public interface IEventBundler
    {
        void Add(object sender, EventArgs e);
    }

    public class EventBundler<TEvent> : IEventBundler where TEvent : EventArgs
    {
        private DispatcherTimer m_timer;
        private readonly List<EventData> m_bundle;
        private readonly int m_waitTime;
        private readonly Action<List<EventData>> m_dispatchAction;
        private object m_lock = new object();

        public EventBundler(int waitTime, Action<List<EventData>> dispatchAction)
        {
            m_bundle = new List<EventData>();
            m_waitTime = waitTime;
            m_dispatchAction = dispatchAction;
            // The timer belongs to the dispatcher of the thread that builds the bundler, so the
            // dispatch action runs on that thread.
            m_timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(waitTime) };
            m_timer.Tick += OnTimerFinish;
        }

        private void OnTimerFinish(object sender, EventArgs e)
        {
            lock (m_lock)
            {
                // After this stop, another tick needs a new Add. The lock is held while the action
                // runs, so calls to Add wait until it finishes.
                m_timer.Stop();
                try
                {
                    // The action gets a copy of the bundle. The bundle is cleared even if the
                    // action throws, so a failed batch is not sent again.
                    m_dispatchAction(m_bundle.ToList());
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ReportException(ex);
                }
                finally
                {
                    m_bundle.Clear();
                }
            }
        }

        public void Add(object sender, EventArgs e)
        {
            lock (m_lock)
            {
                m_bundle.Add(new EventData(sender, e));
                m_timer.Start();
            }
        }

        public record EventData(object Sender, EventArgs Event);
    }
}
