/*
 * GraphNode models a node in the dependency graph as a closed set of four cases: module, object,
 * generic and runtime. Each case is a nested subclass with its own read-only fields, and the base
 * class keeps an integer tag that says which case it is. Outside the assembly, nodes can only be
 * built through the New* factories, because every case constructor is internal. Cross-case
 * accessors such as Id, ModuleId, LocalKey and Label switch on Tag, cast to the matching subclass,
 * and return ValueNone where a case lacks the field. Ordering, hashing and equality compare tags
 * first and pass same-case pairs to GraphNodeComparers, while IsEquivalentTo applies its own field
 * match.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Graph;

/// <summary>Naturalistic representation of a node in the dependency graph, as a discriminated union to ensure immutability.</summary>
[System.Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[DebuggerDisplay("{Id}")]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class GraphNode : IEquatable<GraphNode>, System.Collections.IStructuralEquatable, IComparable<GraphNode>, IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Stores the case tag that every switch in this class trusts before casting. The tag must
    /// agree with the concrete subclass, so each case constructor passes a fixed value: 0 for
    /// Module, 1 for Object, 2 for Generic and 3 for Runtime. A mismatch would make the casts below
    /// throw InvalidCastException.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
    [DebuggerNonUserCode]
    internal GraphNode(int tag)
    {
        this._tag = tag;
    }

    /// <summary>
    /// Builds a Module case (tag 0) from a graph node id and a module Guid. The id is what Id
    /// returns, and the Guid is surfaced through ModuleId.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static GraphNode NewModule(int _nodeId, Guid _moduleId) => new Module(_nodeId, _moduleId);

    /// <summary>
    /// Tests the same condition as IsTop, so the two properties always agree.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsModule => this.Tag == 0;

    /// <summary>
    /// Builds an Object case (tag 1). The objectType chosen here later decides Label through the
    /// mapping in that property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static GraphNode NewObject(int _nodeId, ObjectType _objectType, string _name) => new Object(_nodeId, _objectType, _name);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsObject => this.Tag == 1;

    /// <summary>
    /// Builds a Generic case (tag 2), the only case whose label is supplied directly. Its name,
    /// local key and publisher flag are optional ValueOption values, and LocalKey and IsPublisher
    /// return them unchanged.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static GraphNode NewGeneric(int _nodeId, NodeLabel _label, FSharpValueOption<string> _name, FSharpValueOption<int> _localKey, bool _isFlowNode, FSharpValueOption<bool> _isPublisher) => new Generic(_nodeId, _label, _name, _localKey, _isFlowNode, _isPublisher);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsGeneric => this.Tag == 2;

    /// <summary>
    /// Builds a Runtime case (tag 3) that carries only an id and an explicit label.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static GraphNode NewRuntime(int _nodeId, NodeLabel _label) => new Runtime(_nodeId, _label);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsRuntime => this.Tag == 3;

    /// <summary>
    /// Returns the stored case number: 0 Module, 1 Object, 2 Generic, 3 Runtime. Ordering between
    /// different cases is derived from this number.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this._tag;
    /// <summary>
    /// Module case: a node identified by an integer id plus a module Guid, and the only case for
    /// which IsTop and ModuleId report a value.
    /// </summary>
    [SpecialName]
    [System.Serializable]
    [DebuggerTypeProxy(typeof(ModuleDebugView))]
    [DebuggerDisplay("{Id}")]
    public class Module : GraphNode
    {
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        internal Module(int _nodeId, Guid _moduleId) : base(tag: 0)
        {
            this._nodeId = _nodeId;
            this._moduleId = _moduleId;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public Guid moduleId { [DebuggerNonUserCode] get => this._moduleId; }

        /// <summary>
        /// Internal rather than private so the debug view, the cross-case accessors and
        /// IsEquivalentTo can read it without going through the property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Guid _moduleId;
    }

    /// <summary>
    /// Object case: a node for a typed, named object. Its ObjectType feeds both the ObjectType
    /// accessor and the Label mapping.
    /// </summary>
    [SpecialName]
    [System.Serializable]
    [DebuggerTypeProxy(typeof(ObjectDebugView))]
    [DebuggerDisplay("{Id}")]
    public class Object : GraphNode
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        internal Object(int _nodeId, ObjectType _objectType, string _name) : base(tag: 1)
        {
            this._nodeId = _nodeId;
            this._objectType = _objectType;
            this._name = _name;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public ObjectType objectType { [DebuggerNonUserCode] get => this._objectType; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public string name { [DebuggerNonUserCode] get => this._name; }

        /// <summary>
        /// Read directly by Id and IsEquivalentTo after a tag check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectType _objectType;

        /// <summary>
        /// Compared ordinal and case-insensitively by IsEquivalentTo, so names differing only in
        /// letter case count as equivalent there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _name;
    }

    /// <summary>
    /// Generic case: a node whose label, optional name, optional local key, flow flag and optional
    /// publisher flag are all stored as given. IsEquivalentTo passes these fields to
    /// GraphNodeComparers.MatchesNodeKey.
    /// </summary>
    [SpecialName]
    [System.Serializable]
    [DebuggerTypeProxy(typeof(GenericDebugView))]
    [DebuggerDisplay("{Id}")]
    public class Generic : GraphNode
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        internal Generic(int _nodeId, NodeLabel _label, FSharpValueOption<string> _name, FSharpValueOption<int> _localKey, bool _isFlowNode, FSharpValueOption<bool> _isPublisher) : base(tag: 2)
        {
            this._nodeId = _nodeId;
            this._label = _label;
            this._name = _name;
            this._localKey = _localKey;
            this._isFlowNode = _isFlowNode;
            this._isPublisher = _isPublisher;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public NodeLabel label { [DebuggerNonUserCode] get => this._label; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public FSharpValueOption<string> name { [DebuggerNonUserCode] get => this._name; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public FSharpValueOption<int> localKey { [DebuggerNonUserCode] get => this._localKey; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public bool isFlowNode { [DebuggerNonUserCode] get => this._isFlowNode; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 5)]
        public FSharpValueOption<bool> isPublisher { [DebuggerNonUserCode] get => this._isPublisher; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NodeLabel _label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<string> _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<int> _localKey;

        /// <summary>
        /// Plain bool rather than an option; it is one of the values passed to MatchesNodeKey when
        /// two Generic nodes are checked for equivalence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly bool _isFlowNode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<bool> _isPublisher;
    }

    /// <summary>
    /// Runtime case: only an id and a label. IsEquivalentTo has no arm for it, so it always returns
    /// false for Runtime nodes.
    /// </summary>
    [SpecialName]
    [System.Serializable]
    [DebuggerTypeProxy(typeof(RuntimeDebugView))]
    [DebuggerDisplay("{Id}")]
    public class Runtime : GraphNode
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        internal Runtime(int _nodeId, NodeLabel _label) : base(tag: 3)
        {
            this._nodeId = _nodeId;
            this._label = _label;
        }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public NodeLabel label { [DebuggerNonUserCode] get => this._label; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _nodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly NodeLabel _label;
    }

    /// <summary>
    /// Readonly, so a node's case cannot change after construction. CompareTo and Equals read this
    /// field directly on both operands.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Debugger proxy named by the Module case's DebuggerTypeProxy attribute. It shows the two
    /// fields by reading the internal fields of the wrapped node.
    /// </summary>
    [SpecialName]
    internal class ModuleDebugView
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        public ModuleDebugView(GraphNode.Module obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._obj._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public Guid moduleId { [DebuggerNonUserCode] get => this._obj._moduleId; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GraphNode.Module _obj;
    }

    /// <summary>
    /// Debugger proxy for the Object case; it exposes id, object type and name straight from the
    /// wrapped node's fields.
    /// </summary>
    [SpecialName]
    internal class ObjectDebugView
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        public ObjectDebugView(GraphNode.Object obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._obj._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public ObjectType objectType { [DebuggerNonUserCode] get => this._obj._objectType; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public string name { [DebuggerNonUserCode] get => this._obj._name; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GraphNode.Object _obj;
    }

    /// <summary>
    /// Debugger proxy for the Generic case, listing all six stored fields, including the
    /// option-typed ones, as they are held.
    /// </summary>
    [SpecialName]
    internal class GenericDebugView
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        public GenericDebugView(GraphNode.Generic obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._obj._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public NodeLabel label { [DebuggerNonUserCode] get => this._obj._label; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public FSharpValueOption<string> name { [DebuggerNonUserCode] get => this._obj._name; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public FSharpValueOption<int> localKey { [DebuggerNonUserCode] get => this._obj._localKey; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public bool isFlowNode { [DebuggerNonUserCode] get => this._obj._isFlowNode; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2, 5)]
        public FSharpValueOption<bool> isPublisher { [DebuggerNonUserCode] get => this._obj._isPublisher; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GraphNode.Generic _obj;
    }

    /// <summary>
    /// Debugger proxy for the Runtime case, showing its id and label.
    /// </summary>
    [SpecialName]
    internal class RuntimeDebugView
    {
        [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphNode))]
        [DebuggerNonUserCode]
        public RuntimeDebugView(GraphNode.Runtime obj) => this._obj = obj;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public int nodeId { [DebuggerNonUserCode] get => this._obj._nodeId; }

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public NodeLabel label { [DebuggerNonUserCode] get => this._obj._label; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal GraphNode.Runtime _obj;
    }

    /// <summary>
    /// Each case keeps its id in its own field, so the tag selects which subclass to cast to. The
    /// default arm covers tag 0 and reads the Module's id.
    /// </summary>
    public int Id => this.Tag switch
    {
        1 => ((GraphNode.Object)this)._nodeId,
        2 => ((GraphNode.Generic)this)._nodeId,
        3 => ((GraphNode.Runtime)this)._nodeId,
        _ => ((GraphNode.Module)this)._nodeId
    };

    /// <summary>
    /// True exactly for Module nodes (tag 0).
    /// </summary>
    public bool IsTop => this.Tag == 0;

    /// <summary>
    /// ValueSome only for a Module node, wrapping its Guid; every other case gives ValueNone.
    /// </summary>
    public FSharpValueOption<Guid> ModuleId => this.Tag switch
    {
        1 => FSharpValueOption<Guid>.ValueNone,
        2 => FSharpValueOption<Guid>.ValueNone,
        3 => FSharpValueOption<Guid>.ValueNone,
        _ => FSharpValueOption<Guid>.NewValueSome(((GraphNode.Module)this)._moduleId)
    };

    /// <summary>
    /// ValueSome only for an Object node. For example, an Object built with ObjectType.Page yields
    /// ValueSome Page, while a Generic node yields ValueNone.
    /// </summary>
    public FSharpValueOption<ObjectType> ObjectType => this.Tag switch
    {
        1 => FSharpValueOption<ObjectType>.NewValueSome(((GraphNode.Object)this)._objectType),
        2 => FSharpValueOption<ObjectType>.ValueNone,
        3 => FSharpValueOption<ObjectType>.ValueNone,
        _ => FSharpValueOption<ObjectType>.ValueNone
    };

    /// <summary>
    /// Wraps the Object's stored name as is, so a null name comes back as ValueSome null rather
    /// than ValueNone. Non-object cases give ValueNone.
    /// </summary>
    public FSharpValueOption<string> ObjectName => this.Tag switch
    {
        1 => FSharpValueOption<string>.NewValueSome(((GraphNode.Object)this)._name),
        2 => FSharpValueOption<string>.ValueNone,
        3 => FSharpValueOption<string>.ValueNone,
        _ => FSharpValueOption<string>.ValueNone
    };

    /// <summary>
    /// For a Generic node this returns the node's own option, which may itself be ValueNone. The
    /// other three cases always give ValueNone.
    /// </summary>
    public FSharpValueOption<int> LocalKey => this.Tag switch
    {
        1 => FSharpValueOption<int>.ValueNone,
        2 => ((GraphNode.Generic)this)._localKey,
        3 => FSharpValueOption<int>.ValueNone,
        _ => FSharpValueOption<int>.ValueNone
    };

    /// <summary>
    /// Same shape as LocalKey: a Generic node passes through its stored option, and every other
    /// case gives ValueNone.
    /// </summary>
    public FSharpValueOption<bool> IsPublisher => this.Tag switch
    {
        1 => FSharpValueOption<bool>.ValueNone,
        2 => ((GraphNode.Generic)this)._isPublisher,
        3 => FSharpValueOption<bool>.ValueNone,
        _ => FSharpValueOption<bool>.ValueNone
    };

    /// <summary>
    /// Object nodes map each ObjectType member to the NodeLabel of the same name, except that
    /// DotNet becomes DotNetPackage. For example, an Object with ObjectType.Codeunit has label
    /// NodeLabel.Codeunit. Generic and Runtime nodes return their stored label, and Module nodes
    /// always return NodeLabel.Module. An ObjectType value with no arm here throws System.Exception
    /// naming the value, so a new ObjectType member needs a matching arm.
    /// </summary>
    public NodeLabel Label => this.Tag switch
    {
        1 => ((GraphNode.Object)this)._objectType switch
        {
            Vallavan.Syntax.ObjectType.Table => NodeLabel.Table,
            Vallavan.Syntax.ObjectType.TableExtension => NodeLabel.TableExtension,
            Vallavan.Syntax.ObjectType.Page => NodeLabel.Page,
            Vallavan.Syntax.ObjectType.PageExtension => NodeLabel.PageExtension,
            Vallavan.Syntax.ObjectType.Report => NodeLabel.Report,
            Vallavan.Syntax.ObjectType.ReportExtension => NodeLabel.ReportExtension,
            Vallavan.Syntax.ObjectType.Codeunit => NodeLabel.Codeunit,
            Vallavan.Syntax.ObjectType.XmlPort => NodeLabel.XmlPort,
            Vallavan.Syntax.ObjectType.Query => NodeLabel.Query,
            Vallavan.Syntax.ObjectType.ControlAddIn => NodeLabel.ControlAddIn,
            Vallavan.Syntax.ObjectType.Enum => NodeLabel.Enum,
            Vallavan.Syntax.ObjectType.EnumExtension => NodeLabel.EnumExtension,
            Vallavan.Syntax.ObjectType.PageCustomization => NodeLabel.PageCustomization,
            Vallavan.Syntax.ObjectType.Profile => NodeLabel.Profile,
            Vallavan.Syntax.ObjectType.ProfileExtension => NodeLabel.ProfileExtension,
            Vallavan.Syntax.ObjectType.DotNet => NodeLabel.DotNetPackage,
            Vallavan.Syntax.ObjectType.Interface => NodeLabel.Interface,
            Vallavan.Syntax.ObjectType.PermissionSet => NodeLabel.PermissionSet,
            Vallavan.Syntax.ObjectType.PermissionSetExtension => NodeLabel.PermissionSetExtension,
            Vallavan.Syntax.ObjectType.Entitlement => NodeLabel.Entitlement,
            var _objectType => throw new System.Exception("Unknown object type: " + _objectType)
        },
        2 => ((GraphNode.Generic)this)._label,
        3 => ((GraphNode.Runtime)this)._label,
        _ => NodeLabel.Module
    };

    /// <inheritdoc />
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GraphNode, string>>(new PrintfFormat<FSharpFunc<GraphNode, string>, Unit, string, string, GraphNode>("%+A")).Invoke(this);

    /// <summary>
    /// A null argument sorts before this node, giving 1. Nodes of different cases order by tag
    /// difference, so Module &lt; Object &lt; Generic &lt; Runtime; for example, a Generic (2)
    /// compared to an Object (1) returns 1. Same-case pairs go to GraphNodeComparers.CompareNodes.
    /// </summary>
    public int CompareTo(GraphNode obj) => this is null ? (obj is null ? 0 : -1) : (obj is null ? 1 : (this._tag == obj._tag ? GraphNodeComparers.CompareNodes(this, obj, null) : this._tag - obj._tag));

    /// <summary>
    /// Casts before delegating, so a non-GraphNode argument throws InvalidCastException, while null
    /// is treated as a null node and returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((GraphNode)obj);

    /// <summary>
    /// Structural comparison entry point. It follows the same null and tag rules as
    /// CompareTo(GraphNode) but forwards the caller's comparer for same-case pairs.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        // Casts up front, so an argument of another type throws InvalidCastException instead of
        // comparing unequal.
        GraphNode other = (GraphNode)obj;
        return this is null ? (other is null ? 0 : -1) : (other is null ? 1 : (this._tag == other._tag ? GraphNodeComparers.CompareNodesWithComparer(comp, this, other, null) : this._tag - other._tag));
    }

    /// <summary>
    /// Hashes through GraphNodeComparers with the supplied comparer, so equal nodes under that
    /// comparer should land on the same hash.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) => this is null ? 0 : GraphNodeComparers.GetNodeHashCodeWithComparer(comp, this, null);

    /// <summary>
    /// Uses F#'s generic equality comparer so the default hash matches the structural hash path. It
    /// is sealed, so the case subclasses cannot break the pairing with Equals.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Nodes of different cases are never equal. Same-case nodes are compared field by field by
    /// NodesEqualWithComparer using the given comparer.
    /// </summary>
    public bool Equals(GraphNode obj, System.Collections.IEqualityComparer comp) => this is null ? obj is null : (obj is not null && this._tag == obj._tag && GraphNodeComparers.NodesEqualWithComparer(this, obj, comp, null));

    /// <summary>
    /// Returns false for any non-GraphNode argument, including null, instead of throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => obj is GraphNode && Equals((GraphNode)obj, comp);

    /// <summary>
    /// A looser match than Equals. Object nodes need the same id and object type plus names equal
    /// ignoring case, so "Customer" and "CUSTOMER" with id 5 match. Module nodes need the same id
    /// and Guid, and Generic nodes defer to MatchesNodeKey. Mismatched cases and all Runtime nodes
    /// give false.
    /// </summary>
    public bool IsEquivalentTo(GraphNode other) => this.Tag switch
    {
        1 when other.Tag == 1 => ((GraphNode.Object)other)._nodeId == ((GraphNode.Object)this)._nodeId && ((GraphNode.Object)this)._objectType == ((GraphNode.Object)other)._objectType && string.Equals(((GraphNode.Object)this)._name, ((GraphNode.Object)other)._name, StringComparison.OrdinalIgnoreCase),
        2 when other.Tag == 2 => GraphNodeComparers.MatchesNodeKey(((GraphNode.Generic)other)._localKey, ((GraphNode.Generic)this)._localKey, ((GraphNode.Generic)other)._label, ((GraphNode.Generic)this)._label, ((GraphNode.Generic)other)._nodeId, ((GraphNode.Generic)this)._nodeId, ((GraphNode.Generic)other)._name, ((GraphNode.Generic)this)._name, ((GraphNode.Generic)other)._isFlowNode, ((GraphNode.Generic)this)._isFlowNode, null),
        0 when other.Tag == 0 => ((GraphNode.Module)this)._nodeId == ((GraphNode.Module)other)._nodeId && ((GraphNode.Module)this)._moduleId == ((GraphNode.Module)other)._moduleId,
        _ => false
    };

    /// <summary>
    /// Strongly typed equality: tags must match, then GraphNodeComparers.NodesEqual checks the
    /// case's fields.
    /// </summary>
    public bool Equals(GraphNode obj) => this is null ? obj is null : (obj is not null && this._tag == obj._tag && GraphNodeComparers.NodesEqual(this, obj, null));

    /// <summary>
    /// Sealed override that routes object equality to the typed overload, so collections and the
    /// typed overload give the same result.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is GraphNode && Equals((GraphNode)obj);
}
