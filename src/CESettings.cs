/*
 * Keeps one process-wide virtualization flag and notifies static subscribers whenever it is
 * assigned.
 */
using System;

namespace ContentExplorer
{
    public static class CESettings
    {
        public static event EventHandler OnSettingsChanged;

        private static bool m_enableTreeViewVirtualization;

        public static bool EnableTreeViewVirtualization
        {
            get => m_enableTreeViewVirtualization;
            set
            {
                m_enableTreeViewVirtualization = value;
                // Raised on every assignment, even when the value is unchanged; the sender is
                // null.
                OnSettingsChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }
}
