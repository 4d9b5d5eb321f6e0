using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;

namespace Vallavan.Basis;

public static partial class Typex_ILogger
{
    /// <summary><see cref="ErrorSafely"/> under a second name.</summary>
    public static void LogErrorSafely(ILogger @this, Exception ex, string messageTemplate, params object[] parameters) => ErrorSafely(@this, ex, messageTemplate, parameters);

    /// <summary><see cref="WriteTable"/> under a second name.</summary>
    public static void LogTable(ILogger @this, IEnumerable<object> items, FSharpOption<int> maxWidth, FSharpOption<LogEventLevel> level) => WriteTable(@this, items, maxWidth, level);

    /// <summary>Logs the exception at debug level (used where a failure is expected and harmless).</summary>
    public static void Debug(ILogger @this, Exception ex, string messageTemplate, params object[] parameters) => @this.Debug(ex, messageTemplate, parameters);
}
