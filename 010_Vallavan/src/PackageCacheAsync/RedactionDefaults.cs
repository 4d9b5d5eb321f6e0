/*
 * Holds static redaction defaults: lowercase key-name lists for secrets, spell-check word
 * settings, backend API key settings and token color settings, plus a set of excluded keys taken
 * from WorkspaceRecorderRedaction.ExceptionList. It also holds a SecretMasker that is built only
 * when first requested. The static constructor builds two kinds of JSON options: local ones that
 * this class configures itself, and shared ones copied from WorkspaceRecorderRedaction.
 */
namespace PackageCacheAsync
{
    static class RedactionDefaults
    {
        /// <summary>
        /// Every entry is lowercase and has no separators such as underscores, hyphens or dots.
        /// </summary>
        internal static readonly string[] SecretKeyNames =
             [
                 "apikey",
                 "apitoken",
                 "accesskey",
                 "secretkey",
                 "secret",
                 "password",
                 "passphrase",
                 "credential",
                 "credentials",
                 "token",
                 "accesstoken",
                 "refreshtoken",
                 "bearer",
                 "sastoken",
                 "privatekey",
                 "clientsecret",
                 "connectionstring",
                 "authorization"
             ];

        /// <summary>
        /// These are full dotted setting names in lowercase, not bare key fragments like those in
        /// SecretKeyNames.
        /// </summary>
        internal static readonly string[] CSpellWordSettingKeys =
             [
                 "cspell.userwords",
                 "cspell.ignorewords",
                 "cspell.words"
             ];

        internal static readonly string[] BackendApiKeySettings =
             [
                 "objectidninja.backendapikey",
                 "objectidninja.backendapikeypoll"
             ];

        /// <summary>
        /// The list is built by consing onto Empty, so "editor.tokencolorcustomizations" comes
        /// first and the semantic variant second.
        /// </summary>
        internal static readonly global::Microsoft.FSharp.Collections.FSharpList<global::System.String> TokenColorSettingKeys = global::Microsoft.FSharp.Collections.FSharpList<global::System.String>.Cons("editor.tokencolorcustomizations", global::Microsoft.FSharp.Collections.FSharpList<global::System.String>.Cons("editor.semantictokencolorcustomizations", global::Microsoft.FSharp.Collections.FSharpList<global::System.String>.Empty));
        /// <summary>
        /// Building an FSharpSet from ExceptionList collapses any duplicate entries into one.
        /// </summary>
        internal static readonly global::Microsoft.FSharp.Collections.FSharpSet<global::System.String> ExcludedSettingKeys = new global::Microsoft.FSharp.Collections.FSharpSet<System.String>((global::System.Collections.Generic.IEnumerable<System.String>)global::Vallavan.Workspace.Recorder.WorkspaceRecorderRedaction.ExceptionList);
        /// <summary>
        /// The factory instance is called when Value is first read, so no SecretMasker exists until
        /// then.
        /// </summary>
        internal static readonly global::System.Lazy<global::Microsoft.Security.Utilities.SecretMasker> SecretMaskerLazy = global::Microsoft.FSharp.Control.LazyExtensions.Create<global::Microsoft.Security.Utilities.SecretMasker>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.Security.Utilities.SecretMasker>)(object)global::Vallavan.Workspace.Recorder.WorkspaceRecorderRedaction.SecretMaskerFactory.Instance);
        /// <summary>
        /// JsonDocumentOptions is a struct, so the shared field and JsonParseOptions are separate
        /// values, and changing one does not change the other.
        /// </summary>
        internal static readonly global::System.Text.Json.JsonDocumentOptions SharedJsonParseOptions;
        internal static global::System.Text.Json.JsonDocumentOptions JsonParseOptions;
        internal static readonly global::System.Text.Json.JsonWriterOptions SharedJsonWriteOptions;
        internal static global::System.Text.Json.JsonWriterOptions JsonWriteOptions;
        internal static int PlaceholderCounter;

        /// <summary>
        /// The static constructor runs once, before the first access to any member of this class.
        /// </summary>
        static RedactionDefaults()
        {
            {
                global::System.Text.Json.JsonDocumentOptions jdo = default;
                JsonParseOptions = jdo;
                // With comments skipped and trailing commas allowed, input such as `{"a": 1, //
                // note` followed by `}` parses instead of throwing JsonException.
                JsonParseOptions.CommentHandling = global::System.Text.Json.JsonCommentHandling.Skip;
                JsonParseOptions.AllowTrailingCommas = true;
                // The shared options come from WorkspaceRecorderRedaction unchanged and do not get
                // the Skip and trailing-comma settings above.
                SharedJsonParseOptions = global::Vallavan.Workspace.Recorder.WorkspaceRecorderRedaction.ActiveDocumentOptions;
            }
            {
                global::System.Text.Json.JsonWriterOptions jwo = default;
                JsonWriteOptions = jwo;
                // Only the local writer options are set to indented output.
                JsonWriteOptions.Indented = true;
                SharedJsonWriteOptions = global::Vallavan.Workspace.Recorder.WorkspaceRecorderRedaction.ActiveWriterOptions;
            }
        }
    }
}
