/*
 * Names what a workspace is opened from and turns that name into a file provider. FromFilePath
 * sorts a path on disk into one of the first four cases, or into an error that tells the kind the
 * path was taken for. Type and WorkspaceFileName give the kind and the name for display.
 * CreateFileProviderAsync builds, when its async runs, the provider through which later loading
 * reads files. Values have structural equality by case and payload, so the same source opened
 * twice compares equal.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What a workspace is opened from: a folder, a .code-workspace file (and how strictly its folders must exist), one package (.app), one AL file (with its module folder), or a file provider.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class WorkspaceSourceRef : IEquatable<WorkspaceSourceRef>, IStructuralEquatable
{
    /// <summary>
    /// Tag order must match caseNames, the Payload switch and the Type switch, which all index or
    /// branch by it.
    /// </summary>
    internal readonly int _tag;

    internal WorkspaceSourceRef(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Directory = 0;
        public const int WorkspaceFile = 1;
        public const int SinglePackage = 2;
        public const int SingleCompilationUnit = 3;
        public const int FileProvider = 4;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static WorkspaceSourceRef NewDirectory(FilePath item) => new Directory(item);
    public bool IsDirectory => _tag == 0;

    [Serializable]
    public sealed class Directory : WorkspaceSourceRef
    {
        internal readonly FilePath item;
        internal Directory(FilePath item) : base(0)
        {
            this.item = item;
        }
        public FilePath Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static WorkspaceSourceRef NewWorkspaceFile(FilePath item1, Strictness item2) => new WorkspaceFile(item1, item2);
    public bool IsWorkspaceFile => _tag == 1;

    [Serializable]
    public sealed class WorkspaceFile : WorkspaceSourceRef
    {
        internal readonly FilePath item1;
        /// <summary>
        /// Says how strictly the workspace file's listed folders must exist. FromFilePath always
        /// sets Relaxed.
        /// </summary>
        internal readonly Strictness item2;
        internal WorkspaceFile(FilePath item1, Strictness item2) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public FilePath Item1 => item1;
        public Strictness Item2 => item2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]

    public static WorkspaceSourceRef NewSinglePackage(FilePath item) => new SinglePackage(item);
    public bool IsSinglePackage => _tag == 2;

    [Serializable]
    public sealed class SinglePackage : WorkspaceSourceRef
    {
        internal readonly FilePath item;
        internal SinglePackage(FilePath item) : base(2)
        {
            this.item = item;
        }
        public FilePath Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]

    public static WorkspaceSourceRef NewSingleCompilationUnit(FilePath _modulePath, FilePath item2) => new SingleCompilationUnit(_modulePath, item2);
    public bool IsSingleCompilationUnit => _tag == 3;

    [Serializable]
    public sealed class SingleCompilationUnit : WorkspaceSourceRef
    {
        /// <summary>
        /// _modulePath is the module folder, exposed as modulePath, and item2 is the AL file
        /// itself. FromFilePath sets the folder to the file's parent.
        /// </summary>
        internal readonly FilePath _modulePath;
        internal readonly FilePath item2;
        internal SingleCompilationUnit(FilePath _modulePath, FilePath item2) : base(3)
        {
            this._modulePath = _modulePath;
            this.item2 = item2;
        }
        public FilePath modulePath => _modulePath;
        public FilePath Item2 => item2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]

    public static WorkspaceSourceRef NewFileProvider(IFileProvider item) => new FileProvider(item);
    public bool IsFileProvider => _tag == 4;

    [Serializable]
    public sealed class FileProvider : WorkspaceSourceRef
    {
        /// <summary>
        /// A provider that is already built, and CreateFileProviderAsync returns it unchanged.
        /// </summary>
        internal readonly IFileProvider item;
        internal FileProvider(IFileProvider item) : base(4)
        {
            this.item = item;
        }
        public IFileProvider Item => item;
    }

    /// <summary>
    /// SingleCompilationUnit contributes both paths. Two sources naming the same file under
    /// different module folders are therefore unequal.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Directory)this).item },
        1 => new object[] { ((WorkspaceFile)this).item1, ((WorkspaceFile)this).item2 },
        2 => new object[] { ((SinglePackage)this).item },
        3 => new object[] { ((SingleCompilationUnit)this)._modulePath, ((SingleCompilationUnit)this).item2 },
        4 => new object[] { ((FileProvider)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Directory", "WorkspaceFile", "SinglePackage", "SingleCompilationUnit", "FileProvider" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(WorkspaceSourceRef obj, IEqualityComparer comp)
    {
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(WorkspaceSourceRef obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is WorkspaceSourceRef other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is WorkspaceSourceRef other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>The kind of source, as recent items and the start-up show it.</summary>
    public WorkspaceSourceType Type => _tag switch
    {
        0 => WorkspaceSourceType.Directory,
        1 => WorkspaceSourceType.CodeWorkspaceFile,
        2 => WorkspaceSourceType.PackageFile,
        3 => WorkspaceSourceType.CompilationUnitFile,
        _ => WorkspaceSourceType.FileProvider,
    };

    /// <summary>The file or folder the source is named by; None for a file provider.</summary>
    public FSharpOption<FileName> WorkspaceFileName => this switch
    {
        Directory d => FSharpOption<FileName>.Some(Vallavan.FileSystem.FileName.NewDirectory(d.item)),
        WorkspaceFile w => FSharpOption<FileName>.Some(Vallavan.FileSystem.FileName.NewFile(w.item1)),
        SinglePackage p => FSharpOption<FileName>.Some(Vallavan.FileSystem.FileName.NewFile(p.item)),
        SingleCompilationUnit c => FSharpOption<FileName>.Some(Vallavan.FileSystem.FileName.NewFile(c.item2)),
        _ => null,
    };

    /// <summary>
    /// The source named by a physical path: an existing folder, a .code-workspace file, a package
    /// (.app) or an AL file. Error carries the kind the path was taken for when it does not exist,
    /// and None when its kind is not known.
    /// </summary>
    public static FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>> FromFilePath(string path)
    {
        FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>> Found(WorkspaceSourceRef source) =>
            FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>>.NewOk(source);
        // Error holding the kind the path was taken for. It is used when the extension is known
        // but nothing exists at the path.
        FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>> Missing(WorkspaceSourceType type) =>
            FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>>.NewError(FSharpOption<WorkspaceSourceType>.Some(type));
        // Null, empty or blank paths give Error None, because no kind can be told.
        if (string.IsNullOrWhiteSpace(path))
        {
            return FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>>.NewError(null);
        }
        FilePath filePath = FilePath.New(new[] { path });
        // Folders are checked before extensions, so an existing folder whose name ends in a known
        // extension opens as a Directory.
        if (System.IO.Directory.Exists(path))
        {
            return Found(NewDirectory(filePath));
        }
        // A path with no extension matches none of the checks below and gives Error None.
        string extension = System.IO.Path.GetExtension(path);
        // Extensions are matched case-insensitively, so Build.CODE-WORKSPACE counts as a workspace
        // file. Any other extension leaves type null.
        WorkspaceSourceType? type =
            extension.Equals(".code-workspace", StringComparison.OrdinalIgnoreCase) ? WorkspaceSourceType.CodeWorkspaceFile
            : extension.Equals(PackageConstants.PackageFileExtension, StringComparison.OrdinalIgnoreCase) ? WorkspaceSourceType.PackageFile
            : extension.Equals(PackageConstants.ALCompilationUnitFileExtension, StringComparison.OrdinalIgnoreCase) ? WorkspaceSourceType.CompilationUnitFile
            : null;
        if (type == null)
        {
            return FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>>.NewError(null);
        }
        // Existence is checked only once the kind is known. A missing x.code-workspace gives Error
        // Some CodeWorkspaceFile, while a missing x.txt already gave Error None above.
        if (!System.IO.File.Exists(path))
        {
            return Missing(type.Value);
        }
        // Workspace files found this way always open with Relaxed strictness. For a compilation
        // unit file, its parent folder becomes the module path.
        return type.Value switch
        {
            WorkspaceSourceType.CodeWorkspaceFile => Found(NewWorkspaceFile(filePath, Strictness.Relaxed)),
            WorkspaceSourceType.PackageFile => Found(NewSinglePackage(filePath)),
            _ => Found(NewSingleCompilationUnit(filePath.Parent, filePath)),
        };
    }

    /// <summary>
    /// The file provider over the source, made when the async runs: a folder's files, a workspace
    /// file's folders, the folder of one package or AL file, or the given provider. Loading
    /// decides whether files are read on the calling thread (Synchronous by default).
    /// </summary>
    public FSharpAsync<IFileProvider> CreateFileProviderAsync(ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<bool> memoryCacheFiles, FSharpOption<bool> readOnly)
    {
        // None for loading means Synchronous. The value is fixed now, before the async is built.
        Synchronicity synchronicity = loading != null ? loading.Value : Synchronicity.Synchronous;
        WorkspaceSourceRef source = this;
        // Delay defers all work until the returned async is run, including folder reads and the
        // exception below. Building the async has no effect.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc(() =>
        {
            switch (source)
            {
                case WorkspaceFile w:
                    // Read access is granted on the folder that holds the workspace file, and the
                    // source's strictness is passed on to the parser.
                    return WorkspaceDefinitionParser.CreateWorkspaceFileProviderAsync(w.item1, w.item2, AccessControlToken.ReadAccessTo(w.item1.Parent.Name), synchronicity, logger);
                case FileProvider p:
                    // A given provider is returned unchanged, and no access token is made for it.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(p.item);
                default:
                    // Only Directory, SinglePackage and SingleCompilationUnit reach this branch,
                    // so the final cast always succeeds. A package is read through its parent
                    // folder, and an AL file through its module folder.
                    FilePath folder = source is Directory d ? d.item : source is SinglePackage s ? s.item.Parent : ((SingleCompilationUnit)source)._modulePath;
                    // The folder becomes a single workspace folder that accepts every file name,
                    // and read access is granted to that folder's name.
                    FSharpOption<IFileProvider> provider = Typex_WorkspaceDefintion.CreateFolderProvider(
                        new WorkspaceFolder(null, ".", folder), false, FileNameFilter.Accept, AccessControlToken.ReadAccessTo(folder.Name), synchronicity, logger);
                    // None means the folder could not be opened. It surfaces as
                    // DirectoryNotFoundException, carrying the folder's name, only when the async
                    // runs.
                    if (provider == null)
                    {
                        throw new System.IO.DirectoryNotFoundException("The workspace folder cannot be read: " + folder.Name);
                    }
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(provider.Value);
            }
        }));
    }

}

/// <summary>Functions over workspace sources.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_WorkspaceSourceRef
{
    /// <summary>The file provider over the source (see WorkspaceSourceRef.CreateFileProviderAsync).</summary>
    public static FSharpAsync<IFileProvider> ToFileProvider(WorkspaceSourceRef @this, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<bool> memoryCacheFiles, FSharpOption<bool> readOnly) =>
        @this.CreateFileProviderAsync(logger, loading, memoryCacheFiles, readOnly);
}
