/*
 * Builds AlObject syntax nodes for one table extension or one page from positioned JSON symbol
 * elements. Each thunk is an F# function from Unit that holds the parser as @this and the JSON
 * object as element, and does all its work only when Invoke runs. Invoke makes one pass over the
 * object's properties and keeps the latest value for each recognised key in a local. It then
 * assembles the nested tuples the AlObject constructor expects. Array properties go through the
 * parser's generic ParseArray with small adapter closures, each forwarding every array element to
 * one Parse method on that same parser instance.
 */
namespace AlJsonParsing
{
    static partial class ParserClosures
    {
        internal sealed partial class TableExtensionThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
        {
            /// <summary>
            /// Walks the properties of one table extension JSON object, keeps the last value seen
            /// for each known key, and builds a TableExtension node from them.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Id and Name start as ValueNone and change only if the JSON has those keys, so
                // their Value reads at the end depend on both keys having appeared.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<string> name = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<string> tableName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                // Sections that are not optional start as their Empty cases, so a missing Methods,
                // Properties, Keys or Fields key still yields a usable node instead of null.
                global::Vallavan.Syntax.ProcedureDeclaration procedure = global::Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
                global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
                // An empty F# list, not null, so a table extension without Variables still passes
                // a valid list into the sections tuple.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations> variables = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>.Empty;
                global::Vallavan.Syntax.Key keys = global::Vallavan.Syntax.Key.KeyEmpty;
                // FieldGroups is the only table section held as an option, because the node stores
                // it as an option rather than as an always-present wrapper.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.FieldGroups> fieldGroups = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.FieldGroups>.ValueNone;
                global::Vallavan.Syntax.Field fields = global::Vallavan.Syntax.Field.FieldEmpty;
                // The object's properties are read once, in the order EnumerateObject returns
                // them; the loop below depends on that order only when a key repeats.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> enumerateObject = this.element.EnumerateObject();
                // The immutable array's enumerator is a struct and is advanced in place by
                // MoveNext, so it is held in a local rather than re-created.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = enumerateObject.GetEnumerator();
                try
                {
                    // Property names are matched case-insensitively; if a key repeats, the later
                    // occurrence overwrites the earlier one.
                    while (enumerator.MoveNext())
                    {
                        // The positioned property gives both the name used for dispatch and the
                        // Value element handed to the Parse methods.
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string item = current.Name;
                        // The names are tested one at a time, and the first match ends the chain;
                        // since all names differ, the order only decides how many comparisons an
                        // unknown key costs before it is reported.
                        bool flag = global::System.String.Equals("Id", item, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            // GetInt32 throws if Id is not a JSON number that fits in an int.
                            id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            // Name is stored exactly as GetString returns it, with no trimming or
                            // interning, unlike the TargetObject text, which is interned when the
                            // reference is built.
                            bool flag3 = global::System.String.Equals("Name", item, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag3)
                            {
                                name = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                            }
                            else
                            {
                                // The JSON key is TargetObject, but its value ends up in
                                // tableName, because for a table extension the target is always a
                                // table.
                                bool flag5 = global::System.String.Equals("TargetObject", item, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag5)
                                {
                                    tableName = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                                }
                                else
                                {
                                    // This test comes before Methods and the rest so the continue
                                    // skips every later check, including the unhandledProperty
                                    // call at the end of the chain.
                                    bool flag7 = global::System.String.Equals("ReferenceSourceFileName", item, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag7)
                                    {
                                        // ReferenceSourceFileName is skipped on purpose so that it
                                        // is not reported as unknown.
                                        continue;
                                    }
                                    // Methods is parsed into MethodChoice values first and only
                                    // then narrowed to procedures, so ParseMethods can be shared
                                    // with object kinds that keep other choices.
                                    bool flag9 = global::System.String.Equals("Methods", item, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag9)
                                    {
                                        // The F# list returned here is used directly as an
                                        // IEnumerable for SelectProcedures, with no copy.
                                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.SymbolReference.MethodChoice> methodChoices = this.@this.ParseMethods(current.Value);
                                        global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.MethodChoice> procedures = methodChoices;
                                        // Only the procedure choices from the parsed methods are
                                        // kept; any other kind of method choice is dropped by
                                        // SelectProcedures.
                                        procedure = global::Vallavan.Syntax.Extensions.ToProcedureDeclaration(global::Vallavan.SymbolReference.MethodChoice.SelectProcedures(procedures));
                                    }
                                    else
                                    {
                                        bool flag11 = global::System.String.Equals("Properties", item, global::System.StringComparison.OrdinalIgnoreCase);
                                        if (flag11)
                                        {
                                            // ParseProperties yields one Property value for the
                                            // whole object; if Properties appears twice, only the
                                            // second result is kept.
                                            properties = this.@this.ParseProperties(current.Value);
                                        }
                                        else
                                        {
                                            bool flag12 = global::System.String.Equals("Variables", item, global::System.StringComparison.OrdinalIgnoreCase);
                                            if (flag12)
                                            {
                                                // The variables list comes from ParseVariables
                                                // unchanged and goes into the sections tuple as the
                                                // first item.
                                                variables = this.@this.ParseVariables(current.Value);
                                            }
                                            else
                                            {
                                                bool flag13 = global::System.String.Equals("Keys", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                if (flag13)
                                                {
                                                    // The keys array is parsed element by element and
                                                    // then folded into one Key value; an absent Keys
                                                    // property leaves KeyEmpty.
                                                    global::Vallavan.Syntax.Key tupleArg = global::Vallavan.Syntax.Extensions.ToKeySequence(this.@this.ParseArray<global::Vallavan.Syntax.Key>(current.Value, new global::AlJsonParsing.ParserClosures.KeyParser(this.@this)));
                                                    // A second Keys property replaces this value
                                                    // completely; keys from two arrays are never merged.
                                                    keys = tupleArg;
                                                }
                                                else
                                                {
                                                    bool flag14 = global::System.String.Equals("FieldGroups", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                    if (flag14)
                                                    {
                                                        // Each FieldGroups element goes through
                                                        // FieldGroupParser, which calls ParseFieldGroup, and
                                                        // ToFieldGroupSequence folds the results into one
                                                        // FieldGroup; an empty JSON array still gives
                                                        // ValueSome after the wrapping below.
                                                        global::Vallavan.Syntax.FieldGroup tupleArg2 = global::Vallavan.Syntax.Extensions.ToFieldGroupSequence(this.@this.ParseArray<global::Vallavan.Syntax.FieldGroup>(current.Value, new global::AlJsonParsing.ParserClosures.FieldGroupParser(this.@this)));
                                                        // FieldGroups is wrapped with an empty position
                                                        // array, since positions are not available from the
                                                        // JSON symbols.
                                                        global::Vallavan.Syntax.FieldGroups tupleArg3 = global::Vallavan.Syntax.FieldGroups.NewFieldGroups(new global::System.ValueTuple<global::Vallavan.Syntax.FieldGroup, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(tupleArg2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
                                                        // Unlike fields and keys, field groups stay
                                                        // optional, so an absent property and an empty array
                                                        // can be told apart.
                                                        fieldGroups = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.FieldGroups>.NewValueSome(tupleArg3);
                                                    }
                                                    else
                                                    {
                                                        bool flag15 = global::System.String.Equals("Fields", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                        if (flag15)
                                                        {
                                                            // Fields are parsed and folded the same way as Keys,
                                                            // with FieldParser calling ParseField for each array
                                                            // element.
                                                            global::Vallavan.Syntax.Field tupleArg4 = global::Vallavan.Syntax.Extensions.ToFieldSequence(this.@this.ParseArray<global::Vallavan.Syntax.Field>(current.Value, new global::AlJsonParsing.ParserClosures.FieldParser(this.@this)));
                                                            fields = tupleArg4;
                                                        }
                                                        else
                                                        {
                                                            // Any name not matched above is passed to
                                                            // unhandledProperty with the object kind, so new
                                                            // JSON keys are reported rather than silently lost.
                                                            this.@this.unhandledProperty("TableExtension", current);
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
                finally
                {
                }
                // The sections tuple is ordered variables, procedures, events, positions; the
                // TableExtension constructor reads it by position, so this order must not change.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations> tupleArg5 = variables;
                global::Vallavan.Syntax.ProcedureDeclaration tupleArg6 = procedure;
                // Symbol JSON carries no event declarations, so the event slot is always empty
                // here.
                global::Vallavan.Syntax.EventDeclaration tupleArg7 = global::Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty;
                // This Position array is empty because the JSON does not say where the variable
                // and procedure sections start.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> tupleArg8 = global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty;
                // The sections tuple is nested as the last item of the outer tuple built below
                // rather than spread into it.
                global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>> tupleArg9 = new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(tupleArg5, tupleArg6, tupleArg7, tupleArg8);
                // Properties go in unchanged, which is PropertyEmpty when the JSON had no
                // Properties key.
                global::Vallavan.Syntax.Property tupleArg10 = properties;
                // Fields and Keys are always present in the node, even when empty; only field
                // groups are optional.
                global::Vallavan.Syntax.Fields tupleArg11 = global::Vallavan.Syntax.Fields.NewFields(new global::System.ValueTuple<global::Vallavan.Syntax.Field, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(fields, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
                // Keys is wrapped like Fields, with no positions, so a table extension with no
                // Keys key still gets a Keys node holding KeyEmpty.
                global::Vallavan.Syntax.Keys tupleArg12 = global::Vallavan.Syntax.Keys.NewKeys(new global::System.ValueTuple<global::Vallavan.Syntax.Key, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(keys, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
                // The node wants an FSharpOption, a reference type, while the loop used the struct
                // FSharpValueOption, so the value is converted here.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups> tupleArg13;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.FieldGroups> fsharpValueOption = fieldGroups;
                // Tag 1 is the ValueSome case of FSharpValueOption; a FieldGroups entry that never
                // appeared becomes null, which is how F# represents None for FSharpOption.
                if (fsharpValueOption.Tag == 1)
                {
                    // Item is read only on the ValueSome branch, where it is always set.
                    tupleArg13 = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>.Some(fsharpValueOption.Item);
                }
                else
                {
                    // Null stands for None here, so consumers see a missing FieldGroups section as
                    // absent rather than as an empty group list.
                    tupleArg13 = null;
                }
                // Outer tuple order is properties, fields, keys, optional field groups, then the
                // sections tuple; for example, an object with only Id, Name and TargetObject gives
                // PropertyEmpty, Fields of FieldEmpty, Keys of KeyEmpty, null, and the empty
                // sections.
                global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>> tupleArg14 = new global::System.Tuple<global::Vallavan.Syntax.Property, global::Vallavan.Syntax.Fields, global::Vallavan.Syntax.Keys, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.FieldGroups>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>(tupleArg10, tupleArg11, tupleArg12, tupleArg13, tupleArg9);
                // The reference is typed as Table no matter what the JSON holds, since
                // TargetObject of a table extension can only name a table.
                global::Vallavan.Syntax.ObjectType ot = global::Vallavan.Syntax.ObjectType.Table;
                // Value on a ValueNone option throws, so a table extension without a TargetObject
                // property fails here rather than returning ValueNone; the same holds for Id and
                // Name in the constructor call below.
                string value = tableName.Value;
                // objectReference is set once from tableName, so it is built only after the loop
                // has seen every property.
                global::Vallavan.Syntax.ObjectReference objectReference;
                // The target table is referenced by name only, run through
                // ReplaceSpecialCharacters, with an all-zero Position because the JSON gives no
                // source location for the name.
                global::Vallavan.Syntax.Identifier item2 = new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(value), new global::Vallavan.Syntax.Position(0, 0, 0, 0));
                // The qualified name holds exactly one identifier, so a dotted or namespaced
                // target is kept as one interned string and not split.
                objectReference = new global::Vallavan.Syntax.ObjectReference(ot, global::Vallavan.Syntax.Reference.NewNameReference(new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create<global::Vallavan.Syntax.Identifier>(item2))));
                // Worked trace: Id 50100, Name "Ext" and TargetObject "Customer" give ValueSome of
                // a TableExtension with id 50100, name "Ext", a Table name reference to
                // "Customer", the tuple above and the positions ElementPositions reads from the
                // whole object.
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewTableExtension(id.Value, name.Value, objectReference, tupleArg14, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element)));
            }
        }
        /// <summary>
        /// Adapter that lets the generic ParseArray call ParseKey on each array element.
        /// </summary>
        [global::System.Serializable]
        internal sealed class KeyParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.Key>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Built once per Keys array and reused by ParseArray for every element.
            /// </summary>
            internal KeyParser(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override global::Vallavan.Syntax.Key Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                // Keeps no state between calls, so the order and count of results follow the order
                // of elements ParseArray passes in.
                return this.@this.ParseKey(element);
            }
        }
        /// <summary>
        /// Adapter that lets ParseArray call ParseFieldGroup on each array element.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldGroupParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.FieldGroup>
        {
            /// <summary>
            /// The same parser that owns the calling thunk, so field groups are parsed with the
            /// same settings and reporting as the other sections.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Created fresh for each FieldGroups property, holding only the parser reference.
            /// </summary>
            internal FieldGroupParser(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override global::Vallavan.Syntax.FieldGroup Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                // Returns the ParseFieldGroup result unchanged; the folding into one FieldGroup
                // happens in the caller through ToFieldGroupSequence.
                return this.@this.ParseFieldGroup(element);
            }
        }
        /// <summary>
        /// Adapter that lets ParseArray call ParseField on each array element.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.Field>
        {
            /// <summary>
            /// Parser whose ParseField is used for each element of the Fields array.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Only stores the parser; no element is captured, because ParseArray supplies each
            /// element at call time.
            /// </summary>
            internal FieldParser(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override global::Vallavan.Syntax.Field Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                // Passes each element straight through, so any exception from ParseField stops the
                // whole Fields array and the page or table being built.
                return this.@this.ParseField(element);
            }
        }
        /// <summary>
        /// Walks the properties of one page JSON object and builds a Page node from the controls,
        /// actions, views and analysis views found there.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
        {
            /// <summary>
            /// Parser whose Parse methods and unhandledProperty are used while reading the page.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// The page's JSON object; it is both enumerated for properties and passed to
            /// ElementPositions for the node's positions.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            /// <summary>
            /// Only captures the two values, so constructing a PageThunk parses nothing until
            /// Invoke is called.
            /// </summary>
            internal PageThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Id and Name must both appear in the page JSON, since they are read with Value
                // when the node is built.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<string> name = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                global::Vallavan.Syntax.ProcedureDeclaration procedure = global::Vallavan.Syntax.ProcedureDeclaration.ProcedureDeclarationEmpty;
                global::Vallavan.Syntax.Property properties = global::Vallavan.Syntax.Property.PropertyEmpty;
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations> variables = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>.Empty;
                // Controls and actions start as their Empty cases, which the assembly code later
                // maps to None.
                global::Vallavan.Syntax.PageControlArea controls = global::Vallavan.Syntax.PageControlArea.PageControlAreaEmpty;
                global::Vallavan.Syntax.PageActionArea pageActions = global::Vallavan.Syntax.PageActionArea.PageActionAreaEmpty;
                // Views start as an empty F# list of view tuples, each tuple holding an
                // identifier, properties, an optional layout and positions.
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>> views = global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>.Empty;
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView> analysisViews = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.AnalysisView>.Empty;
                // As in the table extension, properties are enumerated once and in order, so a
                // repeated key takes the value of its last occurrence.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> enumerateObject = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = enumerateObject.GetEnumerator();
                try
                {
                    // The loop has no early exit apart from continue and exceptions, so every
                    // property is either stored, skipped or reported.
                    while (enumerator.MoveNext())
                    {
                        // Current gives the name for matching and the Value element given to the
                        // Parse methods.
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string item = current.Name;
                        // Keys are compared case-insensitively, and a repeated key overwrites the
                        // value taken from an earlier one.
                        bool flag = global::System.String.Equals("Id", item, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            // An Id that is not a suitable number raises an error here and stops
                            // the page build before any later property is read.
                            id = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            bool flag3 = global::System.String.Equals("Name", item, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag3)
                            {
                                // The page name is kept as the raw GetString result.
                                name = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                            }
                            else
                            {
                                // Checked before Methods so its continue bypasses every later test
                                // and the unhandledProperty call.
                                bool flag5 = global::System.String.Equals("ReferenceSourceFileName", item, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag5)
                                {
                                    // ReferenceSourceFileName carries nothing for the syntax tree
                                    // and is skipped so it is not reported.
                                    continue;
                                }
                                bool flag7 = global::System.String.Equals("Methods", item, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag7)
                                {
                                    // Methods become procedures exactly as for the table
                                    // extension: parse all choices, keep only the procedures, fold
                                    // them into one ProcedureDeclaration.
                                    global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.SymbolReference.MethodChoice> methodChoices = this.@this.ParseMethods(current.Value);
                                    global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.MethodChoice> procedures = methodChoices;
                                    procedure = global::Vallavan.Syntax.Extensions.ToProcedureDeclaration(global::Vallavan.SymbolReference.MethodChoice.SelectProcedures(procedures));
                                }
                                else
                                {
                                    bool flag9 = global::System.String.Equals("Properties", item, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag9)
                                    {
                                        // A repeated Properties key replaces the earlier parse
                                        // instead of adding to it.
                                        properties = this.@this.ParseProperties(current.Value);
                                    }
                                    else
                                    {
                                        bool flag10 = global::System.String.Equals("Variables", item, global::System.StringComparison.OrdinalIgnoreCase);
                                        if (flag10)
                                        {
                                            // Variables from a repeated key replace earlier ones
                                            // as well.
                                            variables = this.@this.ParseVariables(current.Value);
                                        }
                                        else
                                        {
                                            bool flag11 = global::System.String.Equals("Controls", item, global::System.StringComparison.OrdinalIgnoreCase);
                                            if (flag11)
                                            {
                                                // ParseControlAreas returns one PageControlArea for
                                                // the whole Controls value; its empty case means no
                                                // layout is built.
                                                controls = this.@this.ParseControlAreas(current.Value);
                                            }
                                            else
                                            {
                                                bool flag12 = global::System.String.Equals("Actions", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                if (flag12)
                                                {
                                                    // ParseActionAreas returns a PageActionArea, whose
                                                    // empty case later leads to no PageActions node.
                                                    pageActions = this.@this.ParseActionAreas(current.Value);
                                                }
                                                else
                                                {
                                                    bool flag13 = global::System.String.Equals("Views", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                    if (flag13)
                                                    {
                                                        // Views and analysis views come from ParseArray and
                                                        // are turned into F# lists, so they can be tested
                                                        // for emptiness through TailOrNull.
                                                        views = global::Microsoft.FSharp.Collections.SeqModule.ToList<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>(this.@this.ParseArray<global::System.Tuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageExtensionLayout>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>(current.Value, new global::AlJsonParsing.ParserClosures.ViewParser(this.@this)));
                                                    }
                                                    else
                                                    {
                                                        bool flag14 = global::System.String.Equals("AnalysisViews", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                        if (flag14)
                                                        {
                                                            // Each AnalysisViews element goes through
                                                            // AnalysisViewParser, which calls ParseAnalysisView,
                                                            // and the results are copied into an F# list in
                                                            // array order.
                                                            analysisViews = global::Microsoft.FSharp.Collections.SeqModule.ToList<global::Vallavan.Syntax.AnalysisView>(this.@this.ParseArray<global::Vallavan.Syntax.AnalysisView>(current.Value, new global::AlJsonParsing.ParserClosures.AnalysisViewParser(this.@this)));
                                                        }
                                                        else
                                                        {
                                                            // HasActionsV2 is known but carries nothing for the
                                                            // node.
                                                            bool flag15 = global::System.String.Equals("HasActionsV2", item, global::System.StringComparison.OrdinalIgnoreCase);
                                                            if (flag15)
                                                            {
                                                                // HasActionsV2 is accepted and ignored; it is
                                                                // checked last, so unknown names still reach the
                                                                // report below.
                                                                continue;
                                                            }
                                                            // Every other name is reported with the object kind
                                                            // "Page".
                                                            this.@this.unhandledProperty("Page", current);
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
                finally
                {
                }
                // The sections tuple has the same shape as for table extensions: variables,
                // procedures, an always-empty event slot, empty positions.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations> tupleArg = variables;
                global::Vallavan.Syntax.ProcedureDeclaration tupleArg2 = procedure;
                // Pages built from symbols have no event declarations, so this slot is always
                // empty.
                global::Vallavan.Syntax.EventDeclaration tupleArg3 = global::Vallavan.Syntax.EventDeclaration.EventDeclarationEmpty;
                // No section positions are recorded for pages either, since the JSON does not give
                // them.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> tupleArg4 = global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty;
                global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>> tupleArg5 = new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(tupleArg, tupleArg2, tupleArg3, tupleArg4);
                // Null is how FSharpOption represents None, so the null branches below produce
                // None for the node.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout> tupleArg6;
                // A page with no Controls property, or whose control areas parse to the empty
                // case, gets no layout at all rather than an empty layout.
                if (controls.IsPageControlAreaEmpty)
                {
                    // An empty control area becomes None, so consumers see no layout section
                    // rather than an empty one.
                    tupleArg6 = null;
                }
                else
                {
                    // Non-empty controls are wrapped in a PageLayout with no positions.
                    global::Vallavan.Syntax.PageLayout tupleArg7 = global::Vallavan.Syntax.PageLayout.NewPageLayout(new global::System.ValueTuple<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(controls, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
                    tupleArg6 = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>.Some(tupleArg7);
                }
                // The chosen layout option is passed on unchanged.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout> tupleArg8 = tupleArg6;
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions> tupleArg9;
                // As with controls, an empty action area is reported as None so that no empty
                // PageActions node is created.
                if (pageActions.IsPageActionAreaEmpty)
                {
                    tupleArg9 = null;
                }
                else
                {
                    // A non-empty action area is wrapped in PageActions with no positions, the
                    // same way controls are wrapped.
                    global::Vallavan.Syntax.PageActions tupleArg10 = global::Vallavan.Syntax.PageActions.NewPageActions(new global::System.ValueTuple<global::Vallavan.Syntax.PageActionArea, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(pageActions, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>.Empty));
                    tupleArg9 = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>.Some(tupleArg10);
                }
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions> tupleArg11 = tupleArg9;
                // Views and analysis views hold plain F# lists, so emptiness is tested on the list
                // and not through an Empty case.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews> tupleArg12;
                // An F# list is empty exactly when TailOrNull is null, so an empty or missing
                // Views array gives None instead of Some of an empty PageViews.
                if (views.TailOrNull == null)
                {
                    tupleArg12 = null;
                }
                else
                {
                    // PageViews takes the list itself, keeping the order in which the Views array
                    // listed the views.
                    global::Vallavan.Syntax.PageViews tupleArg13 = global::Vallavan.Syntax.PageViews.NewPageViews(views);
                    tupleArg12 = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews>.Some(tupleArg13);
                }
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews> tupleArg14 = tupleArg12;
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews> tupleArg15;
                // Same emptiness test as for views: no analysis views means None, never Some of an
                // empty list.
                if (analysisViews.TailOrNull == null)
                {
                    tupleArg15 = null;
                }
                else
                {
                    // Analysis views are wrapped without positions, preserving array order.
                    global::Vallavan.Syntax.AnalysisViews tupleArg16 = global::Vallavan.Syntax.AnalysisViews.NewAnalysisViews(analysisViews);
                    tupleArg15 = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews>.Some(tupleArg16);
                }
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews> tupleArg17 = tupleArg15;
                // The same sections tuple object is reused, so nothing is copied.
                global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>> tupleArg18 = tupleArg5;
                // Page tuple order is properties, layout, actions, views, analysis views, then the
                // sections tuple; for example, a page with only Id and Name gives PropertyEmpty,
                // four nulls and the empty sections.
                global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>> tupleArg19 = new global::System.Tuple<global::Vallavan.Syntax.Property, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageLayout>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageActions>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.PageViews>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.AnalysisViews>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Syntax.EventDeclaration, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>(properties, tupleArg8, tupleArg11, tupleArg14, tupleArg17, tupleArg18);
                // Id and Name are read with Value, so a page JSON object missing either one throws
                // instead of returning ValueNone, even though the return type allows it.
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>.NewValueSome(global::Vallavan.Syntax.AlObject.NewPage(id.Value, name.Value, tupleArg19, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element)));
            }
        }
        /// <summary>
        /// Adapter that lets ParseArray call ParseView for each element of the Views array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ViewParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>
        {
            /// <summary>
            /// Parser whose ParseView builds each entry of the Views list.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Holds only the parser; ParseArray supplies each view element.
            /// </summary>
            internal ViewParser(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override global::System.Tuple<Vallavan.Syntax.Identifier, Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                // The tuple from ParseView is returned as is, so its identifier, properties,
                // optional layout and positions become one entry of the page's views list.
                return this.@this.ParseView(element);
            }
        }
        /// <summary>
        /// Adapter that lets ParseArray call ParseAnalysisView for each element of the
        /// AnalysisViews array.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AnalysisViewParser : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.AnalysisView>
        {
            /// <summary>
            /// Parser whose ParseAnalysisView is used for each analysis view element.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Created once per AnalysisViews property and reused for every element of that array.
            /// </summary>
            internal AnalysisViewParser(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override global::Vallavan.Syntax.AnalysisView Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                // Passes the element through and returns the AnalysisView unchanged; the page
                // thunk later puts these values into a list.
                return this.@this.ParseAnalysisView(element);
            }
        }
        [global::System.Serializable]
        internal sealed partial class ObjectThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.AlObject>>
        {
            /// <summary>
            /// Parser captured when the thunk is created, the same way PageThunk captures its
            /// parser.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// The JSON element captured with the parser; it is kept for the lifetime of the thunk.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            /// <summary>
            /// The constructor only stores both values and does no parsing itself.
            /// </summary>
            internal ObjectThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
        }
    }
}
