using System;
using System.Diagnostics;

namespace Services.Common
{
    /// <summary>
    /// 日志跟踪: a named trace log; the program writes its errors to it (System.Diagnostics.Trace).
    /// </summary>
    public interface ITracing
    {
        void Error(string message);
        void Error(string message, Exception ex);
    }

    /// <summary>
    /// Hands out the trace log of a type, named after it.
    /// </summary>
    public static class TracingManager
    {
        public static ITracing GetTracing(Type type)
        {
            return new Tracing(type == null ? "" : type.FullName);
        }

        private class Tracing : ITracing
        {
            private readonly string name;

            public Tracing(string name)
            {
                this.name = name;
            }

            public void Error(string message)
            {
                Trace.TraceError("{0}: {1}", name, message);
            }

            public void Error(string message, Exception ex)
            {
                Trace.TraceError("{0}: {1} {2}", name, message, ex);
            }
        }
    }
}
