/*
 * Records where a string value came from, as a small immutable tree with three cases: a literal
 * segment, a variable reference that carries the nodes it resolves to, and a property access that
 * carries its expression, evaluated text and nested parts. Each case's constructor is internal, so
 * outside code builds nodes through the static New* factories and tells cases apart with the Is*
 * properties or Tag (0, 1 or 2). Equality, ordering and hashing are structural. Each first
 * separates the cases by tag, then walks that case's fields, recursing into the nested FSharpList
 * children and handing the source fields to their own comparison methods. The FSharp.Core
 * attributes on the type, factories and properties let F# code treat it as a union with qualified
 * case access.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

#pragma warning disable 1591, 1573, 1712
namespace Vallavan.Workspace
{

    /// <summary>
    /// Describes how a string value was produced: from literal text, a variable reference or a property value.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class ProvenanceNode : global::System.IEquatable<global::Vallavan.Workspace.ProvenanceNode>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Workspace.ProvenanceNode>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// DynamicDependency keeps the fields, properties and nested case types of this type when
        /// the app is trimmed, so reflection-based printing such as %A can still find them. Because
        /// the constructor is internal, only types in this assembly can derive from the base, which
        /// keeps the set of cases closed to the three nested classes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProvenanceNode() { }

        /// <summary>
        /// UnionCase 0 ties this factory to the Literal case, matching Tag 0. The value is stored
        /// as given with no null check. A null literal later contributes 0 to its hash, equals only
        /// another null literal, and sorts before any non-null literal under ordinal comparison.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Workspace.ProvenanceNode NewLiteral(string _value)
        {
            return new global::Vallavan.Workspace.ProvenanceNode.Literal(_value);
        }
        /// <summary>
        /// The type test is true only when the instance is the Literal subclass. Use it, or Tag,
        /// instead of casting blindly; a wrong cast throws InvalidCastException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsLiteral
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Workspace.ProvenanceNode.Literal;
            }
        }

        /// <summary>
        /// UnionCase 1 ties this factory to VariableRef, Tag 1. The resolved list is kept by
        /// reference. FSharpList is immutable, so sharing it between nodes cannot let one node
        /// change another's children.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Workspace.ProvenanceNode NewVariableRef(string _name, global::Vallavan.Workspace.AppVariableSource _source, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _resolved)
        {
            return new global::Vallavan.Workspace.ProvenanceNode.VariableRef(_name, _source, _resolved);
        }
        /// <summary>
        /// True only for a VariableRef instance. That case is the one whose resolved children can
        /// hold further nodes of any case.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsVariableRef
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Workspace.ProvenanceNode.VariableRef;
            }
        }

        /// <summary>
        /// UnionCase 2 ties this factory to PropertyValue, Tag 2. The parameter order (source,
        /// expression, evaluatedValue, parts) is the order in which CompareTo and both Equals
        /// overloads check the fields, so the first differing field decides the result.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Workspace.ProvenanceNode NewPropertyValue(global::Vallavan.Workspace.AppPropertySource _source, string _expression, string _evaluatedValue, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _parts)
        {
            return new global::Vallavan.Workspace.ProvenanceNode.PropertyValue(_source, _expression, _evaluatedValue, _parts);
        }
        /// <summary>
        /// True only for a PropertyValue instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsPropertyValue
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue;
            }
        }

        /// <summary>
        /// Tag gives each case a fixed number: Literal 0, VariableRef 1, PropertyValue 2. The same
        /// numbering is computed again as ci and cj in CompareTo and Equals, so a renumbering here
        /// must be matched there, or ordering across cases will change.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // PropertyValue is tested first and VariableRef second. Anything else, which can
                // only be Literal, falls through to 0.
                return this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : this is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
            }
        }

        /// <summary>
        /// A literal string segment.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Workspace.ProvenanceNode.LiteralDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Literal : global::Vallavan.Workspace.ProvenanceNode
        {
            /// <summary>
            /// The constructor only stores the value. It is internal, so NewLiteral is the public
            /// way to build this case.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Literal(string _value) : base()
            {
                this._value = _value;
            }
            /// <summary>
            /// The backing field is read directly by CompareTo, Equals, GetHashCode and
            /// LiteralDebugView, not through the value property.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _value;
            /// <summary>
            /// Field 0, 0 marks this property as field 0 of case 0. F# pattern matching and %A
            /// printing find the value by that position.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string value
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._value;
                }
            }
        }

        /// <summary>
        /// A variable/parameter reference with the provenance it resolves to.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Workspace.ProvenanceNode.VariableRefDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class VariableRef : global::Vallavan.Workspace.ProvenanceNode
        {
            /// <summary>
            /// The constructor stores all three arguments unchanged, null included. VariableRef is
            /// the public way to build this case.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal VariableRef(string _name, global::Vallavan.Workspace.AppVariableSource _source, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _resolved) : base()
            {
                this._name = _name;
                this._source = _source;
                this._resolved = _resolved;
            }
            /// <summary>
            /// The name is the first key for ordering and equality. Two references with different
            /// names never compare equal, whatever they resolve to.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _name;
            /// <summary>
            /// Field 1, 0 marks the name as field 0 of case 1.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string name
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._name;
                }
            }
            /// <summary>
            /// The source is compared only when two names tie. Its CompareTo, Equals and
            /// GetHashCode overloads receive the comparer that the caller passed in.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Vallavan.Workspace.AppVariableSource _source;
            /// <summary>
            /// Field 1, 1 marks the source as field 1 of case 1.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Workspace.AppVariableSource source
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._source;
                }
            }
            /// <summary>
            /// The resolved nodes form this reference's subtree and may be an empty list. Ordering,
            /// equality and hashing all recurse into it, so the cost grows with the size of the
            /// whole subtree.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _resolved;
            /// <summary>
            /// Field 1, 2 marks the resolved list as field 2 of case 1.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> resolved
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._resolved;
                }
            }
        }

        /// <summary>
        /// A property access with its evaluated value and optional nested provenance.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Workspace.ProvenanceNode.PropertyValueDebugView))]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PropertyValue : global::Vallavan.Workspace.ProvenanceNode
        {
            /// <summary>
            /// The constructor stores the four arguments unchanged. NewPropertyValue is the public
            /// way to build this case.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PropertyValue(global::Vallavan.Workspace.AppPropertySource _source, string _expression, string _evaluatedValue, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _parts) : base()
            {
                this._source = _source;
                this._expression = _expression;
                this._evaluatedValue = _evaluatedValue;
                this._parts = _parts;
            }
            /// <summary>
            /// The source is the first key of this case. When it differs, expression,
            /// evaluatedValue and parts are never examined.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Vallavan.Workspace.AppPropertySource _source;
            /// <summary>
            /// Field 2, 0 marks the source as field 0 of case 2.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Workspace.AppPropertySource source
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._source;
                }
            }
            /// <summary>
            /// The expression text is compared ordinally after the source. Two nodes with the same
            /// source and different expressions never tie.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _expression;
            /// <summary>
            /// Field 2, 1 marks the expression as field 1 of case 2.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string expression
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._expression;
                }
            }
            /// <summary>
            /// The evaluated text is the third key, compared only when both source and expression
            /// tie.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly string _evaluatedValue;
            /// <summary>
            /// Field 2, 2 marks the evaluated value as field 2 of case 2.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string evaluatedValue
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._evaluatedValue;
                }
            }
            /// <summary>
            /// The nested parts may be an empty list. They are the last key for ordering and
            /// equality, and the first field mixed into the hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> _parts;
            /// <summary>
            /// Field 2, 3 marks the parts list as field 3 of case 2.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> parts
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._parts;
                }
            }
        }

        /// <summary>
        /// DebuggerTypeProxy on Literal points here, so a debugger shows this view's value property
        /// instead of the raw fields. The wrapped node is hidden from display by DebuggerBrowsable
        /// Never.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class LiteralDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Workspace.ProvenanceNode.Literal _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public LiteralDebugView(global::Vallavan.Workspace.ProvenanceNode.Literal obj)
            {
                // The proxy keeps a reference to the live node and copies nothing, so it always
                // shows the node's current fields.
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string value
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the internal backing field directly, the same field the Literal
                    // property returns.
                    return this._obj._value;
                }
            }
        }

        /// <summary>
        /// The debugger proxy for VariableRef exposes name, source and resolved, in the order the
        /// CompilationMapping positions give.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class VariableRefDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Workspace.ProvenanceNode.VariableRef _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public VariableRefDebugView(global::Vallavan.Workspace.ProvenanceNode.VariableRef obj)
            {
                // Holds the inspected node by reference. Every property below reads straight
                // through it.
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string name
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the node's name field unchanged.
                    return this._obj._name;
                }
            }
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Workspace.AppVariableSource source
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the node's source field unchanged.
                    return this._obj._source;
                }
            }
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> resolved
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the same list instance the node holds, so expanding it in a debugger
                    // walks the real child nodes.
                    return this._obj._resolved;
                }
            }
        }

        /// <summary>
        /// The debugger proxy for PropertyValue exposes its four fields under the same positional
        /// mapping as the case class.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class PropertyValueDebugView
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Workspace.ProvenanceNode.PropertyValue _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ProvenanceNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public PropertyValueDebugView(global::Vallavan.Workspace.ProvenanceNode.PropertyValue obj)
            {
                // Holds the inspected node by reference for the properties below.
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Workspace.AppPropertySource source
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the node's source field.
                    return this._obj._source;
                }
            }
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 1)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string expression
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the expression text as stored.
                    return this._obj._expression;
                }
            }
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 2)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public string evaluatedValue
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the evaluated text as stored.
                    return this._obj._evaluatedValue;
                }
            }
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 3)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode> parts
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Returns the node's parts list itself, so the debugger can expand nested
                    // nodes.
                    return this._obj._parts;
                }
            }
        }

        /// <summary>
        /// DebuggerDisplay on the base and each case calls this method with the nq option, so the
        /// debugger shows the returned text without surrounding quotes.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Builds an FSharp.Core printf format with the structured %A specifier and the flags
            // shown, then invokes the resulting function on this node. Nested lists are printed as
            // well, so deep trees give long display text.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.ProvenanceNode, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::System.String>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// ToString renders the node with FSharp.Core's structured %+A printer, the same printer
        /// the debugger display uses without its extra width flags. The output includes every child
        /// in resolved and parts.
        /// </summary>
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.ProvenanceNode, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Vallavan.Workspace.ProvenanceNode>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders nodes first by case, Literal before VariableRef before PropertyValue, then by
        /// that case's fields in declaration order. Nested sources and lists use FSharp.Core's
        /// GenericComparer. A non-null node sorts after null.
        /// </summary>
        public int CompareTo(global::Vallavan.Workspace.ProvenanceNode obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // ci and cj repeat the Tag numbering, so for example a Literal against a
                    // PropertyValue gives 0 - 2 = -2. Only the sign of the result should be relied
                    // on.
                    int ci = this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : this is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    int cj = obj is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : obj is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    if (ci == cj)
                    {
                        // The tags are equal here, so the cast of obj to the same case as this
                        // cannot fail.
                        if (this is global::Vallavan.Workspace.ProvenanceNode.Literal)
                        {
                            var x = (global::Vallavan.Workspace.ProvenanceNode.Literal)this;
                            var y = (global::Vallavan.Workspace.ProvenanceNode.Literal)obj;
                            // Ordinal comparison orders by UTF-16 code units. "B" (66) therefore
                            // sorts before "a" (97), and case or culture rules play no part.
                            return string.CompareOrdinal(x._value, y._value);
                        }

                        else
                        {
                            if (this is global::Vallavan.Workspace.ProvenanceNode.VariableRef)
                            {
                                var x = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)obj;
                                // This overload has no comparer parameter, so it uses
                                // FSharp.Core's GenericComparer for the nested source and list
                                // comparisons.
                                global::System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                // The name decides first. Any nonzero ordinal difference is
                                // returned as is, and the other fields are skipped.
                                int c = string.CompareOrdinal(x._name, y._name);
                                if (c < 0)
                                    return c;
                                else if (c > 0)
                                    return c;
                                else
                                {
                                    // The source is consulted only when the names are ordinally
                                    // identical.
                                    int c2 = x._source.CompareTo(y._source, comp);
                                    if (c2 < 0)
                                        return c2;
                                    else if (c2 > 0)
                                        return c2;
                                    else
                                        return x._resolved.CompareTo(y._resolved, comp);
                                }
                            }

                            else
                            {
                                // With ci equal to cj and neither Literal nor VariableRef matched,
                                // both nodes must be PropertyValue.
                                var x = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)obj;
                                global::System.Collections.IComparer comp = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                // The source is compared first through its structural CompareTo,
                                // using the same GenericComparer.
                                int c = x._source.CompareTo(y._source, comp);
                                if (c < 0)
                                    return c;
                                else if (c > 0)
                                    return c;
                                else
                                {
                                    // The expression is compared ordinally, only when the sources
                                    // tie.
                                    int c2 = string.CompareOrdinal(x._expression, y._expression);
                                    if (c2 < 0)
                                        return c2;
                                    else if (c2 > 0)
                                        return c2;
                                    else
                                    {
                                        // The evaluated text is compared ordinally, only when both
                                        // source and expression tie.
                                        int c3 = string.CompareOrdinal(x._evaluatedValue, y._evaluatedValue);
                                        if (c3 < 0)
                                            return c3;
                                        else if (c3 > 0)
                                            return c3;
                                        else
                                            return x._parts.CompareTo(y._parts, comp);
                                    }
                                }
                            }
                        }
                    }
                    else
                        return ci - cj;
                }
                // Reached only when obj is null, so any node sorts after a null argument.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The non-generic IComparable entry point casts its argument. Passing an object that is
        /// not a ProvenanceNode throws InvalidCastException, while null reaches the typed overload
        /// and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((global::Vallavan.Workspace.ProvenanceNode)obj);
        }

        /// <summary>
        /// The IStructuralComparable overload gives the same ordering as the typed CompareTo,
        /// except that nested sources and lists use the caller's comparer instead of
        /// GenericComparer.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast happens before any test, so an argument of another type throws here rather
            // than comparing unequal.
            global::Vallavan.Workspace.ProvenanceNode a2 = (global::Vallavan.Workspace.ProvenanceNode)obj;
            if (this != null)
            {
                if ((object)a2 != null)
                {
                    // The case rank is computed as in Tag, so ordering across cases matches the
                    // typed overload exactly.
                    int ci = this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : this is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    int cj = a2 is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : a2 is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    if (ci == cj)
                    {
                        if (this is global::Vallavan.Workspace.ProvenanceNode.Literal)
                        {
                            var x = (global::Vallavan.Workspace.ProvenanceNode.Literal)this;
                            var y = (global::Vallavan.Workspace.ProvenanceNode.Literal)a2;
                            // Literal values are compared ordinally. comp is not used for strings,
                            // only for the nested fields.
                            return string.CompareOrdinal(x._value, y._value);
                        }

                        else
                        {
                            if (this is global::Vallavan.Workspace.ProvenanceNode.VariableRef)
                            {
                                var x = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)a2;
                                int c = string.CompareOrdinal(x._name, y._name);
                                if (c < 0)
                                    return c;
                                else if (c > 0)
                                    return c;
                                else
                                {
                                    // The caller's comparer is passed into the source comparison,
                                    // so custom comparers reach every nested level.
                                    int c2 = x._source.CompareTo(y._source, comp);
                                    if (c2 < 0)
                                        return c2;
                                    else if (c2 > 0)
                                        return c2;
                                    else
                                        return x._resolved.CompareTo(y._resolved, comp);
                                }
                            }

                            else
                            {
                                var x = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)a2;
                                // PropertyValue ordering runs source, expression, evaluatedValue,
                                // parts, each step reached only on a tie.
                                int c = x._source.CompareTo(y._source, comp);
                                if (c < 0)
                                    return c;
                                else if (c > 0)
                                    return c;
                                else
                                {
                                    int c2 = string.CompareOrdinal(x._expression, y._expression);
                                    if (c2 < 0)
                                        return c2;
                                    else if (c2 > 0)
                                        return c2;
                                    else
                                    {
                                        int c3 = string.CompareOrdinal(x._evaluatedValue, y._evaluatedValue);
                                        if (c3 < 0)
                                            return c3;
                                        else if (c3 > 0)
                                            return c3;
                                        else
                                            return x._parts.CompareTo(y._parts, comp);
                                    }
                                }
                            }
                        }
                    }
                    else
                        return ci - cj;
                }
                // A non-null node against a null argument returns 1, as the typed overload does.
                return 1;
            }
            if ((object)a2 != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Builds the hash from a per-case seed (0, 1 or 2) and mixes in each field with h =
        /// -1640531527 + (field + (h &lt;&lt; 6) + (h &gt;&gt; 2)), taking the fields in reverse
        /// declaration order. Strings use their own GetHashCode, matching the ordinal String.Equals
        /// used by Equals. Nested sources and lists use comp.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int h = 0;
                if (this is global::Vallavan.Workspace.ProvenanceNode.Literal)
                {
                    var x = (global::Vallavan.Workspace.ProvenanceNode.Literal)this;
                    h = 0;
                    string _value = x._value;
                    // A null value contributes 0. For example, a Literal with a null value gives
                    // -1640531527 + (0 + 0 + 0) = -1640531527. Additions wrap on overflow in the
                    // default unchecked context rather than throwing.
                    h = -1640531527 + ((_value == null ? 0 : _value.GetHashCode()) + (h << 6) + (h >> 2));
                }

                else
                {
                    if (this is global::Vallavan.Workspace.ProvenanceNode.VariableRef)
                    {
                        var x = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)this;
                        // Seed 1 makes the first mixing step add 64 (1 << 6) plus 0 (1 >> 2).
                        // Fields that match in different cases therefore do not start from the
                        // same value.
                        h = 1;
                        // The resolved list is hashed with comp, which recurses into each child
                        // node's GetHashCode.
                        h = -1640531527 + (x._resolved.GetHashCode(comp) + (h << 6) + (h >> 2));
                        h = -1640531527 + (x._source.GetHashCode(comp) + (h << 6) + (h >> 2));
                        string _name = x._name;
                        // The name is mixed in last; a null name contributes 0.
                        h = -1640531527 + ((_name == null ? 0 : _name.GetHashCode()) + (h << 6) + (h >> 2));
                    }

                    else
                    {
                        var x = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)this;
                        // Seed 2 makes the first step add 128 (2 << 6) plus 0 (2 >> 2).
                        h = 2;
                        // Parts are mixed first and source last, the reverse of the order Equals
                        // checks them. Changing this order changes the hash values but not which
                        // nodes are equal.
                        h = -1640531527 + (x._parts.GetHashCode(comp) + (h << 6) + (h >> 2));
                        string _evaluatedValue = x._evaluatedValue;
                        h = -1640531527 + ((_evaluatedValue == null ? 0 : _evaluatedValue.GetHashCode()) + (h << 6) + (h >> 2));
                        string _expression = x._expression;
                        h = -1640531527 + ((_expression == null ? 0 : _expression.GetHashCode()) + (h << 6) + (h >> 2));
                        h = -1640531527 + (x._source.GetHashCode(comp) + (h << 6) + (h >> 2));
                    }
                }
                return h;
            }
            // Fallback value when this is null.
            return 0;
        }

        /// <summary>
        /// The default hash passes FSharp.Core's GenericEqualityComparer, so nested sources and
        /// lists hash structurally. It is sealed, like Equals(object), so no case can change one
        /// without the other.
        /// </summary>
        sealed public override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The IStructuralEquatable form of equality checks the case tags, then the fields in
        /// declaration order, stopping at the first mismatch. Nested sources and lists use the
        /// given comparer, and strings use ordinal String.Equals.
        /// </summary>
        public bool Equals(global::Vallavan.Workspace.ProvenanceNode obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int ci = this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : this is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    // Nodes of different cases are never equal, even if they would print alike.
                    int cj = obj is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : obj is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                    if (ci == cj)
                    {
                        if (this is global::Vallavan.Workspace.ProvenanceNode.Literal)
                        {
                            var x = (global::Vallavan.Workspace.ProvenanceNode.Literal)this;
                            var y = (global::Vallavan.Workspace.ProvenanceNode.Literal)obj;
                            // Static String.Equals compares ordinally and treats two nulls as
                            // equal, which matches the hash giving 0 for every null string.
                            return global::System.String.Equals(x._value, y._value);
                        }

                        else
                        {
                            if (this is global::Vallavan.Workspace.ProvenanceNode.VariableRef)
                            {
                                var x = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)obj;
                                // A name mismatch returns false before any source or resolved
                                // child is visited.
                                if (global::System.String.Equals(x._name, y._name))
                                {
                                    // Source and resolved list are checked only after the names
                                    // match, both with the caller's comparer.
                                    if (x._source.Equals(y._source, comp))
                                        return x._resolved.Equals(y._resolved, comp);
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }

                            else
                            {
                                var x = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)this;
                                var y = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)obj;
                                // PropertyValue equality checks source, expression, evaluatedValue
                                // and parts in turn, each only after the previous one matched.
                                if (x._source.Equals(y._source, comp))
                                {
                                    if (global::System.String.Equals(x._expression, y._expression))
                                    {
                                        if (global::System.String.Equals(x._evaluatedValue, y._evaluatedValue))
                                            return x._parts.Equals(y._parts, comp);
                                        else
                                            return false;
                                    }
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }
                        }
                    }
                    else
                        return false;
                }
                return false;
            }
            // When this is null, the result is true only for a null argument.
            return obj == null;
        }

        /// <summary>
        /// The pattern match fails for null and for any object that is not a ProvenanceNode, so
        /// both give false instead of throwing.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            return obj is global::Vallavan.Workspace.ProvenanceNode other && this.Equals(other, comp);
        }

        /// <summary>
        /// The IEquatable overload runs the same case and field walk as the comparer overload. Here
        /// sources use their own Equals, and lists use FSharp.Core's structural list equality
        /// instead of a supplied comparer.
        /// </summary>
        public bool Equals(global::Vallavan.Workspace.ProvenanceNode obj)
        {
            if (this != null) {
                if (obj != null) {
                    {
                        int ci = this is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : this is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                        // Case ranks are computed as in Tag; a rank mismatch ends the walk with
                        // false.
                        int cj = obj is global::Vallavan.Workspace.ProvenanceNode.PropertyValue ? 2 : obj is global::Vallavan.Workspace.ProvenanceNode.VariableRef ? 1 : 0;
                        if (ci == cj) {
                            // For Literal, equality is ordinal String.Equals of the two values,
                            // with two nulls counted as equal.
                            if (this is global::Vallavan.Workspace.ProvenanceNode.Literal) { return global::System.String.Equals(((global::Vallavan.Workspace.ProvenanceNode.Literal)this)._value, ((global::Vallavan.Workspace.ProvenanceNode.Literal)obj)._value); }

                            else {
                                if (this is global::Vallavan.Workspace.ProvenanceNode.VariableRef) {
                                    var x = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)this;
                                    var y = (global::Vallavan.Workspace.ProvenanceNode.VariableRef)obj;
                                    // With equal names, the source must match, and then the
                                    // resolved lists must be structurally equal, element by
                                    // element, through the same Equals logic.
                                    if (global::System.String.Equals(x._name, y._name))
                                        return x._source.Equals(y._source) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode>>(x._resolved, y._resolved);
                                    else return false;
                                }

                                else {
                                    var x = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)this;
                                    var y = (global::Vallavan.Workspace.ProvenanceNode.PropertyValue)obj;
                                    // Each PropertyValue field must match in order, and any
                                    // mismatch returns false immediately.
                                    if (x._source.Equals(y._source))
                                        if (global::System.String.Equals(x._expression, y._expression))
                                            if (global::System.String.Equals(x._evaluatedValue, y._evaluatedValue))
                                                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Workspace.ProvenanceNode>>(x._parts, y._parts);
                                            else return false;
                                        else return false;
                                    else return false;
                                }
                            }
                        }
                        else return false;
                    }
                } else return false;
            }
            // Reached when this is null: only a null argument counts as equal.
            return (obj == null);
        }

        /// <summary>
        /// Object equality rejects null and other types before calling the typed Equals. It is
        /// sealed, as GetHashCode is, so equal nodes always produce equal hash codes.
        /// </summary>
        sealed public override bool Equals(object obj)
        {
            return (!object.ReferenceEquals(null, obj) && obj is global::Vallavan.Workspace.ProvenanceNode && this.Equals((global::Vallavan.Workspace.ProvenanceNode)obj));
        }

    }


}
#pragma warning restore 1591, 1573, 1712
