/*
 * Serves an MCP resource that returns, as JSON, the AL source files of one loaded workspace module
 * and the objects each file defines. GetModuleFiles checks workspace readiness, parses the GUID,
 * and looks the module up in the provider's symbols. It then keeps the compilation-unit files of
 * that module and maps each one through ModuleFileEntryMapper, dropping files that map to nothing.
 * The kept entries are sorted by virtual path and wrapped in ModuleFilesInfo for serialization.
 * Both record types are immutable and give F#-style structural equality, hashing and ordering over
 * all their fields.
 */
namespace Vallavan.Services.ModelContextProtocol.Resources
{
    using global::ModelContextProtocol.Server;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Vallavan.Services.ModelContextProtocol.Tools;

    /// <summary>
    /// Represents a source file within a module.
    /// </summary>
    [Description("A source file in a module.")]
    public sealed class ModuleFileEntry : IEquatable<ModuleFileEntry>, IStructuralEquatable, IComparable<ModuleFileEntry>, IComparable, IStructuralComparable
    {
        internal string virtualPath;
        internal FSharpOption<string> physicalPath;
        internal FSharpList<FileObjectEntry> objects;

        /// <summary>
        /// Stores its arguments without checks. A null virtualPath is tolerated by hashing and
        /// comparison, but objects must be non-null because those members call methods on it.
        /// </summary>
        public ModuleFileEntry(string virtualPath, FSharpOption<string> physicalPath, FSharpList<FileObjectEntry> objects)
        {
            this.virtualPath = virtualPath;
            this.physicalPath = physicalPath;
            this.objects = objects;
        }

        /// <summary>Path in Prism for AL's virtual file system: the only address a packaged file has. It is not a filesystem path, so joining it to the workspace root does not yield an existing path. <c>location_to_prism_path</c> accepts this form verbatim.</summary>
        [Description("Path in Prism for AL's virtual file system, and the only address a packaged file has. Not a filesystem path: joining it to the workspace root yields a path that does not exist. location_to_prism_path accepts this form verbatim.")]
        [System.Text.Json.Serialization.JsonPropertyName("virtualPath")]
        [System.Text.Json.Serialization.JsonPropertyOrder(0)]
        public string VirtualPath => virtualPath;

        /// <summary>Filesystem path to the .al file. Present only for Workspace-origin modules; a file packaged in a .app has none and is addressed by its <c>virtualPath</c>.</summary>
        [Description("Filesystem path to the .al file. Present only for Workspace-origin modules; a file inside a package has none and is addressed by its virtualPath.")]
        [System.Text.Json.Serialization.JsonPropertyName("physicalPath")]
        [System.Text.Json.Serialization.JsonPropertyOrder(1)]
        public FSharpOption<string> PhysicalPath => physicalPath;

        /// <summary>AL objects defined in this file.</summary>
        [Description("AL objects defined in this file.")]
        [System.Text.Json.Serialization.JsonPropertyName("objects")]
        [System.Text.Json.Serialization.JsonPropertyOrder(2)]
        public FSharpList<FileObjectEntry> Objects => objects;

        public override string ToString()
        {
            // The option and list are formatted through their own ToString, so this text is for
            // diagnostics only and is not the JSON form.
            return $"ModuleFileEntry {{ VirtualPath = {this.VirtualPath}, PhysicalPath = {this.PhysicalPath}, Objects = {this.Objects} }}";
        }

        /// <summary>
        /// Uses F# generic comparison for the option and list fields, so comparing nested
        /// FileObjectEntry values follows their own IComparable implementations.
        /// </summary>
        public int CompareTo(ModuleFileEntry obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type; a null argument
        /// becomes a null entry, and the overload below returns 1 for it.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ModuleFileEntry)obj);
        }

        /// <summary>
        /// Fields are compared in declaration order and the first difference decides the result;
        /// any entry sorts after null.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ModuleFileEntry)obj;
            if (other == null)
            {
                return 1;
            }
            // Ordinal comparison uses UTF-16 code units rather than culture rules, so "B.al"
            // (0x42) sorts before "a.al" (0x61). GetModuleFiles sorts with the same ordinal order.
            int result = string.CompareOrdinal(virtualPath, other.virtualPath);
            if (result != 0)
            {
                return result;
            }
            // The supplied comparer is used for the option field and the list only; virtualPath
            // above is always compared ordinally.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, physicalPath, other.physicalPath);
            if (result != 0)
            {
                return result;
            }
            return objects.CompareTo((object)other.objects, comp);
        }

