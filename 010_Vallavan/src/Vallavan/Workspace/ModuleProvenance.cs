using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace
{
  /// <summary>
  /// A per-property map of provenance nodes for a single module.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class ModuleProvenance : IEquatable<ModuleProvenance>, IStructuralEquatable, IComparable<ModuleProvenance>, IComparable, IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpMap<AppProperty, ProvenanceNode> PropertyMap;

    /// <summary>Get the underlying F# map of property provenance nodes.</summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public FSharpMap<AppProperty, ProvenanceNode> Properties
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Exposes the same map instance that backs equality, comparison and hashing.
        return this.PropertyMap;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ModuleProvenance))]
    public ModuleProvenance(FSharpMap<AppProperty, ProvenanceNode> properties)
    {
      // The map is stored as given, with no copy; F# maps are immutable, so sharing it with the
      // caller is harmless.
      this.PropertyMap = properties;
    }

    public override string ToString()
    { 
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Workspace.ModuleProvenance, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Workspace.ModuleProvenance,string>,Unit,string,string,global::Vallavan.Workspace.ModuleProvenance>("%+A")).Invoke(this);
    }

    /// <summary>Compare two module provenance maps.</summary>
    /// <param name="obj">The other module provenance to compare against.</param>
    /// <returns>Zero if equal, a positive value if this is greater, a negative value if this is less.</returns>
    public int CompareTo(global::Vallavan.Workspace.ModuleProvenance obj)
    {
      // A null argument sorts below any instance, so this returns 1; otherwise the result is
      // whatever the F# generic comparer gives for the two property maps.
      return obj == null ? 1 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<AppProperty, ProvenanceNode>>(LanguagePrimitives.GenericComparer, this.PropertyMap, obj.PropertyMap);
    }

    /// <summary>Compare against a boxed value.</summary>
    /// <param name="obj">The other module provenance, boxed as an object.</param>
    /// <returns>Zero if equal, a positive value if this is greater, a negative value if this is less.</returns>
    public int CompareTo(object obj)
    {
      // A boxed value of another type throws InvalidCastException here rather than returning a
      // result; a boxed null reaches the typed overload and yields 1.
      return this.CompareTo((global::Vallavan.Workspace.ModuleProvenance)obj);
    }

    /// <summary>Compare two module provenance maps using a structural comparer.</summary>
    /// <param name="obj">The other module provenance, boxed as an object.</param>
    /// <param name="comp">The structural comparer to use.</param>
    /// <returns>Zero if equal, a positive value if this is greater, a negative value if this is less.</returns>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
       // As with CompareTo(object), a wrong type throws on this cast, while null falls through to
       // the result of 1 below.
       global::Vallavan.Workspace.ModuleProvenance other = (global::Vallavan.Workspace.ModuleProvenance)obj;
       return other == null ? 1 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<AppProperty, ProvenanceNode>>(comp, this.PropertyMap, other.PropertyMap);
    }

    /// <summary>Get the hash code of this module provenance map using a structural comparer.</summary>
    /// <param name="comp">The structural comparer to use.</param>
    /// <returns>The hash code.</returns>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      // The constant is added to the structural map hash so an empty map still hashes to a fixed
      // non-zero offset; changing it changes every stored hash of this record.
      return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<AppProperty, ProvenanceNode>>(comp, this.PropertyMap);
    }

    /// <summary>Get the default hash code using the generic equality comparer.</summary>
    /// <returns>The hash code.</returns>
    public sealed override int GetHashCode()
    {
      // Hashing goes through the generic equality comparer so that it agrees with Equals(object),
      // which uses the same structural rules on the map.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>Determine equality of this module provenance map against another using a structural comparer.</summary>
    /// <param name="obj">The other module provenance.</param>
    /// <param name="comp">The structural comparer to use.</param>
    /// <returns>True if the maps are structurally equal.</returns>
    public bool Equals(global::Vallavan.Workspace.ModuleProvenance obj, global::System.Collections.IEqualityComparer comp)
    {
       return obj != null && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<AppProperty, ProvenanceNode>>(comp, this.PropertyMap, obj.PropertyMap);
    }

    /// <summary>Determine equality against a boxed value using a structural comparer.</summary>
    /// <param name="obj">The other module provenance, boxed as an object.</param>
    /// <param name="comp">The structural comparer to use.</param>
    /// <returns>True if the boxed value is a structurally equal module provenance map.</returns>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
       // A value of any other type, or null, makes this return false rather than throw, unlike the
       // CompareTo overloads.
       global::Vallavan.Workspace.ModuleProvenance target = obj as global::Vallavan.Workspace.ModuleProvenance;
       return target == null ? false : Equals(target, comp);
    }

    /// <summary>Get the empty module provenance map (no properties annotated).</summary>
    public static global::Vallavan.Workspace.ModuleProvenance Empty
    {
      get
      {
        // A fresh instance is built on every read, so callers must compare Empty with Equals,
        // never by reference.
        return new ModuleProvenance(MapModule.Empty<AppProperty, global::Vallavan.Workspace.ProvenanceNode>());
      }
    }

    /// <summary>Try to find the provenance node for an application property.</summary>
    /// <param name="property">The application property to look up.</param>
    /// <returns>Some node when annotated, None otherwise.</returns>
    public FSharpOption<ProvenanceNode> TryFind(AppProperty property)
    {
      // Returns None both for a property never added and for an empty map; it never throws for a
      // missing key.
      return MapModule.TryFind<AppProperty, ProvenanceNode>(property, this.PropertyMap);
    }

    public bool Equals(global::Vallavan.Workspace.ModuleProvenance obj)
    {
      // Equality uses the ER (equivalence-relation) form, so NaN-bearing values inside the map
      // compare equal to themselves and the result stays consistent with GetHashCode.
      return obj != null && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<AppProperty, ProvenanceNode>>(this.PropertyMap, obj.PropertyMap);
    }

    public sealed override bool Equals(object obj)
    {
       global::Vallavan.Workspace.ModuleProvenance target = obj as global::Vallavan.Workspace.ModuleProvenance;
       return target == null ? false : Equals(target);
    }
  }
}
