/*
 * Builds the shared app.json serializer options once, in the static constructor. The instance is
 * stored in ActiveOptions and configured through AlFolderAppJsonSerializer.AppSerializerOptions,
 * which reads and writes that same field. It is then also kept in SerializerOptions.
 */
using Vallavan.Workspace;
using System.Collections.Frozen;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace PackageCacheAsync
{
    internal static class AppJsonSettings
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.Json.JsonSerializerOptions SerializerOptions;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static System.Text.Json.JsonSerializerOptions ActiveOptions;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int Generation;

        static AppJsonSettings()
        {
            // ActiveOptions must be assigned first, because each following line reads it back
            // through AppSerializerOptions. Setup must also finish before these options serialize
            // anything, since JsonSerializerOptions rejects changes after first use.
            ActiveOptions = new System.Text.Json.JsonSerializerOptions();
            Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions.PropertyNamingPolicy =
              System.Text.Json.JsonNamingPolicy.CamelCase;
            Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions.AllowTrailingCommas = true;
            Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions.AllowDuplicateProperties = true;
            Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions.PropertyNameCaseInsensitive = true;
            Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions.WriteIndented = true;
            SerializerOptions = Vallavan.Workspace.AlFolderAppJsonSerializer.AppSerializerOptions;
        }
    }
}
