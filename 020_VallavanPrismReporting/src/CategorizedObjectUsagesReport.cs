/*
 * Builds a tab-separated report of every object dependency in the workspace symbol index's object
 * graph and writes it to the file named in the options, as an F# async. ReportRunner writes a
 * header row, sorts the graph's generalized triples by the subject object's app id, type, name and
 * id, and then hands each triple to DependencyWriter. DependencyWriter writes one row per triple
 * and steps progress once per run of triples that share a subject. After the loop,
 * CompleteAndCloseWriter finishes progress and closes the writer. The whole run is wrapped so a
 * compensation async built from the same writer runs after the main work, whatever its outcome.
 * HandleCompensatedOutcome then merges both outcomes into a single success, error or cancel
 * callback.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Threading;
using System.Collections.Immutable;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

namespace Vallavan.Prism.Reporting
{
	public static partial class CategorizedObjectUsagesReport
	{
		/// <summary>
		/// Maps a dependency kind to the coarse value of the DependencyType column, so several
		/// kinds can share one label. For example, CalcFormulaProperty and PermissionProperty both
		/// give "Property", CodeObjectName and CodeObjectId both give "Code", and both groups of
		/// event-subscription kinds give "EventSubscription". A kind not listed here throws
		/// MatchFailureException, so each new ObjectDependencyKind member must be added here and in
		/// getObjectDependencySubTypeName, or the report fails at its first row of that kind.
		/// </summary>
		internal static string getObjectDependencyTypeName(ObjectDependencyKind typ)
		{
			switch (typ)
			{
				case ObjectDependencyKind.ObjectReferenceProperty:
				case ObjectDependencyKind.SourceTableProperty:
				case ObjectDependencyKind.InterfaceImplementationProperty:
				case ObjectDependencyKind.PageCustomizationProperty:
				case ObjectDependencyKind.PermissionProperty:
				case ObjectDependencyKind.CalcFormulaProperty:
					return "Property";
				case ObjectDependencyKind.TableRelationProperty:
					return "TableRelation";
				case ObjectDependencyKind.Variable:
					return "Variable";
				case ObjectDependencyKind.Parameter:
					return "Parameter";
				case ObjectDependencyKind.ReturnTypeLocal:
					return "ReturnTypeLocal";
				case ObjectDependencyKind.ReturnTypeProtected:
					return "ReturnTypeProtected";
				case ObjectDependencyKind.ReturnTypeInternal:
					return "ReturnTypeInternal";
				case ObjectDependencyKind.ReturnTypeGlobal:
					return "ReturnTypeGlobal";
				case ObjectDependencyKind.Field:
					return "Field";
				case ObjectDependencyKind.CodeObjectName:
				case ObjectDependencyKind.CodeObjectId:
					return "Code";
				case ObjectDependencyKind.OnBeforeInsertEventSubscription:
				case ObjectDependencyKind.OnBeforeModifyEventSubscription:
				case ObjectDependencyKind.OnBeforeDeleteEventSubscription:
				case ObjectDependencyKind.OnBeforeRenameEventSubscription:
				case ObjectDependencyKind.OnBeforeValidateEventSubscription:
				case ObjectDependencyKind.OnAfterInsertEventSubscription:
				case ObjectDependencyKind.OnAfterModifyEventSubscription:
				case ObjectDependencyKind.OnAfterDeleteEventSubscription:
				case ObjectDependencyKind.OnAfterRenameEventSubscription:
				case ObjectDependencyKind.OnAfterValidateEventSubscription:
					return "EventSubscription";
				case ObjectDependencyKind.Extension:
					return "Extends";
				case ObjectDependencyKind.Customization:
					return "Customizes";
				case ObjectDependencyKind.Implementation:
					return "Implements";
				case ObjectDependencyKind.ReportDataItem:
					return "Report Data Item";
				case ObjectDependencyKind.QueryDataItem:
					return "Query Data Item";
				case ObjectDependencyKind.XmlPortTableElement:
					return "XmlPort Table Element";
				case ObjectDependencyKind.PagePart:
					return "Page Part";
				case ObjectDependencyKind.ControlAddIn:
					return "Control AddIn";
				case ObjectDependencyKind.OnOpenPageEventSubscription:
				case ObjectDependencyKind.OnClosePageEventSubscription:
				case ObjectDependencyKind.OnAfterGetCurrRecordEventSubscription:
				case ObjectDependencyKind.OnAfterGetRecordEventSubscription:
				case ObjectDependencyKind.OnNewRecordEventSubscription:
				case ObjectDependencyKind.OnInsertRecordEventSubscription:
				case ObjectDependencyKind.OnModifyRecordEventSubscription:
				case ObjectDependencyKind.OnDeleteRecordEventSubscription:
				case ObjectDependencyKind.OnQueryClosePageEventSubscription:
				case ObjectDependencyKind.OnBeforeActionEventSubscription:
				case ObjectDependencyKind.OnAfterActionEventSubscription:
					return "EventSubscription";
				case ObjectDependencyKind.AnyReturnType:
					return "Return Type";
				case ObjectDependencyKind.AnyEventSubscription:
					return "Subscription";
				case ObjectDependencyKind.InterfaceExtension:
					return "Extends";
				default:
					throw new MatchFailureException("PrismForAL\\src\\Reporting\\CategorizedObjectUsagesReport.fs", 18, 14);
			}
		}

		/// <summary>
		/// Gives the DependencySubType column, which refines the category from
		/// getObjectDependencyTypeName. It returns an empty string where the category alone says
		/// enough, as with Variable, Field or PagePart. The pair tells kinds apart that share a
		/// category: Extension gives ("Extends", "") and InterfaceExtension gives ("Extends",
		/// "Interface"). Event-subscription kinds return their own member name as the subtype. An
		/// unlisted kind throws, just as in the category mapping.
		/// </summary>
		internal static string getObjectDependencySubTypeName(ObjectDependencyKind typ)
		{
			switch (typ)
			{
				case ObjectDependencyKind.ObjectReferenceProperty:
					return "ObjectReference";
				case ObjectDependencyKind.SourceTableProperty:
					return "SourceTable";
				case ObjectDependencyKind.InterfaceImplementationProperty:
					return "InterfaceImplementation";
				case ObjectDependencyKind.PageCustomizationProperty:
					return "PageCustomization";
				case ObjectDependencyKind.TableRelationProperty:
					return "";
				case ObjectDependencyKind.PermissionProperty:
					return "Permission";
				case ObjectDependencyKind.CalcFormulaProperty:
					return "CalcFormula";
				case ObjectDependencyKind.Variable:
				case ObjectDependencyKind.Parameter:
				case ObjectDependencyKind.ReturnTypeLocal:
				case ObjectDependencyKind.ReturnTypeProtected:
				case ObjectDependencyKind.ReturnTypeInternal:
				case ObjectDependencyKind.ReturnTypeGlobal:
				case ObjectDependencyKind.Field:
					return "";
				case ObjectDependencyKind.CodeObjectName:
					return "ObjectName";
				case ObjectDependencyKind.CodeObjectId:
					return "ObjectId";
				case ObjectDependencyKind.OnBeforeInsertEventSubscription:
					return "OnBeforeInsertEventSubscription";
				case ObjectDependencyKind.OnBeforeModifyEventSubscription:
					return "OnBeforeModifyEventSubscription";
				case ObjectDependencyKind.OnBeforeDeleteEventSubscription:
					return "OnBeforeDeleteEventSubscription";
				case ObjectDependencyKind.OnBeforeRenameEventSubscription:
					return "OnBeforeRenameEventSubscription";
				case ObjectDependencyKind.OnBeforeValidateEventSubscription:
					return "OnBeforeValidateEventSubscription";
				case ObjectDependencyKind.OnAfterInsertEventSubscription:
					return "OnAfterInsertEventSubscription";
				case ObjectDependencyKind.OnAfterModifyEventSubscription:
					return "OnAfterModifyEventSubscription";
				case ObjectDependencyKind.OnAfterDeleteEventSubscription:
					return "OnAfterDeleteEventSubscription";
				case ObjectDependencyKind.OnAfterRenameEventSubscription:
					return "OnAfterRenameEventSubscription";
				case ObjectDependencyKind.OnAfterValidateEventSubscription:
					return "OnAfterValidateEventSubscription";
				case ObjectDependencyKind.Extension:
				case ObjectDependencyKind.Customization:
				case ObjectDependencyKind.Implementation:
				case ObjectDependencyKind.ReportDataItem:
				case ObjectDependencyKind.QueryDataItem:
				case ObjectDependencyKind.XmlPortTableElement:
				case ObjectDependencyKind.PagePart:
				case ObjectDependencyKind.ControlAddIn:
					return "";
				case ObjectDependencyKind.OnOpenPageEventSubscription:
					return "OnOpenPageEventSubscription";
				case ObjectDependencyKind.OnClosePageEventSubscription:
					return "OnClosePageEventSubscription";
				case ObjectDependencyKind.OnAfterGetCurrRecordEventSubscription:
					return "OnAfterGetCurrRecordEventSubscription";
				case ObjectDependencyKind.OnAfterGetRecordEventSubscription:
					return "OnAfterGetRecordEventSubscription";
				case ObjectDependencyKind.OnNewRecordEventSubscription:
					return "OnNewRecordEventSubscription";
				case ObjectDependencyKind.OnInsertRecordEventSubscription:
					return "OnInsertRecordEventSubscription";
				case ObjectDependencyKind.OnModifyRecordEventSubscription:
					return "OnModifyRecordEventSubscription";
				case ObjectDependencyKind.OnDeleteRecordEventSubscription:
					return "OnDeleteRecordEventSubscription";
				case ObjectDependencyKind.OnQueryClosePageEventSubscription:
					return "OnQueryClosePageEventSubscription";
				case ObjectDependencyKind.OnBeforeActionEventSubscription:
					return "OnBeforeActionEventSubscription";
				case ObjectDependencyKind.OnAfterActionEventSubscription:
					return "OnAfterActionEventSubscription";
				case ObjectDependencyKind.AnyReturnType:
					return "";
				case ObjectDependencyKind.AnyEventSubscription:
					return "EventSubscription";
				case ObjectDependencyKind.InterfaceExtension:
					return "Interface";
				default:
					throw new MatchFailureException("PrismForAL\\src\\Reporting\\CategorizedObjectUsagesReport.fs", 69, 14);
			}
		}

		/// <summary>
		/// Returns a cold async: Delay defers ReportRunner.Invoke, so the file is opened and
		/// written only when the async is started, and again on each start. Building this value has
		/// no side effects.
		/// </summary>
		public static FSharpAsync<Unit> saveCsvFileAsync(CategorizedObjectUsagesReport.Options options)
		{
			return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CategorizedObjectUsagesReport.ReportRunner(options));
		}

		/// <summary>
		/// Merges the main computation's result with the compensation's result and calls exactly
		/// one callback. The checks run in a fixed order. A cancelled compensation is reported as
		/// an error that wraps it. A failed compensation wins over the main result: if the main
		/// computation also failed, both exceptions go into one AggregateException, main error
		/// first. Next come the main failure, then the main cancellation, and then success. For
		/// example, if the main computation threw and the compensation succeeded, onError receives
		/// the main exception unchanged. If the main computation was cancelled and the compensation
		/// failed, onError receives only the compensation's exception.
		/// </summary>
		internal static void HandleCompensatedOutcome<TValue, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TValue, TError, TCancel> compResult, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<TValue, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception
		{
			FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled = compensationResult as FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3;
			if (compensationCancelled != null)
			{
				onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
				return;
			}

			FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed = compensationResult as FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3;
			FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed = compResult as FSharpChoice<TValue, TError, TCancel>.Choice2Of3;
			if (compensationFailed != null)
			{
				if (failed != null)
				{
					onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
				}
				else
				{
					onError.Invoke(compensationFailed.Item);
				}
				return;
			}

			if (failed != null)
			{
				onError.Invoke(failed.Item);
				return;
			}

			FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled = compResult as FSharpChoice<TValue, TError, TCancel>.Choice3Of3;
			if (cancelled != null)
			{
				onCancel.Invoke(cancelled.Item);
				return;
			}

			// Both the failure and the cancellation cases have returned by this point, so
			// compResult can only be the success case, and the cast holds.
			onSuccess.Invoke(((FSharpChoice<TValue, TError, TCancel>.Choice1Of3)compResult).Item);
		}

		/// <summary>
		/// Starts the compensation async with no cancellation token of its own, so the token of the
		/// cancelled main work is not passed to it. Whichever of its three continuations fires
		/// pairs that outcome with the stored main result and sends both to
		/// HandleCompensatedOutcome.
		/// </summary>
		internal static void StartWithCompensation<TValue, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
		{
			FSharpAsync.StartWithContinuations<Unit>(compensation, new CategorizedObjectUsagesReport.ComposeSuccessHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new CategorizedObjectUsagesReport.ComposeErrorHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), new CategorizedObjectUsagesReport.ComposeCancelHandler<TValue, TError, TCancel>(compResult, onSuccess, onError, onCancel), FSharpOption<CancellationToken>.None);
		}

		/// <summary>
		/// Builds the function that FSharpAsync.FromContinuations calls with the outer async's
		/// success, error and cancel callbacks. ComputationRunner starts the real work once those
		/// callbacks exist.
		/// </summary>
		internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> MakeContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
		{
			return new CategorizedObjectUsagesReport.ComputationRunner(computation, compensation, ct);
		}

		/// <summary>
		/// Holds the settings for one report run: the output file path, the symbol index to read,
		/// and the progress sink. It has structural equality and hashing over all three values.
		/// </summary>
		[Serializable]
		public sealed class Options : IEquatable<Options>, IStructuralEquatable
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal string OutputPath;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal WorkspaceSymbolIndex SymbolIndex;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal IProgress<ProgressInfo> ProgressReporter;

			public string FileName
			{
				[DebuggerNonUserCode]
				get
				{
					return OutputPath;
				}
			}

			public WorkspaceSymbolIndex Symbols
			{
				[DebuggerNonUserCode]
				get
				{
					return SymbolIndex;
				}
			}

			public IProgress<ProgressInfo> Progress
			{
				[DebuggerNonUserCode]
				get
				{
					return ProgressReporter;
				}
			}

			public Options(string fileName, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress)
			{
				this.OutputPath = fileName;
				this.SymbolIndex = symbols;
				this.ProgressReporter = progress;
			}

			[DebuggerNonUserCode]
			public override string ToString()
			{
				return $"Options {{ FileName = {this.FileName}, Symbols = {this.Symbols}, Progress = {this.Progress} }}";
			}

			/// <summary>
			/// Folds the three fields into the hash in a fixed order: ProgressReporter, then
			/// SymbolIndex, then OutputPath. Each step sets result to the constant, plus the
			/// field's hash, plus (result &lt;&lt; 6) + (result &gt;&gt; 2). Starting from 0, the
			/// first step is just the constant plus the progress hash. A null path contributes 0.
			/// Any field added to Equals must also be folded in here, so that equal options still
			/// hash the same.
			/// </summary>
			public int GetHashCode(IEqualityComparer comp)
			{
				if (this != null)
				{
					int result = 0;
					result = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IProgress<ProgressInfo>>(comp, ProgressReporter) + ((result << 6) + (result >> 2));
					result = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, SymbolIndex) + ((result << 6) + (result >> 2));
					int seed = -1640531527;
					string path = OutputPath;
					result = seed + (((path == null) ? 0 : ((object)path).GetHashCode()) + ((result << 6) + (result >> 2)));
					return result;
				}
				return 0;
			}

			[DebuggerNonUserCode]
			public sealed override int GetHashCode()
			{
				return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
			}

			/// <summary>
			/// Compares the path with string.Equals, which is ordinal, and the other two fields
			/// with the given comparer. It stops at the first field that differs. A null argument
			/// is unequal to this instance.
			/// </summary>
			public bool Equals(Options obj, IEqualityComparer comp)
			{
				if (this != null)
				{
					if (obj != null)
					{
						if (string.Equals(this.OutputPath, obj.OutputPath))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, this.SymbolIndex, obj.SymbolIndex))
							{
								return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IProgress<ProgressInfo>>(comp, this.ProgressReporter, obj.ProgressReporter);
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			/// <summary>
			/// Any argument that is not an Options instance, null included, compares unequal.
			/// </summary>
			public bool Equals(object obj, IEqualityComparer comp)
			{
				Options options = obj as Options;
				if (options != null)
				{
					return this.Equals(options, comp);
				}
				return false;
			}

			/// <summary>
			/// Checks the same fields in the same order as the comparer overload, but uses F#
			/// generic equality for the symbol index and the progress sink.
			/// </summary>
			public bool Equals(Options obj)
			{
				if (this != null)
				{
					if (obj != null)
					{
						if (string.Equals(this.OutputPath, obj.OutputPath))
						{
							if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<WorkspaceSymbolIndex>(this.SymbolIndex, obj.SymbolIndex))
							{
								return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IProgress<ProgressInfo>>(this.ProgressReporter, obj.ProgressReporter);
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj == null;
			}

			[DebuggerNonUserCode]
			public sealed override bool Equals(object obj)
			{
				Options options = obj as Options;
				if (options != null)
				{
					return this.Equals(options);
				}
				return false;
			}
		}

		/// <summary>
		/// Holds the body of the delayed report async. Each call opens the output file and builds a
		/// fresh chain of computations.
		/// </summary>
		[Serializable]
		internal sealed class ReportRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public CategorizedObjectUsagesReport.Options options;
			[DebuggerNonUserCode]
			internal ReportRunner(CategorizedObjectUsagesReport.Options options)
			{
				this.options = options;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				WorkspaceSymbolIndex symbols = this.options.Symbols;
				// Wraps the caller's progress sink so the loop can set a total, take steps and
				// mark completion through one object.
				ObservableProgressInfo progressInfo = new ObservableProgressInfo();
				progressInfo.Progress = this.options.Progress;
				ObservableProgressInfo progress = progressInfo;
				// The writer is created as soon as the async starts, before any row is built. The
				// same writer instance is shared by the row writer, the closing step and the
				// compensation.
				StreamWriter output = new StreamWriter(this.options.FileName);
				// Writes the header: ten column names separated by tabs and ended by a newline.
				// WriteDependency must write its columns in this same order.
				output.Write("SourceObjectModule");
				output.Write('\t');
				output.Write("SourceObjectType");
				output.Write('\t');
				output.Write("SourceObjectId");
				output.Write('\t');
				output.Write("SourceObjectName");
				output.Write('\t');
				output.Write("DependencyType");
				output.Write('\t');
				output.Write("DependencySubType");
				output.Write('\t');
				output.Write("TargetObjectModule");
				output.Write('\t');
				output.Write("TargetObjectType");
				output.Write('\t');
				output.Write("TargetObjectId");
				output.Write('\t');
				output.Write("TargetObjectName");
				output.WriteLine();
				// Sorts all triples by the subject's (app id, object type, name, id) tuple, so all
				// triples of one subject sit next to each other. DependencyWriter relies on this
				// to step progress once per subject. The sorted result is kept in an array so that
				// its length is known for SetTotal.
				ImmutableArray<Triple<ObjectGraphNode, ObjectDependencyKind>> dependencies = ImmutableArray.CreateRange<Triple<ObjectGraphNode, ObjectDependencyKind>>(SeqModule.SortBy<Triple<ObjectGraphNode, ObjectDependencyKind>, Tuple<FSharpOption<Guid>, ObjectType, FSharpValueOption<string>, FSharpValueOption<int>>>(new CategorizedObjectUsagesReport.TripleToSymbolInfo(symbols), symbols.ObjectGraph.GeneralizedTriples));
				// A shared mutable cell holding the subject that last stepped progress. It starts
				// as None, so the first row always causes a step.
				FSharpRef<FSharpOption<ObjectGraphNode>> currentNode = new FSharpRef<FSharpOption<ObjectGraphNode>>(FSharpOption<ObjectGraphNode>.None);
				// The total is the number of triples, read from the sorted array.
				progress.SetTotal((uint)dependencies.Length);
				// Runs DependencyWriter on each triple in sorted order, one after another.
				FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Triple<ObjectGraphNode, ObjectDependencyKind>>(dependencies, new CategorizedObjectUsagesReport.DependencyWriter(symbols, progress, output, currentNode));
				// The closing step is delayed, so Complete and Close run only when the loop has
				// finished without failing or being cancelled.
				FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CategorizedObjectUsagesReport.CompleteAndCloseWriter(progress, output));
				FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new CategorizedObjectUsagesReport.ReturnComputation(computation2);
				// Sequences the loop, then the closing step, into one async that becomes the main
				// computation.
				FSharpAsync<Unit> part1 = AsyncPrimitives.MakeAsync<Unit>(new CategorizedObjectUsagesReport.SequenceTwoParts(computation1, part2));
				// The compensation async is built from the same writer, so it has access to it
				// whatever the outcome of the main work.
				FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CategorizedObjectUsagesReport.OutputWriterHolder(output));
				// The outer Delay keeps the compensation wiring lazy until the returned async
				// runs.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CategorizedObjectUsagesReport.WithCompensation(part1, compensation));
			}
		}

		[Serializable]
		internal sealed partial class OutputWriterHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			/// <summary>
			/// The writer captured for the compensation async.
			/// </summary>
			public StreamWriter output;
			[DebuggerNonUserCode]
			internal OutputWriterHolder(StreamWriter output)
			{
				this.output = output;
			}
		}

		/// <summary>
		/// Handles the compensation finishing normally. It passes a success choice for the
		/// compensation, together with the stored main result, to HandleCompensatedOutcome.
		/// </summary>
		[Serializable]
		internal sealed class ComposeSuccessHandler<TValue, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpChoice<TValue, TError, TCancel> compResult;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TValue, Unit> onSuccess;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TCancel, Unit> onCancel;

			[DebuggerNonUserCode]
			internal ComposeSuccessHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
			{
				this.compResult = compResult;
				this.onSuccess = onSuccess;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(Unit unitVar0)
			{
				CategorizedObjectUsagesReport.HandleCompensatedOutcome<TValue, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), this.onSuccess, this.onError, this.onCancel);
				return null;
			}
		}

		/// <summary>
		/// Handles the compensation failing. It passes the compensation's exception as the error
		/// choice, together with the stored main result.
		/// </summary>
		[Serializable]
		internal sealed class ComposeErrorHandler<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpChoice<TValue, TError, TCancel> compResult;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TValue, Unit> onSuccess;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TCancel, Unit> onCancel;

			[DebuggerNonUserCode]
			internal ComposeErrorHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
			{
				this.compResult = compResult;
				this.onSuccess = onSuccess;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(Exception exn)
			{
				CategorizedObjectUsagesReport.HandleCompensatedOutcome<TValue, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), this.onSuccess, this.onError, this.onCancel);
				return null;
			}
		}

		/// <summary>
		/// Handles the compensation being cancelled. The resulting cancel choice makes
		/// HandleCompensatedOutcome report an "Unexpected cancellation." error, whatever the main
		/// result was.
		/// </summary>
		[Serializable]
		internal sealed class ComposeCancelHandler<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpChoice<TValue, TError, TCancel> compResult;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TValue, Unit> onSuccess;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<TCancel, Unit> onCancel;

			[DebuggerNonUserCode]
			internal ComposeCancelHandler(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
			{
				this.compResult = compResult;
				this.onSuccess = onSuccess;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(OperationCanceledException exn)
			{
				CategorizedObjectUsagesReport.HandleCompensatedOutcome<TValue, TError, TCancel, Exception, OperationCanceledException>(this.compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), this.onSuccess, this.onError, this.onCancel);
				return null;
			}
		}

		/// <summary>
		/// Continuation used when the main computation succeeds. It records the result as
		/// Choice1Of3 and starts the compensation.
		/// </summary>
		[Serializable]
		internal sealed class CompensationSuccessHandler : FSharpFunc<Unit, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, Unit> onNext;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			[DebuggerNonUserCode]
			internal CompensationSuccessHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(Unit x)
			{
				CategorizedObjectUsagesReport.StartWithCompensation<Unit, Exception, OperationCanceledException>(this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
				return null;
			}
		}

		/// <summary>
		/// Continuation used when the main computation throws. It records the exception as
		/// Choice2Of3 and still starts the compensation.
		/// </summary>
		[Serializable]
		internal sealed class CompensationErrorHandler : FSharpFunc<Exception, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, Unit> onNext;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			[DebuggerNonUserCode]
			internal CompensationErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(Exception exn)
			{
				CategorizedObjectUsagesReport.StartWithCompensation<Unit, Exception, OperationCanceledException>(this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), this.onNext, this.onError, this.onCancel);
				return null;
			}
		}

		/// <summary>
		/// Continuation used when the main computation is cancelled. It records the cancellation as
		/// Choice3Of3 and still starts the compensation.
		/// </summary>
		[Serializable]
		internal sealed class CompensationCancelHandler : FSharpFunc<OperationCanceledException, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, Unit> onNext;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Exception, Unit> onError;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			[DebuggerNonUserCode]
			internal CompensationCancelHandler(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(OperationCanceledException exn)
			{
				CategorizedObjectUsagesReport.StartWithCompensation<Unit, Exception, OperationCanceledException>(this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
				return null;
			}
		}

		[Serializable]
		internal sealed class ComputationRunner : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public CancellationToken ct;

			[DebuggerNonUserCode]
			internal ComputationRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
			{
				this.computation = computation;
				this.compensation = compensation;
				this.ct = ct;
			}

			/// <summary>
			/// Starts the main computation under the caller's token and registers a compensation
			/// handler for each possible outcome. Control then flows from here through the matching
			/// Compensation handler, StartWithCompensation, the compensation async and its Compose
			/// handler, to HandleCompensatedOutcome. That last step calls the outer async's onNext,
			/// onError or onCancel.
			/// </summary>
			public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
			{
				FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
				FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
				FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
				FSharpAsync.StartWithContinuations<Unit>(this.computation, new CategorizedObjectUsagesReport.CompensationSuccessHandler(this.compensation, onNext, onError, onCancel), new CategorizedObjectUsagesReport.CompensationErrorHandler(this.compensation, onNext, onError, onCancel), new CategorizedObjectUsagesReport.CompensationCancelHandler(this.compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(this.ct));
				return null;
			}
		}

		[Serializable]
		internal sealed class CancellationTokenBinder : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerNonUserCode]
			internal CancellationTokenBinder(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
			{
				this.computation = computation;
				this.compensation = compensation;
			}

			/// <summary>
			/// Wraps the work in FromContinuations, so the outer async completes only when
			/// HandleCompensatedOutcome invokes one of the three callbacks it was given.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(CancellationToken ct)
			{
				return FSharpAsync.FromContinuations<Unit>(CategorizedObjectUsagesReport.MakeContinuations(this.computation, this.compensation, ct));
			}
		}

		[Serializable]
		internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<CancellationToken> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

			[DebuggerNonUserCode]
			internal BindCancellationToken(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			/// <summary>
			/// Binds the current cancellation token into the binder. This passes the token of the
			/// async that runs the report down to the main computation.
			/// </summary>
			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, this.computation, this.binder);
			}
		}

		[Serializable]
		internal sealed class WithCompensation : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> compensation;

			[DebuggerNonUserCode]
			internal WithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
			{
				this.computation = computation;
				this.compensation = compensation;
			}

			/// <summary>
			/// Reads the ambient cancellation token first, so the main computation can be cancelled
			/// along with the caller. The compensation, however, is started without that token.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
				FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CategorizedObjectUsagesReport.CancellationTokenBinder(this.computation, this.compensation);
				return AsyncPrimitives.MakeAsync<Unit>(new CategorizedObjectUsagesReport.BindCancellationToken(cancellationToken, binder));
			}
		}

		[Serializable]
		internal sealed class TripleToSymbolInfo : FSharpFunc<Triple<ObjectGraphNode, ObjectDependencyKind>, Tuple<FSharpOption<Guid>, ObjectType, FSharpValueOption<string>, FSharpValueOption<int>>>
		{
			public WorkspaceSymbolIndex symbols;
			[DebuggerNonUserCode]
			internal TripleToSymbolInfo(WorkspaceSymbolIndex symbols)
			{
				this.symbols = symbols;
			}

			/// <summary>
			/// Builds the sort key from the subject only, so triples with the same subject keep
			/// their relative order after the sort, because Seq.sortBy is stable. The target plays
			/// no part in the ordering.
			/// </summary>
			public override Tuple<FSharpOption<Guid>, ObjectType, FSharpValueOption<string>, FSharpValueOption<int>> Invoke(Triple<ObjectGraphNode, ObjectDependencyKind> item)
			{
				return new Tuple<FSharpOption<Guid>, ObjectType, FSharpValueOption<string>, FSharpValueOption<int>>(Typex_WorkspaceSymbolIndex.GetAppId(this.symbols, item.Subject), Typex_WorkspaceSymbolIndex.GetObjectType(this.symbols, item.Subject), Typex_WorkspaceSymbolIndex.GetObjectName(this.symbols, item.Subject), Typex_WorkspaceSymbolIndex.GetObjectId(this.symbols, item.Subject));
			}
		}

		[Serializable]
		internal sealed class DependencyWriter : FSharpFunc<Triple<ObjectGraphNode, ObjectDependencyKind>, FSharpAsync<Unit>>
		{
			public WorkspaceSymbolIndex symbols;
			public ObservableProgressInfo progress;
			public StreamWriter output;
			public FSharpRef<FSharpOption<ObjectGraphNode>> currentNode;

			[DebuggerNonUserCode]
			internal DependencyWriter(WorkspaceSymbolIndex symbols, ObservableProgressInfo progress, StreamWriter output, FSharpRef<FSharpOption<ObjectGraphNode>> currentNode)
			{
				this.symbols = symbols;
				this.progress = progress;
				this.output = output;
				this.currentNode = currentNode;
			}

			/// <summary>
			/// Writes one row and flushes it at once, so the file holds every row written so far
			/// even if a later row fails. It then steps progress only when the subject differs from
			/// the previous one. For subjects A, A, B: the first row finds None and steps; the
			/// second matches A and returns early; the third sees B and steps. That makes two steps
			/// for three rows.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Triple<ObjectGraphNode, ObjectDependencyKind> dependency)
			{
				ObjectGraphNode subject = dependency.Subject;
				ObjectDependencyKind kind = dependency.Property;
				ObjectGraphNode target = dependency.Object;
				CategorizedObjectUsagesReport.WriteDependency(this.symbols, this.output, subject, kind, target);
				this.output.Flush();
				FSharpOption<ObjectGraphNode> previous = this.currentNode.contents;
				if (previous != null)
				{
					ObjectGraphNode previousNode = previous.Value;
					bool sameNode;
					// Two syntactic nodes are the same when ObjectReferenceEqualityComparer says
					// their items are equal. A syntactic node never matches a symbolic one.
					ObjectGraphNode.Syntactic previousSyntactic = previousNode as ObjectGraphNode.Syntactic;
					if (previousSyntactic != null)
					{
						ObjectGraphNode.Syntactic subjectSyntactic = subject as ObjectGraphNode.Syntactic;
						sameNode = subjectSyntactic != null && ObjectReferenceEqualityComparer.Instance.Equals(previousSyntactic.Item, subjectSyntactic.Item);
					}
					else
					{
						// Any node that is not Syntactic is treated here as Symbolic. Two symbolic
						// nodes are compared by == on their items.
						ObjectGraphNode.Symbolic previousSymbolic = (ObjectGraphNode.Symbolic)previousNode;
						ObjectGraphNode.Symbolic subjectSymbolic = subject as ObjectGraphNode.Symbolic;
						sameNode = subjectSymbolic != null && previousSymbolic.Item == subjectSymbolic.Item;
					}
					if (sameNode)
					{
						return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
					}
				}
				// The progress label is the formatted target of the first row for the new subject.
				// Recording the subject right after this is what suppresses steps for its later
				// rows.
				this.progress.Step(Typex_WorkspaceSymbolIndex.FormatNode(this.symbols, target, ObjectReferenceFormat.Default));
				this.currentNode.contents = FSharpOption<ObjectGraphNode>.Some(subject);
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		[Serializable]
		internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation2;

			[DebuggerNonUserCode]
			internal ReturnComputation(FSharpAsync<Unit> computation2)
			{
				this.computation2 = computation2;
			}

			/// <summary>
			/// Ignores the unit result of the loop and returns the closing step, so the Bind in
			/// SequenceTwoParts moves on to it.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar0)
			{
				return this.computation2;
			}
		}

		[Serializable]
		internal sealed class SequenceTwoParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation1;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

			[DebuggerNonUserCode]
			internal SequenceTwoParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
			{
				this.computation1 = computation1;
				this.part2 = part2;
			}

			/// <summary>
			/// Binds the loop to the closing step. If the loop fails or is cancelled, the closing
			/// step is skipped and the outcome goes straight to the compensation handlers.
			/// </summary>
			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
			}
		}

		[Serializable]
		internal sealed class CompleteAndCloseWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			public ObservableProgressInfo progress;
			public StreamWriter output;

			[DebuggerNonUserCode]
			internal CompleteAndCloseWriter(ObservableProgressInfo progress, StreamWriter output)
			{
				this.progress = progress;
				this.output = output;
			}

			/// <summary>
			/// Marks progress complete before closing the writer. This step runs only on the
			/// success path, and the compensation still runs after it.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar)
			{
				this.progress.Complete();
				this.output.Close();
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}
	}
}
