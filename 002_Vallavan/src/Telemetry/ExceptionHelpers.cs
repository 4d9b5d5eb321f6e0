/*
 * Supplies three stateless F# function objects for describing exceptions: one names a stack
 * frame's method, one names an exception's runtime type, and one tests whether an exception
 * carries a stack trace. Each exposes one shared Instance, and the two namers format type names
 * through TelemetryException.TypeName.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.FSharp.Core;
using Vallavan.Services.FeatureTelemetry;

namespace Telemetry
{
    internal static class ExceptionHelpers
    {
        [Serializable]
        internal sealed class StackFrameNamer : FSharpFunc<StackFrame, FSharpOption<string>>
        {
            [DebuggerNonUserCode]
            internal StackFrameNamer()
            {
            }

            public override FSharpOption<string> Invoke(StackFrame frame)
            {
                object obj = frame.GetMethod();
                if (obj == null)
                {
                    // A null FSharpOption is F#'s None, so a frame with no resolvable method
                    // yields None rather than a name.
                    return null;
                }
                // Joins the declaring type's name from TypeName, a dot, and the method name.
                return FSharpOption<string>.Some(TelemetryException.TypeName(((MemberInfo)obj).DeclaringType) + "." + ((MemberInfo)obj).Name);
            }

            internal static readonly StackFrameNamer Instance = new StackFrameNamer();
        }

        [Serializable]
        internal sealed class ExceptionTypeNamer : FSharpFunc<Exception, string>
        {
            [DebuggerNonUserCode]
            internal ExceptionTypeNamer()
            {
            }

            public override string Invoke(Exception e)
            {
                return TelemetryException.TypeName(e.GetType());
            }

            internal static readonly ExceptionTypeNamer Instance = new ExceptionTypeNamer();
        }

        [Serializable]
        internal sealed class StackTracePresence : FSharpFunc<Exception, bool>
        {
            [DebuggerNonUserCode]
            internal StackTracePresence()
            {
            }

            public override bool Invoke(Exception e)
            {
                // StackTrace is null for an exception that was constructed but never thrown.
                return e.StackTrace != null;
            }

            internal static readonly StackTracePresence Instance = new StackTracePresence();
        }
    }
}
