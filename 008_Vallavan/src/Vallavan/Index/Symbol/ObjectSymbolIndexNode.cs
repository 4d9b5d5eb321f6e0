/*
 * Wraps one indexed object's options record and its precomputed symbol data, and answers lookups
 * on them: identity and reference forms, named members of each kind, declaration ranges and typed
 * property values. Identity getters read from the options record (name, id, module, path,
 * namespace, parse state), and member lookups query the data record's dictionaries by name,
 * turning hits into F# options where null stands for None. A declaration range takes two steps: an
 * identifier's start offset maps to a symbol id through declarationSymbolIds, and that id indexes
 * declarationRanges. Search ties these together by dispatching on the kind of ObjectIndexSearch,
 * either to a dictionary lookup that yields zero or one result or to a sequence object from
 * SymbolSequences that is handed this node. Apart from the TopologicalSortOrder setter, no member
 * here writes a field.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using App.Comparison;
using App.NameResolution;

namespace Vallavan.Index.Symbol;

[Serializable]
public sealed partial class ObjectSymbolIndexNode
{
    /// <summary>
    /// Flag returned by UsesDotNetType; it is stored on the node beside data rather than inside it.
    /// </summary>
    internal bool usesDotNetType;
    /// <summary>
    /// Integer handle for this object; Symbol returns it and Descriptor passes it as the first
    /// constructor argument.
    /// </summary>
    internal int symbol;
    /// <summary>
    /// Identity and source facts of the object: name, optional id, name reference, qualified name
    /// reference, module id, path, namespaces, base object reference and parse error state. Every
    /// identity and reference getter below reads from here.
    /// </summary>
    internal Vallavan.Index.Symbol.ObjectSymbolIndexNodeOptions options;
    /// <summary>
    /// Precomputed per-kind symbol dictionaries, declaration ranges and object-level flags; every
    /// name lookup and the declaration range methods read from this record.
    /// </summary>
    internal Vallavan.Index.Symbol.ObjectSymbolIndexNodeData data;
    /// <summary>
    /// Flat list of procedures returned by Procedures; it is held apart from data.procedureSymbols,
    /// which groups overloads under one name for GetProcedures.
    /// </summary>
    internal ImmutableArray<Vallavan.Index.Symbol.ProcedureSymbolNode<Vallavan.Index.Symbol.SymbolContext>> procedures;
    /// <summary>
    /// Ordering slot with the only public setter in this class; nothing here reads it except its
    /// own getter.
    /// </summary>
    internal int topologicalSortOrder;
    public int Symbol
    {
        get
        {
            return this.symbol;
        }
    }
    public int TopologicalSortOrder
    {
        get
        {
            return this.topologicalSortOrder;
        }
        set
        {
            this.topologicalSortOrder = value;
        }
    }
    /// <summary>
    /// ValueNone when the options carry no object number; IdReference, QualifiableIdReference and
    /// QualifiedIdReference all return ValueNone in that case.
    /// </summary>
    public FSharpValueOption<int> Id
    {
        get
        {
            return this.options.id;
        }
    }
    public string Name
    {
        get
        {
            return this.options.name;
        }
    }
    /// <summary>
    /// Unlike TryQualifiedName, this reads Value directly, so a name reference that yields no
    /// qualified name makes the getter throw instead of returning an empty value.
    /// </summary>
    public QualifiedName QualifiedName
    {
        get
        {
            FSharpValueOption<QualifiedName> qualifiedName;
            ObjectReference reference = this.options.nameRef;
            qualifiedName = Typex_Reference.TryGetQualifiedName(reference.Reference);
            return qualifiedName.Value;
        }
    }
    /// <summary>
    /// Safe form of QualifiedName: it passes through the ValueNone that TryGetQualifiedName gives
    /// for references without a qualified name.
    /// </summary>
    public FSharpValueOption<QualifiedName> TryQualifiedName
    {
        get
        {
            ObjectReference reference = this.options.nameRef;
            return Typex_Reference.TryGetQualifiedName(reference.Reference);
        }
    }
    /// <summary>
    /// Rebuilds the name reference around the numeric id. It keeps the object type from nameRef and
    /// swaps the reference for an id reference, so id 50000 on a name reference of some type T
    /// yields ObjectReference(T, IdReference 50000).
    /// </summary>
    public FSharpValueOption<ObjectReference> IdReference
    {
        get
        {
            FSharpValueOption<int> idOption = this.options.id;
            if (idOption.IsNone)
            {
                return FSharpValueOption<ObjectReference>.ValueNone;
            }
            int id = idOption.Value;
            ObjectReference reference = this.options.nameRef;
            return FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(reference.Type, Reference.NewIdReference(id)));
        }
    }
    /// <summary>
    /// Same id reference as IdReference, paired with this object's module id. The module id is
    /// wrapped in ValueSome because the qualifiable form allows it to be absent.
    /// </summary>
    public FSharpValueOption<QualifiableObjectReference> QualifiableIdReference
    {
        get
        {
            ObjectSymbolIndexNode node = this;
            FSharpValueOption<ObjectReference> idReference = node.IdReference;
            if (idReference.IsNone)
            {
                return FSharpValueOption<QualifiableObjectReference>.ValueNone;
            }
            ObjectReference id = idReference.Value;
            Guid moduleId = node.ModuleId;
            return FSharpValueOption<QualifiableObjectReference>.NewValueSome(new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(moduleId), id));
        }
    }
    /// <summary>
    /// Like QualifiableIdReference, but the qualified form takes the module id directly, not as an
    /// option.
    /// </summary>
    public FSharpValueOption<QualifiedObjectReference> QualifiedIdReference
    {
        get
        {
            ObjectSymbolIndexNode node = this;
            FSharpValueOption<ObjectReference> idReference = node.IdReference;
            if (idReference.IsNone)
            {
                return FSharpValueOption<QualifiedObjectReference>.ValueNone;
            }
            ObjectReference id = idReference.Value;
            return FSharpValueOption<QualifiedObjectReference>.NewValueSome(new QualifiedObjectReference(node.ModuleId, id));
        }
    }
    public ObjectReference NameReference
    {
        get
        {
            return this.options.nameRef;
        }
    }
    /// <summary>
    /// Returned as stored in the options, unlike QualifiableNameReference, which builds a new value
    /// on each call.
    /// </summary>
    public QualifiedObjectReference QualifiedNameReference
    {
        get
        {
            return this.options.qualifiedNameRef;
        }
    }
    /// <summary>
    /// Built on each call from nameRef and moduleId, with the module id always present as
    /// ValueSome.
    /// </summary>
    public QualifiableObjectReference QualifiableNameReference
    {
        get
        {
            ObjectReference reference = this.options.nameRef;
            Guid moduleId = this.options.moduleId;
            return new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(moduleId), reference);
        }
    }
    /// <summary>
    /// F# option that is null when the object names no base object.
    /// </summary>
    public FSharpOption<ObjectReference> BaseObjectReference
    {
        get
        {
            return this.options.baseObjectRef;
        }
    }
    /// <summary>
    /// The same object type that IdReference copies into the references it builds.
    /// </summary>
    public ObjectType ObjectType
    {
        get
        {
            return this.options.nameRef.Type;
        }
    }
    public Reference Reference
    {
        get
        {
            return this.options.nameRef.Reference;
        }
    }
    /// <summary>
    /// The name is always wrapped as ValueSome, while the id is passed as it is, so a descriptor
    /// built here can lack an id but never a name.
    /// </summary>
    public ObjectDescriptor Descriptor
    {
        get
        {
            ObjectSymbolIndexNode node = this;
            return new ObjectDescriptor(this.symbol, node.ModuleId, this.options.nameRef.Type, FSharpValueOption<string>.NewValueSome(this.options.name), this.options.id);
        }
    }
    public Vallavan.FileSystem.FilePath Path
    {
        get
        {
            return this.options.path;
        }
    }
    public Guid ModuleId
    {
        get
        {
            return this.options.moduleId;
        }
    }
    public FSharpOption<QualifiedName> Namespace
    {
        get
        {
            return this.options.namespaceOption;
        }
    }
    public FSharpOption<NamespaceName> NamespaceName
    {
        get
        {
            return this.options.namespaceNameOption;
        }
    }
    /// <summary>
    /// Parse state recorded in the options; ParseException may be null even when this is set,
    /// because the two are stored separately.
    /// </summary>
    public bool ParseError
    {
        get
        {
            return this.options.parseError;
        }
    }
    public Exception? ParseException
    {
        get
        {
            return this.options.parseException;
        }
    }
    /// <summary>
    /// Bounds-checked index into declarationRanges. With three stored ranges, ids 0 to 2 return a
    /// range, while 3 or -1 give ValueNone instead of throwing.
    /// </summary>
    public FSharpValueOption<ValueTuple<int, int>> TryDeclarationRange(int symbolId)
    {
        // The symbol id is itself the array index; declarationSymbolIds produces ids that are
        // meant to be used this way.
        int index = symbolId;
        if (index >= 0 && index < this.data.declarationRanges.Length)
        {
            return FSharpValueOption<ValueTuple<int, int>>.NewValueSome(this.data.declarationRanges[index]);
        }
        return FSharpValueOption<ValueTuple<int, int>>.ValueNone;
    }
    /// <summary>
    /// Identifies a declaration by the start offset of its identifier. A node whose identifier
    /// starts at offset 120 is found only if 120 was recorded as a key in declarationSymbolIds.
    /// </summary>
    public FSharpValueOption<int> TryGetSymbolId(IDeclarationSymbolNode<SymbolContext> node)
    {
        int localKey = 0;
        // The local key is the identifier's start index, so two declarations are told apart only
        // by where their names begin.
        localKey = node.Identifier.Position.StartIndex;
        int id;
        id = default(int);
        if (this.data.declarationSymbolIds.TryGetValue(localKey, out id))
        {
            return FSharpValueOption<int>.NewValueSome(id);
        }
        return FSharpValueOption<int>.ValueNone;
    }
    /// <summary>
    /// Two-step lookup: node to symbol id through TryGetSymbolId, then symbol id to range through
    /// the bounds-checked overload. A miss at either step gives ValueNone.
    /// </summary>
    public FSharpValueOption<ValueTuple<int, int>> TryDeclarationRange(IDeclarationSymbolNode<SymbolContext> node)
    {
        ObjectSymbolIndexNode self = this;
        FSharpValueOption<int> symbolId = self.TryGetSymbolId(node);
        if (symbolId.IsNone)
        {
            return FSharpValueOption<ValueTuple<int, int>>.ValueNone;
        }
        int index = symbolId.Value;
        return self.TryDeclarationRange(index);
    }
    /// <summary>
    /// Despite the Try prefix, this always returns a range: the stored one when known, otherwise
    /// one computed from the node itself.
    /// </summary>
    public ValueTuple<int, int> TryDeclarationRangeOrDefault(IDeclarationSymbolNode<SymbolContext> node)
    {
        ObjectSymbolIndexNode self = this;
        FSharpValueOption<ValueTuple<int, int>> range = self.TryDeclarationRange(node);
        if (range.IsNone)
        {
            // Fallback for declarations with no recorded offset or id; the range comes from the
            // helper working on the node rather than from data.
            return DeclarationRangeHelpers.GetDeclarationNodeRange(node, null);
        }
        return range.Value;
    }
    /// <summary>
    /// Same two steps as TryDeclarationRange(node), but the caller supplies the start offset
    /// directly, so no declaration node is needed.
    /// </summary>
    public FSharpValueOption<ValueTuple<int, int>> TryDeclarationRangeByLocalKey(int localKey)
    {
        int id;
        id = default(int);
        if (this.data.declarationSymbolIds.TryGetValue(localKey, out id))
        {
            int index = id;
            // An id found in the dictionary can still fall outside declarationRanges; that case
            // yields ValueNone like a missing key.
            if (index >= 0 && index < this.data.declarationRanges.Length)
            {
                return FSharpValueOption<ValueTuple<int, int>>.NewValueSome(this.data.declarationRanges[index]);
            }
            return FSharpValueOption<ValueTuple<int, int>>.ValueNone;
        }
        else
        {
            return FSharpValueOption<ValueTuple<int, int>>.ValueNone;
        }
    }
    /// <summary>
    /// Lookups in propertySymbols, like the other name dictionaries, use whatever key comparer that
    /// dictionary was built with.
    /// </summary>
    public bool HasProperty(string name)
    {
        return this.data.propertySymbols.ContainsKey(name);
    }
    /// <summary>
    /// Returns null, which is F# None, on a miss; the typed property readers below rely on that
    /// null check.
    /// </summary>
    public FSharpOption<PropertySymbolNode<SymbolContext>> TryGetProperty(string name)
    {
        PropertySymbolNode<SymbolContext> node = null;
        if (this.data.propertySymbols.TryGetValue(name, out node))
        {
            return FSharpOption<PropertySymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Returns None only when the property is absent. A property with this name but a different
    /// kind throws instead of giving None.
    /// </summary>
    public FSharpOption<ObjectReference> TryGetObjectReferenceProperty(string name)
    {
        ObjectSymbolIndexNode self = this;
        FSharpOption<PropertySymbolNode<SymbolContext>> propertyOption = self.TryGetProperty(name);
        if (propertyOption == null)
        {
            return null;
        }
        PropertySymbolNode<SymbolContext> propertyNode = propertyOption.Value;
        Property property = propertyNode.node;
        ObjectReference reference;
        if (property is Property.ObjectReferenceProperty objectReferenceProperty)
        {
            // The tuple holds the identifier, the value and positions; only the value in Item2 is
            // kept.
            ValueTuple<Identifier, ObjectReference, ImmutableArray<Position>> item = objectReferenceProperty.Item;
            reference = item.Item2;
        }
        else
        {
            // Reached when the named property exists but is not an object-reference property, for
            // example a boolean property with the requested name.
            throw new Exception(string.Format("Unexpected discriminator: {0}", propertyNode.node));
        }
        return FSharpOption<ObjectReference>.Some(reference);
    }
    /// <summary>
    /// Same pattern as TryGetObjectReferenceProperty: None when absent, the boolean in Item2 when
    /// it is a boolean property, and an exception for any other kind.
    /// </summary>
    public FSharpOption<bool> TryGetBooleanProperty(string name)
    {
        ObjectSymbolIndexNode self = this;
        FSharpOption<PropertySymbolNode<SymbolContext>> propertyOption = self.TryGetProperty(name);
        if (propertyOption == null)
        {
            return null;
        }
        PropertySymbolNode<SymbolContext> propertyNode = propertyOption.Value;
        Property property = propertyNode.node;
        bool value;
        if (property is Property.BooleanProperty booleanProperty)
        {
            ValueTuple<Identifier, bool, ImmutableArray<Position>> item = booleanProperty.Item;
            value = item.Item2;
        }
        else
        {
            throw new Exception(string.Format("Unexpected discriminator: {0}", propertyNode.node));
        }
        return FSharpOption<bool>.Some(value);
    }
    /// <summary>
    /// Accepts both enum-literal and plain string properties and returns the string in Item2 of
    /// either; every other kind throws.
    /// </summary>
    public FSharpOption<string> TryEnumLiteralProperty(string name)
    {
        ObjectSymbolIndexNode self = this;
        FSharpOption<PropertySymbolNode<SymbolContext>> propertyOption = self.TryGetProperty(name);
        if (propertyOption == null)
        {
            return null;
        }
        PropertySymbolNode<SymbolContext> propertyNode = propertyOption.Value;
        Property property = propertyNode.node;
        string value;
        if (property is Property.EnumLiteralProperty enumLiteralProperty)
        {
            ValueTuple<Identifier, string, ImmutableArray<Position>> item = enumLiteralProperty.Item;
            value = item.Item2;
        }
        else if (property is Property.StringProperty stringProperty)
        {
            ValueTuple<Identifier, string, ImmutableArray<Position>> item = stringProperty.Item;
            value = item.Item2;
        }
        else
        {
            throw new Exception(string.Format("Unexpected discriminator: {0}", propertyNode.node));
        }
        return FSharpOption<string>.Some(value);
    }
    /// <summary>
    /// After the presence check, conversion is left entirely to getValueExpression, and its result
    /// is returned as it is, so this method adds no kind check of its own.
    /// </summary>
    public FSharpOption<Expression> TryGetLiteralOrEnumLiteralProperty(string name)
    {
        ObjectSymbolIndexNode self = this;
        FSharpOption<PropertySymbolNode<SymbolContext>> propertyOption = self.TryGetProperty(name);
        if (propertyOption == null)
        {
            return null;
        }
        PropertySymbolNode<SymbolContext> propertyNode = propertyOption.Value;
        return Vallavan.Syntax.Extensions.getValueExpression(propertyNode.node, name);
    }
    /// <summary>
    /// Object-level obsolete state taken from data; null means none was recorded.
    /// </summary>
    public FSharpOption<ObsoleteState> TryObsoleteState()
    {
        return this.data.obsoleteStatus;
    }
    /// <summary>
    /// Codeunit subtype from data, null when none was recorded.
    /// </summary>
    public FSharpOption<CodeunitSubtype> TryCodeunitSubtype()
    {
        return this.data.codeunitKind;
    }
    /// <summary>
    /// Flag precomputed into data; it is not derived here from any property lookup.
    /// </summary>
    public bool IsTableTypeTemporary
    {
        get
        {
            return this.data.isTableTemporary;
        }
    }
    /// <summary>
    /// Only trigger nodes are returned; names are dropped, so use TryGetTrigger for a lookup by
    /// name.
    /// </summary>
    public ImmutableArray<Vallavan.Index.Symbol.TriggerSymbolNode<Vallavan.Index.Symbol.SymbolContext>> Triggers
    {
        get
        {
            return this.data.triggerSymbols.Values;
        }
    }
    public bool HasTrigger(string name)
    {
        return this.data.triggerSymbols.ContainsKey(name);
    }
    public FSharpOption<TriggerSymbolNode<SymbolContext>> TryGetTrigger(string name)
    {
        TriggerSymbolNode<SymbolContext> node = null;
        if (this.data.triggerSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<TriggerSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public ImmutableArray<FieldSymbolNode<SymbolContext>> Fields
    {
        get
        {
            return this.data.fieldSymbols.Values;
        }
    }
    public bool HasField(string name)
    {
        return this.data.fieldSymbols.ContainsKey(name);
    }
    public FSharpOption<FieldSymbolNode<SymbolContext>> TryGetField(string name)
    {
        FieldSymbolNode<SymbolContext> node = null;
        if (this.data.fieldSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<FieldSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Field modifications live in their own dictionary, so a name can resolve here while
    /// TryGetField misses, or the other way round.
    /// </summary>
    public FSharpOption<ModifyFieldSymbolNode<SymbolContext>> TryGetFieldModification(string name)
    {
        ModifyFieldSymbolNode<SymbolContext> node = null;
        if (this.data.modifyFieldSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyFieldSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Filters TryGetField by the field's own obsolete state. Only a Removed state hides the field;
    /// any other state, or no state at all, still returns it.
    /// </summary>
    public FSharpOption<FieldSymbolNode<SymbolContext>> TryGetNonObsoleteField(string name)
    {
        ObjectSymbolIndexNode self = this;
        FSharpOption<FieldSymbolNode<SymbolContext>> fieldOption = self.TryGetField(name);
        if (fieldOption == null)
        {
            return null;
        }
        FieldSymbolNode<SymbolContext> field = fieldOption.Value;
        FSharpValueOption<ObsoleteState> obsoleteStateOption = Typex_SymbolNodes.TryGetObsoleteState<SymbolContext>(field);
        if (obsoleteStateOption.IsSome)
        {
            ObsoleteState obsoleteState = obsoleteStateOption.Value;
            // Removed fields are treated as not found, which is also what the field search in
            // Search relies on.
            if (obsoleteState.IsRemoved)
            {
                return null;
            }
        }
        return fieldOption;
    }
    /// <summary>
    /// Lookup by field number through a separate dictionary, so results by number and by name come
    /// from independently built maps.
    /// </summary>
    public FSharpOption<FieldSymbolNode<SymbolContext>> TryGetField(int index)
    {
        FieldSymbolNode<SymbolContext> node = null;
        if (this.data.fieldSymbolsByIndex.TryGetValue(index, out node))
        {
            return FSharpOption<FieldSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public bool HasKey(string name)
    {
        return this.data.keySymbols.ContainsKey(name);
    }
    public FSharpOption<KeySymbolNode<SymbolContext>> TryGetKey(string name)
    {
        KeySymbolNode<SymbolContext> node = null;
        if (this.data.keySymbols.TryGetValue(name, out node))
        {
            return FSharpOption<KeySymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Holds field names only; pass each one to TryGetField to get its node.
    /// </summary>
    public ImmutableArray<string> PrimaryKeyFields
    {
        get
        {
            return this.data.primaryKeyFieldNames;
        }
    }
    public FSharpOption<FieldGroupSymbolNode<SymbolContext>> TryGetFieldGroup(string name)
    {
        FieldGroupSymbolNode<SymbolContext> node = null;
        if (this.data.fieldGroupSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<FieldGroupSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<EnumValueSymbolNode<SymbolContext>> TryGetEnumValue(string name)
    {
        EnumValueSymbolNode<SymbolContext> node = null;
        if (this.data.enumValueSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<EnumValueSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Returns the frozen dictionary itself, keyed by name, instead of a values array like most
    /// collection getters here.
    /// </summary>
    public FrozenDictionary<string, DotNetTypeSymbolNode<SymbolContext>> DotNetTypes
    {
        get
        {
            return this.data.dotNetTypeSymbols;
        }
    }
    public bool UsesDotNetType
    {
        get
        {
            return this.usesDotNetType;
        }
    }
    /// <summary>
    /// Exposes the whole data record for callers that need a dictionary this class does not wrap.
    /// </summary>
    public Vallavan.Index.Symbol.ObjectSymbolIndexNodeData Data
    {
        get
        {
            return this.data;
        }
    }
    /// <summary>
    /// Reads the separate procedures field, not data.procedureSymbols; GetProcedures is the by-name
    /// view.
    /// </summary>
    public ImmutableArray<Vallavan.Index.Symbol.ProcedureSymbolNode<Vallavan.Index.Symbol.SymbolContext>> Procedures
    {
        get
        {
            return this.procedures;
        }
    }
    public bool HasProcedure(string name)
    {
        return this.data.procedureSymbols.ContainsKey(name);
    }
    /// <summary>
    /// Returns every overload registered under the name, in the order held by the dictionary entry.
    /// </summary>
    public ImmutableArray<ProcedureSymbolNode<SymbolContext>> GetProcedures(string name)
    {
        ImmutableArray<ProcedureSymbolNode<SymbolContext>> result;
        result = default(ImmutableArray<ProcedureSymbolNode<SymbolContext>>);
        if (this.data.procedureSymbols.TryGetValue(name, out result))
        {
            return result;
        }
        // On a miss the out variable stays a default ImmutableArray, which throws when enumerated,
        // so an explicit Empty is returned instead.
        return ImmutableArray<ProcedureSymbolNode<SymbolContext>>.Empty;
    }
    public ImmutableArray<EventSymbolNode<SymbolContext>> Events
    {
        get
        {
            return this.data.eventSymbols.Values;
        }
    }
    public FSharpOption<EventSymbolNode<SymbolContext>> TryGetEvent(string name)
    {
        EventSymbolNode<SymbolContext> node = null;
        if (this.data.eventSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<EventSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Values are typed by interface, so controls of different concrete kinds share one dictionary
    /// and one name space.
    /// </summary>
    public ImmutableArray<IPageControlSymbolNode<SymbolContext>> PageControls
    {
        get
        {
            return this.data.pageControlSymbols.Values;
        }
    }
    public ImmutableArray<ModifyControlSymbolNode<SymbolContext>> ModifyControls
    {
        get
        {
            return this.data.modifyControlSymbols.Values;
        }
    }
    public FSharpOption<ModifyControlSymbolNode<SymbolContext>> TryGetControlModification(string name)
    {
        ModifyControlSymbolNode<SymbolContext> node = null;
        if (this.data.modifyControlSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyControlSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<ModifyActionSymbolNode<SymbolContext>> TryGetActionModification(string name)
    {
        ModifyActionSymbolNode<SymbolContext> node = null;
        if (this.data.modifyActionSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyActionSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// Looks up by name in the same dictionary that PageControls lists.
    /// </summary>
    public FSharpOption<IPageControlSymbolNode<SymbolContext>> TryGetPageControl(string name)
    {
        IPageControlSymbolNode<SymbolContext> node = null;
        if (this.data.pageControlSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<IPageControlSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public ImmutableArray<IPageActionSymbolNode<SymbolContext>> PageActions
    {
        get
        {
            return this.data.pageActionSymbols.Values;
        }
    }
    public ImmutableArray<ModifyActionSymbolNode<SymbolContext>> ModifyActions
    {
        get
        {
            return this.data.modifyActionSymbols.Values;
        }
    }
    public ImmutableArray<PageViewSymbolNode<SymbolContext>> Views
    {
        get
        {
            return this.data.pageViewSymbols.Values;
        }
    }
    public ImmutableArray<AnalysisViewSymbolNode<SymbolContext>> AnalysisViews
    {
        get
        {
            return this.data.analysisViewSymbols.Values;
        }
    }
    public FSharpOption<PageViewSymbolNode<SymbolContext>> TryGetPageView(string name)
    {
        PageViewSymbolNode<SymbolContext> node = null;
        if (this.data.pageViewSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<PageViewSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<ModifyPageViewSymbolNode<SymbolContext>> TryGetPageViewModification(string name)
    {
        ModifyPageViewSymbolNode<SymbolContext> node = null;
        if (this.data.modifyPageViewSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyPageViewSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<AnalysisViewSymbolNode<SymbolContext>> TryGetAnalysisView(string name)
    {
        AnalysisViewSymbolNode<SymbolContext> node = null;
        if (this.data.analysisViewSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<AnalysisViewSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<ModifyAnalysisViewSymbolNode<SymbolContext>> TryGetAnalysisViewModification(string name)
    {
        ModifyAnalysisViewSymbolNode<SymbolContext> node = null;
        if (this.data.modifyAnalysisViewSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyAnalysisViewSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<IPageActionSymbolNode<SymbolContext>> TryGetPageAction(string name)
    {
        IPageActionSymbolNode<SymbolContext> node = null;
        if (this.data.pageActionSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<IPageActionSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// A method rather than a property, but it reads the same dictionary values as the other
    /// collection getters.
    /// </summary>
    public ImmutableArray<ReportDataItemSymbolNode<SymbolContext>> GetReportDataItems()
    {
        return this.data.reportDataItemSymbols.Values;
    }
    public FSharpOption<ReportDataItemSymbolNode<SymbolContext>> TryGetReportDataItem(string name)
    {
        ReportDataItemSymbolNode<SymbolContext> node = null;
        if (this.data.reportDataItemSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ReportDataItemSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<ModifyReportDataItemSymbolNode<SymbolContext>> TryGetReportDataItemModification(string name)
    {
        ModifyReportDataItemSymbolNode<SymbolContext> node = null;
        if (this.data.modifyReportDataItemSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ModifyReportDataItemSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<ReportColumnSymbolNode<SymbolContext>> TryGetReportColumn(string name)
    {
        ReportColumnSymbolNode<SymbolContext> node = null;
        if (this.data.reportColumnSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<ReportColumnSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<QueryDataItemSymbolNode<SymbolContext>> TryGetQueryDataItem(string name)
    {
        QueryDataItemSymbolNode<SymbolContext> node = null;
        if (this.data.queryDataItemSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<QueryDataItemSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<QueryColumnSymbolNode<SymbolContext>> TryGetQueryColumn(string name)
    {
        QueryColumnSymbolNode<SymbolContext> node = null;
        if (this.data.queryColumnSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<QueryColumnSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<QueryFilterSymbolNode<SymbolContext>> TryGetQueryFilter(string name)
    {
        QueryFilterSymbolNode<SymbolContext> node = null;
        if (this.data.queryFilterSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<QueryFilterSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<XmlPortTableElementSymbolNode<SymbolContext>> TryGetXmlPortTableElement(string name)
    {
        XmlPortTableElementSymbolNode<SymbolContext> node = null;
        if (this.data.xmlPortTableElementSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<XmlPortTableElementSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<XmlPortTextElementSymbolNode<SymbolContext>> TryGetXmlPortTextElement(string name)
    {
        XmlPortTextElementSymbolNode<SymbolContext> node = null;
        if (this.data.xmlPortTextElementSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<XmlPortTextElementSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<XmlPortTextAttributeSymbolNode<SymbolContext>> TryGetXmlPortTextAttribute(string name)
    {
        XmlPortTextAttributeSymbolNode<SymbolContext> node = null;
        if (this.data.xmlPortTextAttributeSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<XmlPortTextAttributeSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<XmlPortFieldElementSymbolNode<SymbolContext>> TryGetXmlPortFieldElement(string name)
    {
        XmlPortFieldElementSymbolNode<SymbolContext> node = null;
        if (this.data.xmlPortFieldElementSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<XmlPortFieldElementSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public FSharpOption<XmlPortFieldAttributeSymbolNode<SymbolContext>> TryGetXmlPortFieldAttribute(string name)
    {
        XmlPortFieldAttributeSymbolNode<SymbolContext> node = null;
        if (this.data.xmlPortFieldAttributeSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<XmlPortFieldAttributeSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    public ImmutableArray<XmlPortFieldElementSymbolNode<SymbolContext>> XmlPortFieldElements
    {
        get
        {
            return this.data.xmlPortFieldElementSymbols.Values;
        }
    }
    public ImmutableArray<XmlPortFieldAttributeSymbolNode<SymbolContext>> XmlPortFieldAttributes
    {
        get
        {
            return this.data.xmlPortFieldAttributeSymbols.Values;
        }
    }
    /// <summary>
    /// Only variables in protectedVariableSymbols are found here; other variables of the object are
    /// not.
    /// </summary>
    public FSharpOption<VariableSymbolNode<SymbolContext>> TryGetProtectedVariable(string name)
    {
        VariableSymbolNode<SymbolContext> node = null;
        if (this.data.protectedVariableSymbols.TryGetValue(name, out node))
        {
            return FSharpOption<VariableSymbolNode<SymbolContext>>.Some(node);
        }
        return null;
    }
    /// <summary>
    /// requestPageInfo pairs the node with its declaration range; this getter drops the range,
    /// while Search keeps both.
    /// </summary>
    public FSharpOption<RequestPageSymbolNode<SymbolContext>> RequestPage
    {
        get
        {
            FSharpOption<System.Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>>> requestPageInfo = this.data.requestPageInfo;
            if (requestPageInfo == null)
            {
                return null;
            }
            System.Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>> requestPage = requestPageInfo.Value;
            return FSharpOption<RequestPageSymbolNode<SymbolContext>>.Some(requestPage.Item1);
        }
    }
    /// <summary>
    /// Resolves which overload of a procedure sits at a given local key. The object's own
    /// procedures are tried first, and only if none matches are the request page's procedures of
    /// the same name tried.
    /// </summary>
    public FSharpValueOption<int> TryProcedureOverloadIndex(string name, int localKey)
    {
        ObjectSymbolIndexNode source = this;
        // GetProcedures yields an empty array rather than a default one for unknown names, so the
        // helper always gets an array it can walk.
        FSharpValueOption<int> overloadIndex = DeclarationRangeHelpers.FindNextProcedureIndex(localKey, source.GetProcedures(name));
        if (overloadIndex.IsSome)
        {
            return FSharpValueOption<int>.NewValueSome(overloadIndex.Value);
        }
        FSharpOption<RequestPageSymbolNode<SymbolContext>> requestPageOption = source.RequestPage;
        if (requestPageOption != null)
        {
            RequestPageSymbolNode<SymbolContext> requestPage = requestPageOption.Value;
            // The request page result is returned whether it hits or not, so a miss here ends as
            // ValueNone.
            return DeclarationRangeHelpers.FindNextProcedureIndex(localKey, requestPage.GetProcedures(name));
        }
        return FSharpValueOption<int>.ValueNone;
    }
    /// <summary>
    /// Returns zero or more results for one search. Single-name kinds do one dictionary lookup and
    /// wrap the optional hit as a sequence, while key, procedure, field number, page control, page
    /// action and externally reachable searches return sequence objects over this node.
    /// </summary>
    public IEnumerable<ObjectIndexSearchResult<SymbolContext>> Search(ObjectIndexSearch search)
    {
        ObjectSymbolIndexNode cos = this;
        if (search is ObjectIndexSearch.KeySearch keySearch)
        {
            // Key names are taken from the identifiers up front; the selector is passed along as
            // well, so the sequence can name identifiers the same way.
            FSharpFunc<Identifier, string> selectName = SymbolSequences.IdentifierNameSelector.Instance;
            FSharpList<string> keyNames = ListModule.Map<Identifier, string>(selectName, keySearch.item);
            return new SymbolSequences.KeySymbolSearchSequence(this, selectName, keyNames, null, 0, null);
        }
        // NoSearch returns an empty sequence before any lookup is made.
        if (search.IsNoSearch)
        {
            return SeqModule.Empty<ObjectIndexSearchResult<SymbolContext>>();
        }
        if (search is ObjectIndexSearch.ProcedureSearch procedureSearch)
        {
            return new SymbolSequences.ProcedureSymbolSearchSequence(this, procedureSearch.item2, procedureSearch.item1, null, 0, null);
        }
        if (search is ObjectIndexSearch.PropertySearch propertySearch)
        {
            // Property hits carry a declaration range from TryDeclarationRangeOrDefault, so a
            // result always has a range even when none was stored.
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            PropertySymbolNode<SymbolContext> property = null;
            if (this.data.propertySymbols.TryGetValue(propertySearch.item, out property))
            {
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewPropertyIndex(property, cos.TryDeclarationRangeOrDefault(property)));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.TriggerSearch triggerSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            TriggerSymbolNode<SymbolContext> trigger = null;
            if (this.data.triggerSymbols.TryGetValue(triggerSearch.item, out trigger))
            {
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewTriggerIndex(trigger, cos.TryDeclarationRangeOrDefault(trigger)));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.FieldSearch fieldSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            // Unlike the other name searches, this goes through TryGetNonObsoleteField, so fields
            // whose state is Removed never appear in results.
            FSharpOption<FieldSymbolNode<SymbolContext>> fieldOption = cos.TryGetNonObsoleteField(fieldSearch.item);
            if (fieldOption != null)
            {
                FieldSymbolNode<SymbolContext> field = fieldOption.Value;
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewFieldIndex(field, cos.TryDeclarationRangeOrDefault(field)));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.FieldNumberSearch fieldNumberSearch)
        {
            // A field number can match more than one entry, so a sequence object is returned
            // instead of a single optional result.
            return new SymbolSequences.FieldIndexSequence(this, fieldNumberSearch.item, 0, null);
        }
        if (search is ObjectIndexSearch.PageControlSearch pageControlSearch)
        {
            return new SymbolSequences.PageControlSearchSequence(this, pageControlSearch.item, 0, null);
        }
        // Page caption searches return a dedicated empty result type without any lookup.
        if (search.IsPageCaptionSearch)
        {
            return new SymbolSequences.EmptyIndexResults(0, null);
        }
        if (search is ObjectIndexSearch.PageActionSearch pageActionSearch)
        {
            return new SymbolSequences.PageActionSearchSequence(this, pageActionSearch.item, 0, null);
        }
        // Legacy page action searches also return nothing, through a result type distinct from the
        // page caption case.
        if (search.IsLegacyPageActionSearch)
        {
            return new SymbolSequences.NoIndexResults(0, null);
        }
        // Uses the range stored with the request page rather than TryDeclarationRangeOrDefault.
        if (search.IsRequestPageSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            FSharpOption<System.Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>>> requestPageInfo = this.data.requestPageInfo;
            if (requestPageInfo != null)
            {
                System.Tuple<RequestPageSymbolNode<SymbolContext>, ValueTuple<int, int>> requestPage = requestPageInfo.Value;
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewRequestPageIndex(requestPage.Item1, requestPage.Item2));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.ReportDataItemSearch reportDataItemSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            ReportDataItemSymbolNode<SymbolContext> dataItem = null;
            if (this.data.reportDataItemSymbols.TryGetValue(reportDataItemSearch.item, out dataItem))
            {
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewReportDataItemIndex(dataItem, cos.TryDeclarationRangeOrDefault(dataItem)));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.QueryColumnSearch queryColumnSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            QueryColumnSymbolNode<SymbolContext> column = null;
            if (this.data.queryColumnSymbols.TryGetValue(queryColumnSearch.item, out column))
            {
                // Query column and query filter results are built from the node alone and carry no
                // declaration range.
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewQueryColumnIndex(column));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.QueryFilterSearch queryFilterSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            QueryFilterSymbolNode<SymbolContext> filter = null;
            if (this.data.queryFilterSymbols.TryGetValue(queryFilterSearch.item, out filter))
            {
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewQueryFilterIndex(filter));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        if (search is ObjectIndexSearch.EnumValueSearch enumValueSearch)
        {
            FSharpOption<ObjectIndexSearchResult<SymbolContext>> result = null;
            EnumValueSymbolNode<SymbolContext> enumValue = null;
            // Enum values follow the same single-lookup pattern as properties, with a defaulted
            // range.
            if (this.data.enumValueSymbols.TryGetValue(enumValueSearch.item, out enumValue))
            {
                result = FSharpOption<ObjectIndexSearchResult<SymbolContext>>.Some(ObjectIndexSearchResult<SymbolContext>.NewEnumValueIndex(enumValue, cos.TryDeclarationRangeOrDefault(enumValue)));
            }
            return DeclarationRangeHelpers.OptionToSeq<ObjectIndexSearchResult<SymbolContext>>(result);
        }
        // Every other case has been handled above, so this cast assumes ExternallyReachableSearch
        // is the only case left; a case not listed would throw InvalidCastException here.
        ObjectIndexSearch.ExternallyReachableSearch externallyReachableSearch = (ObjectIndexSearch.ExternallyReachableSearch)search;
        return new SymbolSequences.CombinedObjectSearchSequence(this, externallyReachableSearch.item, null, null, null, null, null, 0, null);
    }
}
