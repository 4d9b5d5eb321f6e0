using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace FileQueries
{
    /// <summary>
    /// Path mappings of a down provider: a caller's path goes into the inner store with the down
    /// path in front (the name mappers), an inner path comes back without it (InputPathMapper).
    /// </summary>
    internal static class DownFileProviderMappers
    {
        [Serializable]
        internal abstract class ToInnerMapper : FSharpFunc<FilePath, FilePath>
        {
            public DownFileProvider @this;
            internal ToInnerMapper(DownFileProvider @this) { this.@this = @this; }
            public override FilePath Invoke(FilePath path) => @this.resolveInput(path);
        }

        [Serializable] internal sealed class ExistsNameMapper : ToInnerMapper { internal ExistsNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class TryGetNameMapper : ToInnerMapper { internal TryGetNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class OpenReadNameMapper : ToInnerMapper { internal OpenReadNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class OpenWriteNameMapper : ToInnerMapper { internal OpenWriteNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class CreateNameMapper : ToInnerMapper { internal CreateNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class MoveSourceNameMapper : ToInnerMapper { internal MoveSourceNameMapper(DownFileProvider @this) : base(@this) { } }
        [Serializable] internal sealed class DeleteNameMapper : ToInnerMapper { internal DeleteNameMapper(DownFileProvider @this) : base(@this) { } }

        /// <summary>An inner path read relative to the down provider again.</summary>
        [Serializable]
        internal sealed class InputPathMapper : FSharpFunc<FilePath, FilePath>
        {
            public DownFileProvider @this;
            internal InputPathMapper(DownFileProvider @this) { this.@this = @this; }
            public override FilePath Invoke(FilePath path) => @this.resolveOutput(path);
        }

        /// <summary>A listed name with its path mapped.</summary>
        [Serializable]
        internal sealed class InputListMapper : FSharpFunc<FileName, FileName>
        {
            public FSharpFunc<FilePath, FilePath> mapper;
            internal InputListMapper(FSharpFunc<FilePath, FilePath> mapper) { this.mapper = mapper; }
            public override FileName Invoke(FileName fileName) => FileNameModule.Map(mapper, fileName);
        }
    }

    /// <summary>Event and name filters of the access-restricting providers.</summary>
    internal static class AccessFilters
    {
        /// <summary>Passes the events about names the token may read.</summary>
        [Serializable]
        internal sealed class ReadAccessFilter : FSharpFunc<FileProviderEvent, bool>
        {
            public AccessControlFileProvider @this;
            internal ReadAccessFilter(AccessControlFileProvider @this) { this.@this = @this; }
            public override bool Invoke(FileProviderEvent e) => @this.accessToken.Allows(Vallavan.Basis.AccessControl.Read);
        }
    }

    internal static class PathFilters
    {
        /// <summary>Passes the events about names inside the restricted path.</summary>
        [Serializable]
        internal sealed class PathVisibilityFilter : FSharpFunc<FileProviderEvent, bool>
        {
            public PathRestrictedFileProvider @this;
            internal PathVisibilityFilter(PathRestrictedFileProvider @this) { this.@this = @this; }
            public override bool Invoke(FileProviderEvent e) => @this.isAccessibleFileName(e.FileName);
        }

        /// <summary>Passes the names inside the restricted path.</summary>
        [Serializable]
        internal sealed class FileNameAccessFilter : FSharpFunc<FileName, bool>
        {
            public PathRestrictedFileProvider @this;
            internal FileNameAccessFilter(PathRestrictedFileProvider @this) { this.@this = @this; }
            public override bool Invoke(FileName fileName) => @this.isAccessibleFileName(fileName);
        }
    }
}
