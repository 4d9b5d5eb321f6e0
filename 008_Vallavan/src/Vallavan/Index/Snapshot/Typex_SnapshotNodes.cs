/*
 * Reads typed values out of the property lists of index snapshot nodes. Most lookups reverse the
 * node's Properties and pass an FSharpFunc picker to SeqModule.TryPick, so the last property that
 * yields a value wins. PropertySet instead scans its list from the front. Each picker class wraps
 * one Vallavan.Syntax.Extensions selector and carries the requested name; pickers that need no
 * name are cached as one static instance per TInfo. The boolean, obsolete-state and id-reference
 * helpers are built from these single lookups, and absence is reported as a null (None) option.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// Typed extension helpers over <see cref="IMetaContainerIndexNode{Info}"/> for typed property lookups.
/// </summary>
[AutoOpen]
public static class Typex_SnapshotNodes
{
    /// <summary>
    /// The identifier is read through IDeclarationIndexNode and paired with the td of the
    /// variable's typ. The parameter and field forms below work the same way, using ParameterType
    /// and TypeDefinitionNode respectively.
    /// </summary>
    public static Vallavan.Syntax.TypedIdentifier VariableToTypedIdentifier<TInfo>(this Vallavan.Index.Snapshot.VariableIndexNode<TInfo> x) => new Vallavan.Syntax.TypedIdentifier(((IDeclarationIndexNode<TInfo>)x).Identifier, x.typ.td);

    public static Vallavan.Syntax.TypedIdentifier ParameterToTypedIdentifier<TInfo>(this Vallavan.Index.Snapshot.ParameterIndexNode<TInfo> x) => new Vallavan.Syntax.TypedIdentifier(((IDeclarationIndexNode<TInfo>)x).Identifier, x.ParameterType.td);

    /// <summary>
    /// Returns the bare identifier, with no type attached.
    /// </summary>
    public static Vallavan.Syntax.Identifier FieldIdentifier<TInfo>(this Vallavan.Index.Snapshot.FieldIndexNode<TInfo> x) => ((IDeclarationIndexNode<TInfo>)x).Identifier;

    public static Vallavan.Syntax.TypedIdentifier FieldToTypedIdentifier<TInfo>(this Vallavan.Index.Snapshot.FieldIndexNode<TInfo> x) => new Vallavan.Syntax.TypedIdentifier(((IDeclarationIndexNode<TInfo>)x).Identifier, x.TypeDefinitionNode.td);

    /// <summary>
    /// The list is passed in as it is, without being reversed.
    /// </summary>
    public static PropertySet<TInfo> GetPropertySet<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> x) => new PropertySet<TInfo>(x.Properties);

    /// <summary>
    /// This is the general form of the Find helpers. The caller's picker sees the properties from
    /// last to first, and the first Some it returns is the result. The result is None when the list
    /// is empty or nothing matches.
    /// </summary>
    public static FSharpOption<TResult> TryPickProperty<TInfo, TResult>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> @this, FSharpFunc<Vallavan.Index.Snapshot.PropertyIndexNode<TInfo>, FSharpOption<TResult>> picker) => SeqModule.TryPick(picker, SeqModule.Reverse(@this.Properties));

    /// <summary>
    /// Example: with properties A = 1 and then A = 2, the reversed sequence presents A = 2 first,
    /// so the result is Some 2.
    /// </summary>
    public static FSharpOption<int> FindIntegerProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> property_holder, string name) => SeqModule.TryPick(new IntegerNamePicker<TInfo>(name), SeqModule.Reverse(property_holder.Properties));

    public static FSharpOption<string> FindStringProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> property_holder, string name) => SeqModule.TryPick(new StringNamePicker<TInfo>(name), SeqModule.Reverse(property_holder.Properties));

    /// <summary>
    /// Selects through TrySelectIdentifierPropertyNameByName, whereas FindStringProperty uses
    /// TrySelectStringPropertyByName.
    /// </summary>
    public static FSharpOption<string> FindStringValueProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> property_holder, string name) => SeqModule.TryPick(new StringValuePropertyPicker<TInfo>(name), SeqModule.Reverse(property_holder.Properties));

    public static FSharpOption<Vallavan.Syntax.Expression> FindExpressionProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> property_holder, string name) => SeqModule.TryPick(new ExpressionPropertyPicker<TInfo>(name), SeqModule.Reverse(property_holder.Properties));

    public static FSharpOption<Vallavan.Syntax.ObjectReference> FindObjectReferenceProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> property_holder, string name) => SeqModule.TryPick(new ObjectReferenceNamePicker<TInfo>(name), SeqModule.Reverse(property_holder.Properties));

    /// <summary>
    /// Takes the calc formula from the last property that holds one, whatever its name. No name is
    /// involved, so the shared picker instance is used.
    /// </summary>
    public static FSharpOption<Vallavan.Syntax.CalcFormula> FindCalcFormula<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> self) => SeqModule.TryPick(CalcFormulaPicker<TInfo>.Instance, SeqModule.Reverse(self.Properties));

    /// <summary>
    /// Uses the named-expression selector rather than the expression-property selector used by
    /// FindExpressionProperty. TryGetObsoleteState reads through this one.
    /// </summary>
    public static FSharpOption<Vallavan.Syntax.Expression> FindNamedExpression<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> @this, string name) => SeqModule.TryPick(new NamedExpressionPicker<TInfo>(name), SeqModule.Reverse(@this.Properties));

    /// <summary>
    /// Two property forms are accepted. The first is an expression property holding the True or
    /// False literal, checked first. The second is a boolean property, checked only when the first
    /// yields no literal. Each form is searched last-first on its own, so a literal expression wins
    /// even when a boolean property with the same name appears after it.
    /// </summary>
    public static FSharpOption<bool> TryGetBooleanProperty<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> @this, string name) {
        FSharpOption<Vallavan.Syntax.Expression> expression = @this.FindExpressionProperty(name);
        // A null option here is F# None, meaning no expression property with this name was found.
        if (expression != null) {
            switch (expression.Value.Tag) {
                case Vallavan.Syntax.Expression.Tags.False:
                    return FSharpOption<bool>.Some(false);
                case Vallavan.Syntax.Expression.Tags.True:
                    return FSharpOption<bool>.Some(true);
            }
        }
        // Reached when the expression form is missing or is neither the True nor the False
        // literal. The property is then looked up again by name and read as a boolean property.
        // The result is null if that form is not present either.
        FSharpOption<Vallavan.Syntax.Property> property = SeqModule.TryPick(new PropertyPicker<TInfo>(name), SeqModule.Reverse(@this.Properties));
        if (property == null) {
            return null;
        }
        // A property with this name that has some other form also gives null.
        if (property.Value.IsBooleanProperty) {
            Vallavan.Syntax.Property.BooleanProperty bool_prp_value = (Vallavan.Syntax.Property.BooleanProperty)property.Value;
            // In the BooleanProperty tuple, Item1 is the identifier, Item2 is the bool value and
            // Item3 holds the positions.
            System.ValueTuple<Vallavan.Syntax.Identifier, bool, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> bool_prp_item = bool_prp_value.Item;
            return FSharpOption<bool>.Some(bool_prp_item.Item2);
        }
        return null;
    }

    /// <summary>
    /// The result may be Some false, Some true or None. No default is applied, so the caller
    /// decides what a missing Enabled property means.
    /// </summary>
    public static FSharpOption<bool> IsEnabled<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> self) => self.TryGetBooleanProperty("Enabled");

    /// <summary>
    /// Reads only an ObsoleteState named expression whose value is a bare identifier. That
    /// identifier's name goes to ObsoleteState.TryParse, so any other expression kind, or a name
    /// that does not parse, gives ValueNone. Unlike the other helpers, the result is a value
    /// option.
    /// </summary>
    public static FSharpValueOption<Vallavan.Syntax.ObsoleteState> TryGetObsoleteState<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> self) {
        FSharpOption<Vallavan.Syntax.Expression> expression = self.FindNamedExpression("ObsoleteState");
        if (expression != null && expression.Value is Vallavan.Syntax.Expression.Identifier identifier_expression) {
            return Vallavan.Syntax.ObsoleteState.TryParse(identifier_expression.Item.Name);
        }
        return FSharpValueOption<Vallavan.Syntax.ObsoleteState>.ValueNone;
    }

    /// <summary>
    /// Falls back to ObsoleteState.No in every case where TryGetObsoleteState gives ValueNone.
    /// </summary>
    public static Vallavan.Syntax.ObsoleteState GetObsoleteState<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> self) {
        FSharpValueOption<Vallavan.Syntax.ObsoleteState> state = self.TryGetObsoleteState();
        return state.IsSome ? state.Value : Vallavan.Syntax.ObsoleteState.No;
    }

    /// <summary>
    /// The string value and the integer value are searched independently, each from the last
    /// property that holds one, so the two can come from different properties. Both must be found.
    /// The text, together with an IdReference built from the integer, then goes to
    /// Typex_ObjectReference.TryCreate, and its option result is returned as it is.
    /// </summary>
    public static FSharpOption<Vallavan.Syntax.ObjectReference> BuildIdObjectReference<TInfo>(this Vallavan.Index.Snapshot.IMetaContainerIndexNode<TInfo> self) {
        FSharpOption<string> text_value = SeqModule.TryPick(StringValuePicker<TInfo>.Instance, SeqModule.Reverse(self.Properties));
        FSharpOption<int> integer_value = SeqModule.TryPick(IntegerValuePicker<TInfo>.Instance, SeqModule.Reverse(self.Properties));
        // If either value is missing, null (None) is returned without calling TryCreate.
        if (text_value == null || integer_value == null) {
            return null;
        }
        return Vallavan.Syntax.Typex_ObjectReference.TryCreate(text_value.Value, Vallavan.Syntax.Reference.NewIdReference(integer_value.Value));
    }

    /// <summary>
    /// Holds a property list for lookups by name. Because the list is not reversed, a name declared
    /// twice yields its first occurrence here, while the Find helpers above yield the last one.
    /// </summary>
    public sealed class PropertySet<TInfo>
    {
        /// <summary>
        /// This is the list exactly as it was passed to the constructor, and each lookup scans it
        /// from the front.
        /// </summary>
        internal FSharpList<PropertyIndexNode<TInfo>> properties;

        public PropertySet(FSharpList<PropertyIndexNode<TInfo>> properties) {
            this.properties = properties;
        }

        /// <summary>
        /// Uses the same selector as FindIntegerProperty; only the search order differs.
        /// </summary>
        public FSharpOption<int> TryFindIntegerProperty(string name) => SeqModule.TryPick(new IntegerPropertyPicker<TInfo>(name), properties);

        public FSharpOption<string> TryFindStringProperty(string name) => SeqModule.TryPick(new StringPropertyPicker<TInfo>(name), properties);

        public FSharpOption<Vallavan.Syntax.ObjectReference> TryFindObjectReferenceProperty(string name) => SeqModule.TryPick(new ObjectReferencePropertyPicker<TInfo>(name), properties);
    }

    /// <summary>
    /// Each picker below subclasses FSharpFunc so it can be passed straight to SeqModule.TryPick.
    /// Invoke runs on one property at a time until a call returns Some.
    /// </summary>
    internal sealed class IntegerPropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<int>>
    {
        public string name;
        internal IntegerPropertyPicker(string name) {
            this.name = name;
        }
        /// <summary>
        /// The selector is given the property's syntax node, not the index node itself.
        /// </summary>
        public override FSharpOption<int> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TryGetPropertyByName(property.node, name);
    }

    internal sealed class StringPropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<string>>
    {
        public string name;
        internal StringPropertyPicker(string name) {
            this.name = name;
        }
        public override FSharpOption<string> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectStringPropertyByName(property.node, name);
    }

    internal sealed class ObjectReferencePropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.ObjectReference>>
    {
        public string name;
        internal ObjectReferencePropertyPicker(string name) {
            this.name = name;
        }
        public override FSharpOption<Vallavan.Syntax.ObjectReference> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectObjectReferencePropertyByName(property.node, name);
    }

    /// <summary>
    /// Calls the same selector as IntegerPropertyPicker. This one serves FindIntegerProperty, and
    /// that one serves PropertySet.
    /// </summary>
    internal sealed class IntegerNamePicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<int>>
    {
        public string name;
        internal IntegerNamePicker(string name) {
            this.name = name;
        }
        public override FSharpOption<int> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TryGetPropertyByName(property.node, name);
    }

    internal sealed class StringNamePicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<string>>
    {
        public string name;
        internal StringNamePicker(string name) {
            this.name = name;
        }
        public override FSharpOption<string> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectStringPropertyByName(property.node, name);
    }

    internal sealed class StringValuePropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<string>>
    {
        public string name;
        internal StringValuePropertyPicker(string name) {
            this.name = name;
        }
        /// <summary>
        /// Returns the text that the identifier-name selector gives for the named property.
        /// </summary>
        public override FSharpOption<string> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectIdentifierPropertyNameByName(property.node, name);
    }

    internal sealed class ExpressionPropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.Expression>>
    {
        public string name;
        internal ExpressionPropertyPicker(string name) {
            this.name = name;
        }
        public override FSharpOption<Vallavan.Syntax.Expression> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectExpressionPropertyByName(property.node, name);
    }

    internal sealed class ObjectReferenceNamePicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.ObjectReference>>
    {
        public string name;
        internal ObjectReferenceNamePicker(string name) {
            this.name = name;
        }
        public override FSharpOption<Vallavan.Syntax.ObjectReference> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectObjectReferencePropertyByName(property.node, name);
    }

    internal sealed class CalcFormulaPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.CalcFormula>>
    {
        /// <summary>
        /// A single shared instance per TInfo is enough, because this picker holds no name or other
        /// state.
        /// </summary>
        internal static readonly CalcFormulaPicker<TInfo> Instance = new CalcFormulaPicker<TInfo>();
        internal CalcFormulaPicker() {
        }
        public override FSharpOption<Vallavan.Syntax.CalcFormula> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectCalcFormulaProperty(property.node);
    }

    internal sealed class NamedExpressionPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.Expression>>
    {
        public string name;
        internal NamedExpressionPicker(string name) {
            this.name = name;
        }
        /// <summary>
        /// Feeds FindNamedExpression, and through it the ObsoleteState lookup.
        /// </summary>
        public override FSharpOption<Vallavan.Syntax.Expression> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectNamedExpressionByName(property.node, name);
    }

    /// <summary>
    /// Returns the whole Property, so TryGetBooleanProperty can check whether it is a
    /// BooleanProperty.
    /// </summary>
    internal sealed class PropertyPicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<Vallavan.Syntax.Property>>
    {
        public string name;
        internal PropertyPicker(string name) {
            this.name = name;
        }
        public override FSharpOption<Vallavan.Syntax.Property> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectPropertyByName(property.node, name);
    }

    internal sealed class StringValuePicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<string>>
    {
        /// <summary>
        /// Shared and stateless like CalcFormulaPicker. It matches any property with a string
        /// value, regardless of the property's name.
        /// </summary>
        internal static readonly StringValuePicker<TInfo> Instance = new StringValuePicker<TInfo>();
        internal StringValuePicker() {
        }
        public override FSharpOption<string> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectStringValue(property.node);
    }

    internal sealed class IntegerValuePicker<TInfo> : FSharpFunc<PropertyIndexNode<TInfo>, FSharpOption<int>>
    {
        /// <summary>
        /// Shared and stateless. It matches any property with an integer value;
        /// BuildIdObjectReference relies on this to find the id number.
        /// </summary>
        internal static readonly IntegerValuePicker<TInfo> Instance = new IntegerValuePicker<TInfo>();
        internal IntegerValuePicker() {
        }
        public override FSharpOption<int> Invoke(PropertyIndexNode<TInfo> property) => Vallavan.Syntax.Extensions.TrySelectIntegerValue(property.node);
    }
}
