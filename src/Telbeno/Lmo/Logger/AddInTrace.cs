using System;
using System.Diagnostics;

namespace Telbeno.Lmo.Logger
{
    /// <summary>
    /// Writes the add-in's log entries through System.Diagnostics.Trace; the caller chooses the listeners.
    /// </summary>
    public static class AddInTrace
    {
        /// <summary>
        /// Writes an exception with its stack trace.
        /// </summary>
        /// <param name="ex">The exception.</param>
        public static void WriteException(Exception ex)
        {
            Trace.TraceError("{0}", ex);
        }

        /// <summary>
        /// Writes an error message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteError(string message)
        {
            Trace.TraceError("{0}", message);
        }

        /// <summary>
        /// Writes an information message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteInfo(string message)
        {
            Trace.TraceInformation("{0}", message);
        }
    }
}
