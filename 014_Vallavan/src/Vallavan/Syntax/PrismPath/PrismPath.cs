/*
 * Represents a path as an immutable FSharpList of steps, where each step pairs a PrismPathStepKind
 * with a value that is either a name or an integer index. PrismPathStepValue is a closed two-case
 * hierarchy whose equality and hashing ignore case for names. PrismPathStep and PrismPath build
 * their own equality and hashing on top of it. Only the head step drives object lookups: its kind
 * yields the optional ObjectType, and a name in that step is parsed into an ObjectReference.
 * Localize strips such a head, and the Uri properties render the path through ToUriString.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Vallavan.Syntax.PrismPath;

/// <summary>
/// Two-case step value: Name carries text and Index carries an int. The base constructor is
/// internal, so code outside the assembly cannot add cases and must build values through NewName or
/// NewIndex.
/// </summary>
[CompilationMapping(SourceConstructFlags.SumType)]
[CustomEquality]
[NoComparison]
[RequireQualifiedAccess]
[DebuggerDisplay("{DebuggerDisplay}")]
public abstract class PrismPathStepValue : IEquatable<PrismPathStepValue> {
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStepValue))]
    [DebuggerNonUserCode]
    internal PrismPathStepValue() { }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PrismPathStepValue NewName(string name) => new Name(name);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsName {
        [DebuggerNonUserCode]
        get => this is Name;
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PrismPathStepValue NewIndex(int index) => new Index(index);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIndex {
        [DebuggerNonUserCode]
        get => this is Index;
    }

    /// <summary>
    /// Numbers the cases to match the UnionCase indexes on the factories: Index gives 1, and any
    /// other instance, which can only be Name, gives 0.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
        [DebuggerNonUserCode]
        get => this is Index ? 1 : 0;
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PrismPathStepValue, string>, Unit, string, string, PrismPathStepValue>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Names are hashed with the same OrdinalIgnoreCase rule that Equals uses, so "Foo" and "FOO"
    /// get equal hashes as equal values must. Indexes hash by their int.
    /// </summary>
    public override int GetHashCode() => this switch {
        Name { name: string name } => StringComparer.OrdinalIgnoreCase.GetHashCode(name),
        Index { index: int index} => HashCode.Combine(index),
        _ => throw new InvalidOperationException()
    };

    public string DebuggerDisplay => this switch {
        Name { name: string name } => $"\"{name}\"",
        Index { index: int index } => '@' + index.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => throw new InvalidOperationException()
    };

    public override bool Equals(object? obj) => obj is PrismPathStepValue y && ((IEquatable<PrismPathStepValue>)this).Equals(y);

    /// <summary>
    /// Values of different cases are never equal. Names match ordinally ignoring case, so "Item"
    /// equals "ITEM", and indexes must match exactly.
    /// </summary>
    bool IEquatable<PrismPathStepValue>.Equals(PrismPathStepValue y) => this switch {
        Name { name: string x } when y is Name { name: string yname } => string.Equals(x, yname, StringComparison.OrdinalIgnoreCase),
        Index { index: int x } when y is Index { index: int yindex } => x == yindex,
        _ => false
    };

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(NameDebugProxy))]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class Name : PrismPathStepValue {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string name;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStepValue))]
        [DebuggerNonUserCode]
        internal Name(string name) {
            this.name = name;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Text {
            [DebuggerNonUserCode]
            get => name;
        }
    }

    /// <summary>
    /// Debugger view for Name that shows the hidden name field as a Name property; IndexDebugProxy
    /// below does the same for Index.
    /// </summary>
    [SpecialName]
    internal class NameDebugProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PrismPathStepValue.Name _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStepValue))]
        [DebuggerNonUserCode]
        public NameDebugProxy(PrismPathStepValue.Name obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Name {
            [DebuggerNonUserCode]
            get => _obj.name;
        }
    }

    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(IndexDebugProxy))]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class Index : PrismPathStepValue {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int index;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStepValue))]
        [DebuggerNonUserCode]
        internal Index(int index) {
            this.index = index;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int Position {
            [DebuggerNonUserCode]
            get => index;
        }
    }

    [SpecialName]
    internal class IndexDebugProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PrismPathStepValue.Index _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStepValue))]
        [DebuggerNonUserCode]
        public IndexDebugProxy(PrismPathStepValue.Index obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int Index {
            [DebuggerNonUserCode]
            get => _obj.index;
        }
    }
}

[CompilationMapping(SourceConstructFlags.RecordType)]
[CustomEquality]
[NoComparison]
[DebuggerDisplay("{DebuggerDisplay}")]
public readonly partial struct PrismPathStep: IEquatable<PrismPathStep> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly PrismPathStepKind kind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly PrismPathStepValue StepValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public PrismPathStepKind Kind => kind;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public PrismPathStepValue Value => StepValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPathStep))]
    public PrismPathStep(PrismPathStepKind kind, PrismPathStepValue value) {
        this.kind = kind;
        StepValue = value;
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PrismPathStep, string>, Unit, string, string, PrismPathStep>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Passes the kind straight to TryObjectType and ignores whether the value is a name or an
    /// index.
    /// </summary>
    public FSharpValueOption<ObjectType> TryObjectType => Typex_PrismPathStepKind.TryObjectType(kind);

    /// <summary>
    /// Gives Some only when the kind maps to an ObjectType and the value is a Name. The name text
    /// is parsed as a qualified name, wrapped as a name reference and paired with that type. An
    /// Index step, or a kind with no object type, returns null, which FSharpOption treats as None.
    /// </summary>
    public FSharpOption<ObjectReference> TryObjectReference {
        get {
            if (Typex_PrismPathStepKind.TryObjectType(kind) is FSharpValueOption<ObjectType> { Tag: FSharpValueOption<ObjectType>.Tags.ValueSome, Item: ObjectType objtype }
                && StepValue is PrismPathStepValue.Name { name: string name }) {
                var parsedName = PrismPathNameParser.ParseQualifiedName(name.AsSpan());
                var reference = Reference.NewNameReference(parsedName);
                return FSharpOption<ObjectReference>.Some(Typex_ObjectReference.Create(objtype, reference));
            }
            return null;
        }
    }

    public override bool Equals(object? other) => other is PrismPathStep other2 && ((PrismPathStep)this).Equals(other2);

    /// <summary>
    /// Uses StepValue's own hash, which ignores case for names, so steps whose names differ only in
    /// case hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(kind, StepValue);

    /// <summary>
    /// Renders the kind's ToString text, a space, then the value's compact form, so a name step
    /// ends with the quoted name.
    /// </summary>
    public string DebuggerDisplay {
        get {
            var kind = this.kind;
            return kind.ToString() + " " + StepValue.DebuggerDisplay;
        }
    }
}

[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{DebuggerDisplay}")]
public readonly partial struct PrismPath: IEquatable<PrismPath>, IStructuralEquatable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<PrismPathStep> steps;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<PrismPathStep> Steps => steps;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PrismPath))]
    public PrismPath(FSharpList<PrismPathStep> steps) {
        this.steps = steps;
    }

    public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PrismPath, string>, Unit, string, string, PrismPath>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Adds a fixed offset to the list's structural hash under the given comparer. The
    /// parameterless overload passes the generic equality comparer.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => -1640531527 + steps.GetHashCode(comp);
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(PrismPath obj, IEqualityComparer comp) => steps.Equals(obj.steps, comp);
    public bool Equals(object? obj, IEqualityComparer comp) => obj is PrismPath other && Equals(other, comp);

    /// <summary>
    /// In FSharpList only the empty list has a null TailOrNull, so this detects zero steps without
    /// walking the list.
    /// </summary>
    public bool IsEmpty => steps.TailOrNull is null;

    public int Length => steps.Length;
    public FSharpOption<PrismPathStep> TryHead => ListModule.TryHead(steps);

    /// <summary>
    /// An empty path gives ValueNone. Otherwise the result depends only on the first step's kind,
    /// and later steps are never examined.
    /// </summary>
    public FSharpValueOption<ObjectType> TryObjectType {
        get {
            var steps = this.steps;
            if (steps.TailOrNull is null) return FSharpValueOption<ObjectType>.ValueNone;
            return Typex_PrismPathStepKind.TryObjectType(steps.HeadOrDefault.kind);
        }
    }

    /// <summary>
    /// An empty path returns null, meaning None. Otherwise this returns the head step's reference,
    /// so a path headed by an Index step also yields None.
    /// </summary>
    public FSharpOption<ObjectReference> TryObjectReference {
        get {
            var steps = this.steps;
            if (steps.TailOrNull is null) return null;
            return steps.HeadOrDefault.TryObjectReference;
        }
    }

    /// <summary>
    /// True when the path is empty or when its head kind maps to no ObjectType.
    /// </summary>
    public bool IsLocal {
        get {
            var tryType = TryObjectType;
            return tryType.Tag == FSharpValueOption<ObjectType>.Tags.ValueNone;
        }
    }

    /// <summary>
    /// Drops the head step when its kind maps to an ObjectType and returns the rest: steps
    /// [objectStep, a, b] become [a, b]. An empty path, or one whose head has no object type, comes
    /// back unchanged, so calling this on a local path does nothing.
    /// </summary>
    public PrismPath Localize {
        get {
            var steps = this.steps;

            if (steps.TailOrNull is FSharpList<PrismPathStep> rest
                && Typex_PrismPathStepKind.TryObjectType(steps.HeadOrDefault.kind) is FSharpValueOption<ObjectType> { Tag: FSharpValueOption<ObjectType>.Tags.ValueSome }) {
                return new PrismPath(rest);
            }

            return this;
        }
    }

    /// <summary>
    /// Copies every step in order into a List that starts with room for ten and grows as needed,
    /// then builds a new FSharpList from it. The result holds the same steps as this path.
    /// </summary>
    public PrismPath Short {
        get {
            var steps = this.steps;
            var newsteps = new List<PrismPathStep>(10);
            while (steps.TailOrNull is FSharpList<PrismPathStep> rest) {
                newsteps.Add(steps.HeadOrDefault);
                steps = rest;
            }
            return new PrismPath(ListModule.OfSeq(newsteps));
        }
    }

    public string CanonicalUriString => ToUriString(true);

    public string UriString => ToUriString(false);
    public string DebuggerDisplay => PrettyPrint();

    /// <summary>
    /// Each access builds a new System.Uri, and its constructor throws UriFormatException when the
    /// rendered string is not a valid absolute URI.
    /// </summary>
    public Uri Uri => new(ToUriString(false));
    public Uri CanonicalUri => new(ToUriString(true));
    public Uri CanonicalShortUri => new(Short.ToUriString(true));

    public static PrismPath Empty => new PrismPath(FSharpList<PrismPathStep>.Empty);

    /// <summary>
    /// Compares the two step lists element by element with the library's generic equality.
    /// </summary>
    public bool Equals(PrismPath obj) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(steps, obj.steps);
    public override bool Equals(object? obj) => obj is PrismPath other && Equals(other);
}
