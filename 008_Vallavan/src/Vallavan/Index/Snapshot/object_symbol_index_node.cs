using System;
using System.Collections.Generic;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.FileSystem;

namespace Vallavan.Index.Snapshot;

#nullable disable
/// <summary>
/// Represents a mutable intermediate snapshot node used while constructing an object index node.
/// </summary>
/// <typeparam name="T">The associated per-node attachment type.</typeparam>
public sealed class ObjectSnapshotIndexNodeBuilder<T>
{
    /// <summary>
    /// The module id has no public setter, so only code inside this assembly assigns it; ModuleId
    /// reads back whatever was last stored here.
    /// </summary>
    internal Guid moduleId;
    /// <summary>
    /// One trace instance is shared by every builder of the same attachment type T, because static
    /// fields are per closed generic type.
    /// </summary>
    internal static Trace<ObjectSnapshotIndexNodeBuilder<T>> trace = new(PrismActivitySources.activitySource);

    /// <summary>
    /// Gets or sets the object name reference before final node construction.
    /// </summary>
    public ObjectReference NameReference
    {
        get => this.nameRef;
        set => this.nameRef = value;
    }

    /// <summary>
    /// Gets or sets the optional semantic object identifier.
    /// </summary>
    public FSharpValueOption<int> Id
    {
        get => this.id;
        set => this.id = value;
    }

    /// <summary>
    /// Gets or sets the textual object name.
    /// </summary>
    public string Name
    {
        get => this.name;
        set => this.name = value;
    }

    /// <summary>
    /// Gets or sets the source file path.
    /// </summary>
    public FilePath Path
    {
        get => this.path;
        set => this.path = value;
    }

    /// <summary>
    /// Gets the module id associated with the indexed object.
    /// </summary>
    public Guid ModuleId => this.moduleId;

    /// <summary>
    /// Gets or sets whether the object has a parse error.
    /// </summary>
    public bool ParseError
    {
        get => this.parseError;
        set => this.parseError = value;
    }

    /// <summary>
    /// Gets or sets the parse exception if this object could not be parsed.
    /// </summary>
    public Exception ParseException
    {
        get => this.parseException;
        set => this.parseException = value;
    }

    internal Syntax.ObjectReference nameRef;
    internal string name;
    internal FSharpValueOption<int> id;
    internal FilePath path;
    internal bool parseError;
    internal Exception parseException;
    /// <summary>
    /// The collection fields start out null and are not created in this class, so whoever builds
    /// the object must allocate them before indexReportDataItem or setVariable is called.
    /// </summary>
    internal Dictionary<string, PropertyIndexNode<T>> propertyMap;
    internal List<TriggerIndexNode<T>> triggerList;
    internal List<FieldIndexNode<T>> fieldList;
    internal List<SystemFieldIndexNode<T>> systemFieldList;
    internal List<FieldModificationIndexNode<T>> fieldModificationList;
    internal Dictionary<string, FieldModificationIndexNode<T>> fieldModificationMap;
    internal List<FieldGroupIndexNode<T>> fieldGroups;
    internal List<FieldGroupModificationIndexNode<T>> fieldGroupModificationList;
    internal Dictionary<string, FieldGroupModificationIndexNode<T>> fieldGroupModificationMap;
    internal List<KeyIndexNode<T>> keyList;
    /// <summary>
    /// The primary key is held apart from keyList as an F# option, so an object with no primary key
    /// keeps None here rather than null.
    /// </summary>
    internal FSharpOption<KeyIndexNode<T>> primaryKey;
    internal List<VariableIndexNode<T>> variableList;
    internal List<ProcedureIndexNode<T>> procedureList;
    internal List<EventIndexNode<T>> eventList;
    internal List<EnumValueIndexNode<T>> enumValueList;
    internal List<DotNetAssemblyIndexNode<T>> dotNetAssemblyList;
    internal List<PageControlAreaIndexNode<T>> pageControlAreaList;
    internal Dictionary<string, PageControlIndexNode<T>> pageControlsByName;
    internal List<PageActionAreaIndexNode<T>> pageActionAreaList;
    internal Dictionary<string, PageActionIndexNode<T>> pageActionsByName;
    internal List<PageViewIndexNode<T>> pageViews;
    internal Dictionary<string, PageViewIndexNode<T>> pageViewsByName;
    internal List<PageViewChangeIndexNode<T>> pageViewChanges;
    internal List<AnalysisViewIndexNode<T>> analysisViews;
    internal Dictionary<string, AnalysisViewIndexNode<T>> analysisViewsByName;
    internal List<AnalysisViewChangeIndexNode<T>> analysisViewChanges;
    internal List<PageControlChangeIndexNode<T>> controlChanges;
    internal List<PageActionChangeIndexNode<T>> actionChanges;
    internal List<ReportDataItemIndexNode<T>> reportDataItemList;
    internal Dictionary<string, ReportDataItemIndexNode<T>> reportDataItemsByName;
    internal List<ReportLayoutIndexNode<T>> reportLayouts;
    internal List<ReportLabelIndexNode<T>> reportLabels;
    internal List<ReportChangeIndexNode<T>> reportChanges;
    internal List<QueryDataItemIndexNode<T>> queryDataItemList;
    internal List<IAbstractXmlPortIndexNode<T>> xmlPortNodeList;
    /// <summary>
    /// Request page and request page extension are separate options, so one builder can hold
    /// either, both, or neither.
    /// </summary>
    internal FSharpOption<RequestPageIndexNode<T>> requestPage;
    internal FSharpOption<ReportExtensionRequestPageIndexNode<T>> requestPageExtension;
    /// <summary>
    /// Version is a mutable static shared across all builders of the same T, not a per-instance
    /// value.
    /// </summary>
    internal static int Version = 1;

