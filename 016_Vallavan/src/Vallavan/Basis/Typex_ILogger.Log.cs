using System;
using Serilog;

namespace Vallavan.Basis;

public static partial class Typex_ILogger
{
    /// <summary>Logs a failure that was caught and dealt with (the work goes on) at warning level.</summary>
    public static void LogException(this ILogger @this, Exception ex, string messageTemplate, params object[] parameters) => @this.Warning(ex, messageTemplate, parameters);

    /// <summary>Logs a failure at error level.</summary>
    public static void LogError(this ILogger @this, Exception ex, string messageTemplate, params object[] parameters) => @this.Error(ex, messageTemplate, parameters);
}
