using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    // One configuration layer's settings (user, workspace or module).
    // Known settings are stored as the value's json text (e.g. `700`,
    // `"slow"` or `[` ...); unknown settings carry their text as well.
    // A missing layer is represented as null everywhere.
    public sealed class SettingsLayer
    {
        private SettingsLayer(
            Dictionary<string, string> known,
            Dictionary<string, string> unknown,
            Dictionary<string, SettingNode> nodes)
        {
            Known = known;
            Unknown = unknown;
            Nodes = nodes;
        }

        public Dictionary<string, string> Known { get; }
        public Dictionary<string, string> Unknown { get; }
        // The nested part of a setting's value - for objects and lists.
        public Dictionary<string, SettingNode> Nodes { get; }

        internal static SettingsLayer Read(JsonElement settings)
        {
            var nodes = new Dictionary<string, SettingNode>();
            foreach (var property in settings.EnumerateObject())
            {
                // A null node means the value has no nested part to show; the property is still
                // read into Known or Unknown below.
                var node = SettingNode.FromJson(property.Value, property.Name);
                // Indexer assignment, so a repeated property name keeps the last node rather than
                // throwing.
                if (node != null) nodes[property.Name] = node;
            }
            return new SettingsLayer(
                AlSettingDefinitions.ExtractSettingValues(settings),
                AlSettingDefinitions.ExtractUnknownSettingValues(settings),
                nodes);
        }

        /// <summary>
        /// Known wins over Unknown when both hold the name; null when neither layer dictionary has
        /// it.
        /// </summary>
        internal string? ValueOf(string name)
            => Known.TryGetValue(name, out var value)
                ? value
                : Unknown.GetValueOrDefault(name);

        internal SettingNode? NodeOf(string name)
            => Nodes.GetValueOrDefault(name);

        // The message shown when the user's settings can't be read - an
        // oversized file gets its own message rather than "no settings".
        internal static string? UserSettingsError(string path)
        {
            // Only an IOException from reading the length is swallowed; the generic message is
            // then returned.
            try
            {
                var length = new FileInfo(path).Length;
                // 16777216 bytes is 16 MB; a 20,971,520-byte file reports "20.0 MB" (N1 rounds to
                // one decimal).
                if (length > 16777216L)
                {
                    return "Visual Studio Code user settings are "
                        + (length / 1024.0 / 1024.0).ToString("N1")
                        + " MB, more than Prism shows";
                }
            }
            catch (IOException)
            {
            }
            return "Could not read Visual Studio Code user settings";
        }
    }
}
