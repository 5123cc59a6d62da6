/*
 * Base class that writes messages through System.Diagnostics.Trace, so any registered trace
 * listener receives them; subclasses reach it via Logger, which returns the object itself.
 */
using System;
using System.Diagnostics;

namespace Braletor.Goujianwu.Tools.Logger
{
    public class LogObject
    {
        protected LogObject Logger
        {
            get
            {
                return this;
            }
        }

        public void Info(string message)
        {
            Trace.TraceInformation(message);
        }

        public void Error(string message)
        {
            Trace.TraceError(message);
        }

        /// <summary>
        /// Writes ex.ToString(), so the exception type, message, inner exceptions and stack trace
        /// all reach the listeners.
        /// </summary>
        public void Error(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
