/*
 * Holds the name and JSON settings of a config file, both set once by the static constructor. The
 * name is built from the two path segments ".prism-al" and "config.json". The options read JSON
 * loosely, accepting camelCase or any-case names, trailing commas, duplicate properties and quoted
 * numbers. They write indented output that leaves out null values.
 */
using Vallavan;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using System.Collections.Frozen;
using System.Text.Json;
using System.Text.Json.Serialization;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace PackageCacheAsync
{
    internal static class ConfigFile
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Vallavan.FileSystem.FileName ConfigFileName;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.Json.JsonSerializerOptions ConfigOptions;

        /// <summary>
        /// ConfigVersion is not assigned here, so it starts at 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int ConfigVersion;

        static ConfigFile()
        {
            ConfigFileName =
              Vallavan.FileSystem.FileName.NewFile(Vallavan.FileSystem.FilePath.New(new string[2] { ".prism-al", "config.json" }));
            ConfigOptions = new System.Text.Json.JsonSerializerOptions();
            // The settings below go to the ConfigOptions instance created just above.
            ConfigOptions.PropertyNamingPolicy =
              System.Text.Json.JsonNamingPolicy.CamelCase;
            ConfigOptions.AllowTrailingCommas = true;
            ConfigOptions.AllowDuplicateProperties = true;
            ConfigOptions.PropertyNameCaseInsensitive = true;
            // A number written as a string, such as "3", is read into a numeric property as 3.
            ConfigOptions.NumberHandling =
              System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString;
            ConfigOptions.DefaultIgnoreCondition =
              System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull;
            // A converter in this list is consulted before the built-in ones for the types it
            // handles.
            ConfigOptions.Converters.Add(new
            Vallavan.Workspace.AlFolderConfigSerialization.JsonAlFolderConfigConverter());
            ConfigOptions.WriteIndented = true;
        }
    }
}
