using System.Xml.Linq;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// Saves the consent choice as the setting HasUserConsent of the section
/// Vallavan.Prism.PrismSettings in the user settings file that the command line reads it from.
/// </summary>
public sealed class TelemetryConsentSettings(string settingsFile) : ITelemetryConsent
{
    const string Section = "Vallavan.Prism.PrismSettings";
    const string Setting = "HasUserConsent";

    XDocument Load() =>
        File.Exists(settingsFile) ? XDocument.Load(settingsFile) : new XDocument(new XElement("configuration"));

    static XElement Child(XElement parent, string name)
    {
        var child = parent.Element(name);
        if (child is null) parent.Add(child = new XElement(name));
        return child;
    }

    XElement? Find(XDocument document) =>
        document.Root?.Element("userSettings")?.Element(Section)?.Elements("setting")
                .FirstOrDefault(setting => (string?)setting.Attribute("name") == Setting);

    /// <summary>
    /// The saved choice; null while none is saved (or the value is not a boolean).
    /// </summary>
    bool? Choice => Find(Load())?.Element("value") is { } value && bool.TryParse(value.Value.Trim(), out var choice) ? choice : null;

    public bool HasChoice => Choice is not null;

    public bool IsAllowed => Choice == true;

    public event EventHandler? Saved;

    public void SaveConsentChoice(bool hasUserConsent)
    {
        var document = Load();
        var setting = Find(document);
        if (setting is null)
        {
            setting = new XElement("setting", new XAttribute("name", Setting), new XAttribute("serializeAs", "String"));
            Child(Child(document.Root!, "userSettings"), Section).Add(setting);
        }
        Child(setting, "value").Value = hasUserConsent ? "True" : "False";
        Directory.CreateDirectory(Path.GetDirectoryName(settingsFile)!);
        document.Save(settingsFile);
        Saved?.Invoke(this, EventArgs.Empty);
    }
}
