/*
 * Exposes a command-line sweep. Properties give local names to the command, argument and option
 * objects held in AnalysisCommandDefinitions. SweepCommandHandler reads a ParseResult, builds a
 * RequestPopulator as the request function and passes both to runAsync. runAsync packs its inputs
 * into the RunAsyncStateMachine struct and starts it through an AsyncTaskMethodBuilder, returning
 * that builder's task. Properties with setters write straight back to the shared static
 * definitions. The nested FSharpFunc classes each take one argument of a curried function and wrap
 * the returned function in the next smaller wrapper, until the last stage returns Unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface;
using Vallavan.Remoting.Services;

namespace Vallavan.PrismCmd;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Sweep {
  /// <summary>
  /// Last stage of the double, int, double chain: applies the wrapped function to the final double
  /// and hands back its Unit result unchanged.
  /// </summary>
  [Serializable]
  internal sealed class DoubleStageA : FSharpFunc<double, Unit> {
    /// <summary>
    /// The function still waiting for one double; set once by the constructor and then only read by
    /// Invoke.
    /// </summary>
    public FSharpFunc<double, Unit> Inner;
    internal DoubleStageA(FSharpFunc<double, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(double arg) {
      return Inner.Invoke(arg);
    }
  }

  /// <summary>
  /// Middle stage of the double, int, double chain: takes the int and returns a DoubleStageA, so
  /// one double is still owed before the call completes.
  /// </summary>
  [Serializable]
  internal sealed class IntDoubleStage : FSharpFunc<int, FSharpFunc<double, Unit>> {
    public FSharpFunc<int, FSharpFunc<double, Unit>> Inner;
    internal IntDoubleStage(FSharpFunc<int, FSharpFunc<double, Unit>> inner) {
      this.Inner = inner;
    }
    /// <summary>
    /// The inner function is applied right away, so any work it does for the int happens here,
    /// before the final double arrives.
    /// </summary>
    public override FSharpFunc<double, Unit> Invoke(int arg) {
      FSharpFunc<double, Unit> next = Inner.Invoke(arg);
      return new DoubleStageA(next);
    }
  }

  /// <summary>
  /// Entry stage of a three-argument curried function (double, int, double). For example,
  /// Invoke(2.5) gives an IntDoubleStage, Invoke(3) on that gives a DoubleStageA, and Invoke(0.1)
  /// on that returns Unit, with exactly one layer removed at each call.
  /// </summary>
  [Serializable]
  internal sealed class DoubleIntDoubleStage : FSharpFunc<double, FSharpFunc<int, FSharpFunc<double, Unit>>> {
    public FSharpFunc<double, FSharpFunc<int, FSharpFunc<double, Unit>>> Inner;
    internal DoubleIntDoubleStage(FSharpFunc<double, FSharpFunc<int, FSharpFunc<double, Unit>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<int, FSharpFunc<double, Unit>> Invoke(double arg) {
      FSharpFunc<int, FSharpFunc<double, Unit>> next = Inner.Invoke(arg);
      return new IntDoubleStage(next);
    }
  }

  /// <summary>
  /// Final stage of a two-double chain; behaves like DoubleStageA but is the type that
  /// DoubleDoubleStage wraps.
  /// </summary>
  [Serializable]
  internal sealed class DoubleStageB : FSharpFunc<double, Unit> {
    public FSharpFunc<double, Unit> Inner;
    internal DoubleStageB(FSharpFunc<double, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(double arg) {
      return Inner.Invoke(arg);
    }
  }

  /// <summary>
  /// Two-double curried stage: applying the first double gives a DoubleStageB, and applying the
  /// second double runs the wrapped function to Unit.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleStage : FSharpFunc<double, FSharpFunc<double, Unit>> {
    public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
    internal DoubleDoubleStage(FSharpFunc<double, FSharpFunc<double, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, Unit> Invoke(double arg) {
      FSharpFunc<double, Unit> next = Inner.Invoke(arg);
      return new DoubleStageB(next);
    }
  }

  /// <summary>
  /// Three-double entry stage: each Invoke peels one argument. For example, inputs 1, 2, 3 pass
  /// through DoubleDoubleDoubleStage, DoubleDoubleStage and DoubleStageB in turn.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleDoubleStage : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> Inner;
    internal DoubleDoubleDoubleStage(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, Unit>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, Unit>> next = Inner.Invoke(arg);
      return new DoubleDoubleStage(next);
    }
  }

  /// <summary>
  /// Final stage for DoubleDoubleStageA; passes its double to the wrapped function.
  /// </summary>
  [Serializable]
  internal sealed class DoubleStageC : FSharpFunc<double, Unit> {
    public FSharpFunc<double, Unit> Inner;
    internal DoubleStageC(FSharpFunc<double, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(double arg) {
      return Inner.Invoke(arg);
    }
  }

  /// <summary>
  /// Two-double stage whose second step is a DoubleStageC; kept separate from DoubleDoubleStage so
  /// that each chain has its own wrapper types.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleStageA : FSharpFunc<double, FSharpFunc<double, Unit>> {
    public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
    internal DoubleDoubleStageA(FSharpFunc<double, FSharpFunc<double, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, Unit> Invoke(double arg) {
      FSharpFunc<double, Unit> next = Inner.Invoke(arg);
      return new DoubleStageC(next);
    }
  }

  /// <summary>
  /// Final stage of the six-double chain that starts at SextDoubleStage.
  /// </summary>
  [Serializable]
  internal sealed class DoubleStageD : FSharpFunc<double, Unit> {
    public FSharpFunc<double, Unit> Inner;
    internal DoubleStageD(FSharpFunc<double, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(double arg) {
      return Inner.Invoke(arg);
    }
  }

  /// <summary>
  /// Fifth step of the SextDoubleStage chain: consumes one double and leaves one more for
  /// DoubleStageD.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleStageB : FSharpFunc<double, FSharpFunc<double, Unit>> {
    public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
    internal DoubleDoubleStageB(FSharpFunc<double, FSharpFunc<double, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, Unit> Invoke(double arg) {
      FSharpFunc<double, Unit> next = Inner.Invoke(arg);
      return new DoubleStageD(next);
    }
  }

  /// <summary>
  /// Fourth step of the SextDoubleStage chain; three doubles remain before Unit.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleDoubleStageA : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> Inner;
    internal DoubleDoubleDoubleStageA(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, Unit>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, Unit>> next = Inner.Invoke(arg);
      return new DoubleDoubleStageB(next);
    }
  }

  /// <summary>
  /// Third step of the SextDoubleStage chain; after this call, three doubles are still owed.
  /// </summary>
  [Serializable]
  internal sealed class QuadDoubleStage : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> Inner;
    internal QuadDoubleStage(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> next = Inner.Invoke(arg);
      return new DoubleDoubleDoubleStageA(next);
    }
  }

  /// <summary>
  /// Second step of the SextDoubleStage chain, taking five doubles in total.
  /// </summary>
  [Serializable]
  internal sealed class QuintDoubleStage : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> Inner;
    internal QuintDoubleStage(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> next = Inner.Invoke(arg);
      return new QuadDoubleStage(next);
    }
  }

  /// <summary>
  /// Entry stage of a six-double curried function. Invoke(1.0) applies the wrapped function to 1.0
  /// and returns a QuintDoubleStage; five more single-double calls, through QuadDoubleStage,
  /// DoubleDoubleDoubleStageA, DoubleDoubleStageB and DoubleStageD, reach Unit.
  /// </summary>
  [Serializable]
  internal sealed class SextDoubleStage : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> Inner;
    internal SextDoubleStage(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> next = Inner.Invoke(arg);
      return new QuintDoubleStage(next);
    }
  }

  /// <summary>
  /// Final stage of the second six-double chain, which starts at SextDoubleStageB.
  /// </summary>
  [Serializable]
  internal sealed class DoubleStageE : FSharpFunc<double, Unit> {
    public FSharpFunc<double, Unit> Inner;
    internal DoubleStageE(FSharpFunc<double, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(double arg) {
      return Inner.Invoke(arg);
    }
  }

  /// <summary>
  /// Fifth step of the SextDoubleStageB chain; wraps its result in DoubleStageE.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleStageC : FSharpFunc<double, FSharpFunc<double, Unit>> {
    public FSharpFunc<double, FSharpFunc<double, Unit>> Inner;
    internal DoubleDoubleStageC(FSharpFunc<double, FSharpFunc<double, Unit>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, Unit> Invoke(double arg) {
      FSharpFunc<double, Unit> next = Inner.Invoke(arg);
      return new DoubleStageE(next);
    }
  }

  /// <summary>
  /// Fourth step of the SextDoubleStageB chain; wraps its result in DoubleDoubleStageC.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleDoubleStageB : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> Inner;
    internal DoubleDoubleDoubleStageB(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, Unit>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, Unit>> next = Inner.Invoke(arg);
      return new DoubleDoubleStageC(next);
    }
  }

  /// <summary>
  /// Third step of the SextDoubleStageB chain; it has the same shape as QuadDoubleStage but leads
  /// into DoubleDoubleDoubleStageB.
  /// </summary>
  [Serializable]
  internal sealed class DoubleDoubleDoubleStageC : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> Inner;
    internal DoubleDoubleDoubleStageC(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>> next = Inner.Invoke(arg);
      return new DoubleDoubleDoubleStageB(next);
    }
  }

  /// <summary>
  /// Second step of the SextDoubleStageB chain; wraps its result in DoubleDoubleDoubleStageC.
  /// </summary>
  [Serializable]
  internal sealed class QuintDoubleStageB : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> Inner;
    internal QuintDoubleStageB(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>> next = Inner.Invoke(arg);
      return new DoubleDoubleDoubleStageC(next);
    }
  }

  /// <summary>
  /// Entry stage of a second six-double chain with the same shape as SextDoubleStage. It uses the
  /// B, C, E wrappers instead, so six calls pass through QuintDoubleStageB,
  /// DoubleDoubleDoubleStageC, DoubleDoubleDoubleStageB, DoubleDoubleStageC and DoubleStageE.
  /// </summary>
  [Serializable]
  internal sealed class SextDoubleStageB : FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> {
    public FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> Inner;
    internal SextDoubleStageB(FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>>> inner) {
      this.Inner = inner;
    }
    public override FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> Invoke(double arg) {
      FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, FSharpFunc<double, Unit>>>>> next = Inner.Invoke(arg);
      return new QuintDoubleStageB(next);
    }
  }

  /// <summary>
  /// Single-stage wrapper for a string-consuming function; Invoke passes the string through and
  /// returns the wrapped function's Unit.
  /// </summary>
  [Serializable]
  internal sealed class StringActionStage : FSharpFunc<string, Unit> {
    public FSharpFunc<string, Unit> Inner;
    internal StringActionStage(FSharpFunc<string, Unit> inner) {
      this.Inner = inner;
    }
    public override Unit Invoke(string arg) {
      return Inner.Invoke(arg);
    }
  }

  [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1 })]
  internal static Task<int> runAsync(string workspace, string outputFile, string prismExe, string wpfFailFast, FSharpFunc<ObjectSweepRequest, Unit> request, CancellationToken cancellationToken) {
    // The state machine is a struct, so every input is copied into its fields before Start. Start
    // runs the first step on the calling thread at once, and any field set later would not be seen
    // by that step.
    RunAsyncStateMachine stateMachine = default(RunAsyncStateMachine);
    stateMachine.workspace = workspace;
    stateMachine.outputFile = outputFile;
    stateMachine.prismExe = prismExe;
    stateMachine.wpfFailFast = wpfFailFast;
    stateMachine.request = request;
    stateMachine.cancellationToken = cancellationToken;
    // The builder must exist inside Data before Start, because the running state machine reports
    // its result and its awaits through this same builder.
    stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<int>.Create();
    stateMachine.Data.MethodBuilder.Start(ref stateMachine);
    // The caller gets the builder's task, which finishes with the int result once the state
    // machine sets it or fails with the exception it records.
    return stateMachine.Data.MethodBuilder.Task;
  }

  /// <summary>
  /// Public entry point for the sweep command; it returns the shared AnalyzeCommand object itself,
  /// so changes to that object show up everywhere.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Command command {
    get {
      return AnalysisCommandDefinitions.AnalyzeCommand;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Command AuxiliaryCommand {
    get {
      return AnalysisCommandDefinitions.CheckCommand;
    }
  }

  /// <summary>
  /// The setter replaces the shared ReportCommand in AnalysisCommandDefinitions, not a local copy,
  /// so every later reader of either name gets the new value.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Command ActiveCommand {
    get {
      return AnalysisCommandDefinitions.ReportCommand;
    }
    set {
      AnalysisCommandDefinitions.ReportCommand = value;
    }
  }

  /// <summary>
  /// The positional value that SweepCommandHandler passes to runAsync as the workspace.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Argument<string> WorkspaceArgument {
    get {
      return AnalysisCommandDefinitions.FilePathArgument;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.Outline.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> OutlineOption {
    get {
      return AnalysisCommandDefinitions.StrictOption;
    }
  }

  /// <summary>
  /// Like the other settable properties here, assigning this replaces IgnoreWarningsOption for all
  /// code that reads it through AnalysisCommandDefinitions.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> FirstFlagOption {
    get {
      return AnalysisCommandDefinitions.IgnoreWarningsOption;
    }
    set {
      AnalysisCommandDefinitions.IgnoreWarningsOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.Scroll.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> ScrollOption {
    get {
      return AnalysisCommandDefinitions.SkipCacheOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> SecondFlagOption {
    get {
      return AnalysisCommandDefinitions.FailFastOption;
    }
    set {
      AnalysisCommandDefinitions.FailFastOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.Sample; SampleValidator rejects values below 1 when it
  /// is attached to this option.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<int> SampleOption {
    get {
      return AnalysisCommandDefinitions.DepthOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<int> FirstCountOption {
    get {
      return AnalysisCommandDefinitions.MaxErrorsOption;
    }
    set {
      AnalysisCommandDefinitions.MaxErrorsOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.SystemInfo.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> SystemInfoOption {
    get {
      return AnalysisCommandDefinitions.IncludeTestsOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> ThirdFlagOption {
    get {
      return AnalysisCommandDefinitions.ShowTimingsOption;
    }
    set {
      AnalysisCommandDefinitions.ShowTimingsOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.Git.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> GitOption {
    get {
      return AnalysisCommandDefinitions.ParallelOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> FourthFlagOption {
    get {
      return AnalysisCommandDefinitions.VerifyOption;
    }
    set {
      AnalysisCommandDefinitions.VerifyOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator and clamped at zero before being stored as request.LogLines.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<int> LogLinesOption {
    get {
      return AnalysisCommandDefinitions.JobsOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<int> SecondCountOption {
    get {
      return AnalysisCommandDefinitions.BatchSizeOption;
    }
    set {
      AnalysisCommandDefinitions.BatchSizeOption = value;
    }
  }

  /// <summary>
  /// Read by RequestPopulator into request.RowCosts.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> RowCostsOption {
    get {
      return AnalysisCommandDefinitions.NoCacheOption;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<bool> FifthFlagOption {
    get {
      return AnalysisCommandDefinitions.QuietAnalysisOption;
    }
    set {
      AnalysisCommandDefinitions.QuietAnalysisOption = value;
    }
  }

  /// <summary>
  /// Its string value becomes the prismExe argument of runAsync.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<string> PrismExeOption {
    get {
      return AnalysisCommandDefinitions.RulesetOption;
    }
  }

  /// <summary>
  /// Its string value becomes the outputFile argument of runAsync.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<string> OutputFileOption {
    get {
      return AnalysisCommandDefinitions.SeverityOption;
    }
  }

  /// <summary>
  /// Its string value becomes the wpfFailFast argument of runAsync.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static Option<string> WpfFailFastOption {
    get {
      return AnalysisCommandDefinitions.OutputFormatOption;
    }
  }

  /// <summary>
  /// Settable list of options that reads and writes DefaultOptions in AnalysisCommandDefinitions; a
  /// new list replaces the shared one for every reader.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static FSharpList<Option> OptionList {
    get {
      return AnalysisCommandDefinitions.DefaultOptions;
    }
    set {
      AnalysisCommandDefinitions.DefaultOptions = value;
    }
  }

  [CompilationMapping(SourceConstructFlags.Value)]
  internal static FSharpList<Option> AlternateOptionList {
    get {
      return AnalysisCommandDefinitions.ExtraOptions;
    }
    set {
      AnalysisCommandDefinitions.ExtraOptions = value;
    }
  }

  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal partial struct RunAsyncStateMachine : IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<int>> {
    /// <summary>
    /// Holds the method builder that owns the task returned by runAsync; the explicit interface
    /// Data property reads and replaces this same field.
    /// </summary>
    public Microsoft.FSharp.Control.TaskStateMachineData<int> Data;

    /// <summary>
    /// Tells the resumable code where to continue after an await completes.
    /// </summary>
    public int ResumptionPoint;

    public string workspace;

    public string outputFile;

    public string prismExe;

    public string wpfFailFast;

    public FSharpFunc<ObjectSweepRequest, Unit> request;

    public CancellationToken cancellationToken;

    /// <summary>
    /// Values that runAsync's steps compute are kept as fields so they survive each suspension and
    /// resumption of the struct.
    /// </summary>
    public FileInfo fileInfo;

    public ObjectSweepRequest sweep;

    public RemoteServer prism;

    /// <summary>
    /// One awaiter field is kept for each awaited task type, so a pending await can be resumed with
    /// its result after the state machine is re-entered.
    /// </summary>
    public TaskAwaiter<PrismForALStatus> awaiter;

    /// <summary>
    /// Two string enumerators are held here so that iteration can continue across awaits.
    /// </summary>
    public System.Collections.Generic.IEnumerator<string> resource;

    public System.Collections.Generic.IEnumerator<string> PageEnumerator;

    public TaskAwaiter<PrismForALStatus> awaiter0;

    public TaskAwaiter<FSharpOption<RemoteServer>> awaiter1;

    /// <summary>
    /// Forwards to the builder so that it can track the boxed copy of this struct, which is the
    /// copy that keeps running after the first suspension.
    /// </summary>
    public void SetStateMachine(IAsyncStateMachine state) {
      Data.MethodBuilder.SetStateMachine(state);
    }

    /// <summary>
    /// Explicit interface members expose the same ResumptionPoint and Data fields to the
    /// resumable-state-machine machinery; they add no state of their own.
    /// </summary>
    int Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<int>>.ResumptionPoint {
      get {
        return ResumptionPoint;
      }
    }

    Microsoft.FSharp.Control.TaskStateMachineData<int> Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<Microsoft.FSharp.Control.TaskStateMachineData<int>>.Data {
      get {
        return Data;
      }
      set {
        Data = value;
      }
    }
  }

  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [Serializable]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ArgumentFailureHandler {
    /// <summary>
    /// Ignores the ArgumentResult and always returns 1.
    /// </summary>
    internal static int Invoke(ArgumentResult _arg1) {
      return 1;
    }
  }

  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [Serializable]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SampleValidator {
    /// <summary>
    /// GetValueOrDefault yields the parsed int, and any value below 1 adds a parse error. For
    /// example, 0 or -3 fails and 1 passes. The error is attached to the parse result rather than
    /// thrown.
    /// </summary>
    internal static void Invoke(OptionResult result) {
      if (result.GetValueOrDefault<int>() < 1) {
        result.AddError("--sample takes a whole number of 1 or more");
      }
    }
  }

  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [Serializable]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ArgumentSuccessHandler {
    /// <summary>
    /// Ignores the ArgumentResult and always returns 0.
    /// </summary>
    internal static int Invoke(ArgumentResult _arg2) {
      return 0;
    }
  }

  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [Serializable]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SweepCommandHandler {
    /// <summary>
    /// The populator captures the ParseResult so that the option values can be copied onto the
    /// request later, when runAsync applies the function, rather than at this point.
    /// </summary>
    internal static Task<int> Invoke(ParseResult parseResult, CancellationToken ct) {
      // The four strings are read here in runAsync's parameter order (workspace, output file,
      // prism exe, wpf fail-fast), and ct is forwarded unchanged.
      FSharpFunc<ObjectSweepRequest, Unit> request = new RequestPopulator(parseResult);
      return runAsync(parseResult.GetValue(WorkspaceArgument), parseResult.GetValue(OutputFileOption), parseResult.GetValue(PrismExeOption), parseResult.GetValue(WpfFailFastOption), request, ct);
    }
  }

  [Serializable]
  internal sealed class RequestPopulator : FSharpFunc<ObjectSweepRequest, Unit> {
    public ParseResult parseResult;
    [DebuggerNonUserCode]
    internal RequestPopulator(ParseResult parseResult) {
      this.parseResult = parseResult;
    }
    /// <summary>
    /// Mutates the ObjectSweepRequest in place, overwriting each listed field with the parsed
    /// value. Fields not listed keep whatever the caller set.
    /// </summary>
    public override Unit Invoke(ObjectSweepRequest request) {
      request.Outline = parseResult.GetValue(OutlineOption);
      request.Scroll = parseResult.GetValue(ScrollOption);
      request.Sample = parseResult.GetValue(SampleOption);
      request.SystemInfo = parseResult.GetValue(SystemInfoOption);
      request.Git = parseResult.GetValue(GitOption);
      ObjectSweepRequest sweepRequest = request;
      // A requested count of zero or less is stored as 0, and a positive count is kept. For
      // example, -5 becomes 0 and 200 stays 200.
      int requestedLogLines = parseResult.GetValue(LogLinesOption);
      int logLines;
      if (0 < requestedLogLines) {
        logLines = requestedLogLines;
      } else {
        logLines = 0;
      }
      sweepRequest.LogLines = logLines;
      request.RowCosts = parseResult.GetValue(RowCostsOption);
      // F# represents unit as null, so this null is the normal Unit result and not a missing
      // value.
      return null;
    }
  }
}
