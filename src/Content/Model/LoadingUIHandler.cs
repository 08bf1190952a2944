/*
 * Keeps a loading flag and message that views can bind to, raising a change notification on each
 * update. It also wraps a piece of work so the flag stays set while that work runs.
 * ShowLoadingParallel starts the work on a thread-pool task and returns at once, while
 * ShowLoadingAsync awaits it. Both clear the flag in finally, so it resets even when the work
 * throws.
 */
using System;
using System.Threading.Tasks;

namespace ContentExplorer.Content.Model
{
    public class LoadingUIHandler : NotificationObject
    {
        private string m_loadingText = "Loading...";
        private bool m_isLoading = false;
        public bool IsLoading
        {
            get
            {
                return m_isLoading;
            }
            private set
            {
                SetAndRaise(ref m_isLoading, value);
            }
        }
        public string LoadingText
        {
            get
            {
                return m_loadingText;
            }
            set
            {
                SetAndRaise(ref m_loadingText, value);
            }
        }

        /// <summary>
        /// The caller gets no task back, so it cannot await the work or see its exceptions, and the
        /// property changes are raised from a pool thread.
        /// </summary>
        public void ShowLoadingParallel(string newLoadingText, Action actionDuringLoad)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    IsLoading = true;
                    // A null text keeps the previous message.
                    if (newLoadingText != null)
                    {
                        LoadingText = newLoadingText;
                    }
                    // Give the window some time to come into view.
                    await Task.Delay(200);
                    actionDuringLoad();
                }
                finally
                {
                    IsLoading = false;
                }
            });
        }

        public async Task ShowLoadingAsync(string newLoadingText, Func<Task> actionDuringLoad)
        {
            try
            {
                IsLoading = true;
                if (newLoadingText != null)
                {
                    LoadingText = newLoadingText;
                }
                await actionDuringLoad();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
