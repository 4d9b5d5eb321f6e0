/*
 * Defines the member and page cases of the ObjectIndexSearchResult union, each a subclass wrapping
 * exactly one index node found by a search. Every case passes its own case number, from 5 through
 * 23 with no gaps, to the base constructor and marks its Item property with that same number. That
 * pairing lets code that maps cases by number turn a number back into a case and its field. Cases
 * are built only through internal constructors, keep their node in a readonly field and hand it
 * back through Item. Debugger attributes show each case through __DebugDisplay.
 */
namespace Vallavan.Index.Snapshot;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>, IStructuralEquatable
{
    /// <summary>
    /// A variable defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.VariableIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class VariableIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The field is hidden from the debugger so only the Item property appears, not the same
        /// node twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly VariableIndexNode<c> item;

        /// <summary>
        /// The DynamicDependency attribute keeps the public and non-public fields and properties of
        /// ObjectIndexSearchResult from being removed by trimming, because they are only reached by
        /// reflection. Keep it whenever this case can be built in a trimmed app.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal VariableIndex(VariableIndexNode<c> item) : base(5)
        {
            // The node is stored as given and never checked, so a null node is kept and later
            // returned by Item.
            this.item = item;
        }

        /// <summary>
        /// The case number 5 here must equal the number passed to the base constructor above. The
        /// trailing 0 marks Item as the first and only field of this case. Renumbering one without
        /// the other breaks code that maps cases by number.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        [DebuggerNonUserCode]
        public VariableIndexNode<c> Item
        {
            // The getter only returns the stored node, so repeated reads give the same reference.
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A parameter defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.ParameterIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ParameterIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// Holds the ParameterIndexNode this hit stands for; being readonly, it is assigned once,
        /// in the constructor below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ParameterIndexNode<c> item;

        /// <summary>
        /// Passes 6, one above the variable case's 5, so a parameter hit never shares a case number
        /// with a variable hit.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal ParameterIndex(ParameterIndexNode<c> item) : base(6)
        {
            this.item = item;
        }

        /// <summary>
        /// Item is the only data this case carries, and reading it is the one way to reach the
        /// parameter node.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        [DebuggerNonUserCode]
        public ParameterIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A property defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.PropertyIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PropertyIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped PropertyIndexNode, the same node type that fills the property lists of the
        /// field, key, enum value, control and action nodes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PropertyIndexNode<c> item;

        /// <summary>
        /// Case number 7. Like every case here, it is built from the node alone, with no separate
        /// context or position.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal PropertyIndex(PropertyIndexNode<c> item) : base(7)
        {
            this.item = item;
        }

        /// <summary>
        /// The 7 pairs Item with the PropertyIndex case as its first field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        [DebuggerNonUserCode]
        public PropertyIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A condition defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.ConditionIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ConditionIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped ConditionIndexNode, whose base identifier is the identifier of the field the
        /// condition tests.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ConditionIndexNode<c> item;

        /// <summary>
        /// Case number 8 follows the property case at 7, and the internal constructor keeps
        /// creation inside this assembly.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal ConditionIndex(ConditionIndexNode<c> item) : base(8)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the condition node; this case holds nothing else.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        [DebuggerNonUserCode]
        public ConditionIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A relation defined in a Table Relation property.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.TableRelationIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TableRelationIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped TableRelationIndexNode for a relation found in a Table Relation property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TableRelationIndexNode<c> item;

        /// <summary>
        /// Case number 9, taking only the node and no other argument.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal TableRelationIndex(TableRelationIndexNode<c> item) : base(9)
        {
            this.item = item;
        }

        /// <summary>
        /// The 9 pairs Item with the TableRelationIndex case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        [DebuggerNonUserCode]
        public TableRelationIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A trigger defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.TriggerIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TriggerIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped TriggerIndexNode, the same node type that the trigger lists of fields,
        /// controls and actions hold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TriggerIndexNode<c> item;

        /// <summary>
        /// Case number 10 marks a trigger hit; the field cases begin right after it at 11.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal TriggerIndex(TriggerIndexNode<c> item) : base(10)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the trigger node as the constructor received it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        [DebuggerNonUserCode]
        public TriggerIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A regular AL table field.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.FieldIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FieldIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped FieldIndexNode. Its Number property gives the field number, and
        /// TypeDefinitionNode gives its type definition node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FieldIndexNode<c> item;

        /// <summary>
        /// Case number 11 keeps table fields apart from system fields at 12 and field modifications
        /// at 13, so one switch on the case can treat each kind separately.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal FieldIndex(FieldIndexNode<c> item) : base(11)
        {
            this.item = item;
        }

        /// <summary>
        /// Maps Item to case 11 as its first and only field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        [DebuggerNonUserCode]
        public FieldIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A system table field such as a system timestamp.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.SystemFieldIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SystemFieldIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped SystemFieldIndexNode. Because it is a different node type from
        /// FieldIndexNode, a system field never arrives as a FieldIndex.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly SystemFieldIndexNode<c> item;

        /// <summary>
        /// Case number 12 sits between ordinary fields at 11 and field modifications at 13.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal SystemFieldIndex(SystemFieldIndexNode<c> item) : base(12)
        {
            this.item = item;
        }

        /// <summary>
        /// Item hands back the system field node; this case has no other payload.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        [DebuggerNonUserCode]
        public SystemFieldIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A hit on a change made to an existing field, carrying its FieldModificationIndexNode. It is
    /// kept apart from FieldIndex (11), so a search can tell a definition from a change.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.FieldModificationIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FieldModificationIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped FieldModificationIndexNode, which carries the changed field's properties,
        /// triggers and optional syntax node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FieldModificationIndexNode<c> item;

        /// <summary>
        /// Case number 13. Together with 11, it lets callers tell field definitions from field
        /// changes by case number alone.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal FieldModificationIndex(FieldModificationIndexNode<c> item) : base(13)
        {
            this.item = item;
        }

        /// <summary>
        /// The 13 ties Item to this case, separate from FieldIndex's 11.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        [DebuggerNonUserCode]
        public FieldModificationIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A field group defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.FieldGroupIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FieldGroupIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped FieldGroupIndexNode. Its Fields property lists only the declared field
        /// identifiers, not the pairs held in extensionFields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FieldGroupIndexNode<c> item;

        /// <summary>
        /// Case number 14, directly after the field cases 11 to 13.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal FieldGroupIndex(FieldGroupIndexNode<c> item) : base(14)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the field group node as stored at construction.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        [DebuggerNonUserCode]
        public FieldGroupIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A hit on a change made to an existing field group, carrying its
    /// FieldGroupModificationIndexNode. It is kept apart from FieldGroupIndex (14) in the same way
    /// as field changes.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.FieldGroupModificationIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class FieldGroupModificationIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped FieldGroupModificationIndexNode, whose FieldsToAdd gives the identifiers the
        /// change adds to the group.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FieldGroupModificationIndexNode<c> item;

        /// <summary>
        /// Case number 15 follows field group definitions at 14.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal FieldGroupModificationIndex(FieldGroupModificationIndexNode<c> item) : base(15)
        {
            this.item = item;
        }

        /// <summary>
        /// The 15 pairs Item with this case as its only field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        [DebuggerNonUserCode]
        public FieldGroupModificationIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A key defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.KeyIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class KeyIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped KeyIndexNode, whose Fields property returns the key's field identifiers in
        /// the order given when the node was built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly KeyIndexNode<c> item;

        /// <summary>
        /// Case number 16, after the field group cases at 14 and 15.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal KeyIndex(KeyIndexNode<c> item) : base(16)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the key node; its enabled flag and syntax node are reached through that
        /// node.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        [DebuggerNonUserCode]
        public KeyIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A enum value defined in the AL code.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.EnumValueIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class EnumValueIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped EnumValueIndexNode. Its Ordinal gives the declared number, which was stored
        /// without a check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly EnumValueIndexNode<c> item;

        /// <summary>
        /// Case number 17 marks an enum value hit.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal EnumValueIndex(EnumValueIndexNode<c> item) : base(17)
        {
            this.item = item;
        }

        /// <summary>
        /// The 17 ties Item to the EnumValueIndex case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        [DebuggerNonUserCode]
        public EnumValueIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A .NET assembly reference.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.DotNetAssemblyIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DotNetAssemblyIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped DotNetAssemblyIndexNode, whose Types list holds DotNetTypeIndexNode values,
        /// the node type the next case wraps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetAssemblyIndexNode<c> item;

        /// <summary>
        /// Case number 18, one below DotNetTypeIndex, so an assembly hit and a type hit are
        /// different cases.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal DotNetAssemblyIndex(DotNetAssemblyIndexNode<c> item) : base(18)
        {
            this.item = item;
        }

        /// <summary>
        /// The 18 pairs Item with this case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        [DebuggerNonUserCode]
        public DotNetAssemblyIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A .NET type reference.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.DotNetTypeIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DotNetTypeIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped DotNetTypeIndexNode; its Alias is None when no alias was declared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetTypeIndexNode<c> item;

        /// <summary>
        /// Case number 19 marks a .NET type hit.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal DotNetTypeIndex(DotNetTypeIndexNode<c> item) : base(19)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the type node as given to the constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [DebuggerNonUserCode]
        public DotNetTypeIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A Page control definition.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.PageControlIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageControlIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped PageControlIndexNode, the same node type that AddControl positionings hold
        /// and that RemoveControl takes on page control nodes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageControlIndexNode<c> item;

        /// <summary>
        /// Case number 20 marks a control definition; changes to controls use 21.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal PageControlIndex(PageControlIndexNode<c> item) : base(20)
        {
            this.item = item;
        }

        /// <summary>
        /// The 20 ties Item to the PageControlIndex case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [DebuggerNonUserCode]
        public PageControlIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A Page control change.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.PageControlChangeIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageControlChangeIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped PageControlChangeIndexNode, for a change made to a page control rather than
        /// its definition.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageControlChangeIndexNode<c> item;

        /// <summary>
        /// Case number 21, directly after control definitions at 20.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal PageControlChangeIndex(PageControlChangeIndexNode<c> item) : base(21)
        {
            this.item = item;
        }

        /// <summary>
        /// Item returns the control change node; this case carries nothing else.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [DebuggerNonUserCode]
        public PageControlChangeIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A Page action definition.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.PageActionIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageActionIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped PageActionIndexNode, the element type of the child action lists that custom
        /// and file upload actions pass empty to their base.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionIndexNode<c> item;

        /// <summary>
        /// Case number 22 marks an action definition; action changes use 23.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal PageActionIndex(PageActionIndexNode<c> item) : base(22)
        {
            this.item = item;
        }

        /// <summary>
        /// The 22 pairs Item with the PageActionIndex case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [DebuggerNonUserCode]
        public PageActionIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// A Page action change.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(ObjectIndexSearchResult<>.PageActionChangeIndex))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageActionChangeIndex : ObjectIndexSearchResult<c>
    {
        /// <summary>
        /// The wrapped PageActionChangeIndexNode, for a change made to an existing page action.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionChangeIndexNode<c> item;

        /// <summary>
        /// Case number 23 is the highest in this set. A case placed after it takes the next number
        /// in both its base call and its Item mapping.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSearchResult<>))]
        internal PageActionChangeIndex(PageActionChangeIndexNode<c> item) : base(23)
        {
            this.item = item;
        }

        /// <summary>
        /// Item and this case share 23, so each number from 5 to 23 belongs to exactly one case
        /// here.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        [DebuggerNonUserCode]
        public PageActionChangeIndexNode<c> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return this.item;
            }
        }
    }
}
