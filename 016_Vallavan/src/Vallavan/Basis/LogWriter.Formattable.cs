using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;

namespace Vallavan.Basis;

public partial class LogWriter
{
  /// <summary>An empty program for the logger, at the level, with the optional error attached.</summary>
  public LogWriter(ILogger logger, LogEventLevel level, FSharpOption<Exception>? error)
  {
    this.logger = logger;
    this.level = level;
    this.error = error;
    this.program = new List<LogInstr>();
  }

  /// <summary>
  /// The program as a message template and its property values: text and layout are rendered
  /// into the template, each variable becomes a placeholder and adds its value, in order.
  /// </summary>
  public Tuple<string, object?[]> Formattable
  {
    get
    {
      var sb = new System.Text.StringBuilder();
      var vars = new Dictionary<string, int>();
      var indent = new FSharpRef<int>(0);
      var lastNewline = new FSharpRef<bool>(true);
      var values = new List<object?>();
      foreach (var instr in program)
      {
        if (instr is LogInstr.Var v) values.Add(v.item.value);
        App.Formatting.LogTextFormatter.RenderInstruction(sb, vars, indent, lastNewline, instr);
      }
      return Tuple.Create(sb.ToString(), values.ToArray());
    }
  }
}
