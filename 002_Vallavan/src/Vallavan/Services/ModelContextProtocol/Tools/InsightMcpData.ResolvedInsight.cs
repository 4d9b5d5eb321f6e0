/*
 * Starts a cancellable asynchronous insight query and defines the records and helpers that shape
 * its output. executeAsync bundles its eleven arguments into an input object, wraps the body that
 * runs over them in a resumable state machine, and returns that machine's task. The four-field
 * ResolvedInsight record holds one result row's optional node ids and optional prism path URIs,
 * and compares and hashes field by field. The Build*Lookup helpers turn a set of contextual graph
 * node paths into id-keyed lookup functions. BuildInsightResult packs a count, optional items and
 * optional pagination into a successful InsightResultSet.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Services.ModelContextProtocol.Tools {
    
    
    public static partial class InsightMcpData {
        
        /// <summary>
        /// Execute an insight query and shape the result set.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 })]
        public static global::System.Threading.Tasks.Task<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightMcpData.InsightResultSet<Item>>> executeAsync<Item>(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Services.ModelContextProtocol.Tools.McpGraphServiceProvider graphProvider, string path, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel> level, global::Microsoft.FSharp.Core.FSharpOption<bool> includePrismPaths, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions> paging, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Vallavan.Graph.InsightQuery> buildQuery, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.ICodeGraphService, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>>>> filter, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, global::Microsoft.FSharp.Collections.FSharpList<Item>> toItems, global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ItemPaths<Item> itemPaths, global::System.Threading.CancellationToken ct) {
            // _sm6 holds every argument, including ct, in one ExecuteAsyncInput object, so the
            // body can read them after each resume without relying on this method's frame.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>> _sm6 = new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ExecuteAsyncInput<Item>(symbols, graphProvider, path, level, includePrismPaths, paging, buildQuery, filter, toItems, itemPaths, ct);
// _sm5 wraps the Invoke method of an ExecuteAsyncBody built over _sm6 as the resumable code to
// run; the query work sits in that body rather than in this method.
global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>> _sm5 = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>(new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ExecuteAsyncBody<Item>(_sm6).Invoke);
            // _sm4 is the state machine itself; its Data slot carries the cancellation token, the
            // method builder and the eventual result across suspensions.
            global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>> _sm4 = new global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>>();
// _fn3 points at _sm5.Invoke, so each resumption runs the same body code against the machine's
// current state.
global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>> _fn3 = new global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>>(_sm5.Invoke);
// _dyn2 supplies the resumption info that drives the machine dynamically, calling through _fn3
// whenever the builder moves it forward.
global::Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>> _dyn2 = new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ExecuteAsyncResumption<Item>(_fn3);
            // An already-cancelled token short-circuits here: the caller gets a cancelled task and
            // none of buildQuery, filter or toItems is ever invoked.
            if (ct.IsCancellationRequested) return global::System.Threading.Tasks.Task.FromCanceled<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>(ct);
// The token must be in Data before Start, because Start runs the body at once and the body takes
// its token from there.
_sm4.Data.CancellationToken = ct;
// The resumption info must also be in place before Start, since Start is what first invokes it.
_sm4.ResumptionDynamicInfo = _dyn2;
// A fresh builder is created per call; its Task is what the caller awaits, so it must exist before
// the machine starts.
_sm4.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>.Create();
// Start runs the body synchronously up to its first incomplete await; _sm4 is passed by ref so the
// builder advances this same machine instead of a copy.
_sm4.Data.MethodBuilder.Start<global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>>>>>(ref _sm4);
// The returned task completes with the body's Result, or faults or cancels if the body does; it
// may already be complete if nothing awaited.
return _sm4.Data.MethodBuilder.Task;
        }
        
        /// <summary>
        /// One query-result row. Either node may be missing.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ResolvedInsight : global::System.IEquatable<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, global::System.IComparable, global::System.Collections.IStructuralComparable {
            /// <summary>
            /// Backing value for ProceduralNode; a null reference here is the option None, meaning
            /// the row has no procedural node.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<int> ProceduralNodeValue;
            
            /// <summary>
            /// Backing value for RuntimeNode; as with the procedural id, null stands for None.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<int> RuntimeNodeValue;
            
            /// <summary>
            /// Backing value for ProceduralPrismPathUri; the field name drops "Path" but it is the
            /// same value the property returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<string> ProceduralPrismUriValue;
            
            /// <summary>
            /// Backing value for RuntimePrismPathUri, likewise null when absent.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<string> RuntimePrismUriValue;
            
            /// <summary>
            /// Field index 0 of the record: first in comparison order and last in hash order.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public global::Microsoft.FSharp.Core.FSharpOption<int> ProceduralNode {
                get {
                    return this.ProceduralNodeValue;
                }
            }
            
            /// <summary>
            /// Field index 1: compared second, so it only decides ordering when ProceduralNode is
            /// equal on both rows.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Microsoft.FSharp.Core.FSharpOption<int> RuntimeNode {
                get {
                    return this.RuntimeNodeValue;
                }
            }
            
            /// <summary>
            /// Field index 2: the procedural prism path URI, compared only after both node ids tie.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::Microsoft.FSharp.Core.FSharpOption<string> ProceduralPrismPathUri {
                get {
                    return this.ProceduralPrismUriValue;
                }
            }
            
            /// <summary>
            /// Field index 3: the final tie-breaker in CompareTo and the first value mixed into the
            /// hash.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public global::Microsoft.FSharp.Core.FSharpOption<string> RuntimePrismPathUri {
                get {
                    return this.RuntimePrismUriValue;
                }
            }
            
            /// <summary>
            /// Stores the four values as given with no checks, so any combination of None and Some
            /// is allowed, including all four None.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight))]
            public ResolvedInsight(global::Microsoft.FSharp.Core.FSharpOption<int> proceduralNode, global::Microsoft.FSharp.Core.FSharpOption<int> runtimeNode, global::Microsoft.FSharp.Core.FSharpOption<string> proceduralPrismPathUri, global::Microsoft.FSharp.Core.FSharpOption<string> runtimePrismPathUri) {
                this.ProceduralNodeValue = proceduralNode;
                this.RuntimeNodeValue = runtimeNode;
                this.ProceduralPrismUriValue = proceduralPrismPathUri;
                this.RuntimePrismUriValue = runtimePrismPathUri;
            }
            
            /// <summary>
            /// Uses F# structured formatting with field names shown, so output lists each of the
            /// four fields and whether it is None or Some with its value.
            /// </summary>
            public override string ToString() {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight,string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// Orders rows lexicographically over ProceduralNode, RuntimeNode,
            /// ProceduralPrismPathUri, RuntimePrismPathUri, with None before any Some in each
            /// option. For example (Some 1, Some 5, None, None) against (Some 1, Some 7, None,
            /// None): the first comparison gives 0, the second gives a negative value, which is
            /// returned.
            /// </summary>
            public int CompareTo(global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight obj) {
                if (this == null)
                    return (obj == null) ? 0 : -1;
                else if (obj == null)
                    return 1;
                else {
                    // The generic comparer handles the option wrapper, so an absent id sorts below
                    // any present one.
                    int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ProceduralNodeValue, obj.ProceduralNodeValue);
                    if (c < 0)
                        return c;
                    else {
                        // A positive c is carried forward unchanged, so later fields are skipped
                        // once an earlier field has already decided the order in either direction.
                        int c_1 = (c > 0) ? c : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.RuntimeNodeValue, obj.RuntimeNodeValue);
                        if (c_1 < 0)
                            return c_1;
                        else {
                            // Prism URIs compare as strings through the generic comparer, so two
                            // rows with equal ids are ordered by their procedural URI.
                            int c_2 = (c_1 > 0) ? c_1 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ProceduralPrismUriValue, obj.ProceduralPrismUriValue);
                            if (c_2 < 0)
                                return c_2;
                            else {
                                // Reached only when all three earlier fields tie; its result is
                                // returned as is, and 0 means all four fields are equal.
                                int c_3 = (c_2 > 0) ? c_2 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.RuntimePrismUriValue, obj.RuntimePrismUriValue);
                                return c_3;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// The cast throws InvalidCastException for an object of another type; a null argument
            /// casts to null and compares as greater-than, returning 1.
            /// </summary>
            public int CompareTo(object obj) {
                return this.CompareTo((global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight)obj);
            }
            
            /// <summary>
            /// Same ordering as the typed CompareTo, but each field comparison goes through the
            /// supplied comparer, so structural comparison follows the caller's rules.
            /// </summary>
            public int CompareTo(object obj, global::System.Collections.IComparer comp) {
                global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight objTyped = (global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight)obj;
                if (this == null)
                    return (objTyped == null) ? 0 : -1;
                else if (objTyped == null)
                    return 1;
                else {
                    // The first field uses comp rather than the generic comparer; the later fields
                    // do the same.
                    int c = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.ProceduralNodeValue, objTyped.ProceduralNodeValue);
                    if (c < 0)
                        return c;
                    else {
                        int c_1 = (c > 0) ? c : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.RuntimeNodeValue, objTyped.RuntimeNodeValue);
                        if (c_1 < 0)
                            return c_1;
                        else {
                            int c_2 = (c_1 > 0) ? c_1 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.ProceduralPrismUriValue, objTyped.ProceduralPrismUriValue);
                            if (c_2 < 0)
                                return c_2;
                            else {
                                int c_3 = (c_2 > 0) ? c_2 : global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.RuntimePrismUriValue, objTyped.RuntimePrismUriValue);
                                return c_3;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Mixes the four field hashes into one value using the supplied comparer, so two rows
            /// that Equals treats as equal under that comparer hash alike.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
                if (this == null)
                    return 0;
                else {
                    // The seed of 0 means a row with all four fields None hashes only from the
                    // None hashes and the fixed constant.
                    int combinedHash = 0;
                    // Fields are folded in reverse declaration order; each step adds a fixed
                    // constant, the field hash, and the running value shifted left by 6 plus
                    // shifted right by 2, so the same values in different fields give different
                    // results.
                    combinedHash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.RuntimePrismUriValue) + ((combinedHash << 6) + (combinedHash >> 2)));
                    combinedHash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.ProceduralPrismUriValue) + ((combinedHash << 6) + (combinedHash >> 2)));
                    combinedHash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.RuntimeNodeValue) + ((combinedHash << 6) + (combinedHash >> 2)));
                    combinedHash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.ProceduralNodeValue) + ((combinedHash << 6) + (combinedHash >> 2)));
                    return combinedHash;
                }
            }
            
            /// <summary>
            /// Delegates to the comparer form with the generic equality comparer, keeping this hash
            /// consistent with the typed Equals below.
            /// </summary>
            public sealed override int GetHashCode() {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }
            
            /// <summary>
            /// True only when obj is non-null and all four fields match under comp; the &amp;&amp;
            /// chain stops at the first mismatch.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight obj, global::System.Collections.IEqualityComparer comp) {
                if (this == null)
                    return obj == null;
                else
                    return (obj != null) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.ProceduralNodeValue, obj.ProceduralNodeValue) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.RuntimeNodeValue, obj.RuntimeNodeValue) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.ProceduralPrismUriValue, obj.ProceduralPrismUriValue) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.RuntimePrismUriValue, obj.RuntimePrismUriValue))));
            }
            
            /// <summary>
            /// Any object that is not a ResolvedInsight, including null, gives false before a field
            /// is compared.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
                global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight obj1 = obj as global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight;
                return (obj1 == null) ? false : this.Equals(obj1, comp);
            }
            
            /// <summary>
            /// Field-by-field equality without an external comparer, using the same four fields
            /// GetHashCode mixes in, which keeps the record safe as a dictionary or set key.
            /// </summary>
            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight obj) {
                if (this == null)
                    return obj == null;
                else
                    return (obj != null) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.ProceduralNodeValue, obj.ProceduralNodeValue) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(this.RuntimeNodeValue, obj.RuntimeNodeValue) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.ProceduralPrismUriValue, obj.ProceduralPrismUriValue) && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.RuntimePrismUriValue, obj.RuntimePrismUriValue))));
            }
            
            /// <summary>
            /// Routes through the typed Equals after a type test, so an object of another type
            /// compares unequal rather than throwing.
            /// </summary>
            public sealed override bool Equals(object obj) {
                global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight obj1 = obj as global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight;
                return (obj1 == null) ? false : this.Equals(obj1);
            }
        }
        
        /// <summary>
        /// Creates a row from two optional node ids with both prism URIs left None; each present id
        /// is rewrapped as a fresh Some, and an absent id stays None. For example procId Some 3
        /// with runtimeId None gives (Some 3, None, None, None).
        /// </summary>
        internal static global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight BuildResolvedInsight(global::Microsoft.FSharp.Core.FSharpOption<int> procId, global::Microsoft.FSharp.Core.FSharpOption<int> runtimeId) {
            return new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight((procId != null) ? global::Microsoft.FSharp.Core.FSharpOption<int>.Some(procId.Value) : null, (runtimeId != null) ? global::Microsoft.FSharp.Core.FSharpOption<int>.Some(runtimeId.Value) : null, null, null);
        }
        
        /// <summary>
        /// Returns the shared EmptyOptionMapper instance for TValue instead of building a map, for
        /// callers that need a lookup function but have no nodes to index.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<TValue>> EmptyLookup<TValue>() {
            return global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.EmptyOptionMapper<TValue>.EmptyInstance;
        }
        
        /// <summary>
        /// Builds an id-to-string lookup from the contextual node paths; the resulting function
        /// only knows ids for which the mapper yielded a value.
        /// </summary>
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<string>> BuildSymbolNameLookup(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextualNodes) {
            // Seq.choose keeps only paths PathToUriMapper maps to Some (id, uri) and drops the
            // rest; Map.ofSeq then adds the pairs in order, so when two paths give the same id the
            // later one wins. An empty contextualNodes yields an empty map.
            global::Microsoft.FSharp.Collections.FSharpMap<int, string> pathLookup = global::Microsoft.FSharp.Collections.MapModule.OfSeq<int, string>(global::Microsoft.FSharp.Collections.SeqModule.Choose<global::Vallavan.Graph.GraphNodePath, global::System.Tuple<int, string>>(new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.PathToUriMapper(symbols, graphIndex), contextualNodes));
            // PathLookupById wraps the finished map as a function over node ids, so later lookups
            // reuse the map built once here.
            return new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.PathLookupById(pathLookup);
        }
        
        /// <summary>
        /// Same idea as EmptyLookup but returns the shared NoneOptionFunc instance, used where the
        /// label-tuple lookup has nothing to index.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<TValue>> EmptyTupleLookup<TValue>() {
            return global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.NoneOptionFunc<TValue>.Instance;
        }
        
        /// <summary>
        /// Builds a lookup from node id to a label paired with an optional int, drawn from
        /// graphIndex for each contextual path; unlike the name and namespace lookups it needs no
        /// symbol index.
        /// </summary>
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Graph.NodeLabel, global::Microsoft.FSharp.Core.FSharpValueOption<int>>>> BuildNodeLabelLookup(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextualNodes) {
            // As in BuildSymbolNameLookup, paths NodeLabelMapper skips are dropped and a repeated
            // id keeps its last value; the value option in the tuple lets an entry carry a label
            // with no number.
            global::Microsoft.FSharp.Collections.FSharpMap<int, global::System.Tuple<global::Vallavan.Graph.NodeLabel, global::Microsoft.FSharp.Core.FSharpValueOption<int>>> nodeLookup = global::Microsoft.FSharp.Collections.MapModule.OfSeq<int, global::System.Tuple<global::Vallavan.Graph.NodeLabel, global::Microsoft.FSharp.Core.FSharpValueOption<int>>>(global::Microsoft.FSharp.Collections.SeqModule.Choose<global::Vallavan.Graph.GraphNodePath, global::System.Tuple<int, global::System.Tuple<global::Vallavan.Graph.NodeLabel, global::Microsoft.FSharp.Core.FSharpValueOption<int>>>>(new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.NodeLabelMapper(graphIndex), contextualNodes));
            // IdentityLookup wraps the map as the returned function over node ids.
            return new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.IdentityLookup(nodeLookup);
        }
        
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<TValue>> EmptyNamespaceLookup<TValue>() {
            return global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.NoneNamespaceLookup<TValue>.Instance;
        }
        
        /// <summary>
        /// Builds an id-to-namespace lookup from the contextual paths using both the symbol index
        /// and the graph index.
        /// </summary>
        internal static global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.NamespaceName>> BuildNamespaceLookup(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextualNodes) {
            // NamespaceNameMapper decides which paths contribute; a path it maps to None is absent
            // from the map, and a duplicate id keeps the later namespace.
            global::Microsoft.FSharp.Collections.FSharpMap<int, global::Vallavan.Syntax.NamespaceName> lookup = global::Microsoft.FSharp.Collections.MapModule.OfSeq<int, global::Vallavan.Syntax.NamespaceName>(global::Microsoft.FSharp.Collections.SeqModule.Choose<global::Vallavan.Graph.GraphNodePath, global::System.Tuple<int, global::Vallavan.Syntax.NamespaceName>>(new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.NamespaceNameMapper(symbols, graphIndex), contextualNodes));
            // NamespaceByNodeLookup exposes the map as a function over node ids.
            return new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.NamespaceByNodeLookup(lookup);
        }
        
        /// <summary>
        /// Always returns Success; the total count is reported whether or not items are wanted,
        /// while items and pagination appear only when wantItems is true.
        /// </summary>
        internal static global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>> BuildInsightResult<Item>(bool wantItems, int count, global::PageRange<int, int> page, global::Microsoft.FSharp.Collections.FSharpList<Item> items, global::Microsoft.FSharp.Core.FSharpOption<string> hint) {
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<Item>> items_1;
            // When items are not wanted the list passed in is discarded, so the serialized result
            // omits items entirely rather than showing an empty list.
            if (wantItems)
                items_1 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<Item>>.Some(items);
            else
                items_1 = null;
            int count_4;
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageResult> matchValue;
            // Both branches pass count through unchanged; only the pagination value differs
            // between them.
            if (wantItems) {
                int count_3 = count;
                
                count_4 = count_3;
                // Pagination is derived from the full count and the requested page, with arguments
                // in the order count, limit, offset. For example count 42 with limit 10 and offset
                // 20 gives paging metadata for that third page of 42 results.
                matchValue = global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageResult>.Some(global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.result(count, page.Limit, page.Offset));
            }
            else {
                // With no items there is no page to describe, so pagination stays None while the
                // count is still set.
                int count_2 = count;
                
                count_4 = count_2;
                matchValue = null;
            }
            // Field order in the record is count, pagination, items, hint; hint is passed through
            // untouched and may be None. With wantItems false and count 42 the result is (42,
            // None, None, hint).
            return global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>.NewSuccess(new global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>(count_4, matchValue, items_1, hint));
        }
        
        /// <summary>
        /// Result for a symbol.
        /// </summary>
        [global::System.Serializable]
        [global::System.ComponentModel.DescriptionAttribute("Result for a symbol.")]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class InsightResultSet<Item> : global::System.IEquatable<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightResultSet<Item>>, global::System.IComparable, global::System.Collections.IStructuralComparable {
            /// <summary>
            /// Backing value for Count; it is set from the caller's count with no capping or
            /// adjustment here.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int CountValue;
            
            /// <summary>
            /// Backing value for Pagination; BuildInsightResult sets it only when items are
            /// included.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageResult> PaginationValue;
            
            /// <summary>
            /// Backing value for the optional item list; None and an empty list are distinct, since
            /// None means items were not requested.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<Item>> ItemsValue;
            
            /// <summary>
            /// Backing value for the optional hint text, carried over from the caller as is.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Microsoft.FSharp.Core.FSharpOption<string> HintValue;
            
            /// <summary>
            /// Exact number of results: the whole set, never capped and never just the returned page.
            /// </summary>
            [global::System.Text.Json.Serialization.JsonPropertyNameAttribute("count")]
            [global::System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.DescriptionAttribute("Exact number of results: the whole set, never capped and never just the returned page.")]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public int Count {
                get {
                    return this.CountValue;
                }
            }
            
            /// <summary>
            /// Paging metadata for 'items'. Absent at 'metrics' level.
            /// </summary>
            [global::System.Text.Json.Serialization.JsonPropertyNameAttribute("pagination")]
            [global::System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.DescriptionAttribute("Paging metadata for 'items'. Absent at 'metrics' level.")]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageResult> Pagination {
                // Returns None whenever BuildInsightResult was called with wantItems false,
                // matching the absence of items.
                get {
                    return this.PaginationValue;
                }
            }
        }
    }
}
