/*
 * Holds the curried callbacks a fold calls on whole objects and on their bodies. Most object kinds
 * come as a pair: a body callback that receives the body's parts, each folded on its own and with
 * no positions, and an object callback that receives the header values raw, then the whole body as
 * one Folded tuple whose parts match the body callback's arguments, then positions. Optional
 * sections arrive as FSharpOption of Folded, which is null when absent, so Common.resultOrZero can
 * turn a missing section into zero. A code-section tuple of variable declaration lists,
 * procedures, events and positions recurs across many kinds, and body callbacks take it as one
 * Folded value.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for object bodies and whole objects. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ObjectCombiners<C, A>
{
    /// <summary>
    /// The code-section tuple arrives as a single Folded value, so its variable lists, procedures
    /// and events have no separate results here.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>> fCodeunitBody { get; }
    /// <summary>
    /// After the context come an int, a string and a list of object references, all raw. Then comes
    /// the body as a Folded tuple of properties and code section, matching fCodeunitBody's two
    /// arguments, and finally the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fCodeunit { get; }
    /// <summary>
    /// Takes properties and procedures only, with no events, variables or code-section tuple.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, A>>> fInterfaceBody { get; }
    /// <summary>
    /// Unlike fCodeunit, no int precedes the string. The reference list, the Folded tuple of
    /// properties and procedures, and the positions follow it.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, ProcedureDeclaration>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fInterface { get; }
    /// <summary>
    /// Layout, actions, views and analysis views are each optional and each folded separately,
    /// while properties and the code section are always given. A body with only properties and code
    /// therefore gets four null options, each of which resultOrZero maps to zero.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageLayout, A>>, FSharpFunc<FSharpOption<Folded<PageActions, A>>, FSharpFunc<FSharpOption<Folded<PageViews, A>>, FSharpFunc<FSharpOption<Folded<AnalysisViews, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fPageBody { get; }
    /// <summary>
    /// Takes an int and a string but no object reference. Inside the body tuple the four sections
    /// are plain options, in the same order as fPageBody's parameters.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPage { get; }
    /// <summary>
    /// Same shape as fPageBody, with the page extension section types in place of the page ones.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionViews, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fPageExtensionBody { get; }
    /// <summary>
    /// Adds a single ObjectReference after the string, where fCodeunit and fInterface take a list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fPageExtension { get; }
    /// <summary>
    /// The only page-like body without a code section: it ends after the four optional extension
    /// sections.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionViews, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, A>>, A>>>>>> fPageCustomizationBody { get; }
    /// <summary>
    /// No int precedes the string. The body tuple has five parts and no code section, matching
    /// fPageCustomizationBody.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageCustomization { get; }
    /// <summary>
    /// The third argument is an optional Folded tuple of properties, optional page layout, optional
    /// page actions, a code section, an Identifier and positions. It is a nested section with its
    /// own code, folded as one value rather than part by part, so its inner parts have no results
    /// of their own here.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<DataSet, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<FSharpOption<Folded<Rendering, A>>, FSharpFunc<FSharpOption<Folded<Labels, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fReportBody { get; }
    /// <summary>
    /// The body tuple holds that nested section raw, so it has six parts: properties, optional
    /// DataSet, optional nested section, optional Rendering, optional Labels and code section.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fReport { get; }
    /// <summary>
    /// Mirrors fReportBody, with DataSetChanges in place of DataSet and the page extension layout
    /// and action types inside the nested section.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<DataSetChanges, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<FSharpOption<Folded<Rendering, A>>, FSharpFunc<FSharpOption<Folded<Labels, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fReportExtensionBody { get; }
    /// <summary>
    /// Mirrors fReport, with an ObjectReference between the string and the body.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportExtension { get; }
    /// <summary>
    /// Fields and Keys are always-present folded children, while FieldGroups is optional and may be
    /// null.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Fields, A>, FSharpFunc<Folded<Keys, A>, FSharpFunc<FSharpOption<Folded<FieldGroups, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>> fTableBody { get; }
    /// <summary>
    /// The only object callback with another folded child after the body: a Folded list of
    /// SystemField, placed between the body and the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<Folded<FSharpList<SystemField>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fTable { get; }
    /// <summary>
    /// Uses the same body tuple as fTable, but takes an ObjectReference after the string and no
    /// SystemField list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fTableExtension { get; }
    /// <summary>
    /// QueryElements is a required folded child between the properties and the code section.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<QueryElements, A>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>> fQueryBody { get; }
    /// <summary>
    /// The body tuple holds properties, QueryElements and the code section, in fQueryBody's order.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQuery { get; }
    /// <summary>
    /// As in fReportBody, an optional nested section with layout, actions, code, Identifier and
    /// positions follows the optional XmlPortSchema and is folded as one value.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<XmlPortSchema, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>> fXmlPortBody { get; }
    /// <summary>
    /// The body tuple has four parts: properties, optional schema, optional nested section and code
    /// section.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fXmlPort { get; }
    /// <summary>
    /// Procedures and events are folded as separate children here rather than inside a code-section
    /// tuple, and no variable declarations are passed.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, A>>>> fControlAddInBody { get; }
    /// <summary>
    /// Takes neither an int nor a reference before the body. The Folded tuple holds properties,
    /// procedures and events, as in fControlAddInBody.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, ProcedureDeclaration, EventDeclaration>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fControlAddIn { get; }
    /// <summary>
    /// The enum body has properties and EnumValue children, both folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<EnumValue, A>, A>>> fEnumBody { get; }
    /// <summary>
    /// Like fCodeunit, fEnum takes a list of object references, while fEnumExtension takes exactly
    /// one reference.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, EnumValue>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fEnum { get; }
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, EnumValue>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fEnumExtension { get; }
    /// <summary>
    /// Profiles, permission sets and entitlements have no body callback: their folded Property
    /// child is passed straight to the object callback.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fProfile { get; }
    /// <summary>
    /// Takes a string and one reference but no int.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fProfileExtension { get; }
    /// <summary>
    /// fPermissionSet and fPermissionSetExtension are the only callbacks in this group that take an
    /// int before the string.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPermissionSet { get; }
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fPermissionSetExtension { get; }
    /// <summary>
    /// Takes only a string, the folded properties and the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fEntitlement { get; }
    /// <summary>
    /// Pairs folded properties with a folded DotNetAssembly, whose own callbacks are held in
    /// DotNetCombiners.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<DotNetAssembly, A>, A>>> fDotNetBody { get; }
    /// <summary>
    /// Takes a string and the body as a Folded tuple of properties and assembly, with no int or
    /// reference.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, DotNetAssembly>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fDotNet { get; }

    /// <summary>
    /// Stores all thirty-three callbacks unchanged, in the same order as the properties, with no
    /// null checks.
    /// </summary>
    public ObjectCombiners(
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>> fCodeunitBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fCodeunit,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, A>>> fInterfaceBody,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, ProcedureDeclaration>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fInterface,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageLayout, A>>, FSharpFunc<FSharpOption<Folded<PageActions, A>>, FSharpFunc<FSharpOption<Folded<PageViews, A>>, FSharpFunc<FSharpOption<Folded<AnalysisViews, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fPageBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPage,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionViews, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fPageExtensionBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fPageExtension,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionViews, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, A>>, A>>>>>> fPageCustomizationBody,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageCustomization,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<DataSet, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<FSharpOption<Folded<Rendering, A>>, FSharpFunc<FSharpOption<Folded<Labels, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fReportBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<DataSet>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fReport,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<DataSetChanges, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<FSharpOption<Folded<Rendering, A>>, FSharpFunc<FSharpOption<Folded<Labels, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>>> fReportExtensionBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, FSharpOption<DataSetChanges>, FSharpOption<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fReportExtension,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<Fields, A>, FSharpFunc<Folded<Keys, A>, FSharpFunc<FSharpOption<Folded<FieldGroups, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>>> fTableBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<Folded<FSharpList<SystemField>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fTable,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fTableExtension,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<QueryElements, A>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>> fQueryBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fQuery,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<XmlPortSchema, A>>, FSharpFunc<FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, A>>>>> fXmlPortBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fXmlPort,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, A>>>> fControlAddInBody,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, ProcedureDeclaration, EventDeclaration>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fControlAddIn,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<EnumValue, A>, A>>> fEnumBody,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, EnumValue>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fEnum,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Tuple<Property, EnumValue>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fEnumExtension,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fProfile,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fProfileExtension,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPermissionSet,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<string, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>> fPermissionSetExtension,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fEntitlement,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<DotNetAssembly, A>, A>>> fDotNetBody,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<Folded<Tuple<Property, DotNetAssembly>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fDotNet)
    {
        this.fCodeunitBody = fCodeunitBody;
        this.fCodeunit = fCodeunit;
        this.fInterfaceBody = fInterfaceBody;
        this.fInterface = fInterface;
        this.fPageBody = fPageBody;
        this.fPage = fPage;
        this.fPageExtensionBody = fPageExtensionBody;
        this.fPageExtension = fPageExtension;
        this.fPageCustomizationBody = fPageCustomizationBody;
        this.fPageCustomization = fPageCustomization;
        this.fReportBody = fReportBody;
        this.fReport = fReport;
        this.fReportExtensionBody = fReportExtensionBody;
        this.fReportExtension = fReportExtension;
        this.fTableBody = fTableBody;
        this.fTable = fTable;
        this.fTableExtension = fTableExtension;
        this.fQueryBody = fQueryBody;
        this.fQuery = fQuery;
        this.fXmlPortBody = fXmlPortBody;
        this.fXmlPort = fXmlPort;
        this.fControlAddInBody = fControlAddInBody;
        this.fControlAddIn = fControlAddIn;
        this.fEnumBody = fEnumBody;
        this.fEnum = fEnum;
        this.fEnumExtension = fEnumExtension;
        this.fProfile = fProfile;
        this.fProfileExtension = fProfileExtension;
        this.fPermissionSet = fPermissionSet;
        this.fPermissionSetExtension = fPermissionSetExtension;
        this.fEntitlement = fEntitlement;
        this.fDotNetBody = fDotNetBody;
        this.fDotNet = fDotNet;
    }
}
