/*
 * Defines a two-case, immutable tagged union that graph-search code produces as progress events. A
 * Traversal holds a source node, a target node and a depth. A FrontierNode holds a node and a
 * count. Callers build values only through NewTraversal and NewFrontierNode, because the
 * constructors are internal. Tag numbers the cases 0 and 1, and equality, hashing and ordering
 * check that tag first, so values of different cases never match. Values of the same case are
 * compared field by field for equality, while their ordering is handed to
 * App.Comparison.SearchStepComparer. ToString and the debugger display use F# structured printf
 * formatting.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Vallavan.Graph;

/// <summary>
/// Progress events emitted by graph-search algorithms.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
public abstract class GraphSearchStep : global::System.IEquatable<GraphSearchStep>, IComparable, global::System.Collections.IStructuralEquatable, global::System.IComparable<GraphSearchStep>, global::System.Collections.IStructuralComparable {
    /// <summary>
    /// DynamicDependency keeps the fields, properties and nested types of this type from being
    /// trimmed away. The internal constructor limits subclassing to this assembly, and the two
    /// nested case classes below are the subclasses shown.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.GraphSearchStep))]
    [DebuggerNonUserCode]
    internal GraphSearchStep() {
    }

    /// <summary>
    /// Stores the three values exactly as given, with no range checks, so negative node ids or
    /// depths are accepted. CompilationMapping marks this as union case 0, which matches the value
    /// Tag reports for it.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Graph.GraphSearchStep NewTraversal(int _sourceNode, int _targetNode, int _depth) {
        return new global::Vallavan.Graph.GraphSearchStep.Traversal(_sourceNode, _targetNode, _depth);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsTraversal {
        [DebuggerNonUserCode]
        get {
            // A plain type test, so it is true for any Traversal whatever its field values.
            return this is Traversal;
        }
    }

    /// <summary>
    /// Stores node and count unchecked. This factory creates union case 1, which matches Tag's
    /// value for FrontierNode.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static global::Vallavan.Graph.GraphSearchStep NewFrontierNode(int _node, int _count) {
        return new global::Vallavan.Graph.GraphSearchStep.FrontierNode(_node, _count);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsFrontierNode {
        [DebuggerNonUserCode]
        get {
            return this is FrontierNode;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag {
        [DebuggerNonUserCode]
        get {
            // Only FrontierNode yields 1, and any other instance yields 0, so Tag and IsTraversal
            // agree only while Traversal and FrontierNode are the sole subclasses.
            int _tag;
            if (this is FrontierNode) {
                _tag = 1;
            } else {
                _tag = 0;
            }
            return _tag;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
        // Called by the DebuggerDisplay attributes on the base class and both cases, where "nq"
        // drops the surrounding quotes. It uses the "%+0.8A" format rather than the "%+A" format
        // of ToString.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.GraphSearchStep, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.GraphSearchStep, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString() {
        // Builds the text through F# structured formatting of the whole value, so the output
        // carries the case and its fields without any hand-written formatting here.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.GraphSearchStep, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.GraphSearchStep, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.GraphSearchStep>("%+A")).Invoke(this);
    }

    public int CompareTo(global::Vallavan.Graph.GraphSearchStep obj) {
        // Null ordering: two nulls compare equal (0), null sorts before any value (-1), and any
        // value sorts after null (1).
        if (!object.ReferenceEquals(this, null)) {
            if (!object.ReferenceEquals(obj, null)) {
                int _tagThis;
                global::Vallavan.Graph.GraphSearchStep _thisObj = this;
                int _tag;
                if (_thisObj is FrontierNode) {
                    _tag = 1;
                } else {
                    _tag = 0;
                }
                _tagThis = _tag;
                int _tagOther;
                global::Vallavan.Graph.GraphSearchStep _otherObj = obj;
                int _tag2;
                if (_otherObj is FrontierNode) {
                    _tag2 = 1;
                } else {
                    _tag2 = 0;
                }
                _tagOther = _tag2;
                // When the cases differ, the result is the tag difference. Traversal against
                // FrontierNode gives 0 - 1 = -1, so every Traversal sorts before every
                // FrontierNode, and the reverse gives 1.
                if (_tagThis == _tagOther) {
                    // Only values of the same case reach here, with null as the third argument.
                    // Their field order and ranking are decided by CompareSearchSteps, not by this
                    // class.
                    return global::App.Comparison.SearchStepComparer.CompareSearchSteps(this, obj, null);
                } else {
                    return _tagThis - _tagOther;
                }
            } else {
                return 1;
            }
        } else if (!object.ReferenceEquals(obj, null)) {
            return -1;
        } else {
            return 0;
        }
    }

    public int CompareTo(object obj) {
        // Uses an explicit cast, so an argument that is not a GraphSearchStep throws
        // InvalidCastException. A null argument casts to null and then compares as 1 against this
        // value.
        return this.CompareTo((global::Vallavan.Graph.GraphSearchStep)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp) {
        // The cast happens before any null check, so a wrong-type argument throws here just as in
        // CompareTo(object).
        global::Vallavan.Graph.GraphSearchStep _tupledArg = (global::Vallavan.Graph.GraphSearchStep)obj;
        if (!object.ReferenceEquals(this, null)) {
            if (!object.ReferenceEquals((global::Vallavan.Graph.GraphSearchStep)obj, null)) {
                int _tagThis;
                global::Vallavan.Graph.GraphSearchStep _thisObj = this;
                int _tag;
                if (_thisObj is FrontierNode) {
                    _tag = 1;
                } else {
                    _tag = 0;
                }
                _tagThis = _tag;
                int _tagOther;
                global::Vallavan.Graph.GraphSearchStep _otherObj = _tupledArg;
                int _tag2;
                if (_otherObj is FrontierNode) {
                    _tag2 = 1;
                } else {
                    _tag2 = 0;
                }
                _tagOther = _tag2;
                if (_tagThis == _tagOther) {
                    // Same-case values go through CompareSearchStepsOrdinal, not the
                    // CompareSearchSteps used by CompareTo(GraphSearchStep). The two overloads
                    // therefore rely on different comparer methods.
                    return global::App.Comparison.SearchStepComparer.CompareSearchStepsOrdinal(this, _tupledArg, null);
                } else {
                    return _tagThis - _tagOther;
                }
            } else {
                return 1;
            }
        } else if (!object.ReferenceEquals((global::Vallavan.Graph.GraphSearchStep)obj, null)) {
            return -1;
        } else {
            return 0;
        }
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
        if (!object.ReferenceEquals(this, null)) {
            // Each field is mixed in as hash = -1640531527 + (field + (hash << 6) + (hash >> 2)).
            // Fields are folded from last to first, and the starting value differs per case.
            int _hash = 0;
            if (this is Traversal) {
                Traversal _source1 = (Traversal)this;
                _hash = 0;
                // Traversal starts from 0, so the first step yields -1640531527 + depth; for
                // example, depth 3 gives -1640531524. The target node and then the source node are
                // mixed in on top of that value.
                _hash = -1640531527 + (_source1._depth + ((_hash << 6) + (_hash >> 2)));
                _hash = -1640531527 + (_source1._targetNode + ((_hash << 6) + (_hash >> 2)));
                _hash = -1640531527 + (_source1._sourceNode + ((_hash << 6) + (_hash >> 2)));
                return _hash;
            } else {
                FrontierNode _source2 = (FrontierNode)this;
                // FrontierNode starts from 1, which gives the two cases different starting points.
                // For count 2: 1 << 6 = 64 and 1 >> 2 = 0, so the hash becomes -1640531527 + (2 +
                // 64) = -1640531461 before node is mixed in.
                _hash = 1;
                _hash = -1640531527 + (_source2._count + ((_hash << 6) + (_hash >> 2)));
                _hash = -1640531527 + (_source2._node + ((_hash << 6) + (_hash >> 2)));
                return _hash;
            }
        } else {
            // A null reference hashes to 0.
            return 0;
        }
    }

    public sealed override int GetHashCode() {
        // Sealed so subclasses cannot break the link with Equals. Both methods use the case and
        // every field, so values that are equal always hash equally.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(global::Vallavan.Graph.GraphSearchStep obj, global::System.Collections.IEqualityComparer comp) {
        // A null receiver equals only a null argument. Otherwise the tags must match, and then
        // each field is compared in declaration order, returning false at the first mismatch.
        if (!object.ReferenceEquals(this, null)) {
            if (!object.ReferenceEquals(obj, null)) {
                int _tagThis;
                global::Vallavan.Graph.GraphSearchStep _thisObj = this;
                int _tag;
                if (_thisObj is FrontierNode) {
                    _tag = 1;
                } else {
                    _tag = 0;
                }
                _tagThis = _tag;
                int _tagOther;
                global::Vallavan.Graph.GraphSearchStep _otherObj = obj;
                int _tag2;
                if (_otherObj is FrontierNode) {
                    _tag2 = 1;
                } else {
                    _tag2 = 0;
                }
                _tagOther = _tag2;
                if (_tagThis == _tagOther) {
                    // Equal tags mean both values are the same case, so the cast of obj to that
                    // case's class succeeds.
                    if (this is Traversal) {
                        Traversal _thisUc = (Traversal)this;
                        Traversal _otherUcd = (Traversal)obj;
                        if (_thisUc._sourceNode == _otherUcd._sourceNode) {
                            if (_thisUc._targetNode == _otherUcd._targetNode) {
                                return _thisUc._depth == _otherUcd._depth;
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    } else {
                        // The FrontierNode branch compares node first and count only if node
                        // matches.
                        FrontierNode _thisUc2 = (FrontierNode)this;
                        FrontierNode _otherUcd2 = (FrontierNode)obj;
                        if (_thisUc2._node == _otherUcd2._node) {
                            return _thisUc2._count == _otherUcd2._count;
                        } else {
                            return false;
                        }
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            return object.ReferenceEquals(obj, null);
        }
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
        // Uses "as", so a null argument or one of another type returns false instead of throwing,
        // unlike CompareTo(object).
        global::Vallavan.Graph.GraphSearchStep _tupledArg = obj as global::Vallavan.Graph.GraphSearchStep;
        global::Vallavan.Graph.GraphSearchStep _thisObj = this;
        if (_tupledArg is object) {
            return _thisObj.Equals(_tupledArg, comp);
        } else {
            return false;
        }
    }

    /// <summary>
    /// Applies the same rules as the overload that takes a comparer: null handling, then tag, then
    /// fields in order.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.GraphSearchStep obj) {
        if (!object.ReferenceEquals(this, null)) {
            if (!object.ReferenceEquals(obj, null)) {
                int _tagThis;
                global::Vallavan.Graph.GraphSearchStep _thisObj = this;
                int _tag;
                if (_thisObj is FrontierNode) {
                    _tag = 1;
                } else {
                    _tag = 0;
                }
                _tagThis = _tag;
                int _tagOther;
                global::Vallavan.Graph.GraphSearchStep _otherObj = obj;
                int _tag2;
                if (_otherObj is FrontierNode) {
                    _tag2 = 1;
                } else {
                    _tag2 = 0;
                }
                _tagOther = _tag2;
                if (_tagThis == _tagOther) {
                    if (this is Traversal) {
                        Traversal _thisUc = (Traversal)this;
                        Traversal _otherUcd = (Traversal)obj;
                        if (_thisUc._sourceNode == _otherUcd._sourceNode) {
                            if (_thisUc._targetNode == _otherUcd._targetNode) {
                                return _thisUc._depth == _otherUcd._depth;
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    } else {
                        FrontierNode _thisUc2 = (FrontierNode)this;
                        FrontierNode _otherUcd2 = (FrontierNode)obj;
                        if (_thisUc2._node == _otherUcd2._node) {
                            return _thisUc2._count == _otherUcd2._count;
                        } else {
                            return false;
                        }
                    }
                } else {
                    return false;
                }
            } else {
                return false;
            }
        } else {
            return object.ReferenceEquals(obj, null);
        }
    }

    public sealed override bool Equals(object obj) {
        // A null argument or one of another type gives false. Anything else goes to the typed
        // Equals.
        global::Vallavan.Graph.GraphSearchStep _tupledArg = obj as global::Vallavan.Graph.GraphSearchStep;
        if (_tupledArg is object) {
            return this.Equals(_tupledArg);
        } else {
            return false;
        }
    }

    /// <summary>
    /// Case 0: one step from sourceNode to targetNode at a given depth. Its fields are readonly, so
    /// the value cannot change after construction. The debugger hides the raw fields and shows
    /// TraversalDebugView instead.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(global::Vallavan.Graph.GraphSearchStep.TraversalDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    public class Traversal : global::Vallavan.Graph.GraphSearchStep {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _sourceNode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _targetNode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _depth;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.GraphSearchStep))]
        [DebuggerNonUserCode]
        internal Traversal(int _sourceNode, int _targetNode, int _depth) {
            this._sourceNode = _sourceNode;
            this._targetNode = _targetNode;
            this._depth = _depth;
        }

        /// <summary>
        /// CompilationMapping records each property's case and field position (here case 0, field
        /// 0). Those positions match the factory's parameter order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public int sourceNode {
            [DebuggerNonUserCode]
            get {
                return this._sourceNode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public int targetNode {
            [DebuggerNonUserCode]
            get {
                return this._targetNode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
        [DebuggerNonUserCode]
        public int depth {
            [DebuggerNonUserCode]
            get {
                return this._depth;
            }
        }
    }

    /// <summary>
    /// Case 1: a node paired with a count. It follows the same read-only, debugger-proxied pattern
    /// as Traversal.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    [DebuggerTypeProxy(typeof(global::Vallavan.Graph.GraphSearchStep.FrontierNodeDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    public class FrontierNode : global::Vallavan.Graph.GraphSearchStep {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _node;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _count;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.GraphSearchStep))]
        [DebuggerNonUserCode]
        internal FrontierNode(int _node, int _count) {
            this._node = _node;
            this._count = _count;
        }

        /// <summary>
        /// Marks case 1, field 0. The count property below is field 1 of the same case.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public int node {
            [DebuggerNonUserCode]
            get {
                return this._node;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public int count {
            [DebuggerNonUserCode]
            get {
                return this._count;
            }
        }
    }

    /// <summary>
    /// The debugger shows this proxy in place of a Traversal. It reads each field through the
    /// wrapped _obj, so it shows whatever that instance currently holds.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class TraversalDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Traversal _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.GraphSearchStep))]
        [DebuggerNonUserCode]
        public TraversalDebugView(Traversal obj) {
            this._obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public int sourceNode {
            [DebuggerNonUserCode]
            get {
                return this._obj._sourceNode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public int targetNode {
            [DebuggerNonUserCode]
            get {
                return this._obj._targetNode;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 2)]
        [DebuggerNonUserCode]
        public int depth {
            [DebuggerNonUserCode]
            get {
                return this._obj._depth;
            }
        }
    }

    /// <summary>
    /// The debugger proxy for FrontierNode, which exposes node and count from the wrapped instance
    /// while the case's own fields stay hidden.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class FrontierNodeDebugView {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FrontierNode _obj;

        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.GraphSearchStep))]
        [DebuggerNonUserCode]
        public FrontierNodeDebugView(FrontierNode obj) {
            this._obj = obj;
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public int node {
            [DebuggerNonUserCode]
            get {
                return this._obj._node;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public int count {
            [DebuggerNonUserCode]
            get {
                return this._obj._count;
            }
        }
    }
}
