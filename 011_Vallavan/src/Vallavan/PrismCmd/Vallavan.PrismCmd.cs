using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.PrismCmd
{
    /// <summary>Reads telemetry consent from an operator-mirrored settings file.</summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class TelemetryConsent
    {
        /// <summary>The settings section that telemetry settings live under.</summary>
        [Literal]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public const string SettingsSection = "Vallavan.Prism.PrismSettings";

        /// <summary>Where the mirrored settings file is read from.</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static string mirroredSettingsFile
        {
            get
            {
                return CommandDefinitions.TelemetryShipperWorkflows.UserConfigPath;
            }
        }

        /// <summary>
        /// The value of the setting named 'name' inside 'section', if the file
        /// states one that parses as a boolean ('true'/'false',
        /// case-insensitively). 'None' when the setting is absent or
        /// unparseable — the caller falls back to its own default rather than
        /// guessing which way an unreadable value should go.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        internal static FSharpOption<bool> trySetting(XElement section, string name)
        {
            // Names are compared with ordinal, case-sensitive equality. If several settings share
            // a name, the first one in document order wins.
            var setting = section.Elements($"setting")
                                 .ToList()
                                 .Find(setting => setting.Attribute($"name") is XAttribute attribute && string.Equals(attribute.Value, name));
            // Returning null is the F# representation of 'None' for an option.
            if((setting == null)) return null;
            var value = setting.Element($"value");
            if((value == null)) return null;
            // Surrounding whitespace is trimmed first, so " true " parses; "yes" or "1" give
            // 'None'.
            if(bool.TryParse(value.Value.Trim(), out var parsed)) return FSharpOption<bool>.Some(parsed);
            return null;
        }

        /// <summary>
        /// Decide whether telemetry is allowed by the given settings file. A missing,
        /// unreadable or malformed file denies it.
        /// </summary>
        public static bool isAllowed(string settingsFile)
        {
            try
            {
                // A missing file denies without attempting a load. Any exception from loading or
                // evaluating the document, including a race where the file disappears after the
                // existence check, is caught below and also denies.
                return File.Exists(settingsFile) && isAllowedIn(XDocument.Load(settingsFile));
            }
            catch(Exception)
            {
                // unreadable or malformed: deny
                return false;
            }
        }
    }
}
