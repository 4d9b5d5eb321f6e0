/*
 * Keeps one lazily built RecyclableMemoryStreamManager in a static holder and hands it out through
 * PositionedJson.RecyclableMemoryManager, so the manager is only constructed when its Value is
 * first read. Small function objects wrap the manager's UsageReport event: one adds a handler and
 * one removes it. EventHandlerFactory turns a curried sender-then-report callback into the
 * EventHandler those two take. UsageReportLogger writes the four pool byte counts of a report to
 * the global Serilog logger. The holder also carries nested wrappers for a curried string function
 * and a property-name predicate, and JsonPrinter.printIndented prints a JsonDocument with
 * indentation through printWithOptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using FSharp.Control;
using Microsoft.IO;

namespace Vallavan.Basis
{
    // ============================================================================
    // RecyclableMemoryStreamManager singleton + events
    // ============================================================================
    internal static partial class PositionedJson
    {
        /// <summary>
        /// Every read returns the same Lazy instance from the holder's static readonly field, so
        /// all callers share one manager; the holder's static constructor has run before that field
        /// is first read.
        /// </summary>
        internal static Lazy<Microsoft.IO.RecyclableMemoryStreamManager> RecyclableMemoryManager
        {
            get
            {
                return global::AgentRuntime.RecyclableManagerHolder.RecyclableManager;
            }
        }

        [Serializable]
        internal sealed partial class RecyclableManagerFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.IO.RecyclableMemoryStreamManager>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal RecyclableManagerFactory()
            {
            }

            /// <summary>
            /// Shared stateless instance handed to LazyExtensions.Create in RecyclableManagerHolder
            /// as the value factory of the Lazy.
            /// </summary>
            internal static readonly RecyclableManagerFactory Instance = new RecyclableManagerFactory();
        }

        /// <summary>
        /// Adds the given delegate to the captured manager's UsageReport event; to undo it, pass
        /// the very same delegate to UsageReportUnsubscriber built on the same manager.
        /// </summary>
        [Serializable]
        internal sealed class UsageReportSubscriber : Microsoft.FSharp.Core.FSharpFunc<EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs>, Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The subscription goes to this captured instance, not to whatever the shared Lazy
            /// holds.
            /// </summary>
            internal Microsoft.IO.RecyclableMemoryStreamManager manager;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal UsageReportSubscriber(Microsoft.IO.RecyclableMemoryStreamManager manager)
            {
                this.manager = manager;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(
                    EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs> eventDelegate)
            {
                manager.UsageReport += eventDelegate;
                // Returns null because F# represents the Unit value as null at runtime.
                return null;
            }
        }

        /// <summary>
        /// Removing a delegate that was never added, or an equal-looking one with a different
        /// target, leaves the event unchanged and raises no error.
        /// </summary>
        [Serializable]
        internal sealed class UsageReportUnsubscriber : Microsoft.FSharp.Core.FSharpFunc<EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs>, Microsoft.FSharp.Core.Unit>
        {
            internal Microsoft.IO.RecyclableMemoryStreamManager manager;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal UsageReportUnsubscriber(Microsoft.IO.RecyclableMemoryStreamManager manager)
            {
                this.manager = manager;
            }

            public override Microsoft.FSharp.Core.Unit Invoke(
                    EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs> eventDelegate)
            {
                manager.UsageReport -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried callback to the UsageReport event handler signature.
        /// </summary>
        [Serializable]
        internal sealed class CallbackEventHandler
        {
            /// <summary>
            /// Curried callback applied first to the event sender and then to the report arguments.
            /// </summary>
            internal Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs, Microsoft.FSharp.Core.Unit>> callback;

            public CallbackEventHandler(
                Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs, Microsoft.FSharp.Core.Unit>>
                callback)
            {
                this.callback = callback;
            }

            /// <summary>
            /// InvokeFast passes both arguments in one call when the callback is a two-argument
            /// optimized closure, and otherwise applies sender and then e one after the other.
            /// </summary>
            internal void Invoke(object sender, Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs e)
            {
                Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs>.InvokeFast<Microsoft.FSharp.Core.Unit>(callback, sender, e);
            }
        }

        [Serializable]
        internal sealed class EventHandlerFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs, Microsoft.FSharp.Core.Unit>>, EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EventHandlerFactory()
            {
            }

            /// <summary>
            /// A new CallbackEventHandler target is made on every call, so two calls with the same
            /// callback give delegates that do not compare equal; keep the returned delegate if it
            /// must later be removed with UsageReportUnsubscriber.
            /// </summary>
            public override EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs> Invoke(
                Microsoft.FSharp.Core.FSharpFunc<object, Microsoft.FSharp.Core.FSharpFunc<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs, Microsoft.FSharp.Core.Unit>> callback)
            {
                return new EventHandler<Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs>(new CallbackEventHandler(callback).Invoke);
            }

            internal static readonly EventHandlerFactory Instance = new EventHandlerFactory();
        }

        /// <summary>
        /// Logs the pool statistics carried by a usage report.
        /// </summary>
        internal static class UsageReportLogger
        {
            internal static void Invoke(Microsoft.IO.RecyclableMemoryStreamManager.UsageReportEventArgs r)
            {
                Serilog.ILogger logger = Serilog.Log.Logger;
                string template = "PositionedJson.RecyclableMemoryStreamManager statistics:\n{Statistics}";
                // Order is large pool free, large pool in use, small pool free, small pool in use;
                // the template has one {Statistics} hole, so the whole quadruple is logged as a
                // single property.
                var statistics = new Quadruple<long, long, long, long>(
                    r.LargePoolFreeBytes,
                    r.LargePoolInUseBytes,
                    r.SmallPoolFreeBytes,
                    r.SmallPoolInUseBytes);
                logger.Information<Quadruple<long, long, long, long>>(template, statistics);
            }
        }
    }
}

namespace AgentRuntime
{
    /// <summary>
    /// The static constructor only wraps the factory in a Lazy; the manager itself is built when
    /// the Lazy's Value is first read, not when this class is first touched.
    /// </summary>
    internal static class RecyclableManagerHolder
    {
        internal static readonly Lazy<Microsoft.IO.RecyclableMemoryStreamManager> RecyclableManager;
        internal static int ManagerCounter;

        static RecyclableManagerHolder()
        {
            RecyclableManager = Microsoft.FSharp.Control.LazyExtensions.Create<Microsoft.IO.RecyclableMemoryStreamManager>(
                Vallavan.Basis.PositionedJson.RecyclableManagerFactory.Instance);
        }

        /// <summary>
        /// Innermost link of the wrapper chain: passes the string to the wrapped function and
        /// returns its result as is.
        /// </summary>
        [Serializable]
        internal sealed class StringMapper : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            internal Microsoft.FSharp.Core.FSharpFunc<string, string> Inner;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StringMapper(Microsoft.FSharp.Core.FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Applies the wrapped curried function to the token type and wraps the partial result in
        /// StringMapper, so the remaining string argument still goes through a wrapper.
        /// </summary>
        [Serializable]
        internal sealed class TokenTypeMapper : Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>
        {
            internal Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>> Inner;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TokenTypeMapper(Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(System.Text.Json.JsonTokenType tokenType)
            {
                Microsoft.FSharp.Core.FSharpFunc<string, string> next = Inner.Invoke(tokenType);
                return new StringMapper(next);
            }
        }

        /// <summary>
        /// Applies the wrapped function to the position and wraps what comes back in
        /// TokenTypeMapper, keeping the chain rewrapped one stage at a time.
        /// </summary>
        [Serializable]
        internal sealed class LongTokenMapper : Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>>
        {
            internal Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>> Inner;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LongTokenMapper(Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>> inner)
            {
                this.Inner = inner;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(long position)
            {
                Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>> next = Inner.Invoke(position);
                return new TokenTypeMapper(next);
            }
        }

        /// <summary>
        /// Outermost wrapper of the chain:
        /// StringLongMapper(f).Invoke(a).Invoke(p).Invoke(t).Invoke(s) yields f(a)(p)(t)(s), with
        /// each partial result passed through the next wrapper down before the final string is
        /// returned unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringLongMapper : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>
        {
            internal Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> Inner;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal StringLongMapper(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> inner)
            {
                this.Inner = inner;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>> Invoke(string text)
            {
                Microsoft.FSharp.Core.FSharpFunc<long, Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonTokenType, Microsoft.FSharp.Core.FSharpFunc<string, string>>> next = Inner.Invoke(text);
                return new LongTokenMapper(next);
            }
        }

        [Serializable]
        internal sealed class PropertyNameMatcher : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.JsonPositionedProperty, bool>
        {
            /// <summary>
            /// Name the predicate compares against, fixed at construction.
            /// </summary>
            internal string name;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal PropertyNameMatcher(string name)
            {
                this.name = name;
            }

            /// <summary>
            /// Static string.Equals is ordinal and case-sensitive, so "Id" does not match "id"; a
            /// null Name matches only a null name.
            /// </summary>
            public override bool Invoke(Vallavan.Basis.JsonPositionedProperty p)
            {
                return string.Equals(p.Name, name);
            }
        }
    }
}

namespace Vallavan.Basis
{
    // ============================================================================
    // JsonPrinter
    // ============================================================================
    public static partial class JsonPrinter
    {
        /// <summary>
        /// Print the document as indented JSON.
        /// </summary>
        public static string printIndented(JsonDocument document)
        {
            // Indented is the only option set here; every other JsonWriterOptions setting keeps
            // its default value.
            var options = new JsonWriterOptions { Indented = true };
            return printWithOptions(document, options);
        }
    }
}
