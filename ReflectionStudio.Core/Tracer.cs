using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        /// <summary>
        /// Writes the error to the trace log.
        /// </summary>
        public static void Error(string message, Exception exception) {
            Trace.TraceError("{0}{1}{2}", exception.Message, Environment.NewLine, message);
        }
    }
}
