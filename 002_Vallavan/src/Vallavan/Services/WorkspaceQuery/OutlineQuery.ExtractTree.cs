/*
 * Turns one parsed AL object into a list of outline sections, plus the property patches an
 * extension object applies. extractTree switches on the union tag, casts to the matching case and
 * splits the body tuple into its parts. It runs a walk helper over each part and joins the
 * resulting sections with F# list append, so the order of each append chain is the order the
 * sections appear in. Only the table-extension and page-extension branches return non-empty
 * ObjectMods. Two tags are handed off entirely to shared builders.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using static Microsoft.FSharp.Core.Operators;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery {

  /// <summary>
  /// F# compiles extractTree as a curried function with two argument groups of one argument each,
  /// and this attribute records that so F# callers can still apply it one group at a time. The
  /// result pairs the outline tree list with the mods collected for extensions. src is never
  /// inspected here; it is passed unchanged to every walker and builder.
  /// </summary>
  [CompilationArgumentCounts(new[]{ 1, 1 })]
  internal static Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods> extractTree(AlObject obj, FSharpOption<int> src) {
    // Shared result for every branch with nothing to patch; ObjectMods.Empty also supplies the
    // untouched fields when the two extension branches build their own ObjectMods.
    OutlineQuery.ObjectMods emptyMods = OutlineQuery.ObjectMods.Empty;
    // Tag is the F# union case index, and each branch casts obj to the case its tag implies, so a
    // tag and cast that disagree would throw InvalidCastException.
    switch (obj.Tag) {
      case 0: {
        AlObject.Codeunit codeunit = (AlObject.Codeunit)obj;
        // The body holds the object's properties first, then a code tuple of variable
        // declarations, procedures, events and positions.
        Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = codeunit.Item4;
        Property properties = body.Item1;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item2;
        // splitCode consumes all four code parts and returns two lists: procedure infos that still
        // need a mapper, and event entries already shaped as trees.
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        // Section order here is Triggers from the properties, the object section, Procedures
        // mapped through ProcedureEntry, then Events. Because op_Append nests to the right,
        // reordering the arguments reorders the outline.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureEntry.Instance), treeSection(SectionKind.Events, events)))), emptyMods);
      }
      case 1:
      {
        // This tag is built entirely by BuildTableObjectOutline, which receives the shared empty
        // mods and a null final argument; its result is returned unchanged.
        return BuildTableObjectOutline(obj, src, emptyMods, null);
      }
      case 2: {
        AlObject.TableExtension tableExtension = (AlObject.TableExtension)obj;
        // Body components are Item1 properties, Item2 fields, Item3 keys, Item4 optional field
        // groups and Item5 code; the locals below read them out of positional order.
        Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = tableExtension.Item4;
        Fields fields = body.Item2;
        Keys keys = body.Item3;
        Property properties = body.Item1;
        // walkKeys and the field walkers start from the first component of the Keys and Fields
        // wrappers; the other components are not read here.
        Key key = keys.Item.Item1;
        Field field = fields.Item.Item1;
        FSharpOption<FieldGroups> fieldGroups = body.Item4;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item5;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        // The same starting field feeds three walks. This one collects per-field property patches,
        // which are returned through ObjectMods. walkFields and walkFieldModifySections build the
        // visible Fields section.
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> fieldMods = walkFieldMods(field, src, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty);
        FSharpList<OutlineTree> fieldGroupSection;
        // F# represents None as null, so this test means there is no field groups block; an absent
        // block yields an empty list and contributes nothing to the chain.
        if (fieldGroups == null)
        {
          fieldGroupSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          FieldGroup fieldGroup = fieldGroups.Value.Item.Item1;
          fieldGroupSection = treeSection(SectionKind.FieldGroups, walkFieldGroups(fieldGroup, src));
        }
        // Order is Fields (each walkFields pair mapped through FieldTupleLeaf, followed by what
        // walkFieldModifySections returns), Keys, Triggers, FieldGroups, the object section,
        // Procedures via ProcedureItem, then Events.
        FSharpList<OutlineTree> tree = op_Append<OutlineTree>(treeSection(SectionKind.Fields, op_Append<OutlineTree>(ListModule.Map<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>, OutlineTree>(FieldTupleLeaf.Instance, walkFields(field, src, FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>.Empty)), walkFieldModifySections(field, src))), op_Append<OutlineTree>(mappedSection<OutlineKeyInfo>(SectionKind.Keys, walkKeys(key, src, FSharpList<OutlineKeyInfo>.Empty), KeyLeaf.Instance), op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(fieldGroupSection, op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureItem.Instance), treeSection(SectionKind.Events, events)))))));
        OutlineQuery.ObjectMods empty = OutlineQuery.ObjectMods.Empty;
        // Only fieldMods is filled here; controlMods and viewMods are copied from
        // ObjectMods.Empty, so those slots stay empty.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(tree, new OutlineQuery.ObjectMods(fieldMods, empty.controlMods, empty.viewMods));
      }
      case 3:
      {
        return BuildPageObjectOutline(obj, src, emptyMods, null);
      }
      case 4: {
        AlObject.PageExtension pageExtension = (AlObject.PageExtension)obj;
        // Body components are Item1 properties, Item2 layout, Item3 actions, Item4 views, Item5
        // analysis views and Item6 code; each of the four change blocks is optional.
        Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = pageExtension.Item4;
        FSharpOption<PageExtensionViews> views = body.Item4;
        Property properties = body.Item1;
        FSharpOption<PageExtensionLayout> layout = body.Item2;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item6;
        FSharpOption<PageExtensionAnalysisViews> analysisViews = body.Item5;
        FSharpOption<PageExtensionActions> actions = body.Item3;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        FSharpList<OutlineTree> layoutSection;
        // Each optional block follows the same pattern: None gives an empty list, and Some is
        // unwrapped to its single Item and walked into its own section.
        if (layout == null)
        {
          layoutSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          ControlChange controlChange = layout.Value.Item;
          layoutSection = treeSection(SectionKind.Layout, walkControlChanges(controlChange, src));
        }
        FSharpList<OutlineTree> actionsSection;
        if (actions == null)
        {
          actionsSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          ActionChange actionChange = actions.Value.Item;
          actionsSection = treeSection(SectionKind.Actions, walkActionChanges(actionChange, src));
        }
        FSharpList<OutlineTree> viewsSection;
        if (views == null)
        {
          viewsSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          ViewChange viewChange = views.Value.Item;
          viewsSection = treeSection(SectionKind.Views, walkViewChanges(viewChange, src));
        }
        FSharpList<OutlineTree> analysisViewsSection;
        if (analysisViews == null)
        {
          analysisViewsSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          // Unlike the other blocks, analysis views carry a whole list of changes, and that list
          // goes to the walker as is.
          FSharpList<AnalysisViewChange> analysisViewChanges = analysisViews.Value.Item;
          analysisViewsSection = treeSection(SectionKind.AnalysisViews, walkAnalysisViewChanges(analysisViewChanges, src));
        }
        // Layout is walked a second time here to gather control property patches for ObjectMods,
        // separately from the Layout section built above.
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> controlMods;
        if (layout == null)
        {
          controlMods = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty;
        }
        else
        {
          controlMods = walkControlMods(layout.Value.Item, src, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty);
        }
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> viewMods;
        if (views == null)
        {
          viewMods = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty;
        }
        else
        {
          viewMods = walkViewMods(views.Value.Item, src, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty);
        }
        FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> analysisViewMods;
        if (analysisViews == null)
        {
          analysisViewMods = FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>.Empty;
        }
        else
        {
          // walkAnalysisViewMods takes no accumulator, unlike walkControlMods and walkViewMods,
          // which each start from an empty list.
          analysisViewMods = walkAnalysisViewMods(analysisViews.Value.Item, src);
        }
        // Order is Layout, Actions, Views, AnalysisViews, Triggers, the object section, Procedures
        // via ProcedureCell, then Events; an absent block simply drops out of the chain.
        FSharpList<OutlineTree> tree = op_Append<OutlineTree>(layoutSection, op_Append<OutlineTree>(actionsSection, op_Append<OutlineTree>(viewsSection, op_Append<OutlineTree>(analysisViewsSection, op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureCell.Instance), treeSection(SectionKind.Events, events))))))));
        OutlineQuery.ObjectMods empty = OutlineQuery.ObjectMods.Empty;
        // View and analysis-view patches share the viewMods slot, with views first. For example,
        // two view patches and one analysis-view patch give a slot of three entries in that order.
        // fieldMods stays empty.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(tree, new OutlineQuery.ObjectMods(empty.fieldMods, controlMods, op_Append<Tuple<string, FSharpList<OutlinePropertyPatch>>>(viewMods, analysisViewMods)));
      }
      case 6: {
        AlObject.Report report = (AlObject.Report)obj;
        // The report body is read from Item3, where the extension cases use Item4. Within it,
        // Item3 is the optional request page tuple and Item6 is the code.
        Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = report.Item3;
        FSharpOption<Tuple<Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage = body.Item3;
        Property properties = body.Item1;
        FSharpOption<DataSet> dataSet = body.Item2;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item6;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        FSharpList<OutlineTree> dataSetSection;
        if (dataSet == null)
        {
          dataSetSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          // walkReportDataItems starts from the first component of the data set's Item.
          ReportDataItems dataItems = dataSet.Value.Item.Item1;
          dataSetSection = treeSection(SectionKind.DataSet, walkReportDataItems(dataItems, src));
        }
        FSharpList<OutlineTree> requestPageSection;
        if (requestPage == null)
        {
          requestPageSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          // The whole request page tuple, including its own properties, layout, actions and code,
          // goes to BuildPageOutline, whose section list is spliced in last.
          requestPageSection = BuildPageOutline(src, requestPage, null);
        }
        // Order is Triggers, the object section, Procedures via ProcedureBlock, Events, then
        // DataSet and finally the request page.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureBlock.Instance), op_Append<OutlineTree>(treeSection(SectionKind.Events, events), op_Append<OutlineTree>(dataSetSection, requestPageSection))))), emptyMods);
      }
      case 7: {
        AlObject.ReportExtension reportExtension = (AlObject.ReportExtension)obj;
        // This body has the same shape as the report body, except that it carries data-set changes
        // and a request page built from extension layout and actions.
        Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = reportExtension.Item4;
        FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage = body.Item3;
        Property properties = body.Item1;
        FSharpOption<DataSetChanges> dataSetChanges = body.Item2;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item6;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        FSharpList<OutlineTree> dataSetSection;
        if (dataSetChanges == null)
        {
          dataSetSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          DataSetChange dataSetChange = dataSetChanges.Value.Item;
          dataSetSection = treeSection(SectionKind.DataSet, walkDataSetChanges(dataSetChange, src));
        }
        FSharpList<OutlineTree> requestPageSection;
        if (requestPage == null)
        {
          requestPageSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          // The request page here has extension-style layout and actions, so it is built by
          // BuildPageExtensionOutline rather than BuildPageOutline.
          requestPageSection = BuildPageExtensionOutline(src, requestPage, null);
        }
        // Unlike the report branch, DataSet and the request page come first, followed by Triggers,
        // the object section, Procedures via ProcedureChip, then Events.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(dataSetSection, op_Append<OutlineTree>(requestPageSection, op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureChip.Instance), treeSection(SectionKind.Events, events)))))), emptyMods);
      }
      case 8: {
        AlObject.Query query = (AlObject.Query)obj;
        Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = query.Item3;
        QueryElements elements = body.Item2;
        Property properties = body.Item1;
        // walkQueryElements starts from the first component of the QueryElements wrapper.
        QueryElement element = elements.Item.Item1;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item3;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        // Order is Triggers, Elements, the object section, Procedures via ProcedureTag, then
        // Events.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(treeSection(SectionKind.Elements, walkQueryElements(element, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureTag.Instance), treeSection(SectionKind.Events, events))))), emptyMods);
      }
      case 9: {
        AlObject.XmlPort xmlPort = (AlObject.XmlPort)obj;
        Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<Vallavan.Syntax.PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body = xmlPort.Item3;
        FSharpOption<XmlPortSchema> schema = body.Item2;
        Property properties = body.Item1;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> code = body.Item4;
        Tuple<FSharpList<OutlineProcInfo>, FSharpList<OutlineTree>> split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
        FSharpList<OutlineProcInfo> procedures = split.Item1;
        FSharpList<OutlineTree> events = split.Item2;
        FSharpList<OutlineTree> schemaSection;
        if (schema == null)
        {
          schemaSection = FSharpList<OutlineTree>.Empty;
        }
        else
        {
          // Schema walking starts from the first component of the schema's Item; a missing schema
          // contributes no section.
          XmlPortNode node = schema.Value.Item.Item1;
          schemaSection = treeSection(SectionKind.Schema, walkXmlPortNodes(node, src));
        }
        // Order is Triggers, Schema, the object section, Procedures via ProcedureBadge, then
        // Events.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(schemaSection, op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureBadge.Instance), treeSection(SectionKind.Events, events))))), emptyMods);
      }
      case 10:
      case 11:
      {
        // Both tags keep their body in Item4 with the same Tuple<Property, EnumValue> type, so one
        // branch serves both; the properties are not read, and only the values are outlined.
        Tuple<Property, EnumValue> body = obj.Tag == 11 ? ((AlObject.EnumExtension)obj).Item4 : ((AlObject.Enum)obj).Item4;
        EnumValue enumValue = body.Item2;
        // The result is a single EnumValues section, with no Triggers, object or Procedures
        // section for these tags.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(mappedSection<OutlineEnumValueInfo>(SectionKind.EnumValues, walkEnumValues(enumValue, src, FSharpList<OutlineEnumValueInfo>.Empty), EnumValueNode.Instance), emptyMods);
      }
      case 14: {
        AlObject.PermissionSet permissionSet = (AlObject.PermissionSet)obj;
        Property properties = permissionSet.Item3;
        // Both permission tags outline only the permissions found in their properties; they differ
        // only in which item holds the properties (Item3 here, Item4 for tag 15).
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(treeSection(SectionKind.Permissions, walkPermissionsFromBody(properties, src)), emptyMods);
      }
      case 15: {
        AlObject.PermissionSetExtension permissionSetExtension = (AlObject.PermissionSetExtension)obj;
        Property properties = permissionSetExtension.Item4;
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(treeSection(SectionKind.Permissions, walkPermissionsFromBody(properties, src)), emptyMods);
      }
      case 17: {
        AlObject.ControlAddIn controlAddIn = (AlObject.ControlAddIn)obj;
        // This body has no variables or positions, so splitCode is skipped; procedures and events
        // are walked directly and both go through mappers.
        Tuple<Property, ProcedureDeclaration, EventDeclaration> body = controlAddIn.Item2;
        Property properties = body.Item1;
        ProcedureDeclaration procedureDeclaration = body.Item2;
        EventDeclaration eventDeclaration = body.Item3;
        FSharpList<OutlineProcInfo> procedures = walkProcs(procedureDeclaration, src, FSharpList<OutlineProcInfo>.Empty);
        FSharpList<OutlineEventInfo> events = walkEvents(eventDeclaration, src, FSharpList<OutlineEventInfo>.Empty);
        // Order is Triggers, the object section, Procedures via
        // ProcedureMark.ProcedureTreeMapperInstance, then Events via
        // EventTreeMapper.EventTreeMapperInstance.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(op_Append<OutlineTree>(treeSection(SectionKind.Triggers, walkTriggers(properties, src)), op_Append<OutlineTree>(objectSection(obj, null), op_Append<OutlineTree>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, procedures, ProcedureMark.ProcedureTreeMapperInstance), mappedSection<OutlineEventInfo>(SectionKind.Events, events, EventTreeMapper.EventTreeMapperInstance)))), emptyMods);
      }
      case 19: {
        AlObject.Interface @interface = (AlObject.Interface)obj;
        ProcedureDeclaration procedureDeclaration = @interface.Item3.Item2;
        // The procedure infos pass through assignOverloadOrdinals before mapping with
        // ProcedureSlot, and the result is a lone Procedures section.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(mappedSection<OutlineProcInfo>(SectionKind.Procedures, assignOverloadOrdinals(walkProcs(procedureDeclaration, src, FSharpList<OutlineProcInfo>.Empty)), ProcedureSlot.Instance), emptyMods);
      }
      default:
      {
        // Tags with no branch, such as 5, 12, 13, 16 and 18, produce an empty outline and empty
        // mods rather than throwing.
        return new Tuple<FSharpList<OutlineTree>, OutlineQuery.ObjectMods>(FSharpList<OutlineTree>.Empty, emptyMods);
      }
    }
  }
}
