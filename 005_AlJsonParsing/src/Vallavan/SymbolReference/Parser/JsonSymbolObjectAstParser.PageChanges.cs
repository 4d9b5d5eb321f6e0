/*
 * Turns JSON objects that describe page views, analysis views, actions, and control or action
 * changes into F# syntax values such as identifiers, properties, page actions and change chains.
 * Each single-object parser walks the object's properties, matching key names case-insensitively.
 * It stores the keys it needs in value options, skips some keys on purpose, and reports any other
 * key through unhandledProperty. It then builds its result with the element's positions. Array
 * parsers map each element through ParseArray and join the results, with chainCls for changes and
 * ActionChoice.Merge for actions. ParseAction and ParseActions call each other, so nested action
 * groups are parsed recursively.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan;
using Vallavan.Basis;
using Vallavan.Syntax;
using static Vallavan.SymbolReference.Typex_Json_Al;
using static Vallavan.SymbolReference.Typex;

namespace Vallavan.SymbolReference.Parser;

public partial class JsonSymbolObjectAstParser(ILogger logger, string filePath, JsonPositionedElement source) {
    /// <summary>
    /// Wraps the C# delegate with FuncConvert.FromFunc so that the ParseArray overload taking an F#
    /// function can be reused for C# lambdas and method groups.
    /// </summary>
    IEnumerable<T> ParseArray<T>(JsonPositionedElement array, Func<JsonPositionedElement, T> parse) => ParseArray(array, FuncConvert.FromFunc(parse));

    /// <summary>
    /// The layout is always returned as Some. When the object has no "controlChanges" key, that
    /// Some holds ControlChangeEmpty rather than being None.
    /// </summary>
    public Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>> ParseView(JsonPositionedElement element) {
        var id = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var properties = Property.PropertyEmpty;
        var controlChanges = ControlChange.ControlChangeEmpty;
        foreach (var item in element.EnumerateObject())
        {
            // Lowercasing the key makes matching case-insensitive, so "ControlChanges" and
            // "controlchanges" reach the same case.
            switch (item.Name.ToLowerInvariant())
            {
                // The numeric id is skipped; only "name" feeds the identifier built by newId after
                // the loop.
                case "id":
                    break;
                case "name":
                    id = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "properties":
                    properties = ParseProperties(item.Value);
                    break;
                case "controlchanges":
                    controlChanges = ParseControlChanges(item.Value);
                    break;
                default:
                    // Keys that are not listed are not fatal; they are passed with the context
                    // label "View" and parsing continues.
                    this.unhandledProperty("View", item);
                    break;
            }
        }
        // newId receives whatever the loop stored, which is ValueNone if the object had no "name"
        // key.
        return new Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>(this.newId(id),
            properties, FSharpOption<PageExtensionLayout>.Some(PageExtensionLayout.NewPageExtensionLayout(controlChanges)), ElementPositions(element));
    }
    
    /// <summary>
    /// Follows the same pattern as ParseView but keeps only the name and properties. Both "id" and
    /// "analysisViewId" are skipped.
    /// </summary>
    AnalysisView parseAnalysisView(JsonPositionedElement element) {
        var id = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var properties = Property.PropertyEmpty;
        foreach (var item in element.EnumerateObject())
        {
            switch (item.Name.ToLowerInvariant())
            {
                case "id":
                    break;
                case "name":
                    id = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "analysisviewid":
                    break;
                case "properties":
                    properties = ParseProperties(item.Value);
                    break;
                default:
                    this.unhandledProperty("AnalysisView", item);
                    break;
            }
        }
        return new AnalysisView(this.newId(id), properties, ElementPositions(element));
    }
    
    /// <summary>
    /// Collects the fields first and then picks one constructor by action kind. Because the switch
    /// runs after the loop, key order in the JSON does not matter. The "actions" key recurses into
    /// ParseActions, so a group's children are parsed before the group itself is built.
    /// </summary>
    public ActionChoice ParseAction(JsonPositionedElement element) {
        var id = FSharpValueOption<int>.ValueNone;
        var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var targetName = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var kind = FSharpValueOption<ActionKind>.ValueNone;
        var properties = Property.PropertyEmpty;
        var actions = PageAction.PageActionEmpty;
        foreach (var item in element.EnumerateObject())
        {
            switch (item.Name.ToLowerInvariant())
            {
                case "id":
                    id = FSharpValueOption<int>.NewValueSome(item.Value.GetInt32());
                    break;
                case "name":
                    name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "targetname":
                    targetName = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "targetid":
                    break;
                case "kind":
                    // TryFromNumber returns none for an integer that matches no action kind; the read
                    // continues and the error is only logged.
                    kind = Typex_ActionKind.TryFromNumber(item.Value.GetInt32());
                    if (kind.IsNone)
                    {
                        logger.Error("Unknown action kind {kind}", item.Value);
                    }
                    break;
                case "properties":
                    properties = ParseProperties(item.Value);
                    break;
                case "actions":
                    // Recursion point for nested actions. A child array that merges to an area
                    // makes ParseActions throw.
                    actions = ParseActions(item.Value);
                    break;
                default:
                    this.unhandledProperty("Action", item);
                    break;
            }
        }
        // Lazy defers newId until a branch reads Value, so the default branch throws without
        // building an identifier.
        var fsName = new Lazy<Identifier>(()=>newId(name));
        var ml2 = ElementPositions(element);
        // A missing "kind" key, or one that TryFromNumber could not map, falls back to Area. So an
        // object with only "name" and "actions" becomes an action area.
        switch (kind.IsSome ? kind.Value : ActionKind.Area) {
            case ActionKind.Area:
                // An area carries its child actions and properties, whereas a Separator keeps only
                // its name.
                return ActionChoice.NewArea(PageActionArea.NewPageActionArea((fsName.Value, actions, properties, ml2)));
            case ActionKind.Group:
                return ActionChoice.NewAction(
                    PageAction.NewPageAction((ConcretePageAction.NewPageActionGroup(fsName.Value, properties, actions), ml2)));
            case ActionKind.Action:
                return ActionChoice.NewAction(
                    PageAction.NewPageAction((ConcretePageAction.NewRealPageAction(fsName.Value, properties), ml2)));
            case ActionKind.Separator:
                return ActionChoice.NewAction(
                    PageAction.NewPageAction((ConcretePageAction.NewActionSeparator(fsName.Value), ml2)));
            case ActionKind.Ref:
                // Only Ref builds a second identifier, taken from "targetName". The numeric
                // "targetId" is skipped during the loop.
                var targetId = newId(targetName);
                return ActionChoice.NewAction(PageAction.NewPageAction((
                    ConcretePageAction.NewActionRef(fsName.Value, targetId, properties), ml2)));

            case ActionKind.Custom:
                return ActionChoice.NewAction(
                    PageAction.NewPageAction((ConcretePageAction.NewCustomAction(fsName.Value, properties), ml2)));

            case ActionKind.System:
                return ActionChoice.NewAction(
                    PageAction.NewPageAction((ConcretePageAction.NewSystemAction(fsName.Value, properties), ml2)));

            case ActionKind.FileUpload:
                return ActionChoice.NewAction(PageAction.NewPageAction((
                    ConcretePageAction.NewFileUploadAction(fsName.Value, properties), ml2)));
            default:
                // Reached only for an ActionKind value that none of the cases above lists.
                throw new ArgumentOutOfRangeException(nameof(kind));
        }
    }
    
    /// <summary>
    /// Parses every element with ParseAction and merges the choices. The merged result must be an
    /// action: an area anywhere in the merge throws. When Merge returns none, the result is
    /// PageActionEmpty.
    /// </summary>
    public PageAction ParseActions(JsonPositionedElement element) {
        var x = ActionChoice.Merge(ParseArray(element, x => ParseAction(x)));
        switch (x) {
            case { IsSome: true }:
                switch (x.Item) {
                    case ActionChoice.Area a:
                        // An area inside an "actions" list is rejected outright rather than
                        // converted.
                        throw new Exception ("Unexpected action area.");
                    case ActionChoice.Action action:
                        return action.item;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(x));
                }
            default:
                return PageAction.PageActionEmpty;
        
        }
    }
    
    /// <summary>
    /// The mirror of ParseActions. It is used where the array is expected to merge into an action
    /// area, and a merged plain action throws instead.
    /// </summary>
    public PageActionArea ParseActionAreas(JsonPositionedElement element) {
        var x = ActionChoice.Merge(ParseArray(element, x => ParseAction(x)));
        switch (x) {
            case { IsSome: true }:
                switch (x.Item) {
                    case ActionChoice.Area a:
                        return a.item;
                    case ActionChoice.Action action:
                        throw new Exception ("Unexpected action.");
                    default:
                        throw new ArgumentOutOfRangeException(nameof(x));
                }
            default:
                // When Merge yields none, the empty area is returned instead of an error.
                return PageActionArea.PageActionAreaEmpty;
        }
    }
    
    public ControlChange ParseControlChanges(JsonPositionedElement element) {
        // Each array element becomes one ControlChange, and chainCls joins them into a single
        // chained value.
        return ParseArray(element, ParseControlChange).chainCls();
    }
    
    /// <summary>
    /// Unlike ParseAction, a missing change kind does not fall back to a default: it throws after
    /// the loop. The "anchor" key supplies the identifier of the control the change refers to.
    /// </summary>
    public ControlChange ParseControlChange(JsonPositionedElement element) {
        var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var kind = FSharpValueOption<ChangeKind>.ValueNone;
        var properties = Property.PropertyEmpty;
        var controls = PageControl.PageControlEmpty;

        foreach (var item in element.EnumerateObject())
        {
            var name2 = item.Name;
            switch (name2.ToLowerInvariant())
            {
                case "anchor":
                    name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "properties":
                    properties = ParseProperties(item.Value);
                    break;
                case "changekind":
                    // The integer is mapped by FromNumber; any property before or after this one in the
                    // object may be read in any order, since the kind is only checked after the
                    // loop.
                    kind = FSharpValueOption<ChangeKind>.NewValueSome(Typex_ChangeKind.FromNumber(item.Value.GetInt32()));
                    break;
                case "controls":
                    // Controls are read for every kind, but only the Add branch below keeps them.
                    controls = ParseControls(item.Value);
                    break;
                default:
                    this.unhandledProperty("ControlChange", item);
                    break;
            }
        }

        ChangeKind kind2;
        switch (kind)
        {
            case { IsSome: true }:
                kind2 = kind.Value;
                break;
            default:
                // A control change without "changeKind" stops parsing of the whole array with an
                // exception.
                throw new Exception("Unexpected empty ChangeKind.");
        }
        var id3 = newId(name);
        ConcreteControlChange newStuff2;
        // MetakindOf gives the metakind, which decides which properties are used: Add keeps the controls,
        // Modify the properties, Move neither.
        switch (Typex_ChangeKind.MetakindOf(kind2))
        {
            case ChangeMetakind.Add:
                // For Add the positioning from PositioningOf is read with Value, so every change kind whose
                // metakind is Add is expected to carry a positioning.
                var positioning = Typex_ChangeKind.PositioningOf(kind2);
                // Positioning, anchor identifier and new controls form the Add tuple; properties
                // read earlier are dropped here.
                newStuff2 = ConcreteControlChange.NewAdd((positioning.Value,id3, controls));
                break;
            case ChangeMetakind.Modify:
                // Modify keeps the anchor and properties; any "controls" value is dropped.
                newStuff2 = ConcreteControlChange.NewModify((id3,properties));
                break;
            case ChangeMetakind.Move:
                var positioning2 = Typex_ChangeKind.PositioningOf(kind2);
                // Move is built with an empty identifier list, so nothing from "controls" or
                // "properties" reaches the result.
                newStuff2 = ConcreteControlChange.NewMove((positioning2.Value, id3, FSharpList<Identifier>.Empty));
                break;
            default:
                // Reached only if MetakindOf returns a metakind other than Add, Modify or Move.
                throw new Exception("Unexpected default.");
        }
        var newStuff = newStuff2;
        // The concrete change is paired with the positions of the whole JSON object, not of the
        // anchor string.
        return ControlChange.NewControlChange((newStuff, ElementPositions(element)));
        
    }
    
    public ActionChange ParseActionChanges(JsonPositionedElement element) {
        // Same shape as ParseControlChanges: one ActionChange per element, joined by chainCls.
        return ParseArray(element, ParseActionChange).chainCls();
    }
    
    /// <summary>
    /// Parallel to ParseControlChange, but the Add branch keeps parsed actions instead of controls.
    /// The nested "actions" array goes through ParseActions, so an area inside it throws.
    /// </summary>
    public ActionChange ParseActionChange(JsonPositionedElement element) {
        var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
        var kind = FSharpValueOption<ChangeKind>.ValueNone;
        var properties = Property.PropertyEmpty;
        var actions = PageAction.PageActionEmpty;
        foreach (var item in element.EnumerateObject())
        {
            switch (item.Name.ToLowerInvariant())
            {
                case "anchor":
                    name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(item.Value.GetPositionedString());
                    break;
                case "properties":
                    properties = ParseProperties(item.Value);
                    break;
                case "changekind":
                    kind = FSharpValueOption<ChangeKind>.NewValueSome(Typex_ChangeKind.FromNumber(item.Value.GetInt32()));
                    break;
                case "actions":
                    actions = ParseActions(item.Value);
                    break;
                default:
                    this.unhandledProperty("ActionChange", item);
                    break;
            }
        }
        ChangeKind kind2;

        switch (kind) {
            case { IsSome: true }:
                kind2 = kind.Value;
                break;
            default: 
                // As for control changes, a missing change kind is fatal rather than defaulted.
                throw new Exception("Unexpected empty ChangeKind for ActionChange.");
        }
        
        Identifier id3 = newId(name);
        ConcreteActionChange newStuff2;
        switch (Typex_ChangeKind.MetakindOf(kind2)) {
            case ChangeMetakind.Add:
                var positioning = Typex_ChangeKind.PositioningOf(kind2);
                // PositioningOf must return a value for Add kinds, because Value is read without a
                // check, just as in ParseControlChange.
                newStuff2 = ConcreteActionChange.NewAdd((positioning.Value, id3,actions));
                break;
            case ChangeMetakind.Modify:
                newStuff2 = ConcreteActionChange.NewModify((id3, properties));
                break;
            case ChangeMetakind.Move:
                var positioning2 = Typex_ChangeKind.PositioningOf(kind2);
                // Move again carries an empty identifier list; the parsed actions and properties
                // are not kept.
                newStuff2 = ConcreteActionChange.NewMove((positioning2.Value, id3, FSharpList<Identifier>.Empty));
                break;
            default:
                throw new Exception("Unexpected default.");
        }
        
        var newStuff = newStuff2;
        return ActionChange.NewActionChange((newStuff, ElementPositions(element)));
    }
    
    
    /// <summary>
    /// The same keyword is passed to every element's ParseViewChange, so each view change in the
    /// array is parsed under that keyword. The results are joined with chainCls.
    /// </summary>
    ViewChange ParseViewChanges(JsonPositionedName keyword, JsonPositionedElement element) {
        return ParseArray(element, x => this.ParseViewChange(keyword, x)).chainCls();
    }
}
