namespace Vallavan.Basis
{
    using global::System;
    using global::System.Collections.Generic;
    using global::Microsoft.FSharp.Core;
    
    
    /// <summary>
    /// <para>A bit position within one half of a <see cref="BitVector128" />.</para>
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.Struct]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
    internal readonly struct HalfRegionIndex : global::System.IEquatable<HalfRegionIndex>, global::System.Collections.IStructuralEquatable, global::System.IComparable<HalfRegionIndex>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Region comes first in ordering: CompareTo looks at it before Position.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Basis.HalfRegion Half;
        
        /// <summary>
        /// Bit offset inside the chosen half, not inside the whole vector.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int Position;
        
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        internal int Index
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.Position;
            }
        }
        
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        internal global::Vallavan.Basis.HalfRegion Region
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.Half;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(global::Vallavan.Basis.HalfRegionIndex))]
        internal HalfRegionIndex(global::Vallavan.Basis.HalfRegion region, int index)
        {
            this.Half = region;
            this.Position = index;
        }
        
        /// <summary>
        /// A string representation of this data structure suitable for debugging purposes.
        /// </summary>
        /// <returns>A debug-purpose string.</returns>
        public override string ToString()
        {
            // Formats with the F# "%+A" printer, so the text shows field names and values. It is
            // for debugging only and has no stable format.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.HalfRegionIndex, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.HalfRegionIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Basis.HalfRegionIndex>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(global::Vallavan.Basis.HalfRegionIndex obj)
        {
            int num;
            global::Vallavan.Basis.HalfRegion region = this.Half;
            global::Vallavan.Basis.HalfRegion region2 = obj.Half;
            // Regions are compared by their underlying byte value as unsigned numbers. Reordering
            // the members of HalfRegion would change how these indices sort.
            num = ((uint)((byte)region) > (uint)((byte)region2) ? 1 : 0) - ((uint)((byte)region) < (uint)((byte)region2) ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                int num2 = this.Position;
                int num3 = obj.Position;
                // Positions are compared only when both regions are equal. This gives a
                // region-major order: every position in a lower-valued region sorts first.
                return ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            }
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(object obj)
        {
            // Unboxing throws when obj is null or a different type. No -1/1 result is produced for
            // foreign values.
            return this.CompareTo((global::Vallavan.Basis.HalfRegionIndex)obj);
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <param name="comp">An injected comparer to perform dynamic comparisons.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The injected comparer is never used. Ordering is always region first, then position,
            // the same as the typed overload.
            global::Vallavan.Basis.HalfRegionIndex other = (global::Vallavan.Basis.HalfRegionIndex)obj;
            int num;
            global::Vallavan.Basis.HalfRegion region = this.Half;
            global::Vallavan.Basis.HalfRegion region2 = other.Half;
            num = ((uint)((byte)region) > (uint)((byte)region2) ? 1 : 0) - ((uint)((byte)region) < (uint)((byte)region2) ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                int num2 = this.Position;
                int num3 = other.Position;
                return ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            }
        }
        
        /// <summary>
        /// Gets a lossy hash value of the instance with a given hash folder.
        /// </summary>
        /// <param name="comp">An injected comparer to perform dynamic comparisons.</param>
        /// <returns>A hash value.</returns>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // Index is folded in before Region. Swapping these two steps changes every hash value
            // but keeps the result consistent with Equals.
            hash = -1640531527 + (Index + ((hash << 6) + (hash >> 2)));
            // The enum is cast to int without overflow checks. Any region value hashes without
            // throwing.
            hash = -1640531527 + (unchecked((int)Region) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        
        /// <summary>
        /// Gets a hash value of the instance.
        /// </summary>
        /// <returns>A hash value.</returns>
        public override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// By-value structural equality using a given comparer.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <param name="comp">A comparer to use when comparing elements.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal under <paramref name="comp" />.</returns>
        internal bool Equals(global::Vallavan.Basis.HalfRegionIndex obj, global::System.Collections.IEqualityComparer comp)
        {
            // The comparer argument is ignored. Equality is always plain field equality on Half
            // and Position.
            if ((this.Half) == (obj.Half))
            {
                return (this.Position) == (obj.Position);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// By-value structural equality using a given comparer.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <param name="comp">A comparer to use when comparing elements.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal under <paramref name="comp" />.</returns>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            // A boxed value of any other type, or null, is simply unequal. It does not throw,
            // unlike CompareTo(object).
            if (obj is global::Vallavan.Basis.HalfRegionIndex)
            {
                global::Vallavan.Basis.HalfRegionIndex other = (global::Vallavan.Basis.HalfRegionIndex)obj;
                return this.Equals(other, comp);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// By-value structural equality using F# rules for structural equality.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal.</returns>
        public bool Equals(global::Vallavan.Basis.HalfRegionIndex obj)
        {
            // Must stay in step with GetHashCode: both use exactly Half and Position. Otherwise
            // equal values could hash differently.
            if ((this.Half) == (obj.Half))
            {
                return (this.Position) == (obj.Position);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// By-value structural equality using F# rules for structural equality.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj is global::Vallavan.Basis.HalfRegionIndex)
            {
                return this.Equals((global::Vallavan.Basis.HalfRegionIndex)obj);
            }
            else
            {
                return false;
            }
        }
    }
}
