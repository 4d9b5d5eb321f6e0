/*
 * NodeKind sorts a graph node into one of nine cases, tagged 0 to 8: Module, Object carrying an
 * ObjectType, Structure, Declaration carrying a PrismPathStepKind, Code, Runtime, DataType,
 * StaticMethod and InstanceMethod. The seven cases without a payload are shared static instances
 * returned by properties. NewObject and NewDeclaration allocate a nested subclass that holds the
 * payload. Of maps a NodeLabel to its kind, first by named label members and then by numeric
 * ranges of the label's integer value, and throws MatchFailureException for any value it does not
 * list. Equality, hashing and ordering all compare the tag first and look at the payload only for
 * the Object and Declaration cases, so values can serve as dictionary keys or be sorted.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using ObjectType = Vallavan.Syntax.ObjectType;
using PrismPathStepKind = Vallavan.Syntax.PrismPath.PrismPathStepKind;

namespace Vallavan.Graph
{
    /// <summary>
    /// Instances are immutable once built, since both the tag and the subclass payloads are
    /// readonly fields. RequireQualifiedAccess from FSharp.Core marks the cases as reached through
    /// the type name, as in NodeKind.Module. The DebuggerBrowsable(Never) attributes below hide the
    /// raw fields so the debugger shows the display string and proxies instead.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class NodeKind : IEquatable<NodeKind>, IStructuralEquatable, IComparable<NodeKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// This is the case number that every Is* property, every comparer and both equality
        /// methods switch on. Subclasses fix it through the base constructor: Object passes 1 and
        /// Declaration passes 3, and the nullary singletons take the remaining values 0, 2 and 4 to
        /// 8.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// The nullary cases are built once when the type initialises, so Module, Structure and the
        /// others return the same reference on every call. Tags 1 and 3 have no singleton because
        /// each of their values carries its own payload.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_Module = new NodeKind(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_Structure = new NodeKind(2);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_Code = new NodeKind(4);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_Runtime = new NodeKind(5);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_DataType = new NodeKind(6);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_StaticMethod = new NodeKind(7);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly static NodeKind _unique_InstanceMethod = new NodeKind(8);

        /// <summary>
        /// The constructor stores the raw tag and does not check that it lies in 0 to 8. A tag
        /// outside that range would fall through every switch below: it would be equal to, and
        /// compare as equal with, any instance bearing the same tag.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicNestedTypes|DynamicallyAccessedMemberTypes.NonPublicNestedTypes|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeKind))]
        [DebuggerNonUserCode]
        internal NodeKind(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Because the nullary cases are singletons, reference comparison happens to work for
        /// Module and its siblings. Object and Declaration values are fresh allocations and must be
        /// compared with Equals.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind Module
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get
            {
                return NodeKind._unique_Module;
            }
        }

        /// <summary>
        /// Each Is* property tests Tag rather than the runtime type, so the answer depends only on
        /// the number passed to the base constructor. For example, a Declaration reports
        /// IsDeclaration because it passes 3, not because of its class.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsModule
        {
            get
            {
                return Tag == 0;
            }
        }

        /// <summary>
        /// Each call allocates a new Object, so NewObject(x) called twice yields two distinct
        /// references that Equals, CompareTo and GetHashCode all treat as identical.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static NodeKind NewObject(ObjectType item)
        {
            return new NodeKind.Object(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsObject
        {
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind Structure
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            get
            {
                return NodeKind._unique_Structure;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStructure
        {
            get
            {
                return Tag == 2;
            }
        }

        /// <summary>
        /// Like NewObject, this allocates a fresh Declaration on every call. Of relies on it for
        /// most of its results, so callers must not assume reference identity for declaration
        /// kinds.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        public static NodeKind NewDeclaration(PrismPathStepKind item)
        {
            return new NodeKind.Declaration(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDeclaration
        {
            get
            {
                return Tag == 3;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind Code
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            get
            {
                return NodeKind._unique_Code;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCode
        {
            get
            {
                return Tag == 4;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind Runtime
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            get
            {
                return NodeKind._unique_Runtime;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRuntime
        {
            get
            {
                return Tag == 5;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind DataType
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
            get
            {
                return NodeKind._unique_DataType;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDataType
        {
            get
            {
                return Tag == 6;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind StaticMethod
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            get
            {
                return NodeKind._unique_StaticMethod;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsStaticMethod
        {
            get
            {
                return Tag == 7;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static NodeKind InstanceMethod
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            get
            {
                return NodeKind._unique_InstanceMethod;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsInstanceMethod
        {
            get
            {
                return Tag == 8;
            }
        }

        /// <summary>
        /// Tag is the public view of _tag and is the value all the case tests and switches in this
        /// type read.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            get
            {
                return _tag;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeKind,string>>(new PrintfFormat<FSharpFunc<NodeKind,string>,Unit,string,string,NodeKind>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// This renders the case, with its payload for Object and Declaration, through
        /// FSharp.Core's %A structured formatting rather than the default type name.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NodeKind,string>>(new PrintfFormat<FSharpFunc<NodeKind,string>,Unit,string,string,NodeKind>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering is by tag first and by payload only when both sides share tag 1 or 3. For
        /// example, Module against Runtime gives 0 - 5 = -5, and two Object values compare their
        /// ObjectType items. Callers should test only the sign, because results other than -1, 0
        /// and 1 occur.
        /// </summary>
        public int CompareTo(NodeKind obj)
        {
            if (this != null)
            {
                // A null argument sorts before every instance, so a non-null receiver compared
                // against null returns 1.
                if (obj != null)
                {
                    int a = _tag;
                    int b = obj._tag;
                    // Tags here lie in 0 to 8, so the subtraction in the else branch cannot
                    // overflow and its sign follows declaration order.
                    if (a == b)
                    {
                        switch (Tag)
                        {
                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    NodeKind.Object c = (NodeKind.Object)this;
                                    NodeKind.Object d = (NodeKind.Object)obj;
                                    ObjectType f = c.item;
                                    ObjectType i = d.item;
                                    // Comparing with > and < yields exactly -1, 0 or 1 without
                                    // subtracting enum values. For example, items 3 and 7 give 0 -
                                    // 1 = -1.
                                    return (f > i ? 1 : 0) - (f < i ? 1 : 0);
                                }
                            case 2:
                                {
                                    break;
                                }
                            case 3:
                                {
                                    NodeKind.Declaration k = (NodeKind.Declaration)this;
                                    NodeKind.Declaration m = (NodeKind.Declaration)obj;
                                    PrismPathStepKind n = k.item;
                                    PrismPathStepKind p = m.item;
                                    // Declaration payloads are ordered the same way, by the
                                    // numeric value of the PrismPathStepKind.
                                    return (n > p ? 1 : 0) - (n < p ? 1 : 0);
                                }
                            case 4:
                                {
                                    break;
                                }
                            case 5:
                                {
                                    break;
                                }
                            case 6:
                                {
                                    break;
                                }
                            case 7:
                                {
                                    break;
                                }
                            case 8:
                                {
                                    break;
                                }
                        }
                        // Reaching this line means both tags are equal and name a case with no
                        // payload, so the two values are equal.
                        return 0;
                    }
                    else
                        return a - b;
                }
                else
                    return 1;
            }
            else if (obj != null)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type, while a null obj casts
        /// to null and yields 1 from the overload above.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((NodeKind)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted here, because payloads are compared directly, so
        /// the result matches CompareTo(NodeKind) for every input.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The argument is cast once and reused below, so a non-NodeKind argument throws
            // InvalidCastException before any comparison takes place.
            NodeKind a = (NodeKind)obj;
            if (this != null)
            {
                if ((NodeKind)obj != null)
                {
                    int b = _tag;
                    int c = a._tag;
                    if (b == c)
                    {
                        switch (Tag)
                        {
                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    NodeKind.Object d = (NodeKind.Object)this;
                                    NodeKind.Object e = (NodeKind.Object)a;
                                    ObjectType f = d.item;
                                    ObjectType i = e.item;
                                    return (f > i ? 1 : 0) - (f < i ? 1 : 0);
                                }
                            case 2:
                                {
                                    break;
                                }
                            case 3:
                                {
                                    NodeKind.Declaration k = (NodeKind.Declaration)this;
                                    NodeKind.Declaration m = (NodeKind.Declaration)a;
                                    PrismPathStepKind n = k.item;
                                    PrismPathStepKind p = m.item;
                                    return (n > p ? 1 : 0) - (n < p ? 1 : 0);
                                }
                            case 4:
                                {
                                    break;
                                }
                            case 5:
                                {
                                    break;
                                }
                            case 6:
                                {
                                    break;
                                }
                            case 7:
                                {
                                    break;
                                }
                            case 8:
                                {
                                    break;
                                }
                        }
                        return 0;
                    }
                    else
                        return b - c;
                }
                else
                    return 1;
            }
            else if ((NodeKind)obj != null)
            return -1;
            else
            return 0;

        }

        /// <summary>
        /// The seven nullary cases all hash to 0 and are told apart only by Equals. Object and
        /// Declaration mix their tag with the payload so that equal payloads under different tags
        /// still hash differently. The comparer argument is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int a = 0;
                switch (Tag)
                {
                    case 0:
                        {
                            break;
                        }
                    case 1:
                        {
                            NodeKind.Object b = (NodeKind.Object)this;
                            a = 1;
                            // Worked through for an Object with item 5: a = 1, (1 << 6) + (1 >> 2)
                            // = 64, 5 + 64 = 69, and -1640531527 + 69 = -1640531458.
                            a = -1640531527 + ((int)b.item + ((a << 6) + (a >> 2)));
                            break;
                        }
                    case 2:
                        {
                            break;
                        }
                    case 3:
                        {
                            NodeKind.Declaration c = (NodeKind.Declaration)this;
                            a = 3;
                            // For a Declaration with item 5, the seed is 3: 192 + 0 = 192, 5 + 192
                            // = 197, and the result is -1640531330, which differs from the Object
                            // hash for the same payload.
                            a = -1640531527 + ((int)c.item + ((a << 6) + (a >> 2)));
                            break;
                        }
                        case 4:
                        {
                            break;
                        }
                        case 5:
                        {
                            break;
                        }
                        case 6:
                        {
                            break;
                        }
                        case 7:
                        {
                            break;
                        }
                        case 8:
                        {
                            break;
                        }
                }
                // Values that Equals treats as equal always reach the same branch with the same
                // payload, so they produce the same hash, which keeps dictionary and set lookups
                // consistent.
                return a;
            }
            else
                return 0;
        }

        /// <summary>
        /// This is sealed, so both subclasses share it. It passes FSharp.Core's generic equality
        /// comparer to the overload above, which ignores that comparer anyway.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// This follows the same steps as Equals(NodeKind): differing tags are never equal, Object
        /// and Declaration compare their items, and the other cases are equal once their tags
        /// match. The comparer is not consulted.
        /// </summary>
        public bool Equals(NodeKind obj, IEqualityComparer comp)
        {
            if(this != null)
            {
                if (obj != null)
                {
                    int a = _tag;
                    int b = obj._tag;
                    if (a == b)
                    {
                        switch (Tag)
                        {
                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    NodeKind.Object c = (NodeKind.Object)this;
                                    NodeKind.Object d = (NodeKind.Object)obj;
                                    // Enum payloads are compared by value, so two separately
                                    // allocated Object kinds with the same ObjectType are equal.
                                    return c.item == d.item;
                                }
                            case 2:
                                {
                                    break;
                                }
                            case 3:
                                {
                                    NodeKind.Declaration e = (NodeKind.Declaration)this;
                                    NodeKind.Declaration f = (NodeKind.Declaration)obj;
                                    return e.item == f.item;
                                }
                            case 4:
                                {
                                    break;
                                }
                            case 5:
                                {
                                    break;
                                }
                            case 6:
                                {
                                    break;
                                }
                            case 7:
                                {
                                    break;
                                }
                            case 8:
                                {
                                    break;
                                }
                        }
                        // Equal tags without a payload mean the same case, so the result is true.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return false;
            }
                else
                    return obj == null;
        }

        /// <summary>
        /// The as-cast turns null and any other type into false instead of throwing, unlike
        /// CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            NodeKind a = this;
            NodeKind b = obj as NodeKind;
            if (b != null)
            {
                return a.Equals(b, comp);
            }
            else
                return false;
        }

        /// <summary>
        /// Of turns a syntax label into its graph kind. For example, a label whose integer value is
        /// 225 gives NewObject((ObjectType)6). Any value that neither switch lists throws
        /// MatchFailureException, so adding a NodeLabel member requires a matching case here.
        /// </summary>
        public static NodeKind Of(NodeLabel label)
        {
            // The named labels are tested first and all return Code, whatever their numeric values
            // are, so they take precedence over the numeric switch below.
            switch (label)
            {
                case NodeLabel.Identifier:
                case NodeLabel.Call:
                case NodeLabel.StringLiteral:
                case NodeLabel.IntegerLiteral:
                case NodeLabel.BigIntegerLiteral:
                case NodeLabel.DecimalLiteral:
                case NodeLabel.DateLiteral:
                case NodeLabel.TimeLiteral:
                case NodeLabel.DateTimeLiteral:
                case NodeLabel.BooleanLiteral:
                case NodeLabel.ArrayLookup:
                case NodeLabel.In:
                case NodeLabel.OptionIdentifier:
                case NodeLabel.OptionEmpty:
                    {
                        return Code;
                    }
            }

            // The rest of the mapping works on the label's integer value. Every range pattern
            // below is inclusive at both ends.
            int value = (int)label;
            switch (value)
            {
                // These four ranges return the shared Code instance, just as the named labels
                // above do.
                case >= 20 and <= 22:
                case >= 30 and <= 50:
                case >= 60 and <= 77:
                case >= 140 and <= 150:
                    return Code;
                // Single labels map to a Declaration with a fixed step kind. The step kinds do not
                // follow label order; for example, 78 gives 32 while 80 gives 30.
                case 78:
                    return NodeKind.NewDeclaration((PrismPathStepKind)32);
                case 79:
                    return NodeKind.NewDeclaration((PrismPathStepKind)33);
                case 80:
                    return NodeKind.NewDeclaration((PrismPathStepKind)30);
                case 81:
                    return NodeKind.NewDeclaration((PrismPathStepKind)31);
                case 82:
                    return NodeKind.NewDeclaration((PrismPathStepKind)71);
                case 84:
                    return NodeKind.NewDeclaration((PrismPathStepKind)72);
                case 85:
                    return NodeKind.NewDeclaration((PrismPathStepKind)35);
                case 86:
                    return NodeKind.NewDeclaration((PrismPathStepKind)37);
                case 87:
                    return NodeKind.NewDeclaration((PrismPathStepKind)38);
                // Seven scattered labels, from 88 up to 513, share one step kind, so the
                // Declaration values they produce are equal under Equals.
                case 88:
                case 89:
                case 110:
                case 115:
                case 118:
                case 122:
                case 513:
                    return NodeKind.NewDeclaration((PrismPathStepKind)36);
                // Every label from 90 to 97 gives the same Declaration, and the same holds for 100
                // to 107 further down.
                case >= 90 and <= 97:
                    return NodeKind.NewDeclaration((PrismPathStepKind)52);
                // These labels, including several in the 500s, all return the shared Structure
                // instance.
                case 98:
                case 108:
                case 112:
                case 113:
                case 503:
                case 506:
                case 508:
                case 509:
                case 510:
                case 519:
                    return Structure;
                case 99:
                    return NodeKind.NewDeclaration((PrismPathStepKind)54);
                case >= 100 and <= 107:
                    return NodeKind.NewDeclaration((PrismPathStepKind)53);
                case 109:
                case 116:
                case 119:
                case 123:
                    return NodeKind.NewDeclaration((PrismPathStepKind)65);
                case 111:
                case 114:
                case 117:
                case 121:
                case 512:
                    return NodeKind.NewDeclaration((PrismPathStepKind)61);
                case 120:
                    return NodeKind.NewDeclaration((PrismPathStepKind)67);
                case 130:
                    return NodeKind.NewDeclaration((PrismPathStepKind)34);
                case 131:
                    return NodeKind.NewDeclaration((PrismPathStepKind)39);
                case 132:
                    return NodeKind.NewDeclaration((PrismPathStepKind)73);
                // These five ranges return the shared Runtime instance.
                case >= 156 and <= 167:
                case >= 171 and <= 176:
                case >= 179 and <= 183:
                case >= 190 and <= 212:
                case >= 550 and <= 562:
                    return Runtime;
                case 215:
                    return Module;
                // The ObjectType is derived by offset: 220 gives 1 and 239 gives 20. As a result,
                // only ObjectType values 1 to 20 can come out of this method.
                case >= 220 and <= 239:
                    return NodeKind.NewObject((ObjectType)(value - 219));
                case 250:
                    return InstanceMethod;
                case 251:
                    return StaticMethod;
                // DataType covers 300 to 304 and 309 to 433. Values from 305 to 308 are not listed
                // in this switch, so they reach the default branch and throw.
                case >= 300 and <= 304:
                case >= 309 and <= 433:
                    return DataType;
                case 500:
                case 504:
                    return NodeKind.NewDeclaration((PrismPathStepKind)42);
                case 501:
                    return NodeKind.NewDeclaration((PrismPathStepKind)45);
                case 502:
                case 505:
                    return NodeKind.NewDeclaration((PrismPathStepKind)41);
                case 507:
                    return NodeKind.NewDeclaration((PrismPathStepKind)40);
                case 511:
                    return NodeKind.NewDeclaration((PrismPathStepKind)58);
                case 514:
                    return NodeKind.NewDeclaration((PrismPathStepKind)50);
                case 515:
                    return NodeKind.NewDeclaration((PrismPathStepKind)48);
                case 516:
                    return NodeKind.NewDeclaration((PrismPathStepKind)49);
                case 517:
                    return NodeKind.NewDeclaration((PrismPathStepKind)47);
                case 518:
                    return NodeKind.NewDeclaration((PrismPathStepKind)46);
                case 520:
                    return NodeKind.NewDeclaration((PrismPathStepKind)55);
                case 521:
                    return NodeKind.NewDeclaration((PrismPathStepKind)57);
                case 522:
                    return NodeKind.NewDeclaration((PrismPathStepKind)56);
                // The labels from 601 to 627 are spread across several targets, with each target
                // collecting roughly one label from each group. For example, 601, 610, 616 and 622
                // all give the same step kind.
                case 601:
                case 610:
                case 616:
                case 622:
                    return NodeKind.NewDeclaration((PrismPathStepKind)66);
                case 602:
                case 611:
                case 617:
                case 623:
                    return NodeKind.NewDeclaration((PrismPathStepKind)63);
                case 603:
                case 612:
                case 618:
                case 624:
                    return NodeKind.NewDeclaration((PrismPathStepKind)64);
                case 604:
                case 607:
                case 613:
                case 619:
                case 625:
                    return NodeKind.NewDeclaration((PrismPathStepKind)62);
                case 605:
                case 608:
                case 614:
                case 620:
                case 626:
                    return NodeKind.NewDeclaration((PrismPathStepKind)59);
                case 606:
                case 609:
                case 615:
                case 621:
                case 627:
                    return NodeKind.NewDeclaration((PrismPathStepKind)60);
                // The exception carries a source file name together with a line and column, and Of
                // returns no fallback kind for an unlisted label.
                default:
                    throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Graph\\Classification.fs",23,14);
            }
        }
        /// <summary>
        /// This implements IEquatable&lt;NodeKind&gt; with the same tag-then-payload rule as the
        /// comparer overload. A null receiver can only equal null, and a null argument is never
        /// equal to an instance.
        /// </summary>
        public bool Equals(NodeKind obj)
        {
            if(this != null)
            {
                if (obj != null)
                {
                    int a = _tag;
                    int b = obj._tag;
                    if (a == b)
                    {
                        switch (Tag)
                        {
                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    NodeKind.Object c = (NodeKind.Object)this;
                                    NodeKind.Object d = (NodeKind.Object)obj;
                                    return c.item == d.item;
                                }
                            case 2:
                                {
                                    break;
                                }
                            case 3:
                                {
                                    NodeKind.Declaration e = (NodeKind.Declaration)this;
                                    NodeKind.Declaration f = (NodeKind.Declaration)obj;
                                    return e.item == f.item;
                                }
                            case 4:
                                {
                                    break;
                                }
                            case 5:
                                {
                                    break;
                                }
                            case 6:
                                {
                                    break;
                                }
                            case 7:
                                {
                                    break;
                                }
                            case 8:
                                {
                                    break;
                                }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return false;
            }
                else
                    return obj == null;
        }

        /// <summary>
        /// This override is sealed, so subclasses cannot change equality. A null or non-NodeKind
        /// obj gives false, and anything else goes to Equals(NodeKind).
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            NodeKind a = obj as NodeKind;
            if (a != null)
            {
                return Equals(a);
            }
            else
                return false;
        }

        /// <summary>
        /// This is the Declaration case, fixed at tag 3, and its PrismPathStepKind payload cannot
        /// change after construction. Callers can reach it through IsDeclaration followed by a
        /// cast, or through a type test, and then read Item.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NodeKind.DeclarationNodeProxy))]
        public class Declaration : NodeKind
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly PrismPathStepKind item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeKind))]
            [DebuggerNonUserCode]
            internal Declaration(PrismPathStepKind item) : base(3)
            {
                this.item = item;
            }

            /// <summary>
            /// Item exposes the payload that CompareTo, GetHashCode and Equals read through the
            /// internal field.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public PrismPathStepKind Item
            {
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// This is the Object case, fixed at tag 1, and it holds a readonly ObjectType payload. Of
        /// produces it only for labels 220 to 239.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(NodeKind.ObjectNodeProxy))]
        public class Object : NodeKind
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ObjectType item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeKind))]
            [DebuggerNonUserCode]
            internal Object(ObjectType item) : base(1)
            {
                this.item = item;
            }

            /// <summary>
            /// Item exposes the ObjectType payload, which is the same value that ordering and
            /// hashing use for this case.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public ObjectType Item
            {
                get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// The debugger uses this as the type proxy for Object values, so it shows Item in place of
        /// the hidden item field. Nothing else in the shown code creates it.
        /// </summary>
        [SpecialName]
        internal class ObjectNodeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NodeKind.Object _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeKind))]
            [DebuggerNonUserCode]
            public ObjectNodeProxy(NodeKind.Object obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public ObjectType Item
            {
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// This is the debugger's type proxy for Declaration values, and it shows the
        /// PrismPathStepKind payload as Item.
        /// </summary>
        [SpecialName]
        internal class DeclarationNodeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal NodeKind.Declaration _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NodeKind))]
            [DebuggerNonUserCode]
            public DeclarationNodeProxy(NodeKind.Declaration obj)
            {
                _obj = obj;
            }

            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public PrismPathStepKind Item
            {
                get
                {
                    return _obj.item;
                }
            }
        }
    }
}
