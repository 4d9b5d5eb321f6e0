/*
 * Implements the dump verification command. The dump directory is checked for existence and for a
 * manifest.json, the canonical verifier runs on it, and the report is rendered as JSON or text.
 * The report goes to standard output or is written to a UTF-8 file without a byte-order mark. The
 * run returns 0 when every check passes and -1 otherwise; any exception is printed to standard
 * error and also yields -1. The handler pulls values from the parse result through properties that
 * alias members of CommandDefinitions.HostCommandDefinitions, and runAsync starts the work inline
 * or on the thread pool depending on the caller's context.
 */
using System;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.Dump.Canonical;

namespace Vallavan.PrismCmd
{
    [RequireQualifiedAccess]
    public static class Verify
    {
        /// <summary>
        /// Resolves dir against the current directory and returns the absolute path; for example
        /// "dump1" run from /work becomes /work/dump1. A missing directory or a missing
        /// manifest.json throws ArgumentException with parameter name "dump-dir", which the run's
        /// catch turns into exit code -1.
        /// </summary>
        internal static string requireDumpRoot(string dir)
        {
            var full = Path.GetFullPath(dir);
            if (!System.IO.Directory.Exists(full))
            {
                var arg20 =
                    PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("directory not found: %s")).Invoke(full);
                throw new ArgumentException(arg20, "dump-dir");
            }
            else
            {
                var manifest = Path.Combine(full, "manifest.json");
                if (!File.Exists(manifest))
                {
                    // The format takes two strings in order, the file name and then the root,
                    // giving for example "not a canonical dump root (missing manifest.json):
                    // /work/dump1".
                    var arg10 =
                        PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("not a canonical dump root (missing %s): %s"));
                    // InvokeFast applies both curried arguments at once, and the factory wraps the
                    // intermediate function.
                    var arg20 =
                        FSharpFunc<string, string>.InvokeFast<string>(new StringFunctionFactory(arg10), "manifest.json", full);
                    throw new ArgumentException(arg20, "dump-dir");
                }
                else
                {
                    return full;
                }
            }
        }

        /// <summary>
        /// Returns true for JSON output and false for text. The input is trimmed and lower-cased
        /// first, so " JSON " is accepted, and null, empty or blank input means text. Any other
        /// value throws ArgumentException quoting the normalised value.
        /// </summary>
        internal static bool parseFormat(string text)
        {
            var s = (text == null ? "" : text).Trim().ToLowerInvariant();
            if (string.Equals(s, "json"))
            {
                return true;
            }
            else if (s.Length == 0)
            {
                return false;
            }
            else if (string.Equals(s, "text"))
            {
                return false;
            }
            else
            {
                var arg20 =
                    PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("Unknown --format value '%s'. Expected one of: text, json.")).Invoke(s);
                throw new ArgumentException(arg20, "format");
            }
        }

        internal static Task<int> runAsync(string dumpDir, string outputFile, string format, bool quiet)
        {
            var stateMachine = default(VerifyStateMachine);
            stateMachine.dumpDir = dumpDir;
            stateMachine.outputFile = outputFile;
            stateMachine.format = format;
            stateMachine.quiet = quiet;
            // The state machine starts inline only when there is no synchronization context and
            // the default scheduler is current; otherwise the synchronous verification and file
            // I/O would run on the caller's context.
            if (SynchronizationContext.Current == null && object.ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
            {
                stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
                stateMachine.Data.MethodBuilder.Start<VerifyStateMachine>(ref stateMachine);
                return stateMachine.Data.MethodBuilder.Task;
            }
            // The runner holds its own copy of the struct, and Invoke starts that copy with a new
            // builder on a thread-pool thread.
            return Task.Run<int>(new Func<Task<int>>(new VerifyStateMachineRunner(stateMachine).Invoke));
        }

        public static Command command
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.StatusCommand;
            }
        }

        internal static Command VerifyCommand
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.StartCommand;
            }
        }

        /// <summary>
        /// The setter writes to shared static state, so an assignment changes RestartCommand for
        /// every other user of HostCommandDefinitions.
        /// </summary>
        internal static Command RootCommand
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.RestartCommand;
            }
            set
            {
                CommandDefinitions.HostCommandDefinitions.RestartCommand = value;
            }
        }

        /// <summary>
        /// The handler reads the dump directory through this property, so the value comes from
        /// HostArgument.
        /// </summary>
        internal static Argument<string> DumpDirArgument
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.HostArgument;
            }
        }

        internal static Argument<string> InputArgument
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.PortArgument;
            }
        }

        internal static Option<string> OutputFileOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.CertPathOption;
            }
        }

        internal static Option<string> FormatOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.KeyPathOption;
            }
        }

        internal static Option<string> ExtraOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.BindAddressOption;
            }
        }

        internal static Option<string> TargetOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.LogFileOption;
            }

            set
            {
                CommandDefinitions.HostCommandDefinitions.LogFileOption = value;
            }
        }

        /// <summary>
        /// The quiet flag affects only text rendering, through RenderOptions; JSON output ignores
        /// it.
        /// </summary>
        internal static Option<bool> QuietOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.HttpOnlyOption;
            }
        }

        /// <summary>
        /// As with RootCommand and TargetOption, the setter replaces a shared static member that
        /// other code reads.
        /// </summary>
        internal static Option<bool> ColorOption
        {
            get
            {
                return CommandDefinitions.HostCommandDefinitions.act;
            }

            set
            {
                CommandDefinitions.HostCommandDefinitions.act = value;
            }
        }

        [Serializable]
        internal sealed class StringFunctionWrapper : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> InnerFunction;

            [DebuggerNonUserCode]
            internal StringFunctionWrapper(FSharpFunc<string, string> innerFunction)
            {
                this.InnerFunction = innerFunction;
            }

            public override string Invoke(string arg20)
            {
                return this.InnerFunction.Invoke(arg20);
            }
        }

        [Serializable]
        internal sealed class StringFunctionFactory : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> InnerFactory;

            [DebuggerNonUserCode]
            internal StringFunctionFactory(FSharpFunc<string, FSharpFunc<string, string>> innerFactory)
            {
                this.InnerFactory = innerFactory;
            }

            /// <summary>
            /// Applies the first string to the curried formatter and wraps the resulting function,
            /// so the second string finishes the message.
            /// </summary>
            public override FSharpFunc<string, string> Invoke(string arg10)
            {
                var clo30 =
                    this.InnerFactory.Invoke(arg10);
                return new Verify.StringFunctionWrapper(clo30);
            }
        }

        internal struct VerifyStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<int>>
        {
            public TaskStateMachineData<int> Data;
            public int ResumptionPoint;
            public string dumpDir;
            public string outputFile;
            public string format;
            public bool quiet;

            public void MoveNext()
            {
                // The inner catch already handles every failure of the verification body, so this
                // outer catch only sees exceptions raised while completing the builder, and passes
                // them to the task.
                try
                {
                    try
                    {
                        // Validating the root first means a bad directory never reaches the
                        // verifier and surfaces as "Verify failed: " plus the message.
                        var arg10 = Verify.requireDumpRoot(this.dumpDir);
                        var pr = Vallavan.Services.Dump.Canonical.Verify.verify(arg10);
                        // The format is parsed only after verification has run, so an unknown
                        // --format value is reported after the verification work is done.
                        var json = Verify.parseFormat(this.format);
                        string _objTemp;
                        if (json)
                        {
                            // Only the JSON output gets a trailing newline; the text renderer's
                            // output is written unchanged.
                            _objTemp = string.Concat(Vallavan.Services.Dump.Canonical.VerifyReport.renderJson(pr), "\n");
                        }
                        else
                        {
                            _objTemp = Vallavan.Services.Dump.Canonical.VerifyReport.renderText(new Vallavan.Services.Dump.Canonical.VerifyReport.RenderOptions(this.quiet), pr);
                        }

                        var text = _objTemp;
                        // A null, empty or whitespace-only output path sends the report to
                        // standard output.
                        if (string.IsNullOrWhiteSpace(this.outputFile))
                        {
                            Console.Out.Write(text);
                        }
                        else
                        {
                            // Passing false to UTF8Encoding omits the byte-order mark from the
                            // written file.
                            var utf8NoBom = new UTF8Encoding(false);
                            // Any existing file is overwritten, and a relative path is resolved
                            // against the current directory. In that case standard output receives
                            // only the confirmation line below.
                            File.WriteAllText(Path.GetFullPath(this.outputFile), text, utf8NoBom);
                            PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Out, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Verify report written to: %s")).Invoke(Path.GetFullPath(this.outputFile));
                        }

                        int _objTemp2;
                        if (pr.AllOk)
                        {
                            _objTemp2 = 0;
                        }
                        else
                        {
                            // The same -1 is also returned after exceptions, so the exit code
                            // alone does not tell a failed check from a failed run.
                            _objTemp2 = -1;
                        }

                        var rc = _objTemp2;
                        this.Data.Result = rc;
                    }
                    catch (Exception ex)
                    {
                        PrintfModule.PrintFormatLineToTextWriter<FSharpFunc<string, Unit>>(Console.Error, new PrintfFormat<FSharpFunc<string, Unit>, TextWriter, Unit, Unit, string>("Verify failed: %s")).Invoke(ex.Message);
                        this.Data.Result = -1;
                    }

                    // Nothing in this body awaits, so the task is completed here before MoveNext
                    // returns, and on the inline path runAsync hands back a finished task.
                    this.Data.MethodBuilder.SetResult(this.Data.Result);
                }
                catch (Exception error)
                {
                    this.Data.MethodBuilder.SetException(error);
                }
            }

            public void SetStateMachine(IAsyncStateMachine state)
            {
                this.Data.MethodBuilder.SetStateMachine(state);
            }

            int IResumableStateMachine<TaskStateMachineData<int>>.ResumptionPoint
            {
                get
                {
                    return this.ResumptionPoint;
                }
            }

            TaskStateMachineData<int> IResumableStateMachine<TaskStateMachineData<int>>.Data
            {
                get
                {
                    return this.Data;
                }
                set
                {
                    this.Data = value;
                }
            }
        }

        [Serializable]
        internal sealed class VerifyStateMachineRunner
        {
            public Verify.VerifyStateMachine StateMachine;

            public VerifyStateMachineRunner(Verify.VerifyStateMachine stateMachine)
            {
                this.StateMachine = stateMachine;
            }

            internal Task<int> Invoke()
            {
                // The state machine is copied into a local, so starting it leaves the runner's
                // stored struct untouched.
                var sm = this.StateMachine;
                var builder = AsyncTaskMethodBuilder<int>.Create();
                sm.Data.MethodBuilder = builder;
                sm.Data.MethodBuilder.Start<Verify.VerifyStateMachine>(ref sm);
                return sm.Data.MethodBuilder.Task;
            }
        }

        [Serializable]
        internal static class DefaultFormatProvider
        {
            /// <summary>
            /// Returns "text" whatever the argument result holds, and parseFormat maps that value
            /// to false, meaning text rendering.
            /// </summary>
            internal static string Invoke(ArgumentResult _arg1)
            {
                return "text";
            }
        }

        [Serializable]
        internal static class VerifyCommandHandler
        {
            /// <summary>
            /// Maps the parsed argument and option values onto runAsync. The cancellation token is
            /// not passed on, so cancellation cannot stop a run once it has started.
            /// </summary>
            internal static Task<int> Invoke(ParseResult parseResult, CancellationToken _cancellationToken)
            {
                return Verify.runAsync(parseResult.GetValue<string>(Verify.DumpDirArgument), parseResult.GetValue<string>(Verify.OutputFileOption), parseResult.GetValue<string>(Verify.FormatOption), parseResult.GetValue<bool>(Verify.QuietOption));
            }
        }
    }
}
