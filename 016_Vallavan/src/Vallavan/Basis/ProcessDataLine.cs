/*
 * Models what a running process produces as an F# union with one sealed subclass per case. Cases
 * are built through the New* factories and told apart by Tag, whose values the Tags constants fix.
 * A reader switches on Tag, or tests IsStandardOutput, and casts to the case to read Item. No
 * equality is overridden, so two lines with the same text are distinct objects and are not Equal.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>One event of a running process as a line: its start (the process id), a line of standard output or error, or its exit (the exit code).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ProcessDataLine
{
    public static class Tags
    {
        public const int Started = 0;
        public const int StandardOutput = 1;
        public const int StandardError = 2;
        public const int Exit = 3;
    }

    /// <summary>
    /// The constructor is internal, so types outside this assembly cannot add cases.
    /// </summary>
    internal ProcessDataLine() { }

    public abstract int Tag { get; }

    public static ProcessDataLine NewStarted(int item) => new Started(item);
    public static ProcessDataLine NewStandardOutput(string item) => new StandardOutput(item);
    public static ProcessDataLine NewStandardError(string item) => new StandardError(item);
    public static ProcessDataLine NewExit(int item) => new Exit(item);

    /// <summary>
    /// Only standard output has such a test; the other cases are checked through Tag.
    /// </summary>
    public bool IsStandardOutput => Tag == Tags.StandardOutput;

    [Serializable]
    public sealed class Started : ProcessDataLine
    {
        internal readonly int item;
        internal Started(int item) => this.item = item;
        public override int Tag => Tags.Started;
        public int Item => item;
    }

    [Serializable]
    public sealed class StandardOutput : ProcessDataLine
    {
        internal readonly string item;
        internal StandardOutput(string item) => this.item = item;
        public override int Tag => Tags.StandardOutput;
        public string Item => item;
    }

    [Serializable]
    public sealed class StandardError : ProcessDataLine
    {
        internal readonly string item;
        internal StandardError(string item) => this.item = item;
        public override int Tag => Tags.StandardError;
        public string Item => item;
    }

    [Serializable]
    public sealed class Exit : ProcessDataLine
    {
        internal readonly int item;
        internal Exit(int item) => this.item = item;
        public override int Tag => Tags.Exit;
        public int Item => item;
    }
}
