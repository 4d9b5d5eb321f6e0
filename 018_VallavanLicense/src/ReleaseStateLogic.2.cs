using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

public static partial class ReleaseStateLogic
{
    /// <summary>
    /// Compares two versions field by field over their defined fields; a field one version lacks
    /// counts as 0, so 1.2.3 and 1.2.3.0 are the same version.
    /// </summary>
    public static int compareVersions(Version a, Version b)
    {
        FSharpList<int> x = fields(a), y = fields(b);
        while (!x.IsEmpty || !y.IsEmpty)
        {
            int fieldA = x.IsEmpty ? 0 : x.Head, fieldB = y.IsEmpty ? 0 : y.Head;
            if (fieldA != fieldB)
                return fieldA < fieldB ? -1 : 1;
            x = x.IsEmpty ? x : x.Tail;
            y = y.IsEmpty ? y : y.Tail;
        }
        return 0;
    }

    internal sealed partial class VersionMatchFilter
    {
        /// <summary>A release passes when it is newer than the filter's version.</summary>
        public override bool Invoke(PublishedRelease release) => compareVersions(release.version, version) > 0;
    }
}