    /// <summary>
    /// Adds a report data item at object level: the item is appended, marked as parented by the
    /// object itself, and then passed to the registrar together with this builder.
    /// </summary>
    internal void indexReportDataItem(ReportDataItemIndexNode<T> dataItem)
    {
        // Appending comes first, so the item is already in reportDataItemList when the registrar
        // runs.
        this.reportDataItemList.Add(dataItem);
        // The parent is set before registration so the registrar sees an item already marked as
        // top level; nested items get their parent elsewhere.
        dataItem.Parent = ReportDataItemParentRef<T>.Object;
        ReportDataItemIndexer.RegisterDataItems<T>(this, dataItem);
    }

    /// <summary>
    /// Variables are only appended, with no duplicate check, so the same variable added twice
    /// appears twice.
    /// </summary>
    internal void setVariable(VariableIndexNode<T> variable)
    {
        this.variableList.Add(variable);
    }
}

/// <summary>
/// Holds the control area and action area lookups of a virtual page area context.
/// </summary>
/// <typeparam name="T">The associated per-node attachment type.</typeparam>
public sealed class VirtualAreaContextBuilder<T>
{
    internal FSharpFunc<Identifier, FSharpOption<T>> ControlAreaLookup;
    internal FSharpFunc<Identifier, FSharpOption<T>> ActionAreaLookup;

    /// <summary>
    /// Gets the control area lookup by identifier.
    /// </summary>
    public FSharpFunc<Identifier, FSharpOption<T>> ControlArea => this.ControlAreaLookup;

    /// <summary>
    /// Gets the action area lookup by identifier.
    /// </summary>
    public FSharpFunc<Identifier, FSharpOption<T>> ActionArea => this.ActionAreaLookup;

    public VirtualAreaContextBuilder(
        FSharpFunc<Identifier, FSharpOption<T>> controlArea,
        FSharpFunc<Identifier, FSharpOption<T>> actionArea)
    {
        // The lookups are stored as given and not checked for null; each returns None when an
        // identifier has no area.
        this.ControlAreaLookup = controlArea;
        this.ActionAreaLookup = actionArea;
    }

    public override string ToString()
    {
        return $"VirtualAreaContextBuilder {{ ControlArea = {this.ControlArea}, ActionArea = {this.ActionArea} }}";
    }
}
#nullable restore
