using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// How the running program is packaged: not at all, as the standard signed package, as a
/// development package, or signed by some other publisher.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PrismPackage
{
    internal readonly int _tag;

    private static readonly PrismPackage UnpackagedInstance = new PrismPackage(0);
    private static readonly PrismPackage StandardInstance = new PrismPackage(1);
    private static readonly PrismPackage DevelopmentInstance = new PrismPackage(2);
    private static readonly PrismPackage CompatInstance = new PrismPackage(3);

    internal PrismPackage(int _tag) => this._tag = _tag;

    public static PrismPackage Unpackaged => UnpackagedInstance;
    public static PrismPackage Standard => StandardInstance;
    public static PrismPackage Development => DevelopmentInstance;
    public static PrismPackage Compat => CompatInstance;

    public int Tag => _tag;

    public override string ToString() => _tag switch { 0 => "Unpackaged", 1 => "Standard", 2 => "Development", _ => "Compat" };
}
