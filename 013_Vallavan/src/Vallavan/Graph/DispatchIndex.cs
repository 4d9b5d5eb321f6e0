/*
 * Holds a workspace's dispatch lookups as an immutable F#-style record: one top-level int-to-int
 * frozen map plus six sub-indexes, one each for tables, pages, reports, XML ports, queries and
 * codeunits. It turns an object symbol and a kind of dispatch into a graph node id. Callers ask
 * TryGetOpenPage for the page-opening node of a page, report or XML port. Or they pass a runtime
 * node name to TryFindObjectLevelNode, which maps the name to a NodeLabel, picks a lookup over the
 * matching sub-index and applies it to the symbol. Equality and hashing are structural over all
 * seven fields.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using App.Comparison;
using GraphServerAsync;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.Graph
{
    /// <summary>
    /// Marked as an F# record so that F# reflection and the %+A printer treat the seven properties
    /// below as its fields, in the order of their field indices 0 to 6.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DispatchIndex : IEquatable<Graph.DispatchIndex>, IStructuralEquatable
    {
        /// <summary>
        /// The backing fields are internal and hidden from the debugger, and the read-only
        /// properties below expose them. No member of this type assigns them after the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FrozenDictionary<int, int> objectIndexMap;

        /// <summary>
        /// Table sub-index. TryFindObjectLevelNode reads its initMap, readMap and renameMap fields
        /// directly instead of going through properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.TableDispatchIndex tableIndex;

        /// <summary>
        /// Page sub-index. RunMap is read both by TryGetOpenPage and by the RunPageDispatch label;
        /// the close, after-get-record, insert, modify, delete and new-record labels each read one
        /// more of its maps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.PageDispatchIndex pageIndex;

        /// <summary>
        /// Report sub-index. RequestPageMap serves both TryGetOpenPage and the RequestPage label,
        /// while RunMap and ExecuteMap serve the run and execute labels.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.ReportDispatchIndex reportIndex;

        /// <summary>
        /// XML port sub-index. RequestPageDispatch serves both TryGetOpenPage and the RequestPage
        /// label; the run, import and export labels each read their own map.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.XmlPortDispatchIndex xmlPortIndex;

        /// <summary>
        /// Query sub-index, read by the run, read-columns, execute and open labels.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.QueryDispatchIndex queryIndex;

        /// <summary>
        /// Codeunit sub-index. Only its CodeunitRunDispatch map is read here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Graph.CodeunitDispatchIndex codeunitIndex;

        /// <summary>
        /// Field index 0 makes this map the first record field, so equality compares it first and
        /// the hash folds it in last.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FrozenDictionary<int, int> ObjectIndex
        {
            [DebuggerNonUserCode]
            get { return this.objectIndexMap; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Graph.TableDispatchIndex Table
        {
            [DebuggerNonUserCode]
            get { return this.tableIndex; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Graph.PageDispatchIndex Page
        {
            [DebuggerNonUserCode]
            get { return this.pageIndex; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Graph.ReportDispatchIndex Report
        {
            [DebuggerNonUserCode]
            get { return this.reportIndex; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Graph.XmlPortDispatchIndex XmlPort
        {
            [DebuggerNonUserCode]
            get { return this.xmlPortIndex; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Graph.QueryDispatchIndex Query
        {
            [DebuggerNonUserCode]
            get { return this.queryIndex; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public Graph.CodeunitDispatchIndex Codeunit
        {
            [DebuggerNonUserCode]
            get { return this.codeunitIndex; }
        }

        /// <summary>
        /// DynamicDependency keeps every public and non-public field and property of this type
        /// whenever the constructor survives trimming, so reflection-based printing and equality
        /// still find them.
        /// </summary>
        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(Graph.DispatchIndex))]
        public DispatchIndex(
            FrozenDictionary<int, int> objectIndex,
            Graph.TableDispatchIndex table,
            Graph.PageDispatchIndex page,
            Graph.ReportDispatchIndex report,
            Graph.XmlPortDispatchIndex xmlPort,
            Graph.QueryDispatchIndex query,
            Graph.CodeunitDispatchIndex codeunit)
        {
            // Each argument is stored as given, with nothing copied or checked, so the caller and
            // this record refer to the same frozen dictionaries.
            this.objectIndexMap = objectIndex;
            this.tableIndex = table;
            this.pageIndex = page;
            this.reportIndex = report;
            this.xmlPortIndex = xmlPort;
            this.queryIndex = query;
            this.codeunitIndex = codeunit;
        }

        /// <summary>
        /// Renders the whole record with F#'s %+A structured printer, which includes field names
        /// and the nested sub-index records.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Graph.DispatchIndex, string>>(new PrintfFormat<FSharpFunc<Graph.DispatchIndex, string>, Unit, string, string, Graph.DispatchIndex>("%+A")).Invoke(this);

        /// <summary>
        /// Folds the field hashes in from the last field to the first. Each step adds the constant
        /// -1640531527, the next field's hash, num shifted left by 6 and num shifted right by 2.
        /// The comparer is passed down to every sub-index, so nested values hash by the same rules
        /// as this level.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                int num = 0;
                // Worked start: num is 0, so both shift terms are 0 and this step yields
                // -1640531527 + hash(codeunitIndex). The next step mixes that value into the query
                // hash.
                num = -1640531527 + (this.codeunitIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                num = -1640531527 + (this.queryIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                num = -1640531527 + (this.xmlPortIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                num = -1640531527 + (this.reportIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                num = -1640531527 + (this.pageIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                num = -1640531527 + (this.tableIndex.GetHashCode(comp) + (((int)num << 6) + (num >> 2)));
                // The top-level map goes through F#'s generic hash with the comparer, because
                // FrozenDictionary has no hash method that takes a comparer. Its result is
                // returned directly as the final hash.
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.objectIndexMap) + (((int)num << 6) + (num >> 2)));
            }
        }

        /// <summary>
        /// Uses F#'s GenericEqualityComparer, so that this hash and the Equals(object) override
        /// below follow the same structural rules.
        /// </summary>
        public override sealed int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares the fields in record order, objectIndexMap first and codeunitIndex last, and
        /// returns false at the first mismatch. Once an earlier field differs, the later
        /// sub-indexes are not compared at all. Each sub-index receives the same comparer.
        /// </summary>
        public bool Equals(Graph.DispatchIndex obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                // Two null records are equal; a null receiver and a non-null argument are not.
                return obj == null;
            }
            else
            {
                // A non-null receiver is never equal to a null argument.
                if (obj != null)
                {
                    // The top-level map uses F#'s generic equality with the comparer, because
                    // FrozenDictionary has no Equals that takes a comparer.
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.objectIndexMap, obj.objectIndexMap))
                    {
                        if (this.tableIndex.Equals(obj.tableIndex, comp))
                        {
                            if (this.pageIndex.Equals(obj.pageIndex, comp))
                            {
                                if (this.reportIndex.Equals(obj.reportIndex, comp))
                                {
                                    if (this.xmlPortIndex.Equals(obj.xmlPortIndex, comp))
                                    {
                                        if (this.queryIndex.Equals(obj.queryIndex, comp))
                                        {
                                            return this.codeunitIndex.Equals(
                                              obj.codeunitIndex,
                                              comp);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Any argument that is not a DispatchIndex, null included, compares unequal without the
        /// comparer being used.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is Graph.DispatchIndex obj2 && this.Equals(obj2, comp);

        /// <summary>
        /// Generic helper that returns FrozenDictionary's empty instance for any key and value
        /// types.
        /// </summary>
        internal static FrozenDictionary<K, V> EmptyLookup<K, V>() => FrozenDictionary<K, V>.Empty;

        /// <summary>
        /// Each read allocates a fresh record and fresh sub-indexes, so two reads give different
        /// references. A caller that needs one shared empty instance should keep the result.
        /// </summary>
        public static Graph.DispatchIndex Empty
        {
            // Every map is empty: 7 for tables, 13 for pages, 4 for reports, 5 for XML ports, 4
            // for queries and 1 for codeunits. So TryGetOpenPage on this instance returns
            // ValueNone for any page, report or XML port symbol.
            get => new Graph.DispatchIndex(
              FrozenDictionary<int, int>.Empty,
              new Graph.TableDispatchIndex(
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<Graph.TableManipulationDispatch, int>.Empty,
                FrozenDictionary<Graph.TableFieldDispatch, int>.Empty,
                FrozenDictionary<Graph.TableEvent, int>.Empty,
                FrozenDictionary<Graph.TableFieldEvent, int>.Empty),
              new Graph.PageDispatchIndex(
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<Graph.DeclarationNameDispatchKey, int>.Empty,
                FrozenDictionary<Graph.DeclarationNameDispatchKey, int>.Empty,
                FrozenDictionary<Graph.DeclarationNameDispatchKey, int>.Empty,
                FrozenDictionary<Graph.DeclarationNameDispatchKey, int>.Empty,
                FrozenDictionary<Graph.PageEvent, int>.Empty,
                FrozenDictionary<Graph.PageFieldEvent, int>.Empty),
              new Graph.ReportDispatchIndex(
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<Graph.DeclarationNameDispatchKey, int>.Empty),
              new Graph.XmlPortDispatchIndex(
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<Graph.DeclarationIdDispatchKey, int>.Empty),
              new Graph.QueryDispatchIndex(
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty,
                FrozenDictionary<int, int>.Empty),
              new Graph.CodeunitDispatchIndex(FrozenDictionary<int, int>.Empty));
        }

        /// <summary>
        /// Returns the node that opens an object's page. The symbol's object type in the workspace
        /// index picks the map: Page reads pageIndex.RunMap, Report reads
        /// reportIndex.RequestPageMap and XmlPort reads xmlPortIndex.RequestPageDispatch. ValueSome
        /// carries the mapped node id only when the symbol is a key in that map. Any other object
        /// type, ReportExtension included, throws instead of returning ValueNone.
        /// </summary>
        public FSharpValueOption<int> TryGetOpenPage(int symbol, WorkspaceSymbolIndex symbols)
        {
            Tuple<bool, int> tuple;
            // symbols.Object must resolve this symbol. The type is read here and read again only
            // to build the failure message.
            Vallavan.Syntax.ObjectType objectType = symbols.Object(symbol).ObjectType;
            switch (objectType)
            {
                case Vallavan.Syntax.ObjectType.Page:
                {
                    // On a miss, TryGetValue leaves value at 0, but the flag stored with it is
                    // false, so that 0 is discarded below.
                    int value = default(int);
                    tuple = new Tuple<bool, int>(
                      this.pageIndex.RunMap.TryGetValue(symbol, out value),
                      value);
                    break;
                }

                case Vallavan.Syntax.ObjectType.Report:
                {
                    int value = default(int);
                    tuple = new Tuple<bool, int>(
                      this.reportIndex.RequestPageMap.TryGetValue(symbol, out value),
                      value);
                    break;
                }

                case Vallavan.Syntax.ObjectType.XmlPort:
                {
                    int value = default(int);
                    tuple = new Tuple<bool, int>(
                      this.xmlPortIndex.RequestPageDispatch.TryGetValue(symbol, out value),
                      value);
                    break;
                }

                default:
                {
                    // F#'s failwithf formats "Unexpected object type:" with the %A rendering of
                    // the type and throws, so the break below is never reached.
                    tuple = PrintfModule.PrintFormatToStringThenFail<Tuple<bool, int>, Tuple<bool, int>>(new PrintfFormat<Tuple<bool, int>, Unit, string, Tuple<bool, int>, Vallavan.Syntax.ObjectType>("Unexpected object type: %A%P()", new object[] { symbols.Object(symbol).ObjectType }, new Type[] { typeof(Vallavan.Syntax.ObjectType) }));
                    break;
                }
            }

            // The (found, value) pair becomes a value option. For example, a Page symbol mapped to
            // node 42 in RunMap yields ValueSome 42, and an unmapped one yields ValueNone.
            Tuple<bool, int> tuple2 = tuple;
            int item = tuple2.Item2;
            if (tuple2.Item1)
            {
                return FSharpValueOption<int>.NewValueSome(item);
            }

            return FSharpValueOption<int>.ValueNone;
        }

        /// <summary>
        /// Resolves a node by its runtime name for one object. The name is looked up in
        /// SemanticMeta.nodeLabels.ByName, the resulting NodeLabel chooses a function from symbol
        /// to optional node id, and that function is applied to objectSymbol. An unknown name
        /// returns ValueNone before any sub-index is touched.
        /// </summary>
        public FSharpValueOption<int> TryFindObjectLevelNode(string runtimeNodeName, int objectSymbol, WorkspaceSymbolIndex symbols)
        {
            FSharpOption<NodeLabel> found = SemanticMeta.nodeLabels.ByName.TryFind(runtimeNodeName);
            if (found == null)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            NodeLabel label = found.Value;
            // Shared result for labels or object types that have no map here.
            FSharpFunc<int, FSharpOption<int>> noLookup = LookupFunctions.EmptySymbolLookupFunction.Instance;

            // Local helper used by most labels. If objectSymbol and the label form a table
            // manipulation dispatch, it returns a lookup bound to that dispatch; otherwise it runs
            // the fallback. Because the fallback is passed as a Func, its map is only wrapped when
            // no manipulation matches.
            FSharpFunc<int, FSharpOption<int>> ManipulationOr(Func<FSharpFunc<int, FSharpOption<int>>> otherwise)
            {
                // TryGetTableManipulationDispatch is curried: it takes the object symbol and
                // returns a function of the label.
                FSharpValueOption<Graph.TableManipulationDispatch> manipulation = DispatchIndexHelpers.TryGetTableManipulationDispatch(objectSymbol).Invoke(label);
                if (manipulation.IsSome)
                {
                    return new LookupFunctions.TableManipulationIndexLookup(this, manipulation.Value);
                }

                FSharpValueOption<Graph.TableManipulationDispatch> dispatch = DispatchIndexHelpers.TryGetTableManipulationDispatch(objectSymbol).Invoke(label);
                if (dispatch.IsSome)
                {
                    return new LookupFunctions.TableManipulationDispatchIndexLookup(this, dispatch.Value);
                }

                return otherwise();
            }

            // Every case of the switch below assigns lookup before it is invoked.
            FSharpFunc<int, FSharpOption<int>> lookup;
            switch (label)
            {
                // Each page label reads one page map, and a matching table manipulation takes
                // precedence over that map.
                case NodeLabel.RunPageDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.RunMap));
                    break;

                case NodeLabel.ClosePageDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.ClosePageMap));
                    break;

                case NodeLabel.AfterGetRecordDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.AfterGetRecordMap));
                    break;

                case NodeLabel.InsertRecordDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.InsertRecordMap));
                    break;

                case NodeLabel.ModifyRecordDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.ModifyRecordMap));
                    break;

                case NodeLabel.DeleteRecordDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.DeleteRecordMap));
                    break;

                case NodeLabel.NewRecordDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.pageIndex.NewRecordMap));
                    break;

                // RequestPage picks its map from the object's type when the lookup is built.
                // Report and ReportExtension use the report request-page map, XmlPort uses the XML
                // port one, and any other type gets the empty lookup rather than the exception
                // TryGetOpenPage throws.
                case NodeLabel.RequestPage:
                    lookup = ManipulationOr(() =>
                    {
                        switch (symbols.Object(objectSymbol).ObjectType)
                        {
                            case Vallavan.Syntax.ObjectType.Report:
                            case Vallavan.Syntax.ObjectType.ReportExtension:
                                return DispatchIndexHelpers.CreateIntOptionLookup(this.reportIndex.RequestPageMap);

                            case Vallavan.Syntax.ObjectType.XmlPort:
                                return DispatchIndexHelpers.CreateIntOptionLookup(this.xmlPortIndex.RequestPageDispatch);

                            default:
                                return noLookup;
                        }
                    });
                    break;

                // The report, XML port, query and codeunit labels follow the same pattern, each
                // reading a single map of its sub-index.
                case NodeLabel.RunReportDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.reportIndex.RunMap));
                    break;

                case NodeLabel.ExecuteReportDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.reportIndex.ExecuteMap));
                    break;

                case NodeLabel.RunXmlPortDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.xmlPortIndex.RunDispatch));
                    break;

                case NodeLabel.ImportXmlPortDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.xmlPortIndex.ImportDispatch));
                    break;

                case NodeLabel.ExportXmlPortDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.xmlPortIndex.ExportDispatch));
                    break;

                case NodeLabel.RunQueryDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.queryIndex.QueryRunDispatch));
                    break;

                case NodeLabel.ReadQueryColumnsDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.queryIndex.ReadColumnsDispatch));
                    break;

                case NodeLabel.ExecuteQueryDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.queryIndex.ExecuteDispatch));
                    break;

                case NodeLabel.OpenQueryDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.queryIndex.OpenDispatch));
                    break;

                case NodeLabel.RunCodeunitDispatch:
                    lookup = ManipulationOr(() => DispatchIndexHelpers.CreateIntOptionLookup(this.codeunitIndex.CodeunitRunDispatch));
                    break;

                // Init and Read skip the manipulation check and read the table maps straight from
                // their internal fields.
                case NodeLabel.InitDispatch:
                    lookup = DispatchIndexHelpers.CreateIntOptionLookup(this.tableIndex.initMap);
                    break;

                case NodeLabel.ReadDispatch:
                    lookup = DispatchIndexHelpers.CreateIntOptionLookup(this.tableIndex.readMap);
                    break;

                case NodeLabel.RenameDispatch:
                {
                    // Rename does its own manipulation check inline, then falls back to
                    // tableIndex.renameMap.
                    FSharpValueOption<Graph.TableManipulationDispatch> manipulation = DispatchIndexHelpers.TryGetTableManipulationDispatch(objectSymbol).Invoke(label);
                    if (manipulation.IsSome)
                    {
                        lookup = new LookupFunctions.TableManipulationIndexLookup(this, manipulation.Value);
                    }
                    else
                    {
                        lookup = DispatchIndexHelpers.CreateIntOptionLookup(this.tableIndex.renameMap);
                    }

                    break;
                }

                // Every other label tries a table manipulation, then a table event, then a page
                // event for the object symbol. The first match decides the lookup, and a label
                // that matches none of them gets the empty lookup.
                default:
                    lookup = ManipulationOr(() =>
                    {
                        // TryGetTableEvent and TryGetPageEvent are curried like the manipulation
                        // helper: symbol first, then label.
                        FSharpValueOption<Graph.TableEvent> tableEvent = DispatchIndexHelpers.TryGetTableEvent(objectSymbol).Invoke(label);
                        if (tableEvent.IsSome)
                        {
                            return new LookupFunctions.TableEventIndexLookup(this, tableEvent.Value);
                        }

                        FSharpValueOption<Graph.PageEvent> pageEvent = DispatchIndexHelpers.TryGetPageEvent(objectSymbol).Invoke(label);
                        if (pageEvent.IsSome)
                        {
                            return new LookupFunctions.PageEventIndexLookup(this, pageEvent.Value);
                        }

                        return noLookup;
                    });
                    break;
            }

            // The chosen lookup returns an F# option, whose None is null at runtime. It is turned
            // into a value option so that callers get the same return shape as TryGetOpenPage.
            FSharpOption<int> node = lookup.Invoke(objectSymbol);
            if (node == null)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            return FSharpValueOption<int>.NewValueSome(node.Value);
        }

        /// <summary>
        /// Same field order and early exit as the comparer overload. Here the top-level map uses
        /// F#'s ER (equivalence relation) generic equality, and each sub-index uses its own
        /// parameterless Equals.
        /// </summary>
        public bool Equals(Graph.DispatchIndex obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.objectIndexMap, obj.objectIndexMap))
                    {
                        if (this.tableIndex.Equals(obj.tableIndex))
                        {
                            if (this.pageIndex.Equals(obj.pageIndex))
                            {
                                if (this.reportIndex.Equals(obj.reportIndex))
                                {
                                    if (this.xmlPortIndex.Equals(obj.xmlPortIndex))
                                    {
                                        if (this.queryIndex.Equals(obj.queryIndex))
                                        {
                                            return this.codeunitIndex.Equals(obj.codeunitIndex);
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Backs object.Equals with the typed overload, so null and other types return false; this
        /// pairs with the parameterless GetHashCode above.
        /// </summary>
        public override sealed bool Equals(object obj) => obj is Graph.DispatchIndex obj2 && this.Equals(obj2);
    }
}
