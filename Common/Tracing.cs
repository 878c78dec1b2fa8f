using System;
using System.Diagnostics;

namespace Services.Common
{
    /// <summary>
    /// 日志跟踪: the program's diagnostic log of one class (not the audit trail). Lines go to System.Diagnostics.Trace.
    /// </summary>
    public interface ITracing
    {
        void Error(string message);
    }

    /// <summary>
    /// Gives the tracing of a class; each line names that class.
    /// </summary>
    public static class TracingManager
    {
        public static ITracing GetTracing(Type type)
        {
            return new Tracing(type == null ? "" : type.FullName);
        }

        private class Tracing : ITracing
        {
            private readonly string source;

            public Tracing(string source)
            {
                this.source = source;
            }

            public void Error(string message)
            {
                Trace.TraceError("{0}: {1}", source, message);
            }
        }
    }
}