        /// <summary>
        /// Fields are folded in reverse declaration order. Equal entries give equal hashes under
        /// the same comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = CombineHash(hash, objects.GetHashCode(comp));
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, physicalPath));
            // The string hash is randomized per process on .NET Core, so these hash values must
            // not be persisted or compared across runs.
            hash = CombineHash(hash, virtualPath == null ? 0 : virtualPath.GetHashCode());
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality under the given comparer. virtualPath is still compared ordinally,
        /// whatever comparer is passed.
        /// </summary>
        public bool Equals(ModuleFileEntry obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(virtualPath, obj.virtualPath)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, physicalPath, obj.physicalPath)
                && objects.Equals((object)obj.objects, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ModuleFileEntry other && Equals(other, comp);
        }

        /// <summary>
        /// The ER intrinsics use F#'s equivalence-relation semantics, which treat NaN as equal to
        /// itself. This keeps Equals consistent with GetHashCode when entries are used as
        /// dictionary keys.
        /// </summary>
        public bool Equals(ModuleFileEntry obj)
        {
            return obj != null
                && string.Equals(virtualPath, obj.virtualPath)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(physicalPath, obj.physicalPath)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(objects, obj.objects);
        }

        public override bool Equals(object obj)
        {
            return obj is ModuleFileEntry other && Equals(other);
        }

        /// <summary>
        /// Mixes the running hash with shifts of 6 left and 2 right before adding the value and the
        /// constant. For example, hash 0 and value 5 give -1640531527 + 5 = -1640531522.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }
    }

    /// <summary>
    /// Represents information about a module's source files.
    /// </summary>
    [Description("Source files for a module.")]
    public sealed class ModuleFilesInfo : IEquatable<ModuleFilesInfo>, IStructuralEquatable, IComparable<ModuleFilesInfo>, IComparable, IStructuralComparable
    {
        internal string moduleId;
        internal string moduleName;
        /// <summary>
        /// Stored separately from files, and the constructor does not check that it equals
        /// files.Length. GetModuleFiles keeps the two in step by passing the list's length.
        /// </summary>
        internal int fileCount;
        internal FSharpList<ModuleFileEntry> files;

        public ModuleFilesInfo(string moduleId, string moduleName, int fileCount, FSharpList<ModuleFileEntry> files)
        {
            this.moduleId = moduleId;
            this.moduleName = moduleName;
            this.fileCount = fileCount;
            this.files = files;
        }

        /// <summary>Module ID (GUID).</summary>
        [Description("Module ID (GUID).")]
        [System.Text.Json.Serialization.JsonPropertyName("moduleId")]
        [System.Text.Json.Serialization.JsonPropertyOrder(0)]
        public string ModuleId => moduleId;

        /// <summary>Module name.</summary>
        [Description("Module name.")]
        [System.Text.Json.Serialization.JsonPropertyName("moduleName")]
        [System.Text.Json.Serialization.JsonPropertyOrder(1)]
        public string ModuleName => moduleName;

        /// <summary>Number of AL source files.</summary>
        [Description("Number of AL source files in this module.")]
        [System.Text.Json.Serialization.JsonPropertyName("fileCount")]
        [System.Text.Json.Serialization.JsonPropertyOrder(2)]
        public int FileCount => fileCount;

        /// <summary>Source files in the module.</summary>
        [Description("AL source files in the module with their objects.")]
        [System.Text.Json.Serialization.JsonPropertyName("files")]
        [System.Text.Json.Serialization.JsonPropertyOrder(3)]
        public FSharpList<ModuleFileEntry> Files => files;

        public override string ToString()
        {
            return $"ModuleFilesInfo {{ ModuleId = {this.ModuleId}, ModuleName = {this.ModuleName}, FileCount = {this.FileCount}, Files = {this.Files} }}";
        }

        public int CompareTo(ModuleFilesInfo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ModuleFilesInfo)obj);
        }

        /// <summary>
        /// Ordering is by moduleId, then moduleName, then fileCount, then the file list, with the
        /// first difference deciding the result. A null other sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ModuleFilesInfo)obj;
            if (other == null)
            {
                return 1;
            }
            int result = string.CompareOrdinal(moduleId, other.moduleId);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(moduleName, other.moduleName);
            if (result != 0)
            {
                return result;
            }
            result = fileCount.CompareTo(other.fileCount);
            if (result != 0)
            {
                return result;
            }
            return files.CompareTo((object)other.files, comp);
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, like ModuleFileEntry. Each string
        /// contributes 0 when it is null.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = CombineHash(hash, files.GetHashCode(comp));
            hash = CombineHash(hash, fileCount);
            hash = CombineHash(hash, moduleName == null ? 0 : moduleName.GetHashCode());
            hash = CombineHash(hash, moduleId == null ? 0 : moduleId.GetHashCode());
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is applied to the file list only; both strings are compared ordinally and
        /// fileCount by value.
        /// </summary>
        public bool Equals(ModuleFilesInfo obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(moduleId, obj.moduleId)
                && string.Equals(moduleName, obj.moduleName)
                && fileCount == obj.fileCount
                && files.Equals((object)obj.files, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ModuleFilesInfo other && Equals(other, comp);
        }

        public bool Equals(ModuleFilesInfo obj)
        {
            return obj != null
                && string.Equals(moduleId, obj.moduleId)
                && string.Equals(moduleName, obj.moduleName)
                && fileCount == obj.fileCount
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(files, obj.files);
        }

        public override bool Equals(object obj)
        {
            return obj is ModuleFilesInfo other && Equals(other);
        }

        /// <summary>
        /// Same mixing step as ModuleFileEntry.CombineHash, so both types combine hashes the same
        /// way.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }
    }

    /// <summary>File-related operations for MCP workspace modules.</summary>
    [McpServerResourceType]
    public sealed partial class ModuleFilesResource
    {
        /// <summary>
        /// Source of both the readiness state and the symbol table. Symbols is read on each request
        /// rather than cached here.
        /// </summary>
        internal IMcpWorkspaceProvider workspaceProvider;

        public ModuleFilesResource(IMcpWorkspaceProvider workspaceProvider)
        {
            this.workspaceProvider = workspaceProvider;
        }

        /// <summary>
        /// The {moduleId} segment of the URI template is bound to the method's moduleId parameter
        /// as a raw string, so it must be parsed before use.
        /// </summary>
        [McpServerResource(
            UriTemplate = "mcp://workspace/modules/{moduleId}/files",
            Name = "workspace_modules_files",
            Title = "Module Files",
            MimeType = "application/json")]
        [Description("Per-module file listing: all .al source files in a workspace module with their contained AL objects (kind, name, and ID). The moduleId URI parameter must be a GUID; one that names no loaded module returns a not-found document naming list_modules.")]
        public string GetModuleFiles(string moduleId)
        {
            // A non-null option carries a ready-made JSON body for the not-ready state. It is
            // returned before Symbols is touched.
            var round = ResourceReadiness.tryNotReadyJson("Module files", workspaceProvider);
            if (round != null)
            {
                return round.Value;
            }
            var symbols = workspaceProvider.Symbols;
            var guid = Guid.Empty;
            // An unparsable id skips the lookup and yields null (None). For example, "abc" and a
            // valid GUID naming no module both produce the same not-found document.
            var moduleOpt = Guid.TryParse(moduleId, out guid) ? symbols.TryGetModule(guid) : null;
            if (moduleOpt == null)
            {
                return ResourceNotFound.json($"No module with ID '{moduleId}' is loaded in this workspace. Call 'list_modules' to obtain the module GUIDs this workspace serves.", null);
            }
            var m = moduleOpt.Value;
            var allFiles = symbols.CompilationUnitFiles;
            // Keeps only files whose ModuleId matches the module, then drops those the mapper
            // turns into None. The remaining entries are sorted by VirtualPath with ordinal rules,
            // so the listing order is deterministic.
            var moduleFiles = ListModule.OfSeq(
                allFiles
                    .Where(cuf => cuf.ModuleId == m.Id)
                    .Select(cuf => ModuleFileEntryMapper(cuf))
                    .Where(entry => entry != null)
                    .Select(entry => entry.Value)
                    .OrderBy(f => f.VirtualPath, StringComparer.Ordinal));
            // Format null is the "D" form, which is lowercase, hyphenated and without braces. An
            // id requested as "{ABCD…}" is therefore reported in its normalized lowercase form.
            var info = new ModuleFilesInfo(
                m.Id.ToString(null, CultureInfo.InvariantCulture),
                m.Name,
                moduleFiles.Length,
                moduleFiles);
            // Serialization follows the JsonPropertyName and JsonPropertyOrder attributes on the
            // record properties.
            return ResourceSerializer.toJson(info);
        }
    }
}
