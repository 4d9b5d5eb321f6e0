using System;
using System.Collections.Generic;

namespace Vallavan.FileSystem;

public sealed partial class FilePathEqualityComparer
{
    /// <summary>Compares path text as the comparison says.</summary>
    public FilePathEqualityComparer(PathComparison comparison)
    {
        this.strComp = comparison.StringComparer;
    }
}

/// <summary>File names equal when they are of one kind and their paths are equal by the path comparer.</summary>
public sealed class FileNameEqualityComparer : EqualityComparer<FileName>
{
    internal readonly IEqualityComparer<FilePath> pathComparer;

    internal FileNameEqualityComparer(IEqualityComparer<FilePath> pathComparer)
    {
        this.pathComparer = pathComparer;
    }

    public static IEqualityComparer<FileName> New(IEqualityComparer<FilePath> pathComparer) => new FileNameEqualityComparer(pathComparer);

    public override bool Equals(FileName x, FileName y) => x.Tag == y.Tag && pathComparer.Equals(x.Path, y.Path);

    public override int GetHashCode(FileName fileName) => HashCode.Combine(fileName.Tag, pathComparer.GetHashCode(fileName.Path));
}
