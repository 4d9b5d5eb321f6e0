using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace.Recorder;

/// <summary>
/// What a persisted recording holds, as read back: the recorded tree of folders, file references
/// and package cache paths, and the workspace options the recording was made with.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class DataTypes
{
    /// <summary>Anything that holds recorded entries.</summary>
    public interface IFileContainer
    {
        FSharpList<DirectoryContent> Contents { get; }
    }

    /// <summary>The entries of one recorded level, in document order.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DirectoryContents : IFileContainer
    {
        public DirectoryContents(FSharpList<DirectoryContent> contents)
        {
            Contents = contents;
        }

        public FSharpList<DirectoryContent> Contents { get; }
    }

    /// <summary>A recorded folder: its name (a virtual path) and its entries.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Directory : IFileContainer
    {
        public Directory(string name, DirectoryContents contents)
        {
            Name = name;
            Entries = contents;
        }

        public string Name { get; }

        public DirectoryContents Entries { get; }

        public FSharpList<DirectoryContent> Contents => Entries.Contents;
    }

    /// <summary>
    /// A recorded file: its name (the virtual path it is written back to), what kind of file it is,
    /// and the SHA-256 of its recorded content.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FileRef
    {
        public FileRef(string name, WorkspaceRecorderFileKind fileKind, string sha256)
        {
            Name = name;
            FileKind = fileKind;
            Sha256 = sha256;
        }

        public string Name { get; }

        public WorkspaceRecorderFileKind FileKind { get; }

        public string Sha256 { get; }

        public string OutputVirtualPath => Name;
    }

    /// <summary>
    /// A package cache path setting as recorded: the settings file it came from, the path as
    /// written, the folder it resolved to, whether another recorded path already covers it, and
    /// the entries recorded under it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AlPackageCachePath : IFileContainer
    {
        public AlPackageCachePath(string source, string name, string resolvedName, bool subsumed, DirectoryContents inner)
        {
            Source = source;
            Name = name;
            ResolvedName = resolvedName;
            Subsumed = subsumed;
            Inner = inner;
        }

        public string Source { get; }

        public string Name { get; }

        public string ResolvedName { get; }

        public bool Subsumed { get; }

        public DirectoryContents Inner { get; }

        public FSharpList<DirectoryContent> Contents => Inner.Contents;
    }

    /// <summary>One recorded entry: a folder, a file reference or a package cache path.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class DirectoryContent : IFileContainer
    {
        internal DirectoryContent()
        {
        }

        public static DirectoryContent NewDirectory(DataTypes.Directory item) => new Directory(item);

        public static DirectoryContent NewFileRef(DataTypes.FileRef item) => new FileRef(item);

        public static DirectoryContent NewAlPackageCachePath(DataTypes.AlPackageCachePath item) => new AlPackageCachePath(item);

        /// <summary>The entry's name; two entries of the same name are the same entry.</summary>
        public abstract string Name { get; }

        public abstract FSharpList<DirectoryContent> Contents { get; }

        public sealed class Directory : DirectoryContent
        {
            internal readonly DataTypes.Directory item;

            internal Directory(DataTypes.Directory item)
            {
                this.item = item;
            }

            public DataTypes.Directory Item => item;

            public override string Name => item.Name;

            public override FSharpList<DirectoryContent> Contents => item.Contents;
        }

        public sealed class FileRef : DirectoryContent
        {
            internal readonly DataTypes.FileRef item;

            internal FileRef(DataTypes.FileRef item)
            {
                this.item = item;
            }

            public DataTypes.FileRef Item => item;

            public override string Name => item.Name;

            public override FSharpList<DirectoryContent> Contents => FSharpList<DirectoryContent>.Empty;
        }

        public sealed class AlPackageCachePath : DirectoryContent
        {
            internal readonly DataTypes.AlPackageCachePath item;

            internal AlPackageCachePath(DataTypes.AlPackageCachePath item)
            {
                this.item = item;
            }

            public DataTypes.AlPackageCachePath Item => item;

            public override string Name => item.Name;

            public override FSharpList<DirectoryContent> Contents => item.Contents;
        }
    }

    /// <summary>
    /// The workspace options a recording was made with; either may be absent from older
    /// recordings.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class WorkspaceOptions : IComparable
    {
        public WorkspaceOptions(FSharpValueOption<PackageResolutionDepth> packageResolutionDepth, FSharpValueOption<bool> isResolvingModulesUsingPackageCache)
        {
            PackageResolutionDepth = packageResolutionDepth;
            IsResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        }

        public FSharpValueOption<PackageResolutionDepth> PackageResolutionDepth { get; }

        public FSharpValueOption<bool> IsResolvingModulesUsingPackageCache { get; }

        /// <summary>Absent sorts first; the depth decides before the flag.</summary>
        public int CompareTo(object obj)
        {
            var other = (WorkspaceOptions)obj;
            if (other is null)
            {
                return 1;
            }
            int c = compare(PackageResolutionDepth, other.PackageResolutionDepth, (a, b) => a.CompareTo(b));
            return c != 0 ? c : compare(IsResolvingModulesUsingPackageCache, other.IsResolvingModulesUsingPackageCache, (a, b) => a.CompareTo(b));
        }

        private static int compare<T>(FSharpValueOption<T> a, FSharpValueOption<T> b, Func<T, T, int> cmp) =>
            a.IsSome ? (b.IsSome ? cmp(a.Item, b.Item) : 1) : (b.IsSome ? -1 : 0);
    }
}
