using System;
using System.Diagnostics;

namespace ContentExplorer
{
    public static partial class ExceptionHelper
    {
        // Keeps the mailto: URI within what mail programs and the shell accept.
        private const int MaxEmailBodyLength = 1500;

        /// <summary>
        /// Opens a new message holding the exception in the default mail program.
        /// </summary>
        public static void SendExceptionEmail(Exception ex)
        {
            var body = ex.ToString();
            if (body.Length > MaxEmailBodyLength)
            {
                body = body.Substring(0, MaxEmailBodyLength) + "...";
            }

            var subject = Uri.EscapeDataString($"Exception in CE: {ex.GetType().Name}");
            Process.Start($"mailto:?subject={subject}&body={Uri.EscapeDataString(body)}");
        }
    }
}
