/*
 * Exposes the app.json serializer options kept in PackageCacheAsync.AppJsonSettings and stores no
 * state of its own.
 */
using Vallavan.Workspace;
using System.Collections.Frozen;
using System.Text.Json;
using System.Text.Json.Serialization;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace Vallavan.Workspace
{
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class AlFolderAppJsonSerializer
    {
        /// <summary>
        /// Returns the instance fixed by the AppJsonSettings static constructor, and reading it
        /// runs that constructor first if it has not run yet.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::System.Text.Json.JsonSerializerOptions serializerOptions
        {
            get
            {
                return global::PackageCacheAsync.AppJsonSettings.SerializerOptions;
            }
        }

        /// <summary>
        /// Assigning here replaces ActiveOptions only. SerializerOptions keeps the instance
        /// captured at initialization, so after an assignment the two can differ.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::System.Text.Json.JsonSerializerOptions AppSerializerOptions
        {
            get
            {
                return global::PackageCacheAsync.AppJsonSettings.ActiveOptions;
            }

            set
            {
                global::PackageCacheAsync.AppJsonSettings.ActiveOptions = value;
            }
        }
    }
}
