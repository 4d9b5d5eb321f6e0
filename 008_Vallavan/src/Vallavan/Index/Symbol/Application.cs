using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol
{
    /// <summary>
    /// Specifies whether to include extension objects in a search or to search the object itself.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{DebugDisplay(),nq}")]
    public sealed class SearchScope : IEquatable<SearchScope>, IStructuralEquatable, IComparable<SearchScope>, IComparable, IStructuralComparable
    {
        internal readonly int tag;
        /// <summary>
        /// These two shared instances stand for the two scopes; the IsObject and
        /// IsObjectAndExtensions checks test the tag, not the reference.
        /// </summary>
        internal static readonly SearchScope uniqueObject = new SearchScope(0);
        internal static readonly SearchScope uniqueObjectAndExtensions = new SearchScope(1);

        internal SearchScope(int tag)
        {
            this.tag = tag;
        }

        public static SearchScope Object => uniqueObject;

        public bool IsObject => Tag == 0;

        public static SearchScope ObjectAndExtensions => uniqueObjectAndExtensions;

        public bool IsObjectAndExtensions => Tag == 1;

        public int Tag => tag;

        internal object DebugDisplay()
        {
            return ToString();
        }

        /// <summary>Returns a string representation for the value.</summary>
        public override string ToString()
        {
            // Any tag other than 0 prints as ObjectAndExtensions; only the two shared instances
            // are created here, with tags 0 and 1.
            return tag == 0 ? "Object" : "ObjectAndExtensions";
        }

        public int CompareTo(SearchScope obj)
        {
            // A null argument sorts before any scope, so a non-null scope compares greater than
            // null.
            if (obj == null)
            {
                // One is returned because this instance is non-null and null is ordered first.
                return 1;
            }
            // The ordering follows the tag, so Object (0) sorts before ObjectAndExtensions (1);
            // with only these two tags, the result is -1, 0 or 1.
            return tag - obj.tag;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((SearchScope)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer is not used; ordering is always by tag.
            return CompareTo((SearchScope)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The tag alone forms the hash, which keeps it in step with Equals, since that also
            // compares only the tag.
            return tag;
        }

        public override int GetHashCode()
        {
            // The comparer argument is not used by the structural overload, so this gives the same
            // value as hashing with any comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(SearchScope obj, IEqualityComparer comp)
        {
            // Equality depends only on the tag, so a separately built instance with the same tag
            // equals the shared one.
            return obj != null && tag == obj.tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is SearchScope other && Equals(other, comp);
        }

        public bool Equals(SearchScope obj)
        {
            return obj != null && tag == obj.tag;
        }

        public override bool Equals(object obj)
        {
            return obj is SearchScope other && Equals(other);
        }
    }

    /// <summary>Represents a data item node in a query.</summary>
    [Serializable]
    public sealed partial class QueryDataItemSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractQueryElementSymbolNode<c>
    {
        /// <summary>The subitems of the data item.</summary>
        internal FSharpList<IAbstractQueryElementSymbolNode<c>> subitems;
        /// <summary>The position of the type keyword in the data item.</summary>
        internal ImmutableArray<Position> pos;
        /// <summary>The reference to the table that this data item reads from.</summary>
        internal ObjectReference oref;
        /// <summary>The identifier of the data item.</summary>
        internal Identifier itemId;

        /// <summary>The columns among the subitems of the data item.</summary>
        public FSharpList<QueryColumnSymbolNode<c>> Columns =>
            ListModule.Choose<IAbstractQueryElementSymbolNode<c>, QueryColumnSymbolNode<c>>(QueryElementSelectors.ColumnSelector<c>.Instance, subitems);

        /// <summary>The filters among the subitems of the data item.</summary>
        public FSharpList<QueryFilterSymbolNode<c>> Filters =>
            ListModule.Choose<IAbstractQueryElementSymbolNode<c>, QueryFilterSymbolNode<c>>(QueryElementSelectors.FilterSelector<c>.Instance, subitems);

        /// <summary>The data items among the subitems of the data item.</summary>
        public FSharpList<QueryDataItemSymbolNode<c>> DataItems =>
            ListModule.Choose<IAbstractQueryElementSymbolNode<c>, QueryDataItemSymbolNode<c>>(QueryElementSelectors.DataItemSelector<c>.Instance, subitems);

        /// <summary>
        /// The local key of this node.
        /// </summary>
        /// <remarks><p>This is part of the implementation of the <see cref="T:Vallavan.Index.Symbol.IAbstractQueryElementSymbolNode`1">IAbstractQueryElementSymbolNode</see> interface. The implementation has specialized access to the internals of the <see cref="T:Vallavan.Index.Symbol.QueryDataItemSymbolNode`1">QueryDataItemSymbolNode</see> types.</p></remarks>
        public int LocalKey => itemId.Position.StartIndex;
    }

    /// <summary>Represents a column node in a query.</summary>
    [Serializable]
    public sealed partial class QueryColumnSymbolNode<c> : AbstractContainerSymbolNode<c>, IAbstractQueryElementSymbolNode<c>
    {
        /// <summary>The properties of the column.</summary>
        internal FSharpList<PropertySymbolNode<c>> properties;
        /// <summary>The position of the type keyword in the data item.</summary>
        internal ImmutableArray<Position> pos;
        /// <summary>The field of the column. Maybe None if no Field Identifier is specified in the Column subtype.</summary>
        internal FSharpOption<Identifier> field;
        /// <summary>The reference to the data item table that this column reads from.</summary>
        internal FSharpOption<ObjectReference> dataItemTable;

        /// <summary>The methods of the column. Maybe None if no Method Property is specified.</summary>
        public FSharpOption<string> TryMethod
        {
            get
            {
                // A null option from TryFind is None, so a column without a Method property
                // reports None rather than an empty string.
                FSharpOption<PropertySymbolNode<c>> m = ListModule.TryFind<PropertySymbolNode<c>>(QueryElementSelectors.MethodPropertyPredicate<c>.Instance, properties);
                if (m == null)
                {
                    return null;
                }
                return Extensions.TryFindEnumPropertyValue(m.Value.Node, "Method");
            }
        }
    }

    /// <summary>Represents a field node in a table with properties and context.</summary>
    [Serializable]
    public sealed partial class FieldSymbolNode<c> : AbstractContainerSymbolNode<c>
    {
        /// <summary>The type definition of the field.</summary>
        internal TypeDefinitionSymbolNode<c> typeDefinition;
        /// <summary>The position of index in the field.</summary>
        internal int index;

        /// <summary>The Field Class of the field. Defaults to Normal.</summary>
        public FieldClass FieldClass
        {
            get
            {
                // TryFind returns the first matching property, so when the property appears more
                // than once, only the first occurrence counts.
                FSharpOption<PropertySymbolNode<c>> m = ListModule.TryFind<PropertySymbolNode<c>>(QueryElementSelectors.FieldClassPropertyPredicate<c>.Instance, properties);
                FSharpOption<string> value = m == null ? null : Extensions.TryFindEnumProperty(m.Value.Node, "FieldClass");
                if (value == null)
                {
                    return FieldClass.Normal;
                }
                // Any value that does not parse as a FieldClass, like a missing property, falls
                // back to Normal, so this getter never fails on bad input.
                FSharpValueOption<FieldClass> parsed = FieldClass.TryParse(value.Value);
                return parsed.IsSome ? parsed.Value : FieldClass.Normal;
            }
        }

        /// <summary>The obsolete state of the field. Defaults to No.</summary>
        public ObsoleteState ObsoleteState
        {
            get
            {
                FSharpOption<PropertySymbolNode<c>> m = ListModule.TryFind<PropertySymbolNode<c>>(QueryElementSelectors.ObsoleteStatePropertyPredicate<c>.Instance, properties);
                FSharpOption<Expression> value = m == null ? null : Extensions.TryFindValueAsExpression(m.Value.Node, "ObsoleteState");
                // Only a plain identifier expression is parsed; any other expression shape, a
                // missing property or an unknown name yields ObsoleteState.No.
                if (value != null && value.Value is Expression.Identifier id)
                {
                    FSharpValueOption<ObsoleteState> parsed = ObsoleteState.TryParse(id.Item.Name);
                    if (parsed.IsSome)
                    {
                        return parsed.Value;
                    }
                }
                return ObsoleteState.No;
            }
        }
    }

    /// <summary>Represents a .NET assembly with its types.</summary>
    [Serializable]
    public sealed partial class DotNetAssemblySymbolNode<c> : AbstractContainerSymbolNode<c>
    {
        /// <summary>The .NET types this assembly declares.</summary>
        internal FSharpList<DotNetTypeSymbolNode<c>> dotNetTypes;

        /// <summary>The .NET types this assembly declares.</summary>
        public FSharpList<DotNetTypeSymbolNode<c>> DotNetTypes => dotNetTypes;
    }

    /// <summary>Represents a .NET type within a .NET assembly.</summary>
    [Serializable]
    public sealed partial class DotNetTypeSymbolNode<c> : AbstractContainerSymbolNode<c>
    {
        /// <summary>The type expresion of this type. Main usage for it is to direct user to type location in a lookup.</summary>
        internal Expression typeExpression;
        /// <summary>The assembly this .NET type is declared in.</summary>
        internal Identifier assembly;
        /// <summary>The alias of this .NET type.</summary>
        internal FSharpOption<Identifier> alias;

        /// <summary>The assembly this .NET type is declared in.</summary>
        public Identifier Assembly => assembly;

        /// <summary>The alias of this .NET type.</summary>
        public FSharpOption<Identifier> Alias => alias;

        /// <summary>Returns true, if this type's identifier and assembly identifier are both the same as in the other type.</summary>
        /// <param name="other">The node to compare this type with.</param>
        public bool DeclaresSameTypeAs(DotNetTypeSymbolNode<c> other)
        {
            // Both names are compared ordinally, so two types that differ only in letter case are
            // treated as different, unlike the case-insensitive procedure lookup on request pages.
            return string.Equals(identifier.Name, other.identifier.Name, StringComparison.Ordinal) && string.Equals(assembly.Name, other.assembly.Name, StringComparison.Ordinal);
        }

        /// <summary>Tries to get the reference ID of this .NET type.</summary>
        /// <param name="identifier">The identifier of this type.</param>
        /// <param name="alias">The alias of this type.</param>
        /// <param name="typeExpression">The type expresion of this type.</param>
        /// <returns><p>Returns the alias identifier if present, the type identifier if it qualifies on its own, or the member of a "System" qualified type expression.</p><p>Otherwise returns None.</p></returns>
        public static FSharpOption<Identifier> TryReferenceId(Identifier identifier, FSharpOption<Identifier> alias, Expression typeExpression)
        {
            // An alias takes precedence over both the identifier check and the type expression,
            // even when the identifier would qualify on its own.
            if (alias != null)
            {
                return alias;
            }
            // Checked before the type expression, so a qualifying identifier is returned even when
            // the expression is "System"-qualified.
            if (Extensions.IsUndottedName(identifier))
            {
                return FSharpOption<Identifier>.Some(identifier);
            }
            if (typeExpression is Expression.BinaryOp binaryOp)
            {
                // The fourth tuple element of the binary operation is not needed to pick out the
                // qualified member, so it is discarded.
                var (left, op, right, _) = binaryOp.Item;
                if (left is Expression.Identifier qualifier
                    && op == BinaryOperator.Dot
                    && right is Expression.Identifier assemblyId
                    && string.Equals(qualifier.Item.Name, "System", StringComparison.OrdinalIgnoreCase))
                {
                    return FSharpOption<Identifier>.Some(assemblyId.Item);
                }
            }
            // None means this type has no identifier usable as a reference.
            return null;
        }

        /// <summary>Tries to get the reference ID of this .NET type.</summary>
        /// <returns><p>Returns the alias identifier if present, the type identifier if it qualifies on its own, or the member of a "System" qualified type expression.</p><p>Otherwise returns None.</p></returns>
        public FSharpOption<Identifier> TryReferenceIdentifier => DotNetTypeSymbolNode<c>.TryReferenceId(identifier, alias, typeExpression);
    }

    /// <summary>
    /// Represents a node whose view declaration should be changed.
    /// </summary>
    [Serializable]
    public sealed partial class ModifyControlSymbolNode<c> : AbstractContainerSymbolNode<c>
    {
        /// <summary>
        /// A missing view range is held as ValueNone rather than a default pair, so "no range" is
        /// distinct from (0, 0).
        /// </summary>
        internal FSharpValueOption<(int, int)> viewRange;

        /// <summary>
        /// The range of the view declaration.
        /// </summary>
        public FSharpValueOption<(int, int)> ViewDeclarationRange
        {
            // The debugger steps over this trivial accessor.
            [DebuggerNonUserCode]
            get { return viewRange; }
            [DebuggerNonUserCode]
            set { viewRange = value; }
        }
    }

    /// <summary>Represents a request page with triggers, properties, and procedures.</summary>
    [Serializable]
    public sealed partial class RequestPageSymbolNode<c> : IContainerSymbolNode<c>, IPropertyContainerSymbolNode<c>
    {
        /// <summary>The triggers of the page.</summary>
        internal FSharpList<TriggerSymbolNode<c>> triggers;
        /// <summary>The properties of the page.</summary>
        internal FSharpList<PropertySymbolNode<c>> properties;
        /// <summary>The procedures of the page.</summary>
        internal FSharpList<ProcedureSymbolNode<c>> procedures;
        /// <summary>The custom keyword of the request page.</summary>
        internal Identifier keywordId;
        /// <summary>The events of the page.</summary>
        internal FSharpList<EventSymbolNode<c>> events;
        /// <summary>The context of the request page. Only used if inside a ControlUsage.</summary>
        internal FSharpOption<c> context;

        /// <summary>The context of the page.</summary>
        public FSharpOption<c> Context => ((ISymbolNode<c>)this).Context;

        /// <summary>The custom keyword of the request page.</summary>
        public Identifier KeywordId => keywordId;

        /// <summary>The properties of the page.</summary>
        public FSharpList<PropertySymbolNode<c>> Properties => ((IPropertyContainerSymbolNode<c>)this).Properties;

        /// <summary>The triggers of the page.</summary>
        public FSharpList<TriggerSymbolNode<c>> Triggers => triggers;

        /// <summary>The procedures of the page.</summary>
        public FSharpList<ProcedureSymbolNode<c>> Procedures => procedures;

        /// <summary> Returns all procedures with the given name. </summary>
        /// <param name="name"> The name of the procedure. </param>
        public ImmutableArray<ProcedureSymbolNode<c>> GetProcedures(string name)
        {
            // The builder capacity is the full procedure count, the upper bound on matches, so
            // adding never has to grow the buffer.
            ImmutableArray<ProcedureSymbolNode<c>>.Builder nodes = ImmutableArray.CreateBuilder<ProcedureSymbolNode<c>>(procedures.Length);
            foreach (ProcedureSymbolNode<c> node in procedures)
            {
                // Names are matched ignoring case, so "OnRun" and "onrun" both match; every match
                // is returned in list order, and an empty array means no procedure has that name.
                if (string.Equals(node.identifier.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    nodes.Add(node);
                }
            }
            return nodes.ToImmutable();
        }

        /// <summary>Gets all events in this object. Includes all events in extensions as well.</summary>
        public FSharpList<EventSymbolNode<c>> Events => events;

        /// <summary>Tries to find a specific event based on the name given.</summary>
        /// <param name="name">The name of the event.</param>
        /// <returns>The event. None if node does not exist.</returns>
        public FSharpOption<EventSymbolNode<c>> TryGetEvent(string name)
        {
            // Only the first event with a matching name is returned; None when no event matches.
            return ListModule.TryFind<EventSymbolNode<c>>(new QueryElementSelectors.EventNamePredicate<c>(name), events);
        }

        /// <summary>
        /// Implemented explicitly so the public Properties property can forward to it.
        /// </summary>
        FSharpList<PropertySymbolNode<c>> IPropertyContainerSymbolNode<c>.Properties => properties;

        /// <summary>
        /// Context holds a value only when the request page sits inside a ControlUsage; otherwise
        /// it is None.
        /// </summary>
        FSharpOption<c> ISymbolNode<c>.Context => context;

        /// <summary>
        /// The interface exposes the same trigger list that the public Triggers property returns.
        /// </summary>
        FSharpList<TriggerSymbolNode<c>> IContainerSymbolNode<c>.Triggers => triggers;
    }
}
