/*
 * Defines a closed set of eighteen member kinds as a reference type whose instances are told apart
 * only by an integer tag from 0 to 17. Each kind is reached through a static property that returns
 * one shared instance created at type initialization, and an IsX property tests the tag. Equality,
 * hashing and ordering read only the tag, so instances with the same tag are interchangeable for
 * those purposes and kinds sort in declaration order. Label maps each tag to a lowercase display
 * word, while ToString and the debugger view go through the F# core formatting functions.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The attributes mark the type as a sum type for F# metadata and require callers to qualify
    /// case names with the type name; because the class is sealed, no subclass can add cases.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), RequireQualifiedAccess, CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PaletteMemberKind : IEquatable<PaletteMemberKind>, IStructuralEquatable, IComparable<PaletteMemberKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// _tag holds the case number and is the only instance state: Tag, the IsX tests, Label,
        /// Equals, CompareTo and GetHashCode all read it, so renumbering a case changes its
        /// ordering, hash and label together.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// DynamicDependency asks the .NET trimmer to keep this type's fields, properties and
        /// nested types, which reflection-based formatting such as %A relies on. The constructor
        /// only stores the tag and does not check its range, so a tag outside 0 to 17 matches no
        /// IsX property and gets Label's fallback word.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PaletteMemberKind))]
        [DebuggerNonUserCode]
        internal PaletteMemberKind(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Procedure returns the shared instance built below rather than a new object, so every
        /// read yields the same reference; each case repeats this pattern, with its UnionCase
        /// number matching the tag passed to the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Procedure { [CompilationMapping(SourceConstructFlags.UnionCase, 0), DebuggerNonUserCode] get { return _unique_Procedure; } }

        /// <summary>
        /// IsProcedure compares Tag against 0, the number given to _unique_Procedure; every IsX
        /// property must use the same number as its instance, or the test and the case disagree.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsProcedure{ [DebuggerNonUserCode] get { return Tag == 0; } }

        /// <summary>
        /// Created once when the type is initialized; because equality works on the tag, another
        /// instance built with tag 0 still compares equal to this one, although == on references
        /// would not.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Procedure = new PaletteMemberKind(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind EventPublisher { [CompilationMapping(SourceConstructFlags.UnionCase, 1), DebuggerNonUserCode] get { return _unique_EventPublisher; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsEventPublisher{ [DebuggerNonUserCode] get { return Tag == 1; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_EventPublisher = new PaletteMemberKind(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind EventSubscriber { [CompilationMapping(SourceConstructFlags.UnionCase, 2), DebuggerNonUserCode] get { return _unique_EventSubscriber; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsEventSubscriber{ [DebuggerNonUserCode] get { return Tag == 2; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_EventSubscriber = new PaletteMemberKind(2);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Event { [CompilationMapping(SourceConstructFlags.UnionCase, 3), DebuggerNonUserCode] get { return _unique_Event; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsEvent{ [DebuggerNonUserCode] get { return Tag == 3; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Event = new PaletteMemberKind(3);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Trigger { [CompilationMapping(SourceConstructFlags.UnionCase, 4), DebuggerNonUserCode] get { return _unique_Trigger; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsTrigger{ [DebuggerNonUserCode] get { return Tag == 4; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Trigger = new PaletteMemberKind(4);

        /// <summary>
        /// TriggerEvent (tag 5) is a separate case from Trigger (4) and Event (3); IsTrigger and
        /// IsEvent are false for it, because each IsX test checks one exact tag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind TriggerEvent { [CompilationMapping(SourceConstructFlags.UnionCase, 5), DebuggerNonUserCode] get { return _unique_TriggerEvent; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsTriggerEvent{ [DebuggerNonUserCode] get { return Tag == 5; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_TriggerEvent = new PaletteMemberKind(5);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Field { [CompilationMapping(SourceConstructFlags.UnionCase, 6), DebuggerNonUserCode] get { return _unique_Field; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsField{ [DebuggerNonUserCode] get { return Tag == 6; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Field = new PaletteMemberKind(6);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind FieldGroup { [CompilationMapping(SourceConstructFlags.UnionCase, 7), DebuggerNonUserCode] get { return _unique_FieldGroup; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFieldGroup{ [DebuggerNonUserCode] get { return Tag == 7; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_FieldGroup = new PaletteMemberKind(7);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Key { [CompilationMapping(SourceConstructFlags.UnionCase, 8), DebuggerNonUserCode] get { return _unique_Key; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsKey{ [DebuggerNonUserCode] get { return Tag == 8; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Key = new PaletteMemberKind(8);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Control { [CompilationMapping(SourceConstructFlags.UnionCase, 9), DebuggerNonUserCode] get { return _unique_Control; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsControl{ [DebuggerNonUserCode] get { return Tag == 9; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Control = new PaletteMemberKind(9);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Action { [CompilationMapping(SourceConstructFlags.UnionCase, 10), DebuggerNonUserCode] get { return _unique_Action; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsAction{ [DebuggerNonUserCode] get { return Tag == 10; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Action = new PaletteMemberKind(10);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind View { [CompilationMapping(SourceConstructFlags.UnionCase, 11), DebuggerNonUserCode] get { return _unique_View; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsView{ [DebuggerNonUserCode] get { return Tag == 11; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_View = new PaletteMemberKind(11);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind DataItem { [CompilationMapping(SourceConstructFlags.UnionCase, 12), DebuggerNonUserCode] get { return _unique_DataItem; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsDataItem{ [DebuggerNonUserCode] get { return Tag == 12; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_DataItem = new PaletteMemberKind(12);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Column { [CompilationMapping(SourceConstructFlags.UnionCase, 13), DebuggerNonUserCode] get { return _unique_Column; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsColumn{ [DebuggerNonUserCode] get { return Tag == 13; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Column = new PaletteMemberKind(13);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Filter { [CompilationMapping(SourceConstructFlags.UnionCase, 14), DebuggerNonUserCode] get { return _unique_Filter; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsFilter{ [DebuggerNonUserCode] get { return Tag == 14; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Filter = new PaletteMemberKind(14);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Value { [CompilationMapping(SourceConstructFlags.UnionCase, 15), DebuggerNonUserCode] get { return _unique_Value; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsValue{ [DebuggerNonUserCode] get { return Tag == 15; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Value = new PaletteMemberKind(15);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Element { [CompilationMapping(SourceConstructFlags.UnionCase, 16), DebuggerNonUserCode] get { return _unique_Element; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsElement{ [DebuggerNonUserCode] get { return Tag == 16; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Element = new PaletteMemberKind(16);

        /// <summary>
        /// Other has tag 17, the last case, so it sorts after every other kind; Label has no
        /// explicit branch for it and returns its default word.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public static PaletteMemberKind Other { [CompilationMapping(SourceConstructFlags.UnionCase, 17), DebuggerNonUserCode] get { return _unique_Other; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsOther{ [DebuggerNonUserCode] get { return Tag == 17; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PaletteMemberKind _unique_Other = new PaletteMemberKind(17);

        /// <summary>
        /// Tag exposes _tag read-only; callers can switch on it, with the values 0 to 17 following
        /// the order in which the cases are declared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag { [DebuggerNonUserCode] get { return _tag; } }

        /// <summary>
        /// __DebugDisplay feeds the DebuggerDisplay attribute on the class: it builds the
        /// printf-style format "%+0.8A", which the F# core library turns into a function from
        /// PaletteMemberKind to string, and applies that function to this instance.
        /// </summary>
        [SpecialName, DebuggerNonUserCode]
        internal object __DebugDisplay() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PaletteMemberKind, string>>(
            new PrintfFormat<FSharpFunc<PaletteMemberKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this); }

        /// <summary>
        /// ToString takes the same F# formatting path with "%+A", so its text comes from F#
        /// structural formatting, not from Label; code that needs the display words should read
        /// Label.
        /// </summary>
        public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PaletteMemberKind, string>>(
                        new PrintfFormat<FSharpFunc<PaletteMemberKind, string>, Unit, string, string, PaletteMemberKind>("%+A")).Invoke(this); }

        /// <summary>
        /// Orders by tag alone: with Procedure (0) and Key (8), tag1 = 0 and tag2 = 8, so the
        /// result is -1. A null argument sorts before any instance, giving 1, and the first branch
        /// treats a null this and a null argument as equal.
        /// </summary>
        public int CompareTo(PaletteMemberKind obj) { if (this == null) { return (obj == null) ? 0 : -1; } else { if (obj == null) { return 1; } else { int tag1 = _tag; int tag2 = obj._tag; return (tag1 == tag2) ? 0 : ((tag1 < tag2) ? -1 : 1); } } }

        /// <summary>
        /// Casts the argument directly, so a value of another type throws InvalidCastException,
        /// while null casts to null and yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((PaletteMemberKind)obj); }

        /// <summary>
        /// The comparer argument is never consulted; the result is the same tag comparison as
        /// CompareTo(PaletteMemberKind), with the same cast behavior for arguments of another type.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) { PaletteMemberKind objTyped = (PaletteMemberKind)obj;
        if (this == null) { return (objTyped == null) ? 0 : -1; } else { if ((PaletteMemberKind)obj == null) { return 1; } else { int tag1 = _tag; int tag2 = objTyped._tag; return (tag1 == tag2) ? 0 : ((tag1 < tag2) ? -1 : 1); } } }

        /// <summary>
        /// The hash is the tag itself, so Field hashes to 6; equal instances therefore share a
        /// hash, which matches Equals, and the comparer is ignored.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) { if (this == null) { return 0; } else { int tag = _tag; return tag; } }

        /// <summary>
        /// Routes through the comparer-taking overload with F#'s generic equality comparer, which
        /// that overload does not use, so the result is still the raw tag.
        /// </summary>
        public sealed override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        /// <summary>
        /// Two instances are equal exactly when their tags match, and a null argument gives false;
        /// comp is not used.
        /// </summary>
        public bool Equals(PaletteMemberKind obj, IEqualityComparer comp) { if (this == null) { return obj == null; } else { return (obj != null) && (_tag == obj._tag); } }

        /// <summary>
        /// Uses as rather than a cast, so null or an object of another type returns false instead
        /// of throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) { PaletteMemberKind _this = this; PaletteMemberKind objTyped = obj as PaletteMemberKind;
        return (objTyped != null) && _this.Equals(objTyped, comp); }

        /// <summary>
        /// Label supplies the lowercase wording for each kind. The switch lists tags 0 to 16
        /// explicitly, and every other tag, including Other's 17, falls to the default.
        /// </summary>
        public string Label
        {
            get
            {
                switch (Tag) {
                    case 0:
                        return "procedure";
                    case 1:
                        return "event publisher";
                    case 2:
                        return "event subscriber";
                    case 3:
                        return "event";
                    case 4:
                        return "trigger";
                    case 5:
                        return "trigger event";
                    case 6:
                        return "field";
                    case 7:
                        return "field group";
                    case 8:
                        return "key";
                    case 9:
                        return "control";
                    case 10:
                        return "action";
                    case 11:
                        return "view";
                    case 12:
                        return "data item";
                    case 13:
                        return "column";
                    case 14:
                        return "filter";
                    case 15:
                        return "value";
                    case 16:
                        return "element";
                    // Reached for Other (17) and for any out-of-range tag the constructor was
                    // given, such as 18; both yield "member".
                    default:
                        return "member";
                    }
            }

        }

        /// <summary>
        /// Uses the same tag test as the comparer overload and serves IEquatable, so collections
        /// such as HashSet&lt;PaletteMemberKind&gt; treat instances with equal tags as one key.
        /// </summary>
        public bool Equals(PaletteMemberKind obj) { if (this == null) { return obj == null; } else { return (obj != null) && (_tag == obj._tag); } }

        /// <summary>
        /// Overrides object.Equals with the same as-based check, so a boxed comparison against a
        /// string or null returns false; because GetHashCode returns the tag, values that are equal
        /// here also hash alike.
        /// </summary>
        public sealed override bool Equals(object obj) { PaletteMemberKind _this = this; PaletteMemberKind objTyped = obj as PaletteMemberKind;
        return (objTyped != null) && _this.Equals(objTyped); }
    }

}
