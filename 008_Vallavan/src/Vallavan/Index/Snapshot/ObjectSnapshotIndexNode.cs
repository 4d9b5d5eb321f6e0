/*
 * Holds the index data for one object: its identity (module id, path, name reference, name,
 * optional numeric id and optional parse error) and its members. The members are kept in immutable
 * arrays, in frozen dictionaries for name lookup, and in F lists and dictionaries whose contents
 * can still change. The constructor stores every argument as given, and the TryGet and Has members
 * only read the stored maps. DoViewAdd, DoAnalysisViewAdd and IndexReportDataItem change the page
 * view, analysis view and report data item lists in place. Each of them then passes the snapshot
 * and the node to ObjectSnapshotRegistrar, so the registrar always runs after the list has
 * changed.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using App.Comparison;
using App.NameResolution;
using static App.NameResolution.NodeMatchers;

using Microsoft.FSharp.Core;

using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax;

using Int32Option = Microsoft.FSharp.Core.FSharpValueOption<int>;

using ExceptionOption = Microsoft.FSharp.Core.FSharpOption<System.Exception>;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// Serializable lets serializers that honor the attribute write out every field, so that only works
/// if each stored member node type can also be serialized.
/// </summary>
[Serializable]
public sealed class ObjectSnapshotIndexNode<TModuleMemberIndexNode>
{
	/// <summary>
	/// DebuggerBrowsable Never hides each backing field in debugger views, so only the matching
	/// public property is shown there, and only once.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly Guid moduleId;

	/// <summary>
	/// The file path of the object; it is one of the four values ToString prints.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FilePath path;

	/// <summary>
	/// The reference and the plain name are separate arguments, and nothing here checks that they
	/// agree.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ObjectReference nameRef;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly string name;

	/// <summary>
	/// The id is a value option, so it can be ValueNone; callers must check it before reading the
	/// number.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly Int32Option id;

	/// <summary>
	/// This is an F# option, where null stands for None, so a missing parse error shows up as a
	/// null reference.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ExceptionOption parseError;

	/// <summary>
	/// The properties array and propertyMap arrive as separate arguments and nothing here keeps
	/// them in step; name lookups go only through the map.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<PropertyIndexNode<TModuleMemberIndexNode>> properties;

	/// <summary>
	/// The frozen map's key comparer was fixed when it was built, and that comparer decides whether
	/// lookups by name ignore case.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FrozenDictionary<string, PropertyIndexNode<TModuleMemberIndexNode>> propertyMap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<TriggerIndexNode<TModuleMemberIndexNode>> triggers;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<FieldIndexNode<TModuleMemberIndexNode>> fields;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<SystemFieldIndexNode<TModuleMemberIndexNode>> systemFields;

	/// <summary>
	/// HasFieldModification and TryGetFieldModification never scan this array, so an entry that is
	/// only in the array is not found by name.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<FieldModificationIndexNode<TModuleMemberIndexNode>> fieldModifications;

	/// <summary>
	/// Backs HasFieldModification and TryGetFieldModification. Its contents cannot change after it
	/// is frozen.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FrozenDictionary<string, FieldModificationIndexNode<TModuleMemberIndexNode>> fieldModificationMap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<FieldGroupIndexNode<TModuleMemberIndexNode>> fieldGroups;

	/// <summary>
	/// As with field modifications, TryGetFieldGroupModification reads only the map below and never
	/// this array.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<FieldGroupModificationIndexNode<TModuleMemberIndexNode>> fieldGroupModifications;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FrozenDictionary<string, FieldGroupModificationIndexNode<TModuleMemberIndexNode>> fieldGroupModificationMap;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<KeyIndexNode<TModuleMemberIndexNode>> keys;

	/// <summary>
	/// The primary key is stored apart from keys and is not looked up in that array; PrimaryKey and
	/// TryGetPrimaryKey both return this field.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FSharpOption<KeyIndexNode<TModuleMemberIndexNode>> primaryKey;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<VariableIndexNode<TModuleMemberIndexNode>> variables;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<ProcedureIndexNode<TModuleMemberIndexNode>> procedures;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<EventIndexNode<TModuleMemberIndexNode>> events;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<EnumValueIndexNode<TModuleMemberIndexNode>> enumValues;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<DotNetAssemblyIndexNode<TModuleMemberIndexNode>> dotNetAssemblies;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<PageActionChangeIndexNode<TModuleMemberIndexNode>> actionChanges;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<PageViewChangeIndexNode<TModuleMemberIndexNode>> pageViewChanges;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<AnalysisViewChangeIndexNode<TModuleMemberIndexNode>> analysisViewChanges;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<PageControlChangeIndexNode<TModuleMemberIndexNode>> controlChanges;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<ReportLayoutIndexNode<TModuleMemberIndexNode>> reportLayouts;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<ReportLabelIndexNode<TModuleMemberIndexNode>> reportLabels;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<ReportChangeIndexNode<TModuleMemberIndexNode>> reportChanges;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<QueryDataItemIndexNode<TModuleMemberIndexNode>> queryDataItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly ImmutableArray<IAbstractXmlPortIndexNode<TModuleMemberIndexNode>> xmlPortNodes;

	/// <summary>
	/// Optional request page, with null standing for None as in every FSharpOption field here.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FSharpOption<RequestPageIndexNode<TModuleMemberIndexNode>> requestPage;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FSharpOption<ReportExtensionRequestPageIndexNode<TModuleMemberIndexNode>> requestPageExtension;

	/// <summary>
	/// Backs TryGetPageControl; lookups go through FDictionary.Get, which already returns an
	/// option.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FDictionary<string, PageControlIndexNode<TModuleMemberIndexNode>> pageControlsByName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FList<PageControlAreaIndexNode<TModuleMemberIndexNode>> pageControlAreas;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FList<PageActionAreaIndexNode<TModuleMemberIndexNode>> pageActionAreas;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FDictionary<string, PageActionIndexNode<TModuleMemberIndexNode>> pageActionsByName;

	/// <summary>
	/// The field is readonly only as a reference: DoViewAdd inserts into this list's contents.
	/// Readers see the change at once because the getter hands out the same instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FList<PageViewIndexNode<TModuleMemberIndexNode>> pageViews;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FDictionary<string, PageViewIndexNode<TModuleMemberIndexNode>> pageViewsByName;

	/// <summary>
	/// Grows in place through DoAnalysisViewAdd, in the same way pageViews grows through DoViewAdd.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FList<AnalysisViewIndexNode<TModuleMemberIndexNode>> analysisViews;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FDictionary<string, AnalysisViewIndexNode<TModuleMemberIndexNode>> analysisViewsByName;

	/// <summary>
	/// Grows through IndexReportDataItem unless the caller says the item is already present.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FList<ReportDataItemIndexNode<TModuleMemberIndexNode>> reportDataItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly FDictionary<string, ReportDataItemIndexNode<TModuleMemberIndexNode>> reportDataItemsByName;

	/// <summary>
	/// DebuggerNonUserCode makes the debugger step over these getters. Each getter returns the
	/// stored field directly, with no copy.
	/// </summary>
	public Guid ModuleId { [DebuggerNonUserCode] get => this.moduleId; }

	public FilePath Path { [DebuggerNonUserCode] get => this.path; }

	public ObjectReference NameRef { [DebuggerNonUserCode] get => this.nameRef; }

	public string Name { [DebuggerNonUserCode] get => this.name; }

	public Int32Option Id { [DebuggerNonUserCode] get => this.id; }

	public ExceptionOption ParseError { [DebuggerNonUserCode] get => this.parseError; }

	public ImmutableArray<PropertyIndexNode<TModuleMemberIndexNode>> Properties { [DebuggerNonUserCode] get => this.properties; }

	public FrozenDictionary<string, PropertyIndexNode<TModuleMemberIndexNode>> PropertyMap { [DebuggerNonUserCode] get => this.propertyMap; }

	public ImmutableArray<TriggerIndexNode<TModuleMemberIndexNode>> Triggers { [DebuggerNonUserCode] get => this.triggers; }

	public ImmutableArray<FieldIndexNode<TModuleMemberIndexNode>> Fields { [DebuggerNonUserCode] get => this.fields; }

	public ImmutableArray<SystemFieldIndexNode<TModuleMemberIndexNode>> SystemFields { [DebuggerNonUserCode] get => this.systemFields; }

	public ImmutableArray<FieldModificationIndexNode<TModuleMemberIndexNode>> FieldModifications { [DebuggerNonUserCode] get => this.fieldModifications; }

	public FrozenDictionary<string, FieldModificationIndexNode<TModuleMemberIndexNode>> FieldModificationMap { [DebuggerNonUserCode] get => this.fieldModificationMap; }

	public ImmutableArray<FieldGroupIndexNode<TModuleMemberIndexNode>> FieldGroups { [DebuggerNonUserCode] get => this.fieldGroups; }

	public ImmutableArray<FieldGroupModificationIndexNode<TModuleMemberIndexNode>> FieldGroupModifications { [DebuggerNonUserCode] get => this.fieldGroupModifications; }

	public FrozenDictionary<string, FieldGroupModificationIndexNode<TModuleMemberIndexNode>> FieldGroupModificationMap { [DebuggerNonUserCode] get => this.fieldGroupModificationMap; }

	public ImmutableArray<KeyIndexNode<TModuleMemberIndexNode>> Keys { [DebuggerNonUserCode] get => this.keys; }

	public FSharpOption<KeyIndexNode<TModuleMemberIndexNode>> PrimaryKey { [DebuggerNonUserCode] get => this.primaryKey; }

	public ImmutableArray<VariableIndexNode<TModuleMemberIndexNode>> Variables { [DebuggerNonUserCode] get => this.variables; }

	public ImmutableArray<ProcedureIndexNode<TModuleMemberIndexNode>> Procedures { [DebuggerNonUserCode] get => this.procedures; }

	public ImmutableArray<EventIndexNode<TModuleMemberIndexNode>> Events { [DebuggerNonUserCode] get => this.events; }

	public ImmutableArray<EnumValueIndexNode<TModuleMemberIndexNode>> EnumValues { [DebuggerNonUserCode] get => this.enumValues; }

	public ImmutableArray<DotNetAssemblyIndexNode<TModuleMemberIndexNode>> DotNetAssemblies { [DebuggerNonUserCode] get => this.dotNetAssemblies; }

	public ImmutableArray<PageActionChangeIndexNode<TModuleMemberIndexNode>> ActionChanges { [DebuggerNonUserCode] get => this.actionChanges; }

	public ImmutableArray<PageViewChangeIndexNode<TModuleMemberIndexNode>> PageViewChanges { [DebuggerNonUserCode] get => this.pageViewChanges; }

	public ImmutableArray<AnalysisViewChangeIndexNode<TModuleMemberIndexNode>> AnalysisViewChanges { [DebuggerNonUserCode] get => this.analysisViewChanges; }

	public ImmutableArray<PageControlChangeIndexNode<TModuleMemberIndexNode>> ControlChanges { [DebuggerNonUserCode] get => this.controlChanges; }

	public ImmutableArray<ReportLayoutIndexNode<TModuleMemberIndexNode>> ReportLayouts { [DebuggerNonUserCode] get => this.reportLayouts; }

	public ImmutableArray<ReportLabelIndexNode<TModuleMemberIndexNode>> ReportLabels { [DebuggerNonUserCode] get => this.reportLabels; }

	public ImmutableArray<ReportChangeIndexNode<TModuleMemberIndexNode>> ReportChanges { [DebuggerNonUserCode] get => this.reportChanges; }

	public ImmutableArray<QueryDataItemIndexNode<TModuleMemberIndexNode>> QueryDataItems { [DebuggerNonUserCode] get => this.queryDataItems; }

	public ImmutableArray<IAbstractXmlPortIndexNode<TModuleMemberIndexNode>> XmlPortNodes { [DebuggerNonUserCode] get => this.xmlPortNodes; }

	public FSharpOption<RequestPageIndexNode<TModuleMemberIndexNode>> RequestPage { [DebuggerNonUserCode] get => this.requestPage; }

	public FSharpOption<ReportExtensionRequestPageIndexNode<TModuleMemberIndexNode>> RequestPageExtension { [DebuggerNonUserCode] get => this.requestPageExtension; }

	/// <summary>
	/// Returns the same dictionary instance that TryGetPageControl reads.
	/// </summary>
	public FDictionary<string, PageControlIndexNode<TModuleMemberIndexNode>> PageControlsByName { [DebuggerNonUserCode] get => this.pageControlsByName; }

	public FList<PageControlAreaIndexNode<TModuleMemberIndexNode>> PageControlAreas { [DebuggerNonUserCode] get => this.pageControlAreas; }

	public FList<PageActionAreaIndexNode<TModuleMemberIndexNode>> PageActionAreas { [DebuggerNonUserCode] get => this.pageActionAreas; }

	public FDictionary<string, PageActionIndexNode<TModuleMemberIndexNode>> PageActionsByName { [DebuggerNonUserCode] get => this.pageActionsByName; }

	/// <summary>
	/// Callers get the live list, so an enumeration in progress can see DoViewAdd's inserts or be
	/// broken by them, depending on the list type.
	/// </summary>
	public FList<PageViewIndexNode<TModuleMemberIndexNode>> PageViews { [DebuggerNonUserCode] get => this.pageViews; }

	public FDictionary<string, PageViewIndexNode<TModuleMemberIndexNode>> PageViewsByName { [DebuggerNonUserCode] get => this.pageViewsByName; }

	public FList<AnalysisViewIndexNode<TModuleMemberIndexNode>> AnalysisViews { [DebuggerNonUserCode] get => this.analysisViews; }

	public FDictionary<string, AnalysisViewIndexNode<TModuleMemberIndexNode>> AnalysisViewsByName { [DebuggerNonUserCode] get => this.analysisViewsByName; }

	public FList<ReportDataItemIndexNode<TModuleMemberIndexNode>> ReportDataItems { [DebuggerNonUserCode] get => this.reportDataItems; }

	public FDictionary<string, ReportDataItemIndexNode<TModuleMemberIndexNode>> ReportDataItemsByName { [DebuggerNonUserCode] get => this.reportDataItemsByName; }

	/// <summary>
	/// DynamicDependency tells the trimmer to keep the public and non-public fields and properties
	/// of the open generic type whenever this constructor is kept, so reflection over them still
	/// works after trimming.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.PublicProperties, typeof(ObjectSnapshotIndexNode<>))]
	public ObjectSnapshotIndexNode(
		Guid moduleId,
		FilePath path,
		ObjectReference nameRef,
		string name,
		Int32Option id,
		ExceptionOption parseError,
		ImmutableArray<PropertyIndexNode<TModuleMemberIndexNode>> properties,
		FrozenDictionary<string, PropertyIndexNode<TModuleMemberIndexNode>> propertyMap,
		ImmutableArray<TriggerIndexNode<TModuleMemberIndexNode>> triggers,
		ImmutableArray<FieldIndexNode<TModuleMemberIndexNode>> fields,
		ImmutableArray<SystemFieldIndexNode<TModuleMemberIndexNode>> systemFields,
		ImmutableArray<FieldModificationIndexNode<TModuleMemberIndexNode>> fieldModifications,
		FrozenDictionary<string, FieldModificationIndexNode<TModuleMemberIndexNode>> fieldModificationMap,
		ImmutableArray<FieldGroupIndexNode<TModuleMemberIndexNode>> fieldGroups,
		ImmutableArray<FieldGroupModificationIndexNode<TModuleMemberIndexNode>> fieldGroupModifications,
		FrozenDictionary<string, FieldGroupModificationIndexNode<TModuleMemberIndexNode>> fieldGroupModificationMap,
		ImmutableArray<KeyIndexNode<TModuleMemberIndexNode>> keys,
		FSharpOption<KeyIndexNode<TModuleMemberIndexNode>> primaryKey,
		ImmutableArray<VariableIndexNode<TModuleMemberIndexNode>> variables,
		ImmutableArray<ProcedureIndexNode<TModuleMemberIndexNode>> procedures,
		ImmutableArray<EventIndexNode<TModuleMemberIndexNode>> events,
		ImmutableArray<EnumValueIndexNode<TModuleMemberIndexNode>> enumValues,
		ImmutableArray<DotNetAssemblyIndexNode<TModuleMemberIndexNode>> dotNetAssemblies,
		ImmutableArray<PageActionChangeIndexNode<TModuleMemberIndexNode>> actionChanges,
		ImmutableArray<PageViewChangeIndexNode<TModuleMemberIndexNode>> pageViewChanges,
		ImmutableArray<AnalysisViewChangeIndexNode<TModuleMemberIndexNode>> analysisViewChanges,
		ImmutableArray<PageControlChangeIndexNode<TModuleMemberIndexNode>> controlChanges,
		ImmutableArray<ReportLayoutIndexNode<TModuleMemberIndexNode>> reportLayouts,
		ImmutableArray<ReportLabelIndexNode<TModuleMemberIndexNode>> reportLabels,
		ImmutableArray<ReportChangeIndexNode<TModuleMemberIndexNode>> reportChanges,
		ImmutableArray<QueryDataItemIndexNode<TModuleMemberIndexNode>> queryDataItems,
		ImmutableArray<IAbstractXmlPortIndexNode<TModuleMemberIndexNode>> xmlPortNodes,
		FSharpOption<RequestPageIndexNode<TModuleMemberIndexNode>> requestPage,
		FSharpOption<ReportExtensionRequestPageIndexNode<TModuleMemberIndexNode>> requestPageExtension,
		FDictionary<string, PageControlIndexNode<TModuleMemberIndexNode>> pageControlsByName,
		FList<PageControlAreaIndexNode<TModuleMemberIndexNode>> pageControlAreas,
		FList<PageActionAreaIndexNode<TModuleMemberIndexNode>> pageActionAreas,
		FDictionary<string, PageActionIndexNode<TModuleMemberIndexNode>> pageActionsByName,
		FList<PageViewIndexNode<TModuleMemberIndexNode>> pageViews,
		FDictionary<string, PageViewIndexNode<TModuleMemberIndexNode>> pageViewsByName,
		FList<AnalysisViewIndexNode<TModuleMemberIndexNode>> analysisViews,
		FDictionary<string, AnalysisViewIndexNode<TModuleMemberIndexNode>> analysisViewsByName,
		FList<ReportDataItemIndexNode<TModuleMemberIndexNode>> reportDataItems,
		FDictionary<string, ReportDataItemIndexNode<TModuleMemberIndexNode>> reportDataItemsByName)
	{
		// No argument is checked, and each one is stored as passed. A default ImmutableArray or a
		// null map stays in the snapshot and only fails later, when it is read.
		this.moduleId = moduleId;
		this.path = path;
		this.nameRef = nameRef;
		this.name = name;
		this.id = id;
		this.parseError = parseError;
		this.properties = properties;
		this.propertyMap = propertyMap;
		this.triggers = triggers;
		this.fields = fields;
		this.systemFields = systemFields;
		this.fieldModifications = fieldModifications;
		this.fieldModificationMap = fieldModificationMap;
		this.fieldGroups = fieldGroups;
		this.fieldGroupModifications = fieldGroupModifications;
		this.fieldGroupModificationMap = fieldGroupModificationMap;
		this.keys = keys;
		this.primaryKey = primaryKey;
		this.variables = variables;
		this.procedures = procedures;
		this.events = events;
		this.enumValues = enumValues;
		this.dotNetAssemblies = dotNetAssemblies;
		this.actionChanges = actionChanges;
		this.pageViewChanges = pageViewChanges;
		this.analysisViewChanges = analysisViewChanges;
		this.controlChanges = controlChanges;
		this.reportLayouts = reportLayouts;
		this.reportLabels = reportLabels;
		this.reportChanges = reportChanges;
		this.queryDataItems = queryDataItems;
		this.xmlPortNodes = xmlPortNodes;
		this.requestPage = requestPage;
		this.requestPageExtension = requestPageExtension;
		this.pageControlsByName = pageControlsByName;
		this.pageControlAreas = pageControlAreas;
		this.pageActionAreas = pageActionAreas;
		this.pageActionsByName = pageActionsByName;
		this.pageViews = pageViews;
		this.pageViewsByName = pageViewsByName;
		this.analysisViews = analysisViews;
		this.analysisViewsByName = analysisViewsByName;
		this.reportDataItems = reportDataItems;
		this.reportDataItemsByName = reportDataItemsByName;
	}

	/// <summary>
	/// Lists this object's members by name. The text is for reading, not for parsing.
	/// </summary>
	public override string ToString() =>
		$"ObjectSnapshotIndexNode {{ ModuleId = {this.ModuleId}, Id = {this.Id}, Name = {this.Name}, Path = {this.Path} }}";

	/// <summary>
	/// Answers from the frozen map alone; whether "Foo" matches "FOO" depends on the comparer the
	/// map was built with.
	/// </summary>
	public bool HasFieldModification(string name) =>
		this.fieldModificationMap.ContainsKey(name);

	/// <summary>
	/// On a hit the value is wrapped in Some. On a miss the method returns null, which F# callers
	/// read as None.
	/// </summary>
	public FSharpOption<FieldModificationIndexNode<TModuleMemberIndexNode>> TryGetFieldModification(string name) =>
		this.fieldModificationMap.TryGetValue(name, out var value) ?
			FSharpOption<FieldModificationIndexNode<TModuleMemberIndexNode>>.Some(value) : null;

	/// <summary>
	/// Works like TryGetFieldModification but uses the field group modification map.
	/// </summary>
	public FSharpOption<FieldGroupModificationIndexNode<TModuleMemberIndexNode>> TryGetFieldGroupModification(string name) =>
		this.fieldGroupModificationMap.TryGetValue(name, out var value) ?
			FSharpOption<FieldGroupModificationIndexNode<TModuleMemberIndexNode>>.Some(value) : null;

	/// <summary>
	/// This is a property despite its TryGet name. It returns the same option as PrimaryKey, so
	/// there is no lookup and no side effect.
	/// </summary>
	public FSharpOption<KeyIndexNode<TModuleMemberIndexNode>> TryGetPrimaryKey =>
		this.primaryKey;

	/// <summary>
	/// Unlike the frozen-map lookups above, these wrappers pass straight through to FDictionary.Get
	/// and add no wrapping of their own.
	/// </summary>
	public FSharpOption<PageControlIndexNode<TModuleMemberIndexNode>> TryGetPageControl(string name) =>
		this.pageControlsByName.Get(name);

	public FSharpOption<PageActionIndexNode<TModuleMemberIndexNode>> TryGetPageAction(string name) =>
		this.pageActionsByName.Get(name);

	public FSharpOption<PageViewIndexNode<TModuleMemberIndexNode>> TryGetPageView(string name) =>
		this.pageViewsByName.Get(name);

	public FSharpOption<AnalysisViewIndexNode<TModuleMemberIndexNode>> TryGetAnalysisView(string name) =>
		this.analysisViewsByName.Get(name);

	public FSharpOption<ReportDataItemIndexNode<TModuleMemberIndexNode>> TryGetReportDataItem(string name) =>
		this.reportDataItemsByName.Get(name);

	/// <summary>
	/// Inserts the views carried by node into pageViews at the position the node asks for. It
	/// returns true only when an insert happened and the registrar was called. When it returns
	/// false, pageViews is unchanged and nothing is registered.
	/// </summary>
	public bool DoViewAdd(AddViewChangeIndexNode<TModuleMemberIndexNode> node)
	{
		// First and Last need no anchor, so they are handled before the identifier is read.
		switch (node.positioning.Tag)
		{
			// InsertRange at index 0 keeps the added views in their own order ahead of the
			// existing ones: for [A, B] plus [X, Y], the result is [X, Y, A, B].
			case Positioning.Tags.First:
				this.pageViews.Unsafe.InsertRange(0, node.controls);
				ObjectSnapshotRegistrar.RegisterViews(this, node, null);
				return true;
			// Appends after every existing view, for example [A, B] plus [X] becomes [A, B, X].
			case Positioning.Tags.Last:
				this.pageViews.Unsafe.AddRange(node.controls);
				// Registration follows the change to the list in every branch, so the registrar is
				// never called for a view that was not inserted.
				ObjectSnapshotRegistrar.RegisterViews(this, node, null);
				return true;
		}

		// Any other positioning is relative to an anchor view. Without an identifier there is
		// nothing to place against, so the method returns false before it touches the list.
		Identifier anchorIdentifier;
		if (node.identifierOpt is {} anchorIdentifierOpt)
			anchorIdentifier = anchorIdentifierOpt.Value;
		else return false;

		// FindIndex returns the first view the name matcher accepts, so if two views share a name
		// the first one is the anchor.
		var anchorIndex = this.pageViews.Unsafe.FindIndex(new PageViewNameMatcher<TModuleMemberIndexNode>(anchorIdentifier).Invoke);
		switch (anchorIndex)
		{
			// The anchor was not found, so the add is refused and nothing is inserted.
			case -1:
				return false;
			default:
				// Before inserts at the anchor's own index, which pushes the anchor right: for [A,
				// B, C] with anchor B at index 1, adding X gives [A, X, B, C].
				if (node.positioning.Equals(Positioning.Before))
				{
					this.pageViews.Unsafe.InsertRange(anchorIndex, node.controls);
					ObjectSnapshotRegistrar.RegisterViews(this, node, null);
					return true;
				}
				// Any positioning other than First, Last or Before lands here, after the anchor:
				// with anchor B at index 1 the insert goes to index 2, giving [A, B, X, C]. If the
				// anchor is the last view, index Count is valid, so this appends.
				this.pageViews.Unsafe.InsertRange(anchorIndex + 1, node.controls);
				ObjectSnapshotRegistrar.RegisterViews(this, node, null);
				return true;
		}
	}

	public bool DoViewMove(MoveViewChangeIndexNode<TModuleMemberIndexNode> node)
	{
		return false;
	}

	/// <summary>
	/// Works like DoViewAdd but places node.views into analysisViews and registers through
	/// RegisterAnalysisViews. It returns false and leaves the list unchanged when no anchor
	/// identifier is given or no view matches it.
	/// </summary>
	public bool DoAnalysisViewAdd(AddAnalysisViewChangeIndexNode<TModuleMemberIndexNode> node)
	{
		// First inserts at 0 and Last appends; neither reads the anchor.
		switch (node.positioning.Tag)
		{
			case Positioning.Tags.First:
				this.analysisViews.Unsafe.InsertRange(0, node.views);
				ObjectSnapshotRegistrar.RegisterAnalysisViews(this, node, null);
				return true;
			case Positioning.Tags.Last:
				this.analysisViews.Unsafe.AddRange(node.views);
				ObjectSnapshotRegistrar.RegisterAnalysisViews(this, node, null);
				return true;
		}

		// Other positionings need an anchor identifier; with none, the method stops before any
		// change.
		Identifier anchorIdentifier;
		if (node.identifierOpt is {} anchorIdentifierOpt)
			anchorIdentifier = anchorIdentifierOpt.Value;
		else return false;

		// Only the first analysis view whose name matches is used as the anchor.
		var anchorIndex = this.analysisViews.Unsafe.FindIndex(new AnalysisViewNameMatcher<TModuleMemberIndexNode>(anchorIdentifier).Invoke);
		switch (anchorIndex)
		{
			// Anchor not found: the add fails and nothing is inserted or registered.
			case -1:
				return false;
			default:
				// For [A, B] with anchor A at index 0, Before inserts at 0 and gives [X, A, B];
				// any other positioning inserts at 1 and gives [A, X, B].
				if (node.positioning.Equals(Positioning.Before))
				{
					this.analysisViews.Unsafe.InsertRange(anchorIndex, node.views);
					ObjectSnapshotRegistrar.RegisterAnalysisViews(this, node, null);
					return true;
				}
				this.analysisViews.Unsafe.InsertRange(anchorIndex + 1, node.views);
				ObjectSnapshotRegistrar.RegisterAnalysisViews(this, node, null);
				return true;
		}
	}

	public bool DoAnalysisViewMove(MoveAnalysisViewChangeIndexNode<TModuleMemberIndexNode> node)
	{
		return false;
	}

	/// <summary>
	/// Index the provided <paramref name="dataItem"/>.
	/// </summary>
	/// <param name="dataItem">The data item to index.</param>
	/// <param name="alreadyAdded">Specifies whether <paramref name="dataItem"/> has already been added to <see cref="ObjectSnapshotIndexNode{TModuleMemberIndexNode}.ReportDataItems"/>.</param>
	public void IndexReportDataItem(ReportDataItemIndexNode<TModuleMemberIndexNode> dataItem, [OptionalArgument] FSharpOption<bool> alreadyAdded)
	{
		// The item is added unless alreadyAdded is Some(true). An omitted argument arrives as null
		// and adds the item, and so does Some(false). Calling this twice without the flag adds the
		// same item twice.
		if (alreadyAdded?.Value != true)
			this.reportDataItems.Unsafe.Add(dataItem);
		
		// The parent is set whether or not the item was added here, so items already in the list
		// are still re-pointed at the object.
		dataItem.Parent = ReportDataItemParentRef<TModuleMemberIndexNode>.Object;
		// The registrar is called last, after the list and the parent are updated, so it receives
		// the item with its parent already set to the object.
		ObjectSnapshotRegistrar.RegisterDataItemTree(this, dataItem);
	}
}
