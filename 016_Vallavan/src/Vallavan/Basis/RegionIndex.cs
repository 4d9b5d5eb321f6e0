namespace Vallavan.Basis
{
    using global::System;
    using global::System.Collections.Generic;
    using global::Microsoft.FSharp.Core;
    
    
    /// <summary>
    /// <para>A position within a region.</para>
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.Struct]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType | global::Microsoft.FSharp.Core.SourceConstructFlags.NonPublicRepresentation)]
    internal readonly struct RegionIndex : global::System.IEquatable<global::Vallavan.Basis.RegionIndex>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Basis.RegionIndex>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Zone is the primary sort key, ahead of Position.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Basis.Region Zone;
        
        /// <summary>
        /// Offset within the zone, not a position across all zones.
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
        internal global::Vallavan.Basis.Region Region
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.Zone;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties, typeof(global::Vallavan.Basis.RegionIndex))]
        internal RegionIndex(global::Vallavan.Basis.Region region, int index)
        {
            this.Zone = region;
            this.Position = index;
        }
        
        /// <summary>
        /// A string representation of this data structure suitable for debugging purposes.
        /// </summary>
        /// <returns>A debug-purpose string.</returns>
        public override string ToString()
        {
            // Text comes from the F# "%+A" printer and is meant for debugging, not parsing.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.RegionIndex, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.RegionIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Basis.RegionIndex>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(global::Vallavan.Basis.RegionIndex obj)
        {
            int num;
            global::Vallavan.Basis.Region region = this.Zone;
            global::Vallavan.Basis.Region region2 = obj.Zone;
            // Zones are ordered by their byte value taken as unsigned. Changing the numeric values
            // of Region would change the ordering.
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
                // Position only breaks ties between equal zones.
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
            // Unboxing throws for null or for a value of another type.
            return this.CompareTo((global::Vallavan.Basis.RegionIndex)obj);
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <param name="comp">An injected comparer to perform dynamic comparisons.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The comparer is not consulted. The order is the same zone-then-position rule as the
            // typed overload.
            global::Vallavan.Basis.RegionIndex other = (global::Vallavan.Basis.RegionIndex)obj;
            int num;
            global::Vallavan.Basis.Region region = this.Zone;
            global::Vallavan.Basis.Region region2 = other.Zone;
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
            // Index is mixed first, then the zone. Values that are equal under Equals always
            // produce the same hash.
            hash = -1640531527 + (Index + ((hash << 6) + (hash >> 2)));
            // The unchecked cast means any enum value converts without an overflow exception.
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
        internal bool Equals(global::Vallavan.Basis.RegionIndex obj, global::System.Collections.IEqualityComparer comp)
        {
            // The comparer is ignored. Only Zone and Position decide equality.
            if ((this.Zone) == (obj.Zone))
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
            // Values of other types, and null, are reported unequal rather than causing an
            // exception.
            if (obj is global::Vallavan.Basis.RegionIndex)
            {
                global::Vallavan.Basis.RegionIndex other = (global::Vallavan.Basis.RegionIndex)obj;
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
        public bool Equals(global::Vallavan.Basis.RegionIndex obj)
        {
            // Must use the same two fields as GetHashCode to keep hashing consistent with
            // equality.
            if ((this.Zone) == (obj.Zone))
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
            if (obj is global::Vallavan.Basis.RegionIndex)
            {
                return this.Equals((global::Vallavan.Basis.RegionIndex)obj);
            }
            else
            {
                return false;
            }
        }
    }
}
