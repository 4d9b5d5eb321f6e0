/*
 * Builds AL syntax objects for page extensions and page customizations from positioned JSON symbol
 * elements. Each closure holds a parser and one JSON element, and its Invoke walks the element's
 * properties once. Names are matched case-insensitively, nested sections are handed to the
 * parser's Parse methods, and the last value seen for each key is kept. After the loop, the target
 * name becomes a single-part page reference, analysis view changes are wrapped only when the list
 * is non-empty, and the assembled object is returned as ValueSome.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;

namespace AlJsonParsing {
internal static partial class ParserClosures {
internal sealed partial class ObjectThunk : FSharpFunc<Unit, FSharpValueOption<AlObject>> {
    /// <summary>
    /// Reads Id, Name and TargetObject through .Value at the end, so a JSON object that lacks any
    /// of them makes this call fail rather than return ValueNone. Every other section falls back to
    /// the empty or absent default set below.
    /// </summary>
    public override FSharpValueOption<AlObject> Invoke(Unit unitVar0) {
        // ValueNone marks a key not seen yet. A repeated key simply overwrites the earlier value,
        // because the loop assigns on every match.
        FSharpValueOption<int> id = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> name = FSharpValueOption<string>.ValueNone;
        FSharpValueOption<string> targetObject = FSharpValueOption<string>.ValueNone;
        FSharpList<VariableDeclarations> variables = FSharpList<VariableDeclarations>.Empty;
        Property properties = Property.PropertyEmpty;
        ProcedureDeclaration procedures = ProcedureDeclaration.ProcedureDeclarationEmpty;
        // A null FSharpOption is F#'s None, so layout, actions and views stay absent unless their
        // key appears.
        FSharpOption<PageExtensionLayout> layout = null;
        FSharpOption<PageExtensionActions> actions = null;
        FSharpOption<PageExtensionViews> views = null;
        FSharpList<AnalysisViewChange> analysisViewChanges = FSharpList<AnalysisViewChange>.Empty;
        // Properties are visited in the order EnumerateObject returns them, and each key is tested
        // against the chain of names below.
        ImmutableArray<JsonPositionedProperty> members = element.EnumerateObject();
        foreach (var jsonProperty in members) {
            string propertyName = jsonProperty.Name;
            // OrdinalIgnoreCase lets "id", "ID" and "Id" all match, with no culture rules.
            bool isId = string.Equals("Id", propertyName, StringComparison.OrdinalIgnoreCase);
            if (isId) {
                // GetInt32 is applied without a kind check, so this relies on the Id value being
                // an integer.
                id = FSharpValueOption<int>.NewValueSome(jsonProperty.Value.GetInt32());
            } else {
                bool isName = string.Equals("Name", propertyName, StringComparison.OrdinalIgnoreCase);
                if (isName) {
                    name = FSharpValueOption<string>.NewValueSome(jsonProperty.Value.GetString());
                } else {
                    bool isTargetObject = string.Equals("TargetObject", propertyName, StringComparison.OrdinalIgnoreCase);
                    if (isTargetObject) {
                        targetObject = FSharpValueOption<string>.NewValueSome(jsonProperty.Value.GetString());
                    } else {
                        bool isReferenceSourceFileName = string.Equals("ReferenceSourceFileName", propertyName, StringComparison.OrdinalIgnoreCase);
                        if (isReferenceSourceFileName) {
                            // ReferenceSourceFileName is skipped on purpose, so it never reaches
                            // the unhandled-property report.
                            continue;
                        } else {
                            bool isVariables = string.Equals("Variables", propertyName, StringComparison.OrdinalIgnoreCase);
                            if (isVariables) {
                                variables = this.@this.ParseVariables(jsonProperty.Value);
                            } else {
                                bool isMethods = string.Equals("Methods", propertyName, StringComparison.OrdinalIgnoreCase);
                                if (isMethods) {
                                    // The parsed method list is passed through
                                    // MethodChoice.SelectProcedures and turned into one
                                    // ProcedureDeclaration, which replaces the empty default.
                                    FSharpList<MethodChoice> methods = this.@this.ParseMethods(jsonProperty.Value);
                                    procedures = Vallavan.Syntax.Extensions.ToProcedureDeclarationSequence(MethodChoice.SelectProcedures(methods));
                                } else {
                                    bool isProperties = string.Equals("Properties", propertyName, StringComparison.OrdinalIgnoreCase);
                                    if (isProperties) {
                                        properties = this.@this.ParseProperties(jsonProperty.Value);
                                    } else {
                                        bool isControlChanges = string.Equals("ControlChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                        if (isControlChanges) {
                                            // Any ControlChanges key yields Some layout, even when
                                            // the parsed change list is empty. This differs from
                                            // analysis views, which are wrapped only when
                                            // non-empty.
                                            layout = FSharpOption<PageExtensionLayout>.Some(PageExtensionLayout.NewPageExtensionLayout(this.@this.ParseControlChanges(jsonProperty.Value)));
                                        } else {
                                            bool isActionChanges = string.Equals("ActionChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                            if (isActionChanges) {
                                                actions = FSharpOption<PageExtensionActions>.Some(PageExtensionActions.NewPageExtensionActions(this.@this.ParseActionChanges(jsonProperty.Value)));
                                            } else {
                                                bool isViewChanges = string.Equals("ViewChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                                if (isViewChanges) {
                                                    // The property's positioned name is passed along
                                                    // with the value, unlike control and action changes.
                                                    views = FSharpOption<PageExtensionViews>.Some(PageExtensionViews.NewPageExtensionViews(this.@this.ParseViewChanges(jsonProperty.Value, jsonProperty.PositionedName)));
                                                } else {
                                                    bool isAnalysisViewChanges = string.Equals("AnalysisViewChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                                    if (isAnalysisViewChanges) {
                                                        // The list is kept bare here and wrapped after the
                                                        // loop, once it is known whether it has any entries.
                                                        analysisViewChanges = this.@this.ParseAnalysisViewChanges(jsonProperty.Value, jsonProperty.PositionedName);
                                                    } else {
                                                        // Any key not matched above is reported under the
                                                        // "PageExtension" label.
                                                        this.@this.unhandledProperty("PageExtension", jsonProperty);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        FSharpOption<PageExtensionAnalysisViews> analysisViews;
        // An F# list's tail is null only for the empty list, so [] gives None and a one-element
        // list gives Some.
        if (analysisViewChanges.TailOrNull == null) {
            analysisViews = null;
        } else {
            analysisViews = FSharpOption<PageExtensionAnalysisViews>.Some(PageExtensionAnalysisViews.NewPageExtensionAnalysisViews(analysisViewChanges));
        }
        // The name is interned and given an all-zero Position instead of the position of the
        // TargetObject property.
        Identifier target = new Identifier(Typex_String.Intern(targetObject.Value), new Position(0, 0, 0, 0));
        // The target is always treated as a page, referenced by name through a qualified name with
        // a single identifier.
        ObjectReference targetReference = new ObjectReference(ObjectType.Page, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create<Identifier>(target))));
        // Events are always empty and the trailing position array is empty. The element's own
        // positions are attached to the result.
        return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewPageExtension(id.Value, name.Value, targetReference, Tuple.Create<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>(properties, layout, actions, views, analysisViews, Tuple.Create<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>(variables, procedures, EventDeclaration.EventDeclarationEmpty, ImmutableArray<Position>.Empty)), Typex_Json_Al.ElementPositions(element)));
    }
}
/// <summary>
/// Parses a page customization from JSON. It follows the same loop as the page extension, but
/// accepts no Variables or Methods, so those keys are reported as unhandled.
/// </summary>
[Serializable]
internal sealed class PageCustomizationBuilder : FSharpFunc<Unit, FSharpValueOption<AlObject>> {
    /// <summary>
    /// Supplies ParseProperties, the change parsers and unhandledProperty.
    /// </summary>
    public JsonSymbolObjectAstParser @this;
    /// <summary>
    /// Holds the JSON object whose properties Invoke walks, and whose positions are attached to the
    /// result.
    /// </summary>
    public JsonPositionedElement element;
    /// <summary>
    /// Stores both arguments as given, without checking them.
    /// </summary>
    internal PageCustomizationBuilder(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
    /// <summary>
    /// Fails like the page extension version when Name or TargetObject is absent, since both are
    /// read through .Value.
    /// </summary>
    public override FSharpValueOption<AlObject> Invoke(Unit unitVar0) {
        FSharpValueOption<int> id = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> name = FSharpValueOption<string>.ValueNone;
        FSharpValueOption<string> targetObject = FSharpValueOption<string>.ValueNone;
        Property properties = Property.PropertyEmpty;
        FSharpOption<PageExtensionLayout> layout = null;
        FSharpOption<PageExtensionActions> actions = null;
        // Starts from ViewChangeEmpty rather than None, so the result always carries Some views,
        // even when no ViewChanges key appears.
        ViewChange viewChanges = ViewChange.ViewChangeEmpty;
        FSharpList<AnalysisViewChange> analysisViewChanges = FSharpList<AnalysisViewChange>.Empty;
        ImmutableArray<JsonPositionedProperty> members = element.EnumerateObject();
        foreach (var jsonProperty in members) {
            string propertyName = jsonProperty.Name;
            bool isId = string.Equals("Id", propertyName, StringComparison.OrdinalIgnoreCase);
            if (isId) {
                // Id is still read with GetInt32, so a non-integer Id value can stop parsing here.
                id = FSharpValueOption<int>.NewValueSome(jsonProperty.Value.GetInt32());
            } else {
                bool isName = string.Equals("Name", propertyName, StringComparison.OrdinalIgnoreCase);
                if (isName) {
                    name = FSharpValueOption<string>.NewValueSome(jsonProperty.Value.GetString());
                } else {
                    bool isTargetObject = string.Equals("TargetObject", propertyName, StringComparison.OrdinalIgnoreCase);
                    if (isTargetObject) {
                        targetObject = FSharpValueOption<string>.NewValueSome(jsonProperty.Value.GetString());
                    } else {
                        bool isProperties = string.Equals("Properties", propertyName, StringComparison.OrdinalIgnoreCase);
                        if (isProperties) {
                            properties = this.@this.ParseProperties(jsonProperty.Value);
                        } else {
                            bool isControlChanges = string.Equals("ControlChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                            if (isControlChanges) {
                                layout = FSharpOption<PageExtensionLayout>.Some(PageExtensionLayout.NewPageExtensionLayout(this.@this.ParseControlChanges(jsonProperty.Value)));
                            } else {
                                bool isActionChanges = string.Equals("ActionChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                if (isActionChanges) {
                                    actions = FSharpOption<PageExtensionActions>.Some(PageExtensionActions.NewPageExtensionActions(this.@this.ParseActionChanges(jsonProperty.Value)));
                                } else {
                                    bool isViewChanges = string.Equals("ViewChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                    if (isViewChanges) {
                                        // The parsed change is stored unwrapped and wrapped into
                                        // PageExtensionViews after the loop.
                                        viewChanges = this.@this.ParseViewChanges(jsonProperty.Value, jsonProperty.PositionedName);
                                    } else {
                                        bool isAnalysisViewChanges = string.Equals("AnalysisViewChanges", propertyName, StringComparison.OrdinalIgnoreCase);
                                        if (isAnalysisViewChanges) {
                                            analysisViewChanges = this.@this.ParseAnalysisViewChanges(jsonProperty.Value, jsonProperty.PositionedName);
                                        } else {
                                            bool isReferenceSourceFileName = string.Equals("ReferenceSourceFileName", propertyName, StringComparison.OrdinalIgnoreCase);
                                            if (isReferenceSourceFileName) {
                                                // ReferenceSourceFileName is checked last here, but
                                                // it is skipped exactly as in the page extension
                                                // version.
                                                continue;
                                            } else {
                                                // Any other key, including Variables and Methods, is
                                                // reported under the "PageCustomization" label.
                                                this.@this.unhandledProperty("PageCustomization", jsonProperty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        ObjectType objectType = ObjectType.Page;
        string targetName = targetObject.Value;
        ObjectReference targetReference;
        // The target name is interned and placed at an all-zero Position, just as in the page
        // extension version.
        Identifier target = new Identifier(Typex_String.Intern(targetName), new Position(0, 0, 0, 0));
        // The target is always a page, referenced through a single-identifier qualified name.
        targetReference = new ObjectReference(objectType, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create<Identifier>(target))));
        FSharpOption<PageExtensionAnalysisViews> analysisViews;
        // An empty list, whose tail is null, leaves analysisViews as None. Any entry makes it
        // Some.
        if (analysisViewChanges.TailOrNull == null) {
            analysisViews = null;
        } else {
            analysisViews = FSharpOption<PageExtensionAnalysisViews>.Some(PageExtensionAnalysisViews.NewPageExtensionAnalysisViews(analysisViewChanges));
        }
        PageExtensionViews views = PageExtensionViews.NewPageExtensionViews(viewChanges);
        // Views is wrapped in Some unconditionally, so consumers never see None for a
        // customization's views.
        FSharpOption<PageExtensionViews> someViews = FSharpOption<PageExtensionViews>.Some(views);
        // The result carries the name, target, a five-part section tuple and the element's
        // positions. Unlike the extension, there is no variable, procedure or event group.
        return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewPageCustomization(name.Value, targetReference, Tuple.Create<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>>(properties, layout, actions, someViews, analysisViews), Typex_Json_Al.ElementPositions(element)));
    }
}
[Serializable]
internal sealed partial class AlObjectThunk : FSharpFunc<Unit, FSharpValueOption<AlObject>> {
    /// <summary>
    /// Holds the parser and element fields in the same shape as PageCustomizationBuilder.
    /// </summary>
    public JsonSymbolObjectAstParser @this;
    public JsonPositionedElement element;
    /// <summary>
    /// Stores both references as given, without checks.
    /// </summary>
    internal AlObjectThunk(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
}
}
}
