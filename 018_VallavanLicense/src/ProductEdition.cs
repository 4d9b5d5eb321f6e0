/*
 * Says which product a licence key names, as a closed set of cases that callers tell apart by type
 * or by Tag. Only PrismForAL carries data: the edition wrapped by NewPrismForAL. The other two
 * cases are single shared instances, built once in static fields. IsTrial looks through the
 * wrapped edition to its profile, so it is false for the wrong-product and unknown cases without
 * consulting any profile.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

/// <summary>
/// The product a licence key names: this program (with its edition), the C/AL product (a key for the
/// wrong product), or a product this version does not know.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ProductEdition
{
    public static class Tags
    {
        public const int PrismForAL = 0;
        public const int WrongProductPrismForCAL = 1;
        public const int Unknown = 2;
    }

    /// <summary>
    /// These are the only instances of the two cases without data; the getters below always return
    /// these same objects.
    /// </summary>
    internal static readonly ProductEdition _unique_WrongProductPrismForCAL = new _WrongProductPrismForCAL();
    internal static readonly ProductEdition _unique_Unknown = new _Unknown();

    internal ProductEdition()
    {
    }

    public abstract int Tag { get; }

    /// <summary>
    /// Builds a new wrapper on every call, and the shown class does not override Equals. Two keys
    /// for the same edition are therefore distinct objects, so compare their Item rather than the
    /// wrappers.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ProductEdition NewPrismForAL(PrismForALEdition item) => new PrismForAL(item);

    public static ProductEdition WrongProductPrismForCAL { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_WrongProductPrismForCAL; }

    public static ProductEdition Unknown { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_Unknown; }

    public bool IsPrismForAL => this is PrismForAL;

    /// <summary>True for a key of this program whose edition's profile is a trial.</summary>
    public bool IsTrial => this is PrismForAL edition && edition.item.Profile.IsTrial;

    [Serializable]
    public class PrismForAL : ProductEdition
    {
        internal readonly PrismForALEdition item;

        internal PrismForAL(PrismForALEdition item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public PrismForALEdition Item => item;

        public override int Tag => Tags.PrismForAL;

        /// <summary>
        /// Prints the edition through PrismForALEdition.ToString; for example, the trial edition
        /// gives "PrismForAL StandardTrial".
        /// </summary>
        public override string ToString() => "PrismForAL " + item;
    }

    [Serializable]
    public class _WrongProductPrismForCAL : ProductEdition
    {
        internal _WrongProductPrismForCAL()
        {
        }

        public override int Tag => Tags.WrongProductPrismForCAL;

        public override string ToString() => "WrongProductPrismForCAL";
    }

    [Serializable]
    public class _Unknown : ProductEdition
    {
        internal _Unknown()
        {
        }

        public override int Tag => Tags.Unknown;

        public override string ToString() => "Unknown";
    }
}
