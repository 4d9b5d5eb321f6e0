/*
 * Models the kinds of context a name can be resolved against as a tagged union. The six cases,
 * numbered 0 to 5, are typed values, data types, controls, object references, namespaces and
 * "this". Each case except "this" is a sealed-in-spirit subclass of Scope with a fixed tag. The
 * Match functions test that tag and unpack the case's fields into an optional tuple. CreateTyped
 * consults a WorkspaceSymbolIndex only when a scope is built: it resolves the table behind a
 * record type once and caches it in the TypedScope. A temporary table's record type is rewritten
 * as a temporary-record type at that point. ScopeMetadata is a small comparable record holding one
 * flag about how the scoped value was passed.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;

namespace Vallavan.Semantics
{
  /// <summary>
  /// AutoOpen makes F# code that opens Vallavan.Semantics see these members without qualifying them
  /// by ScopeModule.
  /// </summary>
  [AutoOpen]
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class ScopeModule
  {
    /// <summary>
    /// These three forward unchanged to the matching Match function, so they give exactly the same
    /// results for the same input.
    /// </summary>
    internal static FSharpValueOption<Tuple<TypeDefinition, int, FSharpOption<ScopeMetadata>>> fhe(Scope input) => MatchTypedScope(input);
    internal static FSharpValueOption<Tuple<DataType, FSharpValueOption<QualifiedName>>> fhf(Scope input) => MatchDataTypeScope(input);
    internal static FSharpValueOption<QualifiedObjectReference> fhh(Scope input) => MatchObjectReferenceScope(input);

    /// <summary>
    /// Succeeds only for tag 0. The tuple carries the type, the referrer and the metadata but not
    /// the cached table symbol, which callers read through TryTableSymbol instead.
    /// </summary>
    [SpecialName]
    public static FSharpValueOption<Tuple<TypeDefinition, int, FSharpOption<ScopeMetadata>>> MatchTypedScope(Scope input)
    {
      if (input.Tag == 0)
      {
        // The cast cannot fail, because tag 0 is only ever passed to the base constructor by
        // TypedScope.
        var typedScope = (Scope.TypedScope)input;
        return FSharpValueOption<Tuple<TypeDefinition, int, FSharpOption<ScopeMetadata>>>.NewValueSome(
          new Tuple<TypeDefinition, int, FSharpOption<ScopeMetadata>>(typedScope.item1, typedScope._typeReferrer, typedScope.item3));
      }
      return FSharpValueOption<Tuple<TypeDefinition, int, FSharpOption<ScopeMetadata>>>.ValueNone;
    }

    [SpecialName]
    public static FSharpValueOption<Tuple<DataType, FSharpValueOption<QualifiedName>>> MatchDataTypeScope(Scope input)
    {
      // Tag 1 is set only by DataTypeScope, so the cast below matches the tag check. The optional
      // qualified name is passed through as stored.
      if (input.Tag == 1)
      {
        var dataTypeScope = (Scope.DataTypeScope)input;
        return FSharpValueOption<Tuple<DataType, FSharpValueOption<QualifiedName>>>.NewValueSome(
          new Tuple<DataType, FSharpValueOption<QualifiedName>>(dataTypeScope.item1, dataTypeScope.item2));
      }
      return FSharpValueOption<Tuple<DataType, FSharpValueOption<QualifiedName>>>.ValueNone;
    }

    [SpecialName]
    public static FSharpValueOption<Tuple<Identifier, FSharpOption<QualifiedObjectReference>>> MatchControlScope(Scope input)
    {
      // Tag 2 belongs to ControlScope. The content option may be None (null), and it is returned
      // as is rather than failing the match.
      if (input.Tag == 2)
      {
        var controlScope = (Scope.ControlScope)input;
        return FSharpValueOption<Tuple<Identifier, FSharpOption<QualifiedObjectReference>>>.NewValueSome(
          new Tuple<Identifier, FSharpOption<QualifiedObjectReference>>(controlScope.item1, controlScope.content));
      }
      return FSharpValueOption<Tuple<Identifier, FSharpOption<QualifiedObjectReference>>>.ValueNone;
    }

    [SpecialName]
    public static FSharpValueOption<QualifiedObjectReference> MatchObjectReferenceScope(Scope input)
    {
      // Unlike the other matches, this returns the single stored reference directly, without
      // wrapping it in a tuple.
      if (input.Tag == 3)
      {
        var objectReferenceScope = (Scope.ObjectReferenceScope)input;
        return FSharpValueOption<QualifiedObjectReference>.NewValueSome(objectReferenceScope.item);
      }
      return FSharpValueOption<QualifiedObjectReference>.ValueNone;
    }

    [SpecialName]
    public static FSharpValueOption<Tuple<ObjectType, QualifiedName>> MatchNamespaceScope(Scope input)
    {
      // Tag 4 is set only by NamespaceScope. Both fields are always present here, so no inner
      // option is involved.
      if (input.Tag == 4)
      {
        var namespaceScope = (Scope.NamespaceScope)input;
        return FSharpValueOption<Tuple<ObjectType, QualifiedName>>.NewValueSome(
          new Tuple<ObjectType, QualifiedName>(namespaceScope.item1, namespaceScope.item2));
      }
      return FSharpValueOption<Tuple<ObjectType, QualifiedName>>.ValueNone;
    }

    /// <summary>
    /// Immutable record with one flag, giving structural equality, hashing and ordering over that
    /// flag alone. Two instances with the same flag are equal and hash alike.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ScopeMetadata : IEquatable<ScopeMetadata>, IStructuralEquatable, IComparable<ScopeMetadata>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Backing field for IsParameterByReference; it is set once in the constructor and never
      /// changed afterwards.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool isParameterByReference;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public bool IsParameterByReference
      {
        [DebuggerNonUserCode]
        get
        {
          return this.isParameterByReference;
        }
      }

      /// <summary>The usage through this scope is implicit: the record reaches it by reference.</summary>
      internal bool fhk => isParameterByReference;

      /// <summary>
      /// DynamicDependency tells the trimmer to keep this type's fields and properties, so
      /// reflection-based printing such as %A still finds them.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ScopeMetadata))]
      public ScopeMetadata(bool isParameterByReference)
      {
        this.isParameterByReference = isParameterByReference;
      }

      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScopeMetadata, string>>(new PrintfFormat<FSharpFunc<ScopeMetadata, string>, Unit, string, string, ScopeMetadata>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Orders false before true by subtracting the flags as 0 or 1. For example, true against
      /// false gives 1 - 0 = 1, and equal flags give 0. A null argument sorts below any instance.
      /// </summary>
      public int CompareTo(ScopeMetadata obj)
      {
        if (obj != null)
        {
          return (this.isParameterByReference ? 1 : 0) - (obj.isParameterByReference ? 1 : 0);
        }
        return 1;
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object of another type. A null passes through
      /// the cast and yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((ScopeMetadata)obj);
      }

      /// <summary>
      /// The supplied comparer is not used here, because a bool needs no custom comparison.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        var other = (ScopeMetadata)obj;
        if (other != null)
        {
          return (this.isParameterByReference ? 1 : 0) - (other.isParameterByReference ? 1 : 0);
        }
        return 1;
      }

      /// <summary>
      /// Starts from 0, so the shift terms add nothing. The result is the constant plus the flag:
      /// false gives -1640531527 and true gives -1640531526.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = -1640531527 + ((this.isParameterByReference ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      public sealed override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The comparer is ignored here as well. Null never equals an instance.
      /// </summary>
      public bool Equals(ScopeMetadata obj, IEqualityComparer comp)
      {
        return obj != null && this.isParameterByReference == obj.isParameterByReference;
      }

      /// <summary>
      /// Anything that is not a ScopeMetadata, including null, is unequal, so no exception is
      /// thrown here, unlike CompareTo(object).
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        return obj is ScopeMetadata other ? this.Equals(other, comp) : false;
      }

      public bool Equals(ScopeMetadata obj)
      {
        return obj != null && this.isParameterByReference == obj.isParameterByReference;
      }

      public sealed override bool Equals(object obj)
      {
        return obj is ScopeMetadata other ? this.Equals(other) : false;
      }
    }

    /// <summary>
    /// Base of the union; each case is identified by _tag, not by a runtime type test. Code that
    /// switches on Tag must cover all six values, 0 to 5.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
    public class Scope
    {
      /// <summary>
      /// Case number fixed at construction: 0 typed, 1 data type, 2 control, 3 object reference, 4
      /// namespace, 5 this.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// The "this" case has no fields, so one shared instance with tag 5 stands for it. It is a
      /// plain Scope, not a subclass.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Scope _unique_ThisScope = new Scope(5);
      /// <summary>
      /// Internal, so outside code can only obtain scopes through the Create methods and cannot
      /// invent unknown tags.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
      [DebuggerNonUserCode]
      internal Scope(int _tag)
      {
        this._tag = _tag;
      }
      /// <summary>
      /// Stores the table symbol exactly as given and does no lookup. CreateTyped is the path that
      /// fills it from the index.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      internal static Scope NewTypedScope(TypeDefinition item1, int _typeReferrer, FSharpOption<ScopeMetadata> item3, FSharpValueOption<int> _tableSymbol)
      {
        return new TypedScope(item1, _typeReferrer, item3, _tableSymbol);
      }
      /// <summary>
      /// The Is properties all compare Tag against the case number, mirroring the checks in the
      /// Match functions.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsTypedScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 0;
        }
      }
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      internal static Scope NewDataTypeScope(DataType item1, FSharpValueOption<QualifiedName> item2)
      {
        return new DataTypeScope(item1, item2);
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsDataTypeScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 1;
        }
      }
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      internal static Scope NewControlScope(Identifier item1, FSharpOption<QualifiedObjectReference> content)
      {
        return new ControlScope(item1, content);
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsControlScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 2;
        }
      }
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      [DebuggerNonUserCode]
      internal static Scope NewObjectReferenceScope(QualifiedObjectReference item)
      {
        return new ObjectReferenceScope(item);
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsObjectReferenceScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 3;
        }
      }
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      [DebuggerNonUserCode]
      internal static Scope NewNamespaceScope(ObjectType item1, QualifiedName item2)
      {
        return new NamespaceScope(item1, item2);
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsNamespaceScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 4;
        }
      }
      /// <summary>
      /// Every "this" scope is the same object, so reference equality works for this case.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static Scope ThisScope
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        get
        {
          return Scope._unique_ThisScope;
        }
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsThisScope
      {
        [DebuggerNonUserCode]
        get
        {
          return this.Tag == 5;
        }
      }
      /// <summary>
      /// Read by every Is property and Match function; its value decides which subclass cast is
      /// valid.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int Tag
      {
        [DebuggerNonUserCode]
        get
        {
          return this._tag;
        }
      }
      /// <summary>
      /// Feeds the DebuggerDisplay attribute, so the debugger shows the case with its fields in F#
      /// structured form.
      /// </summary>
      [DebuggerNonUserCode]
      [SpecialName]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Scope, string>>(new PrintfFormat<FSharpFunc<Scope, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }
      /// <summary>
      /// Prints the union through F# %+A formatting, which includes the case name and its field
      /// values.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Scope, string>>(new PrintfFormat<FSharpFunc<Scope, string>, Unit, string, string, Scope>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Yields Some only for a typed scope, and it returns the possibly lifted type stored by
      /// CreateTyped. Every other case gives null, which is how F# represents None.
      /// </summary>
      public FSharpOption<TypeDefinition> TryGetTypeDefinition
      {
        get
        {
          if (IsTypedScope)
          {
            var scopetd = (Scope.TypedScope)this;
            return FSharpOption<TypeDefinition>.Some(scopetd.item1);
          }
          else
          {
            return null;
          }
        }
      }
      /// <summary>
      /// Resolves the table behind a record type once, at creation, and stores it for
      /// TryTableSymbol. For types other than the two record kinds, no lookup is made and the table
      /// symbol stays ValueNone.
      /// </summary>
      public static Scope CreateTyped(TypeDefinition td, int typeReferrer, FSharpOption<ScopeMetadata> metaData, WorkspaceSymbolIndex index)
      {
        TypeDefinition liftedTd = td;
        // Stays ValueNone when the type is not a record, or when the index has no matching table.
        FSharpValueOption<int> tableSymbol = FSharpValueOption<int>.ValueNone;

        // A plain record type names a table by reference. The positions are kept so that a lifted
        // type still points at the same source locations.
        if (td is TypeDefinition.TypeRecord typeRecord)
        {
          Reference reference = typeRecord.Item1;
          ImmutableArray<Position> positions = typeRecord.Item2;
          // Looks up the table by the referrer and reference. The returned symbol is reused below
          // to fetch the table object.
          var foundSymbol = index.TryObjectSymbol(typeReferrer, new ObjectReference(ObjectType.Table, reference));
          if (foundSymbol.IsSome)
          {
            tableSymbol = foundSymbol;
            // When the table itself is declared temporary, the record is re-tagged as a temporary
            // record, so consumers see the narrower type without looking it up again.
            if (index.Object(foundSymbol.Value).IsTableTypeTemporary)
            {
              liftedTd = TypeDefinition.NewTypeTemporaryRecord(reference, positions);
            }
          }
        }
        // A temporary record's table is looked up as a plain record's.
        else if (td is TypeDefinition.TypeTemporaryRecord)
          tableSymbol = Typex_AlSyntax.TryReferencedObjectSymbol(td, typeReferrer, index);

        // The stored type is either the original or the lifted one, and the table symbol is
        // whatever the branches above found.
        return Scope
          .NewTypedScope(
              liftedTd,
              typeReferrer,
              metaData,
              tableSymbol
           );
      }
      /// <summary>
      /// A None (null) type becomes TypeAny with no table symbol, and the index is not consulted. A
      /// Some type goes through the full lookup above.
      /// </summary>
      public static Scope CreateTyped(FSharpOption<TypeDefinition> tdOpt, int typeReferrer, FSharpOption<ScopeMetadata> metaData, WorkspaceSymbolIndex index)
      {
        return tdOpt != null
          ? CreateTyped(tdOpt.Value, typeReferrer, metaData, index)
          : Scope.NewTypedScope(TypeDefinition.TypeAny, typeReferrer, metaData, FSharpValueOption<int>.ValueNone);
      }
      /// <summary>
      /// Always returns the shared instance and never allocates.
      /// </summary>
      /// <summary>The table of a typed record scope, looked up when the scope was made.</summary>
      public FSharpValueOption<int> TryTableSymbol(WorkspaceSymbolIndex index) =>
        this is TypedScope typed ? typed._tableSymbol : FSharpValueOption<int>.ValueNone;

      /// <summary>
      /// Returns the shared ThisScope, so repeated calls give the same object.
      /// </summary>
      public static Scope CreateThis()
      {
        return Scope.ThisScope;
      }
      /// <summary>
      /// The qualified name is optional and is stored without checks or lookups.
      /// </summary>
      public static Scope CreateDataType(DataType dt, FSharpValueOption<QualifiedName> qn)
      {
        return Scope.NewDataTypeScope(dt, qn);
      }
      /// <summary>
      /// The content reference may be None; it is kept as given.
      /// </summary>
      public static Scope CreateControl(Identifier id, FSharpOption<QualifiedObjectReference> content)
      {
        return Scope.NewControlScope(id, content);
      }
      /// <summary>
      /// Wraps a single reference; MatchObjectReferenceScope returns it without a tuple.
      /// </summary>
      public static Scope CreateObjectReference(QualifiedObjectReference qoref)
      {
        return Scope.NewObjectReferenceScope(qoref);
      }
      /// <summary>
      /// Both the object type and the name are required for this case.
      /// </summary>
      public static Scope CreateNamespace(ObjectType objectType, QualifiedName qn)
      {
        return Scope.NewNamespaceScope(objectType, qn);
      }

      /// <summary>
      /// Case 0. It holds the resolved type, the referrer passed to index lookups, optional
      /// metadata and the cached table symbol.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class TypedScope : Scope
      {
        /// <summary>
        /// May differ from the type passed to CreateTyped, because a record over a temporary table
        /// is stored as a temporary record.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TypeDefinition item1;
        /// <summary>
        /// The same referrer that CreateTyped passed to TryObjectSymbol, kept so the match result
        /// still carries it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _typeReferrer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<ScopeMetadata> item3;
        /// <summary>
        /// Filled once at creation and never recomputed. A later change to the index does not
        /// update it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<int> _tableSymbol;
        /// <summary>
        /// Passes tag 0 to the base, which the tag checks in MatchTypedScope and IsTypedScope rely
        /// on.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
        [DebuggerNonUserCode]
        internal TypedScope(TypeDefinition item1, int _typeReferrer, FSharpOption<ScopeMetadata> item3, FSharpValueOption<int> _tableSymbol) :
          base(0)
        {
          this.item1 = item1;
          this._typeReferrer = _typeReferrer;
          this.item3 = item3;
          this._tableSymbol = _tableSymbol;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        internal TypeDefinition Item1
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        internal int typeReferrer
        {
          [DebuggerNonUserCode]
          get
          {
            return this._typeReferrer;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
        [DebuggerNonUserCode]
        internal FSharpOption<ScopeMetadata> Item3
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item3;
          }
        }

        /// <summary>
        /// Exposes the cached symbol. MatchTypedScope leaves it out of its tuple, so TryTableSymbol
        /// is the outside way to read it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
        [DebuggerNonUserCode]
        internal FSharpValueOption<int> tableSymbol
        {
          [DebuggerNonUserCode]
          get
          {
            return this._tableSymbol;
          }
        }
      }
      /// <summary>
      /// Case 1. It pairs a data type with an optional qualified name, and the name may be
      /// ValueNone.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class DataTypeScope : Scope
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DataType item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<QualifiedName> item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
        [DebuggerNonUserCode]
        internal DataTypeScope(DataType item1, FSharpValueOption<QualifiedName> item2) :
          base(1)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        internal DataType Item1
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        internal FSharpValueOption<QualifiedName> Item2
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item2;
          }
        }
      }
      /// <summary>
      /// Case 2. It pairs a control identifier with an optional reference to the object behind the
      /// control.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class ControlScope : Scope
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<QualifiedObjectReference> content;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
        [DebuggerNonUserCode]
        internal ControlScope(Identifier item1, FSharpOption<QualifiedObjectReference> content) :
          base(2)
        {
          this.item1 = item1;
          this.content = content;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        internal Identifier Item1
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        internal FSharpOption<QualifiedObjectReference> Content
        {
          [DebuggerNonUserCode]
          get
          {
            return this.content;
          }
        }
      }
      /// <summary>
      /// Case 3. It holds exactly one qualified object reference and no other data.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class ObjectReferenceScope : Scope
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QualifiedObjectReference item;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
        [DebuggerNonUserCode]
        internal ObjectReferenceScope(QualifiedObjectReference item) :
          base(3)
        {
          this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        internal QualifiedObjectReference Item
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item;
          }
        }
      }
      /// <summary>
      /// Case 4. It pairs an object type with the qualified name that scopes it.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class NamespaceScope : Scope
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectType item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QualifiedName item2;
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Scope))]
        [DebuggerNonUserCode]
        internal NamespaceScope(ObjectType item1, QualifiedName item2) :
          base(4)
        {
          this.item1 = item1;
          this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        [DebuggerNonUserCode]
        internal ObjectType Item1
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item1;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        [DebuggerNonUserCode]
        internal QualifiedName Item2
        {
          [DebuggerNonUserCode]
          get
          {
            return this.item2;
          }
        }
      }
    }
  }
}
