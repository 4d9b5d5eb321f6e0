/*
 * Supplies the F# function values the symbol-JSON parser uses for report parts. They include
 * deferred steps (thunks) for a column list, a column, a rendering section, a layout, a label
 * list, a label, and the columns and data items a report extension adds. Each thunk captures the
 * parser and one JSON element and does nothing until it is invoked with unit. The small Func
 * classes adapt one parser method so ParseArray can apply it to array entries. The object-level
 * thunks walk the element's properties once, keep the last value per key and build the node
 * afterwards, and the mapper singletons wrap columns and data items into one element list.
 */
namespace AlJsonParsing
{
    internal static partial class ParserClosures
    {
        internal sealed partial class ColumnElementWrapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.ReportColumn, global::Vallavan.Syntax.ReportDataItemElement>
        {
            /// <summary>
            /// Wraps a column as a data-item element so columns and data items can share one
            /// element list; it holds no state, so a single shared instance is enough.
            /// </summary>
            public override global::Vallavan.Syntax.ReportDataItemElement Invoke(global::Vallavan.Syntax.ReportColumn rc)
            {
                // The wrap has two layers: ReportElement.NewColumn tags rc as a column, and
                // NewReportDataItemElement wraps that tag. ColumnElementMapper.Invoke builds
                // exactly the same value.
                return global::Vallavan.Syntax.ReportDataItemElement.NewReportDataItemElement(global::Vallavan.Syntax.ReportElement.NewColumn(rc));
            }

            /// <summary>
            /// Initialized inline when the type is first used. Invoke reads no fields, so sharing
            /// this one instance across calls carries nothing from one call to the next.
            /// </summary>
            internal static readonly global::AlJsonParsing.ParserClosures.ColumnElementWrapper Instance = new global::AlJsonParsing.ParserClosures.ColumnElementWrapper();
        }

        [global::System.Serializable]
        internal sealed class DataItemElementWrapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.ReportDataItem, global::Vallavan.Syntax.ReportDataItemElement>
        {
            /// <summary>
            /// Counterpart of the column wrapper for nested data items; it builds the same element
            /// shape with the DataItem case.
            /// </summary>
            public override global::Vallavan.Syntax.ReportDataItemElement Invoke(global::Vallavan.Syntax.ReportDataItem di)
            {
                return global::Vallavan.Syntax.ReportDataItemElement.NewReportDataItemElement(global::Vallavan.Syntax.ReportElement.NewDataItem(di));
            }

            /// <summary>
            /// Assigned only by the static constructor below and readonly afterwards, so every
            /// reader gets the same instance.
            /// </summary>
            internal static readonly global::AlJsonParsing.ParserClosures.DataItemElementWrapper Instance;

            /// <summary>
            /// An empty internal constructor. DebuggerNonUserCode lets the debugger step over it
            /// when only user code is shown.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemElementWrapper()
            {
            }

            /// <summary>
            /// An explicit static constructor runs once, right before the type is first accessed,
            /// so Instance is never read while still null.
            /// </summary>
            static DataItemElementWrapper()
            {
                global::AlJsonParsing.ParserClosures.DataItemElementWrapper.Instance = new global::AlJsonParsing.ParserClosures.DataItemElementWrapper();
            }
        }

        /// <summary>
        /// A deferred parse of a whole column array. It keeps the parser and the array element and
        /// produces ReportColumns only when it is invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseColumnsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.ReportColumns>
        {
            /// <summary>
            /// The parser whose helpers this deferred call uses; it must be set before Invoke runs.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON array whose entries are single columns. It is handed to ParseArray
            /// unchanged.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            /// <summary>
            /// Stores both arguments without checks, so a null parser or a wrong kind of element
            /// shows up only when Invoke runs.
            /// </summary>
            internal ParseColumnsThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            /// <summary>
            /// Runs when forced: parses every array element as a column and collects the results
            /// into ReportColumns.
            /// </summary>
            public override global::Vallavan.Syntax.ReportColumns Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Each call hands ParseArray a fresh ParseColumnFunc bound to the same parser, so
                // every entry is parsed by that parser's ParseReportColumn.
                // ToReportColumnsSequence then turns the results into the ReportColumns node.
                return global::Vallavan.Syntax.Extensions.ToReportColumnsSequence(this.@this.ParseArray<global::Vallavan.Syntax.ReportColumn>(this.element, new global::AlJsonParsing.ParserClosures.ParseColumnFunc(this.@this)));
            }
        }

