/*
 * Sends informational messages to the trace listeners configured for System.Diagnostics.
 */
using System.Diagnostics;

namespace Win7UI.Infrastructure
{
    public static class Logging
    {
        public static void Info(string message)
        {
            Trace.TraceInformation(message);
        }
    }
}
