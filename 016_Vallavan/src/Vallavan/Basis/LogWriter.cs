/*
 * Collects a message as an ordered list of instructions (literal text, named variables with an
 * optional relation sign, and layout steps such as newlines and indents), then sends it to a
 * Serilog logger at a fixed level. The list is built through the ILogWriter members and sent
 * through WriteToLog or Dispose, which read the template and arguments from Formattable. After
 * Dispose, every member that calls checkDisposed throws. AtomicBool is a separate thread-safe flag
 * that stores 0 or 1 and changes it only through compare-and-exchange.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;

namespace Vallavan.Basis;

/// <summary>
/// An instruction to be performed when producing a log message.
/// </summary>
[StructLayout(LayoutKind.Auto)]
public class LogInstr
{
  /// <summary>
  /// Case discriminator: 0 is Text, 1 is Var, and 2 to 8 are the data-free layout cases; every Is
  /// property compares against it.
  /// </summary>
  internal readonly int _tag;

  internal LogInstr(int _tag)
  {
    this._tag = _tag;
  }

  public class Text :LogInstr
  {
    internal readonly string item;

    internal Text(string item) :base(0)
    {
      this.item = item;
    }

    public string Item => item;
  }

  public class Var :LogInstr
  {
    internal readonly LogVar item;

    internal Var(LogVar item) :base(1)
    {
      this.item = item;
    }

    public LogVar Item => item;
  }

  public static LogInstr NewText(string item) =>
    new LogInstr.Text(item);
  public static LogInstr NewVar(LogVar item) =>
    new LogInstr.Var(item);

  /// <summary>
  /// The layout cases carry no data, so each is one shared instance created once rather than per
  /// use.
  /// </summary>
  public static LogInstr Newline { get; } = new LogInstr(2);
  public static LogInstr EnsureNewline { get; } = new LogInstr(3);
  public static LogInstr Space { get; } = new LogInstr(4);
  public static LogInstr Indent { get; } = new LogInstr(5);
  public static LogInstr Tab { get; } = new LogInstr(6);
  public static LogInstr Unindent { get; } = new LogInstr(7);
  public static LogInstr Noindent { get; } = new LogInstr(8);

  public int Tag => _tag;

  public bool IsText => Tag == 0;
  public bool IsVar => Tag == 1;
  public bool IsNewline => Tag == 2;
  public bool IsEnsureNewline => Tag == 3;
  public bool IsSpace => Tag == 4;
  public bool IsIndent => Tag == 5;
  public bool IsTab => Tag == 6;
  public bool IsUnindent => Tag == 7;
  public bool IsNoindent => Tag == 8;
}

/// <summary>
/// A variable-value pair to be logged.
/// </summary>
/// <param name="id">Name of the variable.</param>
/// <param name="value">Value of the variable.</param>
/// <param name="op">
/// Operator used to relate the two.
/// </param>
public struct LogVar
{
  internal string id;
  internal object? value;
  /// <summary>
  /// ValueNone means no relation sign; otherwise it holds the single character placed between the
  /// name and the value.
  /// </summary>
  internal FSharpValueOption<char> op;

  public LogVar(string id, object? value, FSharpValueOption<char> op)
  {
    this.id = id;
    this.value = value;
    this.op = op;
  }

  public readonly string Id => id;
  public readonly object? Value => value;
  public readonly FSharpValueOption<char> Op => op;

  /// <summary>
  /// Of is the only factory that stores ValueNone; each other factory fixes one relation sign, for
  /// example Gt("n", 5) stores '&gt;'.
  /// </summary>
  public static LogInstr Of(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.ValueNone));
  public static LogInstr Eq(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.NewValueSome('=')));
  public static LogInstr Gt(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.NewValueSome('>')));
  public static LogInstr Lt(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.NewValueSome('<')));
  public static LogInstr GtEq(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.NewValueSome('≥')));
  public static LogInstr LtEq(string id, object? value) =>
    LogInstr.NewVar(new (id, value, FSharpValueOption<char>.NewValueSome('≤')));
}

/// <summary>
/// Accumulates a sequence of instructions, which can later
/// be used to produce a log message using the
/// <see cref="Serilog.ILogger.Write(LogEventLevel, string?, object?[])"/>
/// family of methods.
/// </summary>
public partial class LogWriter :IDisposable, ILogCommitter, ILogWriter
{
  /// Creates a new empty log writer to accumulate program instructions.
  public static ILogCommitter New(
    ILogger logger
  , LogEventLevel level
  , [OptionalArgument] FSharpOption<Exception>? error = null
  ) =>
    new LogWriter(logger, level, error);

  internal ILogger     logger;
  internal LogEventLevel level;
  internal FSharpOption<Exception>? error;
  /// <summary>
  /// Instructions are kept in call order, and that order is the order in which they are formatted.
  /// </summary>
  internal List<LogInstr> program;
  /// <summary>
  /// Set only by Dispose; once it is true, checkDisposed makes the other members throw.
  /// </summary>
  internal bool   disposed;

  #region ILogWriter

  /// <summary>
  /// Asks the logger whether it is enabled at the given level, independently of this writer's own
  /// level and accumulated program.
  /// </summary>
  bool ILogWriter.IsEnabled(LogEventLevel level)
  {
    checkDisposed();
    return logger.IsEnabled(level);
  }

  void ILogWriter.Write(params LogInstr[] instructions)
  {
    checkDisposed();
    program.AddRange(instructions);
  }

  void ILogWriter.Text(string str)
  {
    checkDisposed();
    program.Add(LogInstr.NewText(str));
  }

  void ILogWriter.Var(string id, object? value)
  {
    checkDisposed();
    program.Add(LogVar.Of(id, value));
  }

  void ILogWriter.WriteEquality(string id, object? value)
  {
    checkDisposed();
    program.Add(LogVar.Eq(id, value));
  }

  void ILogWriter.Newline()
  {
    checkDisposed();
    program.Add(LogInstr.Newline);
  }

  void ILogWriter.EnsureNewline()
  {
    checkDisposed();
    program.Add(LogInstr.EnsureNewline);
  }

  void ILogWriter.Space()
  {
    checkDisposed();
    program.Add(LogInstr.Space);
  }

  void ILogWriter.Tab()
  {
    checkDisposed();
    program.Add(LogInstr.Tab);
  }

  void ILogWriter.Indent()
  {
    checkDisposed();
    program.Add(LogInstr.Indent);
  }

  void ILogWriter.Unindent()
  {
    checkDisposed();
    program.Add(LogInstr.Unindent);
  }

  void ILogWriter.Noindent()
  {
    checkDisposed();
    program.Add(LogInstr.Noindent);
  }

  /// <summary>
  /// ToArray returns a copy, so callers cannot change the accumulated list through this property.
  /// </summary>
  LogInstr[] ILogWriter.Program
  {
    get
    {
      checkDisposed();
      return program.ToArray();
    }
  }

  #endregion

  #region ILogCommitter

  void ILogCommitter.WriteToLog()
  {
    checkDisposed();
    // Formattable supplies a pair: the message template first, then its property values in
    // matching order.
    var logFormattable = Formattable;
    string format = logFormattable.Item1;
    object?[] formatArgs = logFormattable.Item2;
    // An F# None option is represented as null, so both a missing error and None take the first
    // branch and log without an exception.
    switch(error)
    {
      case null: logger.Write(level,
        messageTemplate: format,
        propertyValues:  formatArgs
        );
        break;
      case FSharpOption<Exception> exn: logger.Write(level,
        exception: exn.Value,
        messageTemplate: format,
        propertyValues:  formatArgs
        );
        break;
    }
  }

  #endregion

  #region IDisposable

  /// <summary>
  /// Dispose sends the program to the log before setting disposed, so WriteToLog's own
  /// checkDisposed check still passes. A second Dispose does nothing.
  /// </summary>
  void IDisposable.Dispose()
  {
    if(!disposed)
    {
      (this as ILogCommitter).WriteToLog();
      disposed = true;
      // Clearing drops references to logged values once the message has been sent.
      program.Clear();
    }
  }

  #endregion

  internal void checkDisposed()
  {
    if(disposed)
    {
      throw new ObjectDisposedException(nameof(LogWriter));
    }
  }
}

[DebuggerDisplay("{State}")]
public sealed class AtomicBool
{
  /// <summary>
  /// Holds 1 for true and 0 for false; it is changed only through Interlocked, so concurrent
  /// setters cannot both succeed.
  /// </summary>
  internal int state;

  /// <summary>
  /// Volatile.Read makes sure a value written by another thread is seen.
  /// </summary>
  public bool State => Volatile.Read(ref state) == 1;

  public bool TrySet(bool newState) =>
    TrySet(ref state, newState);

  public bool TrySetTrue() =>
    TrySetTrue(ref state);

  public bool TrySetFalse() =>
    TrySetFalse(ref state);

  public override string ToString() =>
    State.ToString();

  /// <summary>
  /// This returns true only if this call flipped the value. For example, with state 0, TrySet(true)
  /// compares against 0, writes 1 and returns true; a repeat call sees 1, which is not 0, and
  /// returns false.
  /// </summary>
  public static bool TrySet(ref int location, bool newState)
  {
    int value = newState ? 1 : 0;
    int comparand = newState ? 0 : 1;
    return Interlocked.CompareExchange(ref location, value, comparand) == comparand;
  }

  /// <summary>
  /// This succeeds only on the transition from 0 to 1, so exactly one of several racing callers
  /// gets true.
  /// </summary>
  public static bool TrySetTrue(ref int location) =>
    Interlocked.CompareExchange(ref location, 1, 0) == 0;

  /// <summary>
  /// This mirrors TrySetTrue and succeeds only on the transition from 1 to 0.
  /// </summary>
  public static bool TrySetFalse(ref int location) =>
    Interlocked.CompareExchange(ref location, 0, 1) == 1;
}
