namespace Vallavan.Prism.Mvvm.Helpers.Bindings;

using System.Diagnostics;

using Vallavan.Basis;

/// <summary>
/// Provides utility methods for configuring binding diagnostics verbosity and listeners.
/// </summary>
public static class BindingDiagnostics
{
    #region - Presets -

    /// <summary>
    /// Sets up a set of default trace listeners suitable for production scenarios.
    /// For WPF scenarios.
    /// </summary>
    public static void RegisterDefaultListeners()
    {
        // Called first so that the switch level is set before any listener is attached.
        EnsureTracingEnabled();

        // Every preset listener shares one filter, so all of them skip the same known failures.
        RegisterTelemetryListener(IgnoredBindingErrors.Filter);
        RegisterConsoleListener(IgnoredBindingErrors.Filter);
        RegisterGlobalMetricsListener(IgnoredBindingErrors.Filter);

        // Show the dialog only in a developer environment,
        // not for end users, in continuous integration or under automation
        if (PrismEnv.IsPotentialEndUserEnvironment == false
            && PrismEnv.IsContinuousIntegrationEnvironment == false
            && EnvironmentVariables.AutomationPipe.IsSome == false)
        {
            // The dialog blocks on user input, so it is only added where a developer is present to
            // answer it.
            RegisterDialogListener(IgnoredBindingErrors.Filter);
        }
    }

    /// <summary>
    /// Gets the shared global metrics collector for binding failures.
    /// </summary>
    public static IBindingFailureMetrics GlobalMetrics => MetricsTraceListener.GlobalInstance!;

    /// <summary>
    /// Registers a console listener to capture binding errors.
    /// </summary>
    /// <example>
    /// <code>
    /// RegisterConsoleListener(msg => !msg.Contains("IsSelected"));
    /// </code>
    /// </example>
    public static void RegisterConsoleListener(Predicate<string>? filter = default)
    {
        EnsureTracingEnabled();

        filter ??= _ => true; // do not ignore anything by default

        ConsoleTraceListener listener = new ConsoleTraceListener(filter);

        // Every call adds another listener, so registering twice reports each failure twice.
        PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
    }

    /// <summary>
    /// Registers a listener that breaks the debugger if an attached debugger is present.
    /// </summary>
    /// <example>
    /// <code>
    /// RegisterDebuggerBreakListener(msg => msg.Contains("MyTaskItem"));
    /// </code>
    /// </example>
    public static void RegisterDebuggerBreakListener(Predicate<string>? filter = default)
    {
        EnsureTracingEnabled();

        filter ??= _ => true; // do not ignore anything by default

        DebuggerBreakTraceListener listener = new DebuggerBreakTraceListener(filter);

        PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
    }

    /// <summary>
    /// Registers a listener that shows encountered binding errors in a dialog.
    /// </summary>
    /// <param name="filter">Optional predicate to include/exclude certain error messages.</param>
    public static void RegisterDialogListener(Predicate<string>? filter = default)
    {
        EnsureTracingEnabled();

        filter ??= _ => true; // do not ignore anything by default

        DialogTraceListener listener = new DialogTraceListener(filter);

        PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
    }

    /// <summary>
    /// Registers a listener that reports encountered binding errors to telemetry.
    /// </summary>
    /// <param name="filter">Optional predicate to include/exclude certain error messages.</param>
    public static void RegisterTelemetryListener(Predicate<string>? filter = default)
    {
        EnsureTracingEnabled();

        filter ??= _ => true; // do not ignore anything by default

        TelemetryTraceListener listener = new TelemetryTraceListener(filter);

        PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
    }

    /// <summary>
    /// Registers a listener that records metrics about encountered binding failures.
    /// </summary>
    /// <param name="filter">Optional predicate to include/exclude certain error messages.</param>
    /// <returns>The metrics recorded by the registered listener.</returns>
    public static IBindingFailureMetrics RegisterMetricsListener(Predicate<string>? filter = default)
    {
        EnsureTracingEnabled();

        filter ??= _ => true; // do not ignore anything by default

        MetricsTraceListener metrics = new MetricsTraceListener(filter);

        PresentationTraceSources.DataBindingSource.Listeners.Add(metrics);

        return metrics;
    }

    /// <summary>
    /// Registers a listener that records metrics about encountered binding failures to
    /// the shared global metrics instance.
    /// </summary>
    public static void RegisterGlobalMetricsListener(Predicate<string> filter)
    {
        EnsureTracingEnabled();

        // GlobalInstance can still be null after this call, so the listener is added only when an
        // instance exists.
        MetricsTraceListener.InitializeGlobalInstance(filter);
        MetricsTraceListener? metrics = MetricsTraceListener.GlobalInstance;

        if (metrics != null)
        {
            PresentationTraceSources.DataBindingSource.Listeners.Add(metrics);
        }
    }
    #endregion
    #region - Core -

    /// <summary>
    /// Not synchronized; concurrent first calls may both refresh the trace sources.
    /// </summary>
    private static bool tracingEnabled;

    /// <summary>
    /// Ensures tracing is enabled for WPF binding errors.
    /// </summary>
    private static void EnsureTracingEnabled()
    {
        if (tracingEnabled)
        {
            return;
        }

        tracingEnabled = true;

        // Refresh reloads trace settings from configuration, and the level is set afterwards so
        // that it applies.
        PresentationTraceSources.Refresh();
        // Error level lets binding failures through and drops lower-level binding traces.
        PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
    }

    #endregion
}
