/*
 * Reports exceptions through the channels chosen by a settable flag set, which defaults to a
 * message box only.
 */
using System;

namespace ContentExplorer
{
    public static partial class ExceptionHelper
    {
        [Flags]
        public enum ExceptionReportingMethod : sbyte
        {
            None = 0x1,
            MessageBox = 0x2,
            Email = 0x4
        }

        public static void ReportException(Exception ex)
        {
            // Each flag is tested on its own, so when both are set the email is sent before the
            // message box.
            if (UsedReportingMethods.HasFlag(ExceptionReportingMethod.Email))
            {
                SendExceptionEmail(ex);
            }

            if (UsedReportingMethods.HasFlag(ExceptionReportingMethod.MessageBox))
            {
                ShowExceptionMessageBox(ex);
            }
        }

        public static void ShowExceptionMessageBox(Exception ex)
        {
            // Shows the full ToString text, including stack trace and inner exceptions.
            System.Windows.MessageBox.Show(ex.ToString(), "Exception in CE");
        }

        public static ExceptionReportingMethod UsedReportingMethods { get; set; } = ExceptionReportingMethod.MessageBox;
    }
}