        /// <summary>
        /// Adapts ParseReportColumn into an F# function value, so it can be passed where ParseArray
        /// expects a function from a positioned element to a column.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseColumnFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.ReportColumn>
        {
            /// <summary>
            /// The parser whose ParseReportColumn is called. The constructor sets it, and this
            /// class never changes it.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParseColumnFunc(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override global::Vallavan.Syntax.ReportColumn Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                return this.@this.ParseReportColumn(element);
            }
        }

        /// <summary>
        /// Builds one ReportColumn from a single JSON object when invoked. Only Name, Properties
        /// and the element's positions reach the result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportColumnThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.ReportColumn>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON object for one column, not the surrounding array. Its properties drive the
            /// loop in Invoke.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            internal ReportColumnThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            /// <summary>
            /// Works in one pass. Each recognized key fills a local accumulator, and a single
            /// constructor call after the loop builds the column, so the order of keys in the JSON
            /// does not change the result.
            /// </summary>
            public override global::Vallavan.Syntax.ReportColumn Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Stays ValueNone unless an Id key appears.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                // The name is kept as a positioned value, so the location read from the JSON
                // travels with the text into newId.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // Defaults to PropertyEmpty, so a column without a Properties key still builds.
                global::Vallavan.Syntax.Property propertyEmpty = global::Vallavan.Syntax.Property.PropertyEmpty;
                // EnumerateObject yields an ImmutableArray of positioned properties. Its struct
                // enumerator drives the while loop below without allocating an enumerator object.
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> immutableArray = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
                try
                {
                    // Each key is tested against the known names in turn. The first match handles
                    // it, and later tests for that key are skipped.
                    while (enumerator.MoveNext())
                    {
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string name = current.Name;
                        // Property names match without regard to case, so "id", "Id" and "ID" all
                        // land here; if a name repeats, the last occurrence wins.
                        bool flag = global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            // GetInt32 throws on a non-numeric Id, so a malformed Id aborts this
                            // column even though the parsed value is never used in the result.
                            fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            bool flag2 = global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag2)
                            {
                                // Read with GetPositionedString, which is also used for every
                                // other name in this file, so newId always receives a positioned
                                // value.
                                fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                            }
                            else
                            {
                                // Properties is the only nested structure a plain column reads.
                                // Nested Columns or DataItems keys on a column fall through to
                                // unhandledProperty.
                                bool flag3 = global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag3)
                                {
                                    // A second Properties key replaces the first entirely; the two
                                    // are not merged.
                                    propertyEmpty = this.@this.ParseProperties(current.Value);
                                }
                                else
                                {
                                    // OwningDataItemName, Indentation and TypeDefinition are
                                    // skipped without a report because a plain column has no place
                                    // to keep them; any other unknown name goes to
                                    // unhandledProperty.
                                    bool flag4 = global::System.String.Equals("OwningDataItemName", name, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag4)
                                    {
                                        continue;
                                    }
                                    bool flag5 = global::System.String.Equals("Indentation", name, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag5)
                                    {
                                        continue;
                                    }
                                    bool flag6 = global::System.String.Equals("TypeDefinition", name, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag6)
                                    {
                                        continue;
                                    }
                                    // Unknown properties are reported and then ignored, so new
                                    // JSON fields never stop the parse; the column is still built
                                    // from what was recognised.
                                    this.@this.unhandledProperty("ReportColumn", current);
                                }
                            }
                        }
                    }
                }
                finally
                {
                }
                // Columns read from symbols carry no source expression and a zero position; only
                // the name, properties and the element's positions survive.
                return new global::Vallavan.Syntax.ReportColumn(this.@this.newId(fSharpValueOption2), global::Vallavan.Syntax.Expression.ExpressionEmpty, new global::Vallavan.Syntax.Position(0, 0, 0, 0), propertyEmpty, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element));
            }
        }

        /// <summary>
        /// A deferred parse of the report's layout array into a Rendering node, run only when
        /// invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RenderingThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.Rendering>
        {
            /// <summary>
            /// The parser whose ParseArray and ParseReportLayout do the work.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON array of layouts, passed to ParseArray unchanged.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            internal RenderingThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override global::Vallavan.Syntax.Rendering Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Parses every layout in the array and wraps the collected list as the report's
                // rendering section.
                return global::Vallavan.Syntax.Rendering.NewRendering(global::Vallavan.Syntax.Extensions.ToReportLayoutSequence(this.@this.ParseArray<global::Vallavan.Syntax.ReportLayout>(this.element, new global::AlJsonParsing.ParserClosures.ParseLayoutFunc(this.@this))));
            }
        }

        /// <summary>
        /// Adapts ParseReportLayout for ParseArray, in the same way ParseColumnFunc does for
        /// columns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseLayoutFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.ReportLayout>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParseLayoutFunc(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override global::Vallavan.Syntax.ReportLayout Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                return this.@this.ParseReportLayout(element);
            }
        }

        /// <summary>
        /// Builds one ReportLayout when invoked. Unlike a column, it has no Id branch and skips no
        /// keys silently, so even an Id key on a layout is reported.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLayoutThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.ReportLayout>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            public global::Vallavan.Basis.JsonPositionedElement element;
            internal ReportLayoutThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            /// <summary>
            /// Uses the same single-pass scheme as ReportColumnThunk.Invoke, with two accumulators
            /// instead of three.
            /// </summary>
            public override global::Vallavan.Syntax.ReportLayout Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The name slot, which stays ValueNone until a Name key is seen.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // Defaults to PropertyEmpty, so a layout that has only a Name still builds.
                global::Vallavan.Syntax.Property propertyEmpty = global::Vallavan.Syntax.Property.PropertyEmpty;
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> immutableArray = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string name = current.Name;
                        // A layout keeps only its name and properties; every other key is reported
                        // as unhandled.
                        bool flag = global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                        }
                        else
                        {
                            bool flag2 = global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag2)
                            {
                                // Here too, a later Properties key wins over an earlier one.
                                propertyEmpty = this.@this.ParseProperties(current.Value);
                            }
                            else
                            {
                                // Reported under the kind name ReportLayout, so entries in the log
                                // show which part of the report carried the unknown key.
                                this.@this.unhandledProperty("ReportLayout", current);
                            }
                        }
                    }
                }
                finally
                {
                }
                // If Name is absent, newId receives ValueNone, so the layout's identifier depends
                // entirely on how newId treats a missing name.
                return global::Vallavan.Syntax.ReportLayout.NewReportLayout(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.Property>(this.@this.newId(fSharpValueOption), propertyEmpty));
            }
        }

        /// <summary>
        /// A deferred parse of the label array into a single Labels node, run only when invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.Labels>
        {
            /// <summary>
            /// The parser whose ParseArray and ParseReportLabel are used.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON array of labels. Its positions, not those of any one label, end up on the
            /// Labels node.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            internal LabelsThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override global::Vallavan.Syntax.Labels Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Each array element is parsed as a label and the results are folded into one
                // ReportLabel by the helper before being wrapped with the positions of the whole
                // array.
                global::Vallavan.Syntax.ReportLabel fromValueTypes = global::Vallavan.Syntax.Extensions.ToReportLabelSequence(this.@this.ParseArray<global::Vallavan.Syntax.ReportLabel>(this.element, new global::AlJsonParsing.ParserClosures.ParseLabelFunc(this.@this)));
                return global::Vallavan.Syntax.Labels.NewLabels(new global::System.ValueTuple<global::Vallavan.Syntax.ReportLabel, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(fromValueTypes, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element)));
            }
        }

        /// <summary>
        /// Adapts ParseReportLabel for ParseArray, in the same way as the column and layout
        /// adapters.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseLabelFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.Syntax.ReportLabel>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParseLabelFunc(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override global::Vallavan.Syntax.ReportLabel Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                return this.@this.ParseReportLabel(element);
            }
        }

        /// <summary>
        /// Builds one ReportLabel when invoked. The IsMultilanguageReportLabel flag picks which of
        /// the two label shapes is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReportLabelThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.ReportLabel>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            public global::Vallavan.Basis.JsonPositionedElement element;
            internal ReportLabelThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override global::Vallavan.Syntax.ReportLabel Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Id, Name and the multilanguage flag all start as ValueNone, so a key that never
                // appears keeps that state through the loop.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // The flag is held as a value option of bool, so an absent key stays distinct from
                // an explicit false until the shape is chosen after the loop.
                global::Microsoft.FSharp.Core.FSharpValueOption<bool> fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<bool>.ValueNone;
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> immutableArray = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string name = current.Name;
                        bool flag = global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            // The Id is read and validated as an integer but is not used in either
                            // label shape built below.
                            fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            bool flag2 = global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag2)
                            {
                                fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                            }
                            else
                            {
                                bool flag3 = global::System.String.Equals("IsMultilanguageReportLabel", name, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag3)
                                {
                                    // GetBoolean reads the flag, and a later key with the same
                                    // name replaces it.
                                    fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(current.Value.GetBoolean());
                                }
                                else
                                {
                                    // Every other key, including Properties, is reported, because
                                    // a label reads no properties at all.
                                    this.@this.unhandledProperty("ReportLabel", current);
                                }
                            }
                        }
                    }
                }
                finally
                {
                }
                global::Microsoft.FSharp.Core.FSharpValueOption<bool> fSharpValueOption4 = fSharpValueOption3;
                // Tag 1 is the ValueSome case, and && short-circuits, so Item is read only when a
                // value exists. For example, {"IsMultilanguageReportLabel": true} gives Tag 1 with
                // Item true, which selects the multilanguage shape.
                bool flag4 = fSharpValueOption4.Tag == 1 && fSharpValueOption4.Item;
                global::Vallavan.Syntax.ReportLabel result;
                if (flag4)
                {
                    // A label counts as multilingual only when IsMultilanguageReportLabel is
                    // present and true; a missing flag or an explicit false both give a plain
                    // label.
                    result = global::Vallavan.Syntax.ReportLabel.NewMultilanguageReportLabel(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(this.@this.newId(fSharpValueOption2), global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>.Empty, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element)));
                }
                else
                {
                    // Plain labels get an empty caption and no attributes because the symbol JSON
                    // supplies neither; only the name and positions come from the data.
                    result = global::Vallavan.Syntax.ReportLabel.NewReportLabel(new global::System.ValueTuple<global::Vallavan.Syntax.Identifier, string, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>(this.@this.newId(fSharpValueOption2), "", null, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element)));
                }
                // Both shapes take newId of the same Name option and the element's own positions,
                // so only the variant and its extra fields differ.
                return result;
            }
        }

        /// <summary>
        /// A deferred parse of an extension's added-columns array. It returns a plain sequence of
        /// AddColumn values rather than a syntax node.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AddColumnsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn>>
        {
            /// <summary>
            /// The parser whose ParseArray and ParseDataSetAddColumnsChange are used.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON array of added columns.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            internal AddColumnsThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            /// <summary>
            /// Returns the parsed added columns as a plain sequence, not a syntax node, so the
            /// caller decides how to attach them.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Each entry goes through ParseAddColumnFunc, and so through
                // ParseDataSetAddColumnsChange.
                return this.@this.ParseArray<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn>(this.element, new global::AlJsonParsing.ParserClosures.ParseAddColumnFunc(this.@this));
            }
        }

        /// <summary>
        /// Adapts ParseDataSetAddColumnsChange for ParseArray.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseAddColumnFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParseAddColumnFunc(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                return this.@this.ParseDataSetAddColumnsChange(element);
            }
        }

        /// <summary>
        /// Builds one AddColumn from a JSON object when invoked. It holds the column itself plus
        /// the name of the data item it is added to.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AddColumnThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            public global::Vallavan.Basis.JsonPositionedElement element;
            internal AddColumnThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                global::Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::Vallavan.Syntax.Property propertyEmpty = global::Vallavan.Syntax.Property.PropertyEmpty;
                // Holds OwningDataItemName. If the key is missing it stays ValueNone, and newId
                // receives ValueNone for the owner.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> immutableArray = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string name = current.Name;
                        bool flag = global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            bool flag2 = global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag2)
                            {
                                fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                            }
                            else
                            {
                                // As with a plain column, Properties is the only nested part read
                                // here.
                                bool flag3 = global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag3)
                                {
                                    // A later Properties key replaces an earlier one.
                                    propertyEmpty = this.@this.ParseProperties(current.Value);
                                }
                                else
                                {
                                    bool flag4 = global::System.String.Equals("OwningDataItemName", name, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag4)
                                    {
                                        // Unlike a plain column, an added column records
                                        // OwningDataItemName because the extension has to say
                                        // which existing data item receives it.
                                        fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                                    }
                                    else
                                    {
                                        // Indentation and TypeDefinition are skipped silently, as
                                        // for a plain column. OwningDataItemName is the only key
                                        // whose handling differs from the plain column.
                                        bool flag5 = global::System.String.Equals("Indentation", name, global::System.StringComparison.OrdinalIgnoreCase);
                                        if (flag5)
                                        {
                                            continue;
                                        }
                                        bool flag6 = global::System.String.Equals("TypeDefinition", name, global::System.StringComparison.OrdinalIgnoreCase);
                                        if (flag6)
                                        {
                                            continue;
                                        }
                                        // Reported under DataSetAddColumnsChange, matching the
                                        // parser method that ParseAddColumnFunc calls.
                                        this.@this.unhandledProperty("DataSetAddColumnsChange", current);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                }
                // The owning data item name is passed before the column's own name, so the column
                // can be placed under the data item it extends.
                return new global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddColumn(this.@this.newId(fSharpValueOption3), this.@this.newId(fSharpValueOption2), propertyEmpty, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element));
            }
        }

        /// <summary>
        /// A deferred parse of an extension's added-data-items array. It returns a plain sequence
        /// of AddDataItem values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AddDataItemsThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem>>
        {
            /// <summary>
            /// The parser whose ParseArray and ParseDataSetChangeAddDataItem are used.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON array of added data items.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            internal AddDataItemsThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Returns the added data items as a sequence; each item carries its own columns
                // and child data items.
                return this.@this.ParseArray<global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem>(this.element, new global::AlJsonParsing.ParserClosures.ParseAddDataItemFunc(this.@this));
            }
        }

        /// <summary>
        /// Adapts ParseDataSetChangeAddDataItem for ParseArray.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseAddDataItemFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.JsonPositionedElement, global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParseAddDataItemFunc(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem Invoke(global::Vallavan.Basis.JsonPositionedElement element)
            {
                return this.@this.ParseDataSetChangeAddDataItem(element);
            }
        }

        /// <summary>
        /// Builds one AddDataItem from a JSON object when invoked. It holds the owner name, its own
        /// name, the related table, properties and a combined list of columns and child data items.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AddDataItemThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem>
        {
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            public global::Vallavan.Basis.JsonPositionedElement element;
            internal AddDataItemThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            /// <summary>
            /// Builds one added data item; every key is optional except RelatedTable, which is
            /// required by the code after the loop.
            /// </summary>
            public override global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // One accumulator per recognized key. All start as ValueNone or an empty node, so
                // any key can be absent until the required RelatedTable is read after the loop.
                global::Microsoft.FSharp.Core.FSharpValueOption<int> fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                global::Vallavan.Syntax.Property propertyEmpty = global::Vallavan.Syntax.Property.PropertyEmpty;
                // RelatedTable is held as a plain string, and it is the one value that must be
                // present for the build to succeed.
                global::Microsoft.FSharp.Core.FSharpValueOption<string> fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                // The owner name, kept positioned; it becomes the first identifier of the result.
                global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>> fSharpValueOption4 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // These defaults are used when Columns or DataItems is absent. They enumerate as
                // empty, so a data item with neither key gets an empty element list.
                global::Vallavan.Syntax.ReportColumns reportColumnsEmpty = global::Vallavan.Syntax.ReportColumns.ReportColumnsEmpty;
                global::Vallavan.Syntax.ReportDataItems reportDataItemsEmpty = global::Vallavan.Syntax.ReportDataItems.ReportDataItemsEmpty;
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty> immutableArray = this.element.EnumerateObject();
                global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Basis.JsonPositionedProperty>.Enumerator enumerator = immutableArray.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        global::Vallavan.Basis.JsonPositionedProperty current = enumerator.Current;
                        string name = current.Name;
                        bool flag = global::System.String.Equals("Id", name, global::System.StringComparison.OrdinalIgnoreCase);
                        if (flag)
                        {
                            fSharpValueOption = global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(current.Value.GetInt32());
                        }
                        else
                        {
                            bool flag2 = global::System.String.Equals("Name", name, global::System.StringComparison.OrdinalIgnoreCase);
                            if (flag2)
                            {
                                fSharpValueOption2 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                            }
                            else
                            {
                                bool flag3 = global::System.String.Equals("Properties", name, global::System.StringComparison.OrdinalIgnoreCase);
                                if (flag3)
                                {
                                    // A later Properties key replaces an earlier one.
                                    propertyEmpty = this.@this.ParseProperties(current.Value);
                                }
                                else
                                {
                                    bool flag4 = global::System.String.Equals("RelatedTable", name, global::System.StringComparison.OrdinalIgnoreCase);
                                    if (flag4)
                                    {
                                        // RelatedTable is read with GetString rather than as a
                                        // positioned string, which is why the table identifier
                                        // below gets a zero position.
                                        fSharpValueOption3 = global::Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(current.Value.GetString());
                                    }
                                    else
                                    {
                                        bool flag5 = global::System.String.Equals("OwningDataItemName", name, global::System.StringComparison.OrdinalIgnoreCase);
                                        if (flag5)
                                        {
                                            // Read the same way as the owner name of an added
                                            // column.
                                            fSharpValueOption4 = global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(current.Value.GetPositionedString());
                                        }
                                        else
                                        {
                                            bool flag6 = global::System.String.Equals("Columns", name, global::System.StringComparison.OrdinalIgnoreCase);
                                            if (flag6)
                                            {
                                                // Nested Columns and DataItems are parsed
                                                // recursively; if either key is missing, the empty
                                                // default is used, so the element list can be empty.
                                                reportColumnsEmpty = this.@this.ParseReportColumns(current.Value);
                                            }
                                            else
                                            {
                                                bool flag7 = global::System.String.Equals("DataItems", name, global::System.StringComparison.OrdinalIgnoreCase);
                                                if (flag7)
                                                {
                                                    // Nested data items go through ParseReportDataItems,
                                                    // so each child can carry its own columns and
                                                    // further children.
                                                    reportDataItemsEmpty = this.@this.ParseReportDataItems(current.Value);
                                                }
                                                else
                                                {
                                                    bool flag8 = global::System.String.Equals("Indentation", name, global::System.StringComparison.OrdinalIgnoreCase);
                                                    if (flag8)
                                                    {
                                                        continue;
                                                    }
                                                    bool flag9 = global::System.String.Equals("TypeDefinition", name, global::System.StringComparison.OrdinalIgnoreCase);
                                                    if (flag9)
                                                    {
                                                        continue;
                                                    }
                                                    // FilterControlId, Indentation and TypeDefinition
                                                    // are accepted silently; they do not affect the
                                                    // built data item.
                                                    bool flag10 = global::System.String.Equals("FilterControlId", name, global::System.StringComparison.OrdinalIgnoreCase);
                                                    if (flag10)
                                                    {
                                                        continue;
                                                    }
                                                    // Reporting here uses the JSON kind name rather than
                                                    // the C# type name, so log entries can be matched to
                                                    // the source symbol kind.
                                                    this.@this.unhandledProperty("DataSetChangeAddDataItem", current);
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
                // Columns come first and nested data items second, so the resulting element list
                // always puts every column before any child data item, whatever order the JSON
                // lists them in.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.ReportDataItemElement> enumerable = global::Microsoft.FSharp.Collections.SeqModule.Map<global::Vallavan.Syntax.ReportColumn, global::Vallavan.Syntax.ReportDataItemElement>(global::AlJsonParsing.ParserClosures.ColumnElementMapper.Instance, global::Vallavan.Syntax.Extensions.EnumerateReportColumns(reportColumnsEmpty));
                // Maps each nested data item to the DataItem element case. For example, two
                // columns and one child data item give a three-element list: column, column, data
                // item.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.ReportDataItemElement> right = global::Microsoft.FSharp.Collections.SeqModule.Map<global::Vallavan.Syntax.ReportDataItem, global::Vallavan.Syntax.ReportDataItemElement>(global::AlJsonParsing.ParserClosures.DataItemElementMapper.Instance, global::Vallavan.Syntax.Extensions.EnumerateReportDataItems(reportDataItemsEmpty));
                // The appended sequence is lazy until it is turned into a list here; the mappers
                // run only at this point, once per column and data item.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ReportDataItemElement> items = global::Vallavan.Syntax.Extensions.ToReportDataItemElementList(global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Syntax.ReportDataItemElement>(enumerable, right));
                // The owning data item name becomes the first identifier and the item's own Name
                // the second; swapping them would attach the new data item to the wrong parent.
                global::Vallavan.Syntax.Identifier fSharpValueOption5 = this.@this.newId(fSharpValueOption4);
                // The data item's own Name becomes the second identifier of the result.
                global::Vallavan.Syntax.Identifier associationIdentifier = this.@this.newId(fSharpValueOption2);
                // The related object is always resolved as a table, whatever the RelatedTable
                // string names.
                global::Vallavan.Syntax.ObjectType objectType = global::Vallavan.Syntax.ObjectType.Table;
                // RelatedTable must be present: reading .Value on ValueNone throws, so a data item
                // without RelatedTable fails the whole parse rather than producing an empty table
                // reference.
                string value = fSharpValueOption3.Value;
                // The table reference is a one-part qualified name built from RelatedTable with a
                // zero position, because the symbol JSON carries no source location for this
                // string.
                global::Vallavan.Syntax.Identifier item = new global::Vallavan.Syntax.Identifier(global::Vallavan.Basis.Typex_String.Intern(value), new global::Vallavan.Syntax.Position(0, 0, 0, 0));
                // The arguments, in order, are: owner identifier, own identifier, table reference
                // by name, properties, the combined element list, and the element's positions.
                return new global::Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.AddDataItem(fSharpValueOption5, associationIdentifier, new global::Vallavan.Syntax.ObjectReference(objectType, global::Vallavan.Syntax.Reference.NewNameReference(new global::Vallavan.Syntax.QualifiedName(global::System.Collections.Immutable.ImmutableArray.Create<global::Vallavan.Syntax.Identifier>(item)))), propertyEmpty, items, global::Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(this.element));
            }
        }

        /// <summary>
        /// Has the same shape as the column wrapper above; this is the instance the data-item
        /// builder actually uses.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ColumnElementMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.ReportColumn, global::Vallavan.Syntax.ReportDataItemElement>
        {
            /// <summary>
            /// Builds the same two-layer wrap as ColumnElementWrapper.Invoke:
            /// ReportElement.NewColumn inside NewReportDataItemElement.
            /// </summary>
            public override global::Vallavan.Syntax.ReportDataItemElement Invoke(global::Vallavan.Syntax.ReportColumn rc)
            {
                return global::Vallavan.Syntax.ReportDataItemElement.NewReportDataItemElement(global::Vallavan.Syntax.ReportElement.NewColumn(rc));
            }

            /// <summary>
            /// Set once by the static constructor below and shared by every Map call.
            /// </summary>
            internal static readonly global::AlJsonParsing.ParserClosures.ColumnElementMapper Instance;

            /// <summary>
            /// Internal, so instances are made only inside this assembly; the static constructor
            /// creates the one that is used.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ColumnElementMapper()
            {
            }

            /// <summary>
            /// Runs once before Instance is first read, so the Map call in AddDataItemThunk never
            /// receives null.
            /// </summary>
            static ColumnElementMapper()
            {
                global::AlJsonParsing.ParserClosures.ColumnElementMapper.Instance = new global::AlJsonParsing.ParserClosures.ColumnElementMapper();
            }
        }

        /// <summary>
        /// Has the same shape as the data-item wrapper above; it is used when merging nested data
        /// items into the element list.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DataItemElementMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.ReportDataItem, global::Vallavan.Syntax.ReportDataItemElement>
        {
            /// <summary>
            /// Wraps di in ReportElement.NewDataItem and then in the outer element type, mirroring
            /// the column mapper.
            /// </summary>
            public override global::Vallavan.Syntax.ReportDataItemElement Invoke(global::Vallavan.Syntax.ReportDataItem di)
            {
                return global::Vallavan.Syntax.ReportDataItemElement.NewReportDataItemElement(global::Vallavan.Syntax.ReportElement.NewDataItem(di));
            }

            /// <summary>
            /// Set once by the static constructor below and shared by every Map call.
            /// </summary>
            internal static readonly global::AlJsonParsing.ParserClosures.DataItemElementMapper Instance;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal DataItemElementMapper()
            {
            }

            /// <summary>
            /// Creates the shared instance on first use of the type, before any code can read
            /// Instance.
            /// </summary>
            static DataItemElementMapper()
            {
                global::AlJsonParsing.ParserClosures.DataItemElementMapper.Instance = new global::AlJsonParsing.ParserClosures.DataItemElementMapper();
            }
        }

        [global::System.Serializable]
        internal sealed partial class AbstractQueryThunk : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Syntax.AbstractQueryElement>
        {
            /// <summary>
            /// The parser and element must be set before the thunk is forced; the thunk reads them
            /// only when invoked.
            /// </summary>
            public global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;

            /// <summary>
            /// The JSON object this thunk reads when it is forced.
            /// </summary>
            public global::Vallavan.Basis.JsonPositionedElement element;
            /// <summary>
            /// Stores both arguments as given; no parsing happens until the thunk is invoked.
            /// </summary>
            internal AbstractQueryThunk(global::Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, global::Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
        }
    }
}
