/*
 * Turns positioned JSON symbol objects into syntax-tree AlObject values for permission sets,
 * permission set extensions, control add-ins, enums and enum extensions, and provides helpers that
 * map JSON arrays element by element. Each object step is an F# function from Unit that captures
 * the JsonSymbolObjectAstParser and one JSON element. On Invoke it walks the element's properties
 * once, matches keys case-insensitively, and hands nested values to parser methods such as
 * ParseProperties, ParsePermissions, ParseEnumValues, ParseMethods and ParseEvents. Keys it does
 * not match are passed to the parser's unhandledProperty together with a label for the object
 * kind. After the walk, each step assembles the collected pieces into one AlObject and returns it
 * wrapped in ValueSome. The array steps and the Element-to-value converters build lazy mapped
 * sequences, and the converters are stateless singletons shared through their Instance fields.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace AlJsonParsing;

internal static partial class ParserClosures
{
    internal sealed partial class PermissionSetParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
    {
        /// <summary>
        /// The parser whose helper methods parse the nested values. It is captured at construction
        /// and only read during Invoke.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
        /// <summary>
        /// The JSON object describing one permission set. Invoke walks its properties, and its
        /// positions are attached to the resulting AlObject.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement element;
        /// <summary>
        /// Construction only stores the two captured values. All parsing is deferred until Invoke
        /// runs.
        /// </summary>
        internal PermissionSetParseStep(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
        /// <summary>
        /// Builds the PermissionSet in one pass over the members. Id and Name must both be present,
        /// because their Value is read at the end and reading Value on ValueNone throws. Properties
        /// and Permissions are optional. If a key repeats, the later occurrence overwrites the
        /// earlier one, so the last value wins. Every normal path returns ValueSome; problems
        /// surface as exceptions rather than as ValueNone.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Id and Name start as ValueNone so that a missing key stays distinguishable from any
            // real value.
            global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            // Properties starts as PropertyEmpty, so an object without a Properties key still
            // yields a usable property tree.
            global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
            // Permissions and permissionsId are always assigned together in the same branch.
            // Whenever permissions IsSome, permissionsId holds a value too, and the assembly step
            // below relies on that pairing.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission> permissions = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier> permissionsId = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier>.ValueNone;
            // Members are visited in the order EnumerateObject returns them. That order decides
            // which value wins when a key is duplicated.
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> members = element.EnumerateObject();
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = members.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                string name = current.Name;
                // The comparison is ordinal and ignores case, so "id", "ID" and "Id" all reach
                // this branch.
                if (global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                    continue;
                }
                if (global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                if (global::System.String.Equals("Permissions", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // ParsePermissions converts the whole Permissions value into one Permission
                    // node.
                    permissions = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission>.NewValueSome(@this.ParsePermissions(current.Value));
                    // The identifier is built from the key's PositionedName, not from the value.
                    // The resulting PermissionProperty is therefore named after the "Permissions"
                    // key.
                    permissionsId = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier>.NewValueSome(@this.newIdByPositionedName(current.PositionedName));
                    continue;
                }
                if (global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // A later Properties key replaces the tree parsed from an earlier one; the two
                    // are not merged.
                    properties = @this.ParseProperties(current.Value);
                    continue;
                }
                // ReferenceSourceFileName is accepted and dropped. It neither reaches the result
                // nor goes to unhandledProperty.
                if (global::System.String.Equals("ReferenceSourceFileName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Every key not matched above arrives here with the "PermissionSet" label. The key
                // contributes nothing to the result; anything further is up to unhandledProperty.
                @this.unhandledProperty("PermissionSet", current);
            }
            // A present Permissions block becomes a PermissionProperty with an empty position
            // list. Without that key, no permission property exists.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property> permissionProperty = permissions.IsSome
                ? global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property>.NewValueSome(global::Vallavan.Syntax.Property.NewPermissionProperty(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Permission, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(permissionsId.Value, permissions.Value, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty)))
                : global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property>.ValueNone;
            // Worked cases. With both Properties and Permissions, the result is
            // PropertySequence(properties, PermissionProperty(...)), with the parsed properties
            // first. With only Properties, it is that tree unchanged. With neither key, it is
            // PropertyEmpty.
            global::Vallavan.Syntax.Property allProperties = permissionProperty.IsSome
                ? global::Vallavan.Syntax.Property.NewPropertySequence(new global::System.ValueTuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Property, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(properties, permissionProperty.Value, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty))
                : properties;
            // Reading id.Value and objectName.Value throws if Id or Name was absent, which makes
            // both keys required. Positions come from the whole element through ElementPositions.
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewPermissionSet(id.Value, objectName.Value, allProperties, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Builds a permission set extension. It follows the same walk as the permission set step, adds
    /// a TargetObject key, and the result also carries a reference to the extended object.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PermissionSetExtensionParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
    {
        /// <summary>
        /// The parser used for the nested Permissions and Properties values and for reporting
        /// unmatched keys.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

        /// <summary>
        /// The JSON object describing one permission set extension.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement element;
        internal PermissionSetExtensionParseStep(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        /// <summary>
        /// Id, Name and TargetObject are required, because each is read with Value when the result
        /// is built. Properties and Permissions are optional. Duplicate keys keep the last value.
        /// Unmatched keys go to unhandledProperty with the "PermissionSetExtension" label.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission> permissions = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier> permissionsId = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier>.ValueNone;
            // Stays ValueNone until a TargetObject key is seen. Without one, the final
            // targetObject.Value throws.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> targetObject = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference>.ValueNone;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> members = element.EnumerateObject();
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = members.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                string name = current.Name;
                if (global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                    continue;
                }
                if (global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                if (global::System.String.Equals("Permissions", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // Assigned together with permissionsId on the next line, keeping the pairing
                    // that the merge below depends on.
                    permissions = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Permission>.NewValueSome(@this.ParsePermissions(current.Value));
                    permissionsId = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Identifier>.NewValueSome(@this.newIdByPositionedName(current.PositionedName));
                    continue;
                }
                if (global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    properties = @this.ParseProperties(current.Value);
                    continue;
                }
                if (global::System.String.Equals("TargetObject", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // The target is given as a plain name string. It becomes a one-part
                    // QualifiedName inside a NameReference typed as PermissionSet. For example,
                    // "Base Set" yields ObjectReference(PermissionSet, NameReference(["Base
                    // Set"])).
                    string value = current.Value.GetString();
                    global::Vallavan.Syntax.ObjectType specificType = global::Vallavan.Syntax.ObjectType.PermissionSet;
                    // The name is interned through Typex_String.Intern. The identifier gets an
                    // all-zero Position rather than one read from the JSON.
                    global::Vallavan.Syntax.Identifier targetName = new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(value), new global::Vallavan.Syntax.Position(0, 0, 0, 0));
                    targetObject = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference>.NewValueSome(new global::Vallavan.Syntax.ObjectReference(specificType, global::Vallavan.Syntax.Reference.NewNameReference(new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create(targetName)))));
                    continue;
                }
                if (global::System.String.Equals("ReferenceSourceFileName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Any key not matched above arrives here with the "PermissionSetExtension" label.
                @this.unhandledProperty("PermissionSetExtension", current);
            }
            // Same construction as in the permission set step. A Permissions block becomes a
            // PermissionProperty with no positions.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property> permissionProperty = permissions.IsSome
                ? global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property>.NewValueSome(global::Vallavan.Syntax.Property.NewPermissionProperty(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Permission, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(permissionsId.Value, permissions.Value, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty)))
                : global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.Property>.ValueNone;
            // The parsed properties come first and the permission property second. With no
            // Permissions key, the parsed properties pass through unchanged.
            global::Vallavan.Syntax.Property allProperties = permissionProperty.IsSome
                ? global::Vallavan.Syntax.Property.NewPropertySequence(new global::System.ValueTuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Property, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(properties, permissionProperty.Value, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty))
                : properties;
            // The target reference sits between the name and the merged properties in the
            // NewPermissionSetExtension arguments.
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewPermissionSetExtension(id.Value, objectName.Value, targetObject.Value, allProperties, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Builds a control add-in object from its JSON element. It collects properties plus the
    /// procedures and events declared under Methods and Events.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ControlAddInParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
    {
        /// <summary>
        /// The parser supplying ParseProperties, ParseMethods, ParseEvents and unhandledProperty.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

        /// <summary>
        /// The JSON object describing one control add-in.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement element;
        internal ControlAddInParseStep(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        /// <summary>
        /// Only Name is read with Value at the end, so Name is the only required key. The returned
        /// ControlAddIn carries no Id. Duplicate keys keep the last value.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> publicKeyToken = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            // Procedures and events default to their Empty forms, so an add-in without Methods or
            // Events still builds.
            global::Vallavan.Syntax.ProcedureDeclaration procedures = global::Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
            global::Vallavan.Syntax.EventDeclaration events = global::Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> members = element.EnumerateObject();
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = members.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                string name = current.Name;
                if (global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                    continue;
                }
                if (global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                if (global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    properties = @this.ParseProperties(current.Value);
                    continue;
                }
                if (global::System.String.Equals("ReferenceSourceFileName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // PublicKeyToken is read as a string.
                if (global::System.String.Equals("PublicKeyToken", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    publicKeyToken = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                // MetadataName is skipped in the same way as ReferenceSourceFileName. It is not
                // reported as unhandled.
                if (global::System.String.Equals("MetadataName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Methods and Events are the last two checks, so they use else-if rather than
                // continue. The final else sends every remaining key to unhandledProperty.
                if (global::System.String.Equals("Methods", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // ParseMethods returns an F# list of MethodChoice. The list is viewed as an
                    // IEnumerable, passed through SelectProcedures, and converted by
                    // ToProcedureDeclarationSequence into one ProcedureDeclaration that replaces
                    // any earlier value.
                    global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.SymbolReference.MethodChoice> source = @this.ParseMethods(current.Value);
                    IEnumerable<global::Vallavan.SymbolReference.MethodChoice> enumerable = source;
                    procedures = global::Vallavan.Syntax.Extensions.ToProcedureDeclarationSequence(global::Vallavan.SymbolReference.MethodChoice.SelectProcedures(enumerable));
                }
                else if (global::System.String.Equals("Events", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // Events go through the same path as Methods, using ParseEvents, SelectEvents
                    // and ToEventDeclarationSequence to produce one EventDeclaration.
                    global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.SymbolReference.MethodChoice> source = @this.ParseEvents(current.Value);
                    IEnumerable<global::Vallavan.SymbolReference.MethodChoice> enumerable = source;
                    events = global::Vallavan.Syntax.Extensions.ToEventDeclarationSequence(global::Vallavan.SymbolReference.MethodChoice.SelectEvents(enumerable));
                }
                else
                {
                    // Any key not matched above is passed on with the "ControlAddIn" label.
                    @this.unhandledProperty("ControlAddIn", current);
                }
            }
            // The body is a System.Tuple with the members in the order properties, procedures,
            // events. That is the shape NewControlAddIn takes as its second argument.
            global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration> tuple = new global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration>(properties, procedures, events);
            // Throws here if no Name key was present, because objectName.Value is read on
            // ValueNone.
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewControlAddIn(objectName.Value, tuple, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Builds an enum object. It collects the enum values, the properties and the list of
    /// interfaces the enum implements.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumTypeParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
    {
        /// <summary>
        /// The parser supplying ParseEnumValues, ParseProperties, ParseStringArray and
        /// unhandledProperty.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

        /// <summary>
        /// The JSON object describing one enum.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement element;
        internal EnumTypeParseStep(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        /// <summary>
        /// Id and Name are required, because both are read with Value at the end. Values,
        /// Properties and ImplementedInterfaces are optional and fall back to their empty defaults.
        /// Duplicate keys keep the last value.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
            // EnumValueEmpty lets an enum without a Values key still build.
            global::Vallavan.Syntax.EnumValue enumValues = global::Vallavan.Syntax.EnumValue.EnumValueEmpty;
            // Starts as the empty F# list, so an enum that implements nothing passes an empty list
            // to NewEnum.
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference> implementedInterfaces = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference>.Empty;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> members = element.EnumerateObject();
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = members.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                string name = current.Name;
                if (global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                    continue;
                }
                if (global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                if (global::System.String.Equals("Values", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // ParseEnumValues converts the whole Values array into one EnumValue node.
                    enumValues = @this.ParseEnumValues(current.Value);
                    continue;
                }
                if (global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    properties = @this.ParseProperties(current.Value);
                    continue;
                }
                if (global::System.String.Equals("ImplementedInterfaces", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // Each string in the array becomes an Interface-typed name reference through
                    // NameToObjectReference.Instance. ToList iterates the returned sequence, so
                    // every conversion runs here rather than later. For example, ["IFoo","IBar"]
                    // gives a two-element list of Interface references in array order.
                    implementedInterfaces = SeqModule.ToList<global::Vallavan.Syntax.ObjectReference>(@this.ParseStringArray<global::Vallavan.Syntax.ObjectReference>(current.Value, NameToObjectReference.Instance));
                    continue;
                }
                if (global::System.String.Equals("ReferenceSourceFileName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Any key not matched above is passed on with the "EnumType" label.
                @this.unhandledProperty("EnumType", current);
            }
            // The body pairs properties with enum values, in that order, which is the tuple shape
            // NewEnum and NewEnumExtension both take.
            global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.EnumValue> body = new global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.EnumValue>(properties, enumValues);
            // The implemented interfaces are passed separately from the body tuple, between the
            // name and the body.
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewEnum(id.Value, objectName.Value, implementedInterfaces, body, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Maps an interface name string to an ObjectReference typed as Interface, with a single-part
    /// qualified name. It holds no state, so the one shared Instance is used everywhere.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NameToObjectReference : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Vallavan.Syntax.ObjectReference>
    {
        /// <summary>
        /// A single shared instance, used as the mapping function by the enum step.
        /// </summary>
        internal static readonly NameToObjectReference Instance = new NameToObjectReference();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal NameToObjectReference()
        {
        }

        /// <summary>
        /// For example, "IFoo" becomes ObjectReference(Interface,
        /// NameReference(QualifiedName(["IFoo"]))). The name is interned, and the identifier gets
        /// an all-zero Position.
        /// </summary>
        public override global::Vallavan.Syntax.ObjectReference Invoke(string name)
        {
            global::Vallavan.Syntax.ObjectType specificType = global::Vallavan.Syntax.ObjectType.Interface;
            global::Vallavan.Syntax.Identifier identifier = new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(name), new global::Vallavan.Syntax.Position(0, 0, 0, 0));
            return new global::Vallavan.Syntax.ObjectReference(specificType, global::Vallavan.Syntax.Reference.NewNameReference(new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create(identifier))));
        }
    }

    /// <summary>
    /// Builds an enum extension object. It records the extended enum and the added values.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnumExtensionTypeParseStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
    {
        /// <summary>
        /// The parser supplying ParseEnumValues and unhandledProperty.
        /// </summary>
        public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

        /// <summary>
        /// The JSON object describing one enum extension.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement element;
        internal EnumExtensionTypeParseStep(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        /// <summary>
        /// Id, Name and TargetObject are required, because each is read with Value at the end.
        /// Unlike the enum step, there is no Properties or ImplementedInterfaces branch, so those
        /// keys reach unhandledProperty with the "EnumExtensionType" label.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            global::Microsoft.FSharp.Core.FSharpValueOption<string> objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            // Stays ValueNone until a TargetObject key is seen.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference> targetObject = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference>.ValueNone;
            global::Vallavan.Syntax.EnumValue enumValues = global::Vallavan.Syntax.EnumValue.EnumValueEmpty;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> members = element.EnumerateObject();
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = members.GetEnumerator();
            while (enumerator.MoveNext())
            {
                global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                string name = current.Name;
                if (global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                    continue;
                }
                if (global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    objectName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                    continue;
                }
                if (global::System.String.Equals("TargetObject", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // The target name becomes a one-part NameReference typed as Enum. For example,
                    // "Color" yields ObjectReference(Enum, NameReference(["Color"])), with an
                    // all-zero Position on its identifier.
                    string value = current.Value.GetString();
                    global::Vallavan.Syntax.ObjectType specificType = global::Vallavan.Syntax.ObjectType.Enum;
                    global::Vallavan.Syntax.Identifier targetName = new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(value), new global::Vallavan.Syntax.Position(0, 0, 0, 0));
                    targetObject = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObjectReference>.NewValueSome(new global::Vallavan.Syntax.ObjectReference(specificType, global::Vallavan.Syntax.Reference.NewNameReference(new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create(targetName)))));
                    continue;
                }
                if (global::System.String.Equals("Values", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    // ParseEnumValues converts the whole Values array, and a later Values key
                    // replaces an earlier one.
                    enumValues = @this.ParseEnumValues(current.Value);
                    continue;
                }
                if (global::System.String.Equals("ReferenceSourceFileName", name, global::System.StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                @this.unhandledProperty("EnumExtensionType", current);
            }
            // An enum extension always gets PropertyEmpty here. The body therefore keeps the same
            // property-and-values tuple shape as an enum.
            global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
            global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.EnumValue> body = new global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.EnumValue>(properties, enumValues);
            // The target reference sits between the name and the body in the NewEnumExtension
            // arguments.
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewEnumExtension(id.Value, objectName.Value, targetObject.Value, body, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Maps every element of a JSON array through a caller-supplied parse function, deferring the
    /// work until the sequence is enumerated.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ArrayParseStep<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<T>>
    {
        /// <summary>
        /// The JSON array whose elements are mapped.
        /// </summary>
        public global::Vallavan.Basis.JsonPositionedElement array;

        /// <summary>
        /// The function applied to each array element.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, T> parse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ArrayParseStep(global::Vallavan.Basis.JsonPositionedElement array, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, T> parse)
        {
            this.array = array;
            this.parse = parse;
        }

        /// <summary>
        /// EnumerateArray is called when Invoke runs, but SeqModule.Map is lazy. Parse therefore
        /// runs only while the returned sequence is enumerated, and again on each new enumeration.
        /// For example, the array [a, b] yields parse(a), then parse(b).
        /// </summary>
        public override global::System.Collections.Generic.IEnumerable<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedElement> source = array.EnumerateArray();
            return SeqModule.Map<global::Vallavan.Basis.JsonPositionedElement, T>(parse, source);
        }
    }

    /// <summary>
    /// Maps a JSON array of integers through a caller-supplied function from int to T.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntArrayParseStep<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<T>>
    {
        public global::Vallavan.Basis.JsonPositionedElement array;

        /// <summary>
        /// The function applied to each integer after it is read from the array.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<int, T> parse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal IntArrayParseStep(global::Vallavan.Basis.JsonPositionedElement array, global::Microsoft.FSharp.Core.FSharpFunc<int, T> parse)
        {
            this.array = array;
            this.parse = parse;
        }

        /// <summary>
        /// There are two lazy stages: ElementToInt reads each element as an int, then parse maps
        /// that int to T. For [3, 7] the result yields parse(3), then parse(7). Any exception from
        /// GetInt32 surfaces during enumeration rather than in Invoke.
        /// </summary>
        public override global::System.Collections.Generic.IEnumerable<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpFunc<int, T> mapping = parse;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedElement> source = array.EnumerateArray();
            global::System.Collections.Generic.IEnumerable<int> values = SeqModule.Map<global::Vallavan.Basis.JsonPositionedElement, int>(ElementToInt.Instance, source);
            return SeqModule.Map<int, T>(mapping, values);
        }
    }

    /// <summary>
    /// Reads one JSON element as an int. It is stateless and is shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElementToInt : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, int>
    {
        internal static readonly ElementToInt Instance = new ElementToInt();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ElementToInt()
        {
        }

        /// <summary>
        /// This is the first stage of IntArrayParseStep, applied to each array element in turn.
        /// </summary>
        public override int Invoke(global::Vallavan.Basis.JsonPositionedElement elem)
        {
            return elem.GetInt32();
        }
    }

    /// <summary>
    /// Maps a JSON array of strings through a caller-supplied function from string to T.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringArrayParseStep<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<T>>
    {
        public global::Vallavan.Basis.JsonPositionedElement array;

        /// <summary>
        /// The function applied to each string after it is read from the array.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<string, T> parse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StringArrayParseStep(global::Vallavan.Basis.JsonPositionedElement array, global::Microsoft.FSharp.Core.FSharpFunc<string, T> parse)
        {
            this.array = array;
            this.parse = parse;
        }

        /// <summary>
        /// Same two-stage lazy pattern as the integer variant: ElementToString reads each element,
        /// then parse converts the string. Nothing is read from the array until the result is
        /// enumerated.
        /// </summary>
        public override global::System.Collections.Generic.IEnumerable<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpFunc<string, T> mapping = parse;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedElement> source = array.EnumerateArray();
            global::System.Collections.Generic.IEnumerable<string> values = SeqModule.Map<global::Vallavan.Basis.JsonPositionedElement, string>(ElementToString.Instance, source);
            return SeqModule.Map<string, T>(mapping, values);
        }
    }

    /// <summary>
    /// Reads one JSON element as a string. It is stateless and is shared through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElementToString : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, string>
    {
        internal static readonly ElementToString Instance = new ElementToString();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ElementToString()
        {
        }

        /// <summary>
        /// This is the first stage of StringArrayParseStep. It returns whatever GetString yields
        /// for the element.
        /// </summary>
        public override string Invoke(global::Vallavan.Basis.JsonPositionedElement elem)
        {
            return elem.GetString();
        }
    }

    /// <summary>
    /// Maps a JSON array of strings while keeping each string paired with its position, for parse
    /// functions that need the location as well as the text.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PositionedStringArrayParseStep<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<T>>
    {
        public global::Vallavan.Basis.JsonPositionedElement array;

        /// <summary>
        /// The function applied to each positioned string.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedValue<string>, T> parse;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PositionedStringArrayParseStep(global::Vallavan.Basis.JsonPositionedElement array, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedValue<string>, T> parse)
        {
            this.array = array;
            this.parse = parse;
        }

        /// <summary>
        /// ElementToPositionedString wraps each element as a JsonPositionedValue&lt;string&gt;,
        /// then parse maps it to T. Both stages are lazy, and array order is preserved.
        /// </summary>
        public override global::System.Collections.Generic.IEnumerable<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedValue<string>, T> mapping = parse;
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedElement> source = array.EnumerateArray();
            global::System.Collections.Generic.IEnumerable<global::Vallavan.Basis.JsonPositionedValue<string>> values = SeqModule.Map<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Basis.JsonPositionedValue<string>>(ElementToPositionedString.Instance, source);
            return SeqModule.Map<global::Vallavan.Basis.JsonPositionedValue<string>, T>(mapping, values);
        }
    }

    /// <summary>
    /// Reads one JSON element as a string together with its position. It is stateless and is shared
    /// through Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ElementToPositionedString : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Basis.JsonPositionedValue<string>>
    {
        internal static readonly ElementToPositionedString Instance = new ElementToPositionedString();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ElementToPositionedString()
        {
        }

        /// <summary>
        /// This is the first stage of PositionedStringArrayParseStep, delegating to
        /// GetPositionedString on the element.
        /// </summary>
        public override global::Vallavan.Basis.JsonPositionedValue<string> Invoke(global::Vallavan.Basis.JsonPositionedElement elem)
        {
            return elem.GetPositionedString();
        }
    }
}
