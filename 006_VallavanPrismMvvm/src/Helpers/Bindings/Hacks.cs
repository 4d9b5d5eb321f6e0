using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Diagnostics;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    public static class Hacks {

        /// <summary>
        /// Force enables <see cref="System.Windows.Diagnostics.BindingDiagnostics.BindingFailed"/> events.
        /// </summary>
        /// <remarks>
        /// Should be faster than setting the environment variable <c>WPF_BINDING_DIAGNOSTICS=1</c>
        /// and avoids transpile-time warnings for AOT.
        /// </remarks>
        public static void BreakOnWpfDiagnosticsBindingFailed() {
            ForceEnableWpfBindingDiagnostics_HACK();
            // Binding failures are only traced at Error level or above, so lower-severity binding
            // messages stay silent.
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;

            // Reads the environment variable and app switch once; the result is discarded and has
            // no effect on what follows.
            _ = AreWpfBindingDiagnosticsConditionsSatisfiedNow;

            // Every binding failure stops an attached debugger; the handler is never removed, so
            // calling this twice breaks twice per failure.
            System.Windows.Diagnostics.BindingDiagnostics.BindingFailed += delegate {
                Debugger.Break();
            };
        }

        /// <summary>
        /// False when the variable is absent or not exactly "1", or when diagnostics are disabled
        /// by the app switch.
        /// </summary>
        static bool AreWpfBindingDiagnosticsConditionsSatisfiedNow
            => !IsWpfDiagnosticsDisabled.GetValueOrDefault() && WpfBindingDiagnosticsEnvironmentVariable.GetValueOrDefault();

        static bool? WpfBindingDiagnosticsEnvironmentVariable => Environment.GetEnvironmentVariable("WPF_BINDING_DIAGNOSTICS") switch {
            null => null,
            "1" => true,
            _ => false,
        };

        static bool? IsWpfDiagnosticsDisabled {
            // Null when the switch was never set, which the caller treats as not disabled.
            get => AppContext.TryGetSwitch("Switch.System.Windows.Diagnostics.DisableDiagnostics", out var disabled) ? disabled : null;
        }

        static bool IsWpfInternalBindingDiagnosticsEnabled_HACK
            => typeof(System.Windows.Diagnostics.BindingDiagnostics).GetProperty("IsEnabled", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(default) as bool? ?? false;

        /// <summary>
        /// Each member is set by reflection and skipped silently if its name is not found, so this
        /// may do nothing without any error.
        /// </summary>
        static void ForceEnableWpfBindingDiagnostics_HACK() {
            var type = typeof(System.Windows.Diagnostics.BindingDiagnostics);
            type.GetProperty("IsEnabled", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(default, true);
            // The pending list is left null: its lock is a static readonly field that cannot be set once
            // the type is initialized, and without a pending list failures go straight to the handlers.
        }
    }
}
