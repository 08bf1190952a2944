/*
 * Turns native clipboard notifications for one WPF window into the ClipboardChanged event. The
 * constructor hooks the window procedure through HwndSource and registers the handle with
 * AddClipboardFormatListener, so Windows sends WM_CLIPBOARDUPDATE to it; Dispose unregisters the
 * handle and removes the hook.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ContentExplorer.Watchers
{
    /// <summary>
    /// Raises <see cref="ClipboardChanged"/> whenever the system clipboard content changes.
    /// </summary>
    public sealed class ClipboardManager : IDisposable
    {
        private const int WM_CLIPBOARDUPDATE = 0x031D;

        private readonly HwndSource m_source;
        private readonly IntPtr m_handle;

        public event EventHandler ClipboardChanged;

        public ClipboardManager(Window window)
        {
            // EnsureHandle creates the native window even before it is shown, so registration can
            // happen early.
            m_handle = new WindowInteropHelper(window).EnsureHandle();
            m_source = HwndSource.FromHwnd(m_handle);
            m_source?.AddHook(WndProc);
            AddClipboardFormatListener(m_handle);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_CLIPBOARDUPDATE)
            {
                ClipboardChanged?.Invoke(this, EventArgs.Empty);
            }

            // Zero is returned and handled stays false, so the message still reaches the window's
            // default handling.
            return IntPtr.Zero;
        }

        public void Dispose()
        {
            RemoveClipboardFormatListener(m_handle);
            m_source?.RemoveHook(WndProc);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);
    }
}
