using System.Xml.Linq;

namespace Vallavan.PrismCmd
{
    public static partial class TelemetryConsent
    {
        /// <summary>The setting the desktop program saves the user's consent choice in.</summary>
        internal const string ConsentSetting = "HasUserConsent";

        /// <summary>
        /// The consent stated in a .NET user settings document
        /// (configuration/userSettings/&lt;SettingsSection&gt;/setting); a missing section or
        /// setting, or a value that is not a boolean, denies.
        /// </summary>
        internal static bool isAllowedIn(XDocument document)
        {
            XElement section = document.Root?.Element("userSettings")?.Element(SettingsSection);
            if (section == null)
                return false;
            var consent = trySetting(section, ConsentSetting);
            return consent != null && consent.Value;
        }
    }
}
