/*
 * Bundles seven read-only lookup tables that map table and field dispatch keys to int node values,
 * and resolves a field-level node from a runtime node name. TryFindFieldLevelNode first turns the
 * name into a NodeLabel and the symbol into one basis object index. It then queries either the
 * field validation table or the field event table, and returns ValueNone as soon as any step
 * fails. Equality compares all seven tables in field order, and hashing is delegated to
 * DispatchIndexHelpers. Because the tables are frozen and set only by the constructor, an instance
 * does not change after it is built.
 */
using System;
using System.Collections.Frozen;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using App.Comparison;
using Vallavan.Workspace;
using Vallavan.Syntax;
using Vallavan.Semantics;
using Vallavan.Index;

namespace Vallavan.Graph
{
    /// <summary>
    /// The F# record mapping marks the type as a record, so printing, equality and hashing treat
    /// its seven tables as the record's fields in the order given by the Field indices 0 to 6.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TableDispatchIndex : IEquatable<TableDispatchIndex>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Keyed by a plain int; the shown code only stores and compares this table, exposing it as
        /// Init.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<int, int> initMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<int, int> readMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<int, int> renameMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<TableManipulationDispatch, int> manipulationMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<TableFieldDispatch, int> fieldValidationMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<TableEvent, int> eventMap;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<TableFieldEvent, int> fieldEventMap;

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
        public FrozenDictionary<int, int> Init
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return initMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 1)]
        public FrozenDictionary<int, int> Read
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return readMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 2)]
        public FrozenDictionary<int, int> Rename
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return renameMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 3)]
        public FrozenDictionary<TableManipulationDispatch, int> Manipulation
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return manipulationMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 4)]
        public FrozenDictionary<TableFieldDispatch, int> FieldValidation
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return fieldValidationMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 5)]
        public FrozenDictionary<TableEvent, int> Event
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return eventMap;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(SourceConstructFlags.Field, 6)]
        public FrozenDictionary<TableFieldEvent, int> FieldEvent
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return fieldEventMap;
            }
        }

        /// <summary>
        /// DynamicDependency keeps every public and non-public field and property of this type when
        /// the app is trimmed, because %+A printing and structural comparison reach them by
        /// reflection.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.TableDispatchIndex))]
        public TableDispatchIndex(FrozenDictionary<int, int> init, FrozenDictionary<int, int> read, FrozenDictionary<int, int> rename, FrozenDictionary<TableManipulationDispatch, int> manipulation, FrozenDictionary<TableFieldDispatch, int> fieldValidation, FrozenDictionary<TableEvent, int> @event, FrozenDictionary<TableFieldEvent, int> fieldEvent)
        {
            // The references are stored as passed, with no null check, so a null table makes
            // lookups or equality on that table throw.
            initMap = init;
            readMap = read;
            renameMap = rename;
            manipulationMap = manipulation;
            fieldValidationMap = fieldValidation;
            eventMap = @event;
            fieldEventMap = fieldEvent;
        }

        public override string ToString()
        {
            // The %+A format prints the record with its field names and the contents of each
            // table.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.TableDispatchIndex, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.TableDispatchIndex, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.TableDispatchIndex>("%+A")).Invoke(this);
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            TableDispatchIndex? tableDispatchIndex;
            // Hashing is delegated to DispatchIndexHelpers with the caller's comparer, so it must
            // agree with the comparer-based Equals below for hash-based collections to work.
            return (tableDispatchIndex = this) != null ? DispatchIndexHelpers.GetTableDispatchHashCode(comp, tableDispatchIndex, null) : 0;
        }

        public sealed override int GetHashCode()
        {
            // The parameterless hash uses F#'s generic equality comparer, so it matches the
            // structural Equals overloads.
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(global::Vallavan.Graph.TableDispatchIndex? obj, global::System.Collections.IEqualityComparer comp)
        {
            TableDispatchIndex? tableDispatchIndex;
            // Tables are compared one by one with the supplied comparer in declaration order, and
            // the first mismatch stops the chain. A null obj gives false.
            return (tableDispatchIndex = this) != null ? (obj != null ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, initMap, obj.initMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, readMap, obj.readMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, renameMap, obj.renameMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<TableManipulationDispatch, int>>(comp, manipulationMap, obj.manipulationMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<TableFieldDispatch, int>>(comp, fieldValidationMap, obj.fieldValidationMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<TableEvent, int>>(comp, eventMap, obj.eventMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<TableFieldEvent, int>>(comp, fieldEventMap, obj.fieldEventMap) : false) : obj == null;
        }

        public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
        {
            TableDispatchIndex? tableDispatchIndex;
            // Any object that is not a TableDispatchIndex, including null, is unequal.
            return (tableDispatchIndex = obj as TableDispatchIndex) != null && Equals(tableDispatchIndex, comp);
        }

        public FSharpValueOption<int> TryFindFieldLevelNode(string runtimeNodeName, Identifier field, int objectSymbol, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols)
        {
            // The F# option returned by TryFind is null when no label has this name, which the
            // next check relies on.
            FSharpOption<NodeLabel> labelOption = SemanticMeta.nodeLabels.ByName.TryFind(runtimeNodeName);
            if (labelOption == null)
            {
                return FSharpValueOption<int>.ValueNone;
            }
            NodeLabel label = labelOption.Value;

            // The lookup continues only when the symbol resolves to exactly one basis object, as
            // the method name states; any other outcome comes back as ValueNone.
            FSharpValueOption<int> objectOption = symbols.TryExactlyOneBasisObject(objectSymbol);
            // Tag 0 is the ValueNone case of FSharpValueOption.
            if (objectOption.Tag == 0)
            {
                return FSharpValueOption<int>.ValueNone;
            }
            int objectIndex = objectOption.Item;

            int node;
            // Validation dispatch is checked before events, so this label never reaches the event
            // table even if the helper could map it.
            if (label == NodeLabel.TableFieldValidationDispatch)
            {
                // The field name is upper-cased invariantly before the lookup, so only keys stored
                // in upper case can match. For example, a field named "Amount" on object 7 is
                // looked up as (7, "AMOUNT").
                return fieldValidationMap.TryGetValue(new TableFieldDispatch(objectIndex, field.Name.ToUpperInvariant()), out node)
                    ? FSharpValueOption<int>.NewValueSome(node)
                    : FSharpValueOption<int>.ValueNone;
            }

            // Every other label is translated to a trigger event by the helper; a label with no
            // event mapping ends the lookup.
            FSharpValueOption<DatabaseTriggerEvent> eventOption = DispatchIndexHelpers.TryGetDatabaseTriggerEvent(label);
            // Tag 1 is the ValueSome case, so any other tag means no event.
            if (eventOption.Tag != 1)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            // The key is the object index, the upper-cased field name and the event together, so the same
            // field under two events gives two separate entries.
            return fieldEventMap.TryGetValue(new TableFieldEvent(objectIndex, field.Name.ToUpperInvariant(), eventOption.Item), out node)
                ? FSharpValueOption<int>.NewValueSome(node)
                : FSharpValueOption<int>.ValueNone;
        }

        public bool Equals(global::Vallavan.Graph.TableDispatchIndex? obj)
        {
            TableDispatchIndex? tableDispatchIndex;
            // This overload uses F#'s equivalence-relation equality (the ER variant) for each
            // table, again in declaration order with short-circuiting, and backs the IEquatable
            // implementation.
            return (tableDispatchIndex = this) != null ? (obj != null ? global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(initMap, obj.initMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(readMap, obj.readMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(renameMap, obj.renameMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<TableManipulationDispatch, int>>(manipulationMap, obj.manipulationMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<TableFieldDispatch, int>>(fieldValidationMap, obj.fieldValidationMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<TableEvent, int>>(eventMap, obj.eventMap) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<TableFieldEvent, int>>(fieldEventMap, obj.fieldEventMap) : false) : obj == null;
        }

        public sealed override bool Equals(object? obj)
        {
            TableDispatchIndex? tableDispatchIndex;
            // Delegates to the typed Equals above, so equal objects here also agree with the
            // parameterless GetHashCode.
            return (tableDispatchIndex = obj as TableDispatchIndex) != null && Equals(tableDispatchIndex);
        }
    }
}
