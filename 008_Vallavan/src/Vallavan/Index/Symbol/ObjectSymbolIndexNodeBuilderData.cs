/*
 * Collects the symbol nodes of one object while it is being indexed, then turns them into a
 * read-only ObjectSymbolIndexNodeData. The usual order is: StartEmpty makes a builder whose
 * string-keyed maps compare names with OrdinalIgnoreCase; callers fill those maps through the
 * get-only map properties and set the option-valued members through their setters; ToFrozen then
 * snapshots each map into a frozen dictionary. ToFrozen also works out the primary key field names
 * from the first key, or else from the first field. Nodes, options and the request page tuple pass
 * through as the same references, while the maps are copied into new frozen collections.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Vallavan.Basis;
using Vallavan.Syntax;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Index.Symbol;

/// <summary>
/// Mutable builder state for one object's symbol index node. [Serializable] makes the runtime
/// serializers work on the fields, not the properties. Each field is hidden from the debugger, so
/// the debugger shows the matching property instead. Each property accessor is marked
/// DebuggerNonUserCode, so stepping passes over it.
/// </summary>
[Serializable]
public sealed class ObjectSymbolIndexNodeBuilderData
{
    /// <summary>
    /// Property nodes keyed by name. StartEmpty creates this map with OrdinalIgnoreCase, so
    /// "Caption" and "CAPTION" share one entry while building.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, PropertySymbolNode<SymbolContext>> propertyNodes;
    /// <summary>
    /// Plain flag that ToFrozen copies unchanged into the frozen data. StartEmpty starts it at
    /// false.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool tableTypeTemporary;
    /// <summary>
    /// F# option, where null stands for None. StartEmpty leaves it None, and ToFrozen passes the
    /// same value on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<ObsoleteState> obsoleteStatus;
    /// <summary>
    /// F# option, where null stands for None. Like obsoleteStatus, it goes through ToFrozen
    /// unchanged.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<CodeunitSubtype> codeunitKind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, TriggerSymbolNode<SymbolContext>> triggerNodes;
    /// <summary>
    /// Field nodes looked up by name. The same node objects may also sit in fieldNodesByIndex under
    /// an integer key, but nothing here keeps the two maps in step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, FieldSymbolNode<SymbolContext>> fieldNodes;
    /// <summary>
    /// Modify entries for fields are kept apart from fieldNodes, and each map is frozen into its
    /// own dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyFieldSymbolNode<SymbolContext>> modifyFieldNodes;
    /// <summary>
    /// The only map keyed by int. Neither StartEmpty nor ToFrozen gives it a comparer, so it uses
    /// default integer equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<int, FieldSymbolNode<SymbolContext>> fieldNodesByIndex;
    /// <summary>
    /// Used by ToFrozen only as a fallback for the primary key, when firstKeyNode is None. It is
    /// not passed into the frozen data itself.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<FieldSymbolNode<SymbolContext>> firstFieldNode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, KeySymbolNode<SymbolContext>> keyNodes;
    /// <summary>
    /// First key node, if any. ToFrozen reads its fields to build the primary key field names, and
    /// it takes precedence over firstFieldNode.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<KeySymbolNode<SymbolContext>> firstKeyNode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, FieldGroupSymbolNode<SymbolContext>> fieldGroupNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, EnumValueSymbolNode<SymbolContext>> enumValueNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypeNodes;
    /// <summary>
    /// Unlike the other name maps, this one is an IMultiMap. StartEmpty creates it as a MultiMap
    /// with OrdinalIgnoreCase, and ToFrozen converts it through ToBlockFrozenDictionary instead of
    /// ToFrozenDictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IMultiMap<string, ProcedureSymbolNode<SymbolContext>> procedureNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, EventSymbolNode<SymbolContext>> eventNodes;
    /// <summary>
    /// Values are typed by the IPageControlSymbolNode interface, so nodes of different concrete
    /// types that implement it can share this one name map.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, IPageControlSymbolNode<SymbolContext>> pageControlNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyControlSymbolNode<SymbolContext>> modifyControlNodes;
    /// <summary>
    /// Values are typed by the IPageActionSymbolNode interface, so nodes of different concrete
    /// types that implement it can share this one name map.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, IPageActionSymbolNode<SymbolContext>> pageActionNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyActionSymbolNode<SymbolContext>> modifyActionNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, PageViewSymbolNode<SymbolContext>> pageViewNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyPageViewSymbolNode<SymbolContext>> modifyPageViewNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, AnalysisViewSymbolNode<SymbolContext>> analysisViewNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> modifyAnalysisViewNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ReportDataItemSymbolNode<SymbolContext>> reportDataItemNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> modifyReportDataItemNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, ReportColumnSymbolNode<SymbolContext>> reportColumnNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, QueryDataItemSymbolNode<SymbolContext>> queryDataItemNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, QueryColumnSymbolNode<SymbolContext>> queryColumnNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, QueryFilterSymbolNode<SymbolContext>> queryFilterNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> xmlPortTableElementNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> xmlPortTextElementNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> xmlPortTextAttributeNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> xmlPortFieldElementNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> xmlPortFieldAttributeNodes;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Dictionary<string, VariableSymbolNode<SymbolContext>> protectedVariableNodes;
    /// <summary>
    /// F# option holding a request page node paired with two ints. It is None after StartEmpty and
    /// goes through ToFrozen as the same reference, with the ints left as they are.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> requestPageNode;

    /// <summary>
    /// Get-only, so the dictionary itself can't be swapped out, but callers add and remove entries
    /// through it. Those changes count until ToFrozen is called; later changes don't reach a frozen
    /// result already made, because the frozen dictionary is a separate snapshot.
    /// </summary>
    public Dictionary<string, PropertySymbolNode<SymbolContext>> PropertyMap
    {
        [DebuggerNonUserCode]
        get => propertyNodes;
    }

    /// <summary>
    /// One of the few settable members. Scalar and option values are replaced through setters,
    /// while maps are filled in place.
    /// </summary>
    public bool IsTableTypeTemporary
    {
        [DebuggerNonUserCode]
        get => tableTypeTemporary;
        [DebuggerNonUserCode]
        set => tableTypeTemporary = value;
    }

    /// <summary>
    /// The property shares its name with its element type ObsoleteState. Assigning null sets it
    /// back to None.
    /// </summary>
    public FSharpOption<ObsoleteState> ObsoleteState
    {
        [DebuggerNonUserCode]
        get => obsoleteStatus;
        [DebuggerNonUserCode]
        set => obsoleteStatus = value;
    }

    public FSharpOption<CodeunitSubtype> CodeunitSubtype
    {
        [DebuggerNonUserCode]
        get => codeunitKind;
        [DebuggerNonUserCode]
        set => codeunitKind = value;
    }

    public Dictionary<string, TriggerSymbolNode<SymbolContext>> TriggerMap
    {
        [DebuggerNonUserCode]
        get => triggerNodes;
    }

    public Dictionary<string, FieldSymbolNode<SymbolContext>> FieldMap
    {
        [DebuggerNonUserCode]
        get => fieldNodes;
    }

    public Dictionary<string, ModifyFieldSymbolNode<SymbolContext>> ModifyFieldMap
    {
        [DebuggerNonUserCode]
        get => modifyFieldNodes;
    }

    /// <summary>
    /// Same live-map rule as PropertyMap, but keyed by int with default equality.
    /// </summary>
    public Dictionary<int, FieldSymbolNode<SymbolContext>> FieldsByIndex
    {
        [DebuggerNonUserCode]
        get => fieldNodesByIndex;
    }

    /// <summary>
    /// Settable. If callers never set it, it stays None from StartEmpty, and ToFrozen then derives
    /// the primary key from firstKeyNode alone, or gives an empty list.
    /// </summary>
    public FSharpOption<FieldSymbolNode<SymbolContext>> FirstField
    {
        [DebuggerNonUserCode]
        get => firstFieldNode;
        [DebuggerNonUserCode]
        set => firstFieldNode = value;
    }

    public Dictionary<string, KeySymbolNode<SymbolContext>> KeyMap
    {
        [DebuggerNonUserCode]
        get => keyNodes;
    }

    /// <summary>
    /// Settable. Setting it to Some makes ToFrozen take the primary key field names from this key's
    /// fields, ignoring FirstField.
    /// </summary>
    public FSharpOption<KeySymbolNode<SymbolContext>> FirstKey
    {
        [DebuggerNonUserCode]
        get => firstKeyNode;
        [DebuggerNonUserCode]
        set => firstKeyNode = value;
    }

    public Dictionary<string, FieldGroupSymbolNode<SymbolContext>> FieldGroupMap
    {
        [DebuggerNonUserCode]
        get => fieldGroupNodes;
    }

    public Dictionary<string, EnumValueSymbolNode<SymbolContext>> EnumValueMap
    {
        [DebuggerNonUserCode]
        get => enumValueNodes;
    }

    public Dictionary<string, DotNetTypeSymbolNode<SymbolContext>> DotNetTypeMap
    {
        [DebuggerNonUserCode]
        get => dotNetTypeNodes;
    }

    /// <summary>
    /// Exposes the IMultiMap itself, so additions made through it go into the same instance that
    /// ToFrozen later converts.
    /// </summary>
    public IMultiMap<string, ProcedureSymbolNode<SymbolContext>> ProcedureMap
    {
        [DebuggerNonUserCode]
        get => procedureNodes;
    }

    public Dictionary<string, EventSymbolNode<SymbolContext>> EventMap
    {
        [DebuggerNonUserCode]
        get => eventNodes;
    }

    public Dictionary<string, IPageControlSymbolNode<SymbolContext>> PageControlMap
    {
        [DebuggerNonUserCode]
        get => pageControlNodes;
    }

    public Dictionary<string, ModifyControlSymbolNode<SymbolContext>> ModifyControlMap
    {
        [DebuggerNonUserCode]
        get => modifyControlNodes;
    }

    public Dictionary<string, IPageActionSymbolNode<SymbolContext>> PageActionMap
    {
        [DebuggerNonUserCode]
        get => pageActionNodes;
    }

    public Dictionary<string, ModifyActionSymbolNode<SymbolContext>> ModifyActionMap
    {
        [DebuggerNonUserCode]
        get => modifyActionNodes;
    }

    public Dictionary<string, PageViewSymbolNode<SymbolContext>> PageViewMap
    {
        [DebuggerNonUserCode]
        get => pageViewNodes;
    }

    public Dictionary<string, ModifyPageViewSymbolNode<SymbolContext>> ModifyPageViewMap
    {
        [DebuggerNonUserCode]
        get => modifyPageViewNodes;
    }

    public Dictionary<string, AnalysisViewSymbolNode<SymbolContext>> AnalysisViewMap
    {
        [DebuggerNonUserCode]
        get => analysisViewNodes;
    }

    public Dictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> ModifyAnalysisViewMap
    {
        [DebuggerNonUserCode]
        get => modifyAnalysisViewNodes;
    }

    public Dictionary<string, ReportDataItemSymbolNode<SymbolContext>> ReportDataItemMap
    {
        [DebuggerNonUserCode]
        get => reportDataItemNodes;
    }

    public Dictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> ModifyReportDataItemMap
    {
        [DebuggerNonUserCode]
        get => modifyReportDataItemNodes;
    }

    public Dictionary<string, ReportColumnSymbolNode<SymbolContext>> ReportColumnMap
    {
        [DebuggerNonUserCode]
        get => reportColumnNodes;
    }

    public Dictionary<string, QueryDataItemSymbolNode<SymbolContext>> QueryDataItemMap
    {
        [DebuggerNonUserCode]
        get => queryDataItemNodes;
    }

    public Dictionary<string, QueryColumnSymbolNode<SymbolContext>> QueryColumnMap
    {
        [DebuggerNonUserCode]
        get => queryColumnNodes;
    }

    public Dictionary<string, QueryFilterSymbolNode<SymbolContext>> QueryFilterMap
    {
        [DebuggerNonUserCode]
        get => queryFilterNodes;
    }

    public Dictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> XmlPortTableElementMap
    {
        [DebuggerNonUserCode]
        get => xmlPortTableElementNodes;
    }

    public Dictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> XmlPortTextElementMap
    {
        [DebuggerNonUserCode]
        get => xmlPortTextElementNodes;
    }

    public Dictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> XmlPortTextAttributeMap
    {
        [DebuggerNonUserCode]
        get => xmlPortTextAttributeNodes;
    }

    public Dictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> XmlPortFieldElementMap
    {
        [DebuggerNonUserCode]
        get => xmlPortFieldElementNodes;
    }

    public Dictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> XmlPortFieldAttributeMap
    {
        [DebuggerNonUserCode]
        get => xmlPortFieldAttributeNodes;
    }

    public Dictionary<string, VariableSymbolNode<SymbolContext>> ProtectedVariableMap
    {
        [DebuggerNonUserCode]
        get => protectedVariableNodes;
    }

    /// <summary>
    /// Settable. The tuple reference given here is the one ToFrozen hands to the frozen data.
    /// </summary>
    public FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> RequestPage
    {
        [DebuggerNonUserCode]
        get => requestPageNode;
        [DebuggerNonUserCode]
        set => requestPageNode = value;
    }

    /// <summary>
    /// Keeps all fields and properties of this type when trimming, so reflection-based readers
    /// still see them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectSymbolIndexNodeBuilderData))]
    public ObjectSymbolIndexNodeBuilderData(
        Dictionary<string, PropertySymbolNode<SymbolContext>> propertyMap,
        bool isTableTypeTemporary,
        FSharpOption<ObsoleteState> obsoleteState,
        FSharpOption<CodeunitSubtype> codeunitSubtype,
        Dictionary<string, TriggerSymbolNode<SymbolContext>> triggerMap,
        Dictionary<string, FieldSymbolNode<SymbolContext>> fieldMap,
        Dictionary<string, ModifyFieldSymbolNode<SymbolContext>> modifyFieldMap,
        Dictionary<int, FieldSymbolNode<SymbolContext>> fieldsByIndex,
        FSharpOption<FieldSymbolNode<SymbolContext>> firstField,
        Dictionary<string, KeySymbolNode<SymbolContext>> keyMap,
        FSharpOption<KeySymbolNode<SymbolContext>> firstKey,
        Dictionary<string, FieldGroupSymbolNode<SymbolContext>> fieldGroupMap,
        Dictionary<string, EnumValueSymbolNode<SymbolContext>> enumValueMap,
        Dictionary<string, DotNetTypeSymbolNode<SymbolContext>> dotNetTypeMap,
        IMultiMap<string, ProcedureSymbolNode<SymbolContext>> procedureMap,
        Dictionary<string, EventSymbolNode<SymbolContext>> eventMap,
        Dictionary<string, IPageControlSymbolNode<SymbolContext>> pageControlMap,
        Dictionary<string, ModifyControlSymbolNode<SymbolContext>> modifyControlMap,
        Dictionary<string, IPageActionSymbolNode<SymbolContext>> pageActionMap,
        Dictionary<string, ModifyActionSymbolNode<SymbolContext>> modifyActionMap,
        Dictionary<string, PageViewSymbolNode<SymbolContext>> pageViewMap,
        Dictionary<string, ModifyPageViewSymbolNode<SymbolContext>> modifyPageViewMap,
        Dictionary<string, AnalysisViewSymbolNode<SymbolContext>> analysisViewMap,
        Dictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>> modifyAnalysisViewMap,
        Dictionary<string, ReportDataItemSymbolNode<SymbolContext>> reportDataItemMap,
        Dictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>> modifyReportDataItemMap,
        Dictionary<string, ReportColumnSymbolNode<SymbolContext>> reportColumnMap,
        Dictionary<string, QueryDataItemSymbolNode<SymbolContext>> queryDataItemMap,
        Dictionary<string, QueryColumnSymbolNode<SymbolContext>> queryColumnMap,
        Dictionary<string, QueryFilterSymbolNode<SymbolContext>> queryFilterMap,
        Dictionary<string, XmlPortTableElementSymbolNode<SymbolContext>> xmlPortTableElementMap,
        Dictionary<string, XmlPortTextElementSymbolNode<SymbolContext>> xmlPortTextElementMap,
        Dictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>> xmlPortTextAttributeMap,
        Dictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>> xmlPortFieldElementMap,
        Dictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>> xmlPortFieldAttributeMap,
        Dictionary<string, VariableSymbolNode<SymbolContext>> protectedVariableMap,
        FSharpOption<Tuple<RequestPageSymbolNode<SymbolContext>, (int, int)>> requestPage)
    {
        // Each argument is stored by reference, with no copy and no null check. A caller that
        // keeps a map it passed in still shares it with this builder, and ToFrozen needs every map
        // to be non-null. StartEmpty is the route that supplies fresh case-insensitive maps.
        propertyNodes = propertyMap;
        tableTypeTemporary = isTableTypeTemporary;
        obsoleteStatus = obsoleteState;
        codeunitKind = codeunitSubtype;
        triggerNodes = triggerMap;
        fieldNodes = fieldMap;
        modifyFieldNodes = modifyFieldMap;
        fieldNodesByIndex = fieldsByIndex;
        firstFieldNode = firstField;
        keyNodes = keyMap;
        firstKeyNode = firstKey;
        fieldGroupNodes = fieldGroupMap;
        enumValueNodes = enumValueMap;
        dotNetTypeNodes = dotNetTypeMap;
        procedureNodes = procedureMap;
        eventNodes = eventMap;
        pageControlNodes = pageControlMap;
        modifyControlNodes = modifyControlMap;
        pageActionNodes = pageActionMap;
        modifyActionNodes = modifyActionMap;
        pageViewNodes = pageViewMap;
        modifyPageViewNodes = modifyPageViewMap;
        analysisViewNodes = analysisViewMap;
        modifyAnalysisViewNodes = modifyAnalysisViewMap;
        reportDataItemNodes = reportDataItemMap;
        modifyReportDataItemNodes = modifyReportDataItemMap;
        reportColumnNodes = reportColumnMap;
        queryDataItemNodes = queryDataItemMap;
        queryColumnNodes = queryColumnMap;
        queryFilterNodes = queryFilterMap;
        xmlPortTableElementNodes = xmlPortTableElementMap;
        xmlPortTextElementNodes = xmlPortTextElementMap;
        xmlPortTextAttributeNodes = xmlPortTextAttributeMap;
        xmlPortFieldElementNodes = xmlPortFieldElementMap;
        xmlPortFieldAttributeNodes = xmlPortFieldAttributeMap;
        protectedVariableNodes = protectedVariableMap;
        requestPageNode = requestPage;
    }

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"ObjectSymbolIndexNodeBuilderData {{ PropertyMap = {this.PropertyMap}, IsTableTypeTemporary = {this.IsTableTypeTemporary}, ObsoleteState = {this.ObsoleteState}, CodeunitSubtype = {this.CodeunitSubtype}, TriggerMap = {this.TriggerMap}, FieldMap = {this.FieldMap}, ModifyFieldMap = {this.ModifyFieldMap}, FieldsByIndex = {this.FieldsByIndex}, FirstField = {this.FirstField}, KeyMap = {this.KeyMap}, FirstKey = {this.FirstKey}, FieldGroupMap = {this.FieldGroupMap}, EnumValueMap = {this.EnumValueMap}, DotNetTypeMap = {this.DotNetTypeMap}, ProcedureMap = {this.ProcedureMap}, EventMap = {this.EventMap}, PageControlMap = {this.PageControlMap}, ModifyControlMap = {this.ModifyControlMap}, PageActionMap = {this.PageActionMap}, ModifyActionMap = {this.ModifyActionMap}, PageViewMap = {this.PageViewMap}, ModifyPageViewMap = {this.ModifyPageViewMap}, AnalysisViewMap = {this.AnalysisViewMap}, ModifyAnalysisViewMap = {this.ModifyAnalysisViewMap}, ReportDataItemMap = {this.ReportDataItemMap}, ModifyReportDataItemMap = {this.ModifyReportDataItemMap}, ReportColumnMap = {this.ReportColumnMap}, QueryDataItemMap = {this.QueryDataItemMap}, QueryColumnMap = {this.QueryColumnMap}, QueryFilterMap = {this.QueryFilterMap}, XmlPortTableElementMap = {this.XmlPortTableElementMap}, XmlPortTextElementMap = {this.XmlPortTextElementMap}, XmlPortTextAttributeMap = {this.XmlPortTextAttributeMap}, XmlPortFieldElementMap = {this.XmlPortFieldElementMap}, XmlPortFieldAttributeMap = {this.XmlPortFieldAttributeMap}, ProtectedVariableMap = {this.ProtectedVariableMap}, RequestPage = {this.RequestPage} }}";

    /// <summary>
    /// Builds the read-only form. Each string-keyed Dictionary becomes a FrozenDictionary with
    /// OrdinalIgnoreCase, the int-keyed map freezes with default equality, and the procedure
    /// multimap uses its own conversion. The builder is not cleared, so it can be frozen again
    /// later.
    /// </summary>
    public ObjectSymbolIndexNodeData ToFrozen()
    {
        // Passing the comparer explicitly makes lookups in the frozen map case-insensitive,
        // whichever comparer the builder's dictionary uses. With StartEmpty's maps the two match,
        // so lookups find the same entries as before.
        var propertyMap = propertyNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var isTableTypeTemporary = tableTypeTemporary;
        var obsoleteState = obsoleteStatus;
        var codeunitSubtype = codeunitKind;
        var triggerMap = triggerNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var fieldMap = fieldNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyFieldMap = modifyFieldNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        // No comparer here, because the keys are ints.
        var fieldsByIndex = fieldNodesByIndex.ToFrozenDictionary();
        var keyMap = keyNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        // Primary key names come from the first key, else the first field, else nothing. For
        // example, a first key over fields No and Name gives ["No", "Name"]; no key but a first
        // field Code gives ["Code"]; neither gives an empty array.
        ImmutableArray<string> primaryKeyFields;
        var firstKey = firstKeyNode;
        var firstField = firstFieldNode;
        // An F# None option is a null reference, so comparing with null is the Some/None test. The
        // key's fields are mapped to plain strings through SymbolNameSelector and kept in their
        // original order.
        if (firstKey != null)
            primaryKeyFields = ImmutableArray.CreateRange(SeqModule.Map<Identifier, string>(App.NameResolution.SymbolSequences.SymbolNameSelector.Instance, firstKey.Value.fields));
        else if (firstField != null)
            primaryKeyFields = ImmutableArray.Create(firstField.Value.identifier.Name);
        else
            primaryKeyFields = ImmutableArray<string>.Empty;
        // From here on, the remaining name maps are frozen the same way as the earlier ones, each
        // with OrdinalIgnoreCase, so every name lookup on the frozen data ignores case.
        var fieldGroupMap = fieldGroupNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var enumValueMap = enumValueNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var dotNetTypeMap = dotNetTypeNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        // The procedure multimap is the one map that isn't frozen with ToFrozenDictionary. Its
        // shape in the frozen data is whatever ToBlockFrozenDictionary returns.
        var procedureMap = procedureNodes.ToBlockFrozenDictionary();
        var eventMap = eventNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var pageControlMap = pageControlNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyControlMap = modifyControlNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var pageActionMap = pageActionNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyActionMap = modifyActionNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var pageViewMap = pageViewNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyPageViewMap = modifyPageViewNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var analysisViewMap = analysisViewNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyAnalysisViewMap = modifyAnalysisViewNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var reportDataItemMap = reportDataItemNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var modifyReportDataItemMap = modifyReportDataItemNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var reportColumnMap = reportColumnNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var queryDataItemMap = queryDataItemNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var queryColumnMap = queryColumnNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var queryFilterMap = queryFilterNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var xmlPortTableElementMap = xmlPortTableElementNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var xmlPortTextElementMap = xmlPortTextElementNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var xmlPortTextAttributeMap = xmlPortTextAttributeNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var xmlPortFieldElementMap = xmlPortFieldElementNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var xmlPortFieldAttributeMap = xmlPortFieldAttributeNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        var protectedVariableMap = protectedVariableNodes.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        // Copied as the same reference; options and tuples are already immutable values here, so
        // they are not rebuilt.
        var requestPage = requestPageNode;
        // The frozen data gets an empty table relation list. The builder has no field that feeds
        // it.
        var tableRelations = ImmutableArray<(int, int)>.Empty;
        // An empty int-to-int mapping, frozen so it has the same type the frozen data expects.
        var renamedFieldTableMapping = new Dictionary<int, int>().ToFrozenDictionary();
        // Arguments are positional and must follow ObjectSymbolIndexNodeData's parameter order.
        // firstField and firstKey are not passed; primaryKeyFields goes in their place, right
        // after keyMap.
        return new ObjectSymbolIndexNodeData(propertyMap, isTableTypeTemporary, obsoleteState, codeunitSubtype, triggerMap, fieldMap, modifyFieldMap, fieldsByIndex, keyMap, primaryKeyFields, fieldGroupMap, enumValueMap, dotNetTypeMap, procedureMap, eventMap, pageControlMap, modifyControlMap, pageActionMap, modifyActionMap, pageViewMap, modifyPageViewMap, analysisViewMap, modifyAnalysisViewMap, reportDataItemMap, modifyReportDataItemMap, reportColumnMap, queryDataItemMap, queryColumnMap, queryFilterMap, xmlPortTableElementMap, xmlPortTextElementMap, xmlPortTextAttributeMap, xmlPortFieldElementMap, xmlPortFieldAttributeMap, protectedVariableMap, requestPage, tableRelations, renamedFieldTableMapping);
    }

    /// <summary>
    /// Creates a builder with every map empty and ready to fill. Every string-keyed map, including
    /// the procedure multimap, uses OrdinalIgnoreCase. The flag is false, and each option member is
    /// None.
    /// </summary>
    public static ObjectSymbolIndexNodeBuilderData StartEmpty()
    {
        // Case-insensitive from the start, so two names that differ only in case land on the same
        // entry while building. This matches the comparer ToFrozen applies.
        var propertyMap = new Dictionary<string, PropertySymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var triggerMap = new Dictionary<string, TriggerSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var fieldMap = new Dictionary<string, FieldSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyFieldMap = new Dictionary<string, ModifyFieldSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        // The only map created without a comparer, because its keys are ints.
        var fieldsByIndex = new Dictionary<int, FieldSymbolNode<SymbolContext>>();
        var keyMap = new Dictionary<string, KeySymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var fieldGroupMap = new Dictionary<string, FieldGroupSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var enumValueMap = new Dictionary<string, EnumValueSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var dotNetTypeMap = new Dictionary<string, DotNetTypeSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        // A MultiMap instance stands behind the IMultiMap field, with the same case-insensitive
        // comparer as the dictionaries.
        var procedureMap = new MultiMap<string, ProcedureSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var eventMap = new Dictionary<string, EventSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var pageControlMap = new Dictionary<string, IPageControlSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyControlMap = new Dictionary<string, ModifyControlSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var pageActionMap = new Dictionary<string, IPageActionSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyActionMap = new Dictionary<string, ModifyActionSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var pageViewMap = new Dictionary<string, PageViewSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyPageViewMap = new Dictionary<string, ModifyPageViewSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var analysisViewMap = new Dictionary<string, AnalysisViewSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyAnalysisViewMap = new Dictionary<string, ModifyAnalysisViewSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var reportDataItemMap = new Dictionary<string, ReportDataItemSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var modifyReportDataItemMap = new Dictionary<string, ModifyReportDataItemSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var reportColumnMap = new Dictionary<string, ReportColumnSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var queryDataItemMap = new Dictionary<string, QueryDataItemSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var queryColumnMap = new Dictionary<string, QueryColumnSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var queryFilterMap = new Dictionary<string, QueryFilterSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var xmlPortTableElementMap = new Dictionary<string, XmlPortTableElementSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var xmlPortTextElementMap = new Dictionary<string, XmlPortTextElementSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var xmlPortTextAttributeMap = new Dictionary<string, XmlPortTextAttributeSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var xmlPortFieldElementMap = new Dictionary<string, XmlPortFieldElementSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var xmlPortFieldAttributeMap = new Dictionary<string, XmlPortFieldAttributeSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        var protectedVariableMap = new Dictionary<string, VariableSymbolNode<SymbolContext>>(StringComparer.OrdinalIgnoreCase);
        // Positional call: after propertyMap come false for isTableTypeTemporary, then null (None)
        // for obsoleteState and codeunitSubtype. The next null is firstField after fieldsByIndex,
        // the one after keyMap is firstKey, and the last argument, null, is requestPage.
        return new ObjectSymbolIndexNodeBuilderData(
            propertyMap, false, null, null,
            triggerMap, fieldMap, modifyFieldMap, fieldsByIndex, null,
            keyMap, null, fieldGroupMap, enumValueMap, dotNetTypeMap,
            procedureMap, eventMap, pageControlMap, modifyControlMap,
            pageActionMap, modifyActionMap, pageViewMap, modifyPageViewMap,
            analysisViewMap, modifyAnalysisViewMap, reportDataItemMap, modifyReportDataItemMap,
            reportColumnMap, queryDataItemMap, queryColumnMap, queryFilterMap,
            xmlPortTableElementMap, xmlPortTextElementMap, xmlPortTextAttributeMap,
            xmlPortFieldElementMap, xmlPortFieldAttributeMap, protectedVariableMap, null);
    }
}
