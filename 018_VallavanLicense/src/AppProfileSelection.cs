using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// Which application profile a key asks for: the one of its edition, or, for a trial key, also the
/// profile derived from the AL app ID the key names.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class AppProfileSelection
{
    internal static readonly AppProfileSelection _unique_EditionProfile = new _EditionProfile();

    internal AppProfileSelection()
    {
    }

    public abstract int Tag { get; }

    public static AppProfileSelection EditionProfile { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_EditionProfile; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AppProfileSelection NewIncludeAppIdDerivedProfile(Guid appId) => new IncludeAppIdDerivedProfile(appId);

    [Serializable]
    public class _EditionProfile : AppProfileSelection
    {
        internal _EditionProfile()
        {
        }

        public override int Tag => 0;

        public override string ToString() => "EditionProfile";
    }

    [Serializable]
    public class IncludeAppIdDerivedProfile : AppProfileSelection
    {
        internal readonly Guid appId;

        internal IncludeAppIdDerivedProfile(Guid appId)
        {
            this.appId = appId;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Guid AppId => appId;

        public override int Tag => 1;

        public override string ToString() => "IncludeAppIdDerivedProfile " + appId;
    }
}
