/*
 * Resolves a prism path to an optional node path through an asynchronous workflow built from small
 * function objects. ResolvePrismBody validates the path and looks up the object named by its first
 * step. It then either finishes at once with a prepared result, or uses BindLoadedObject to run a
 * caught object load and pass its outcome to ResolveLoadedObject, which resolves the remaining
 * steps inside the loaded object. Each Return class only completes the async with the value it was
 * built with. MatchCandidateNodePath records, in a shared reference cell, the first candidate node
 * path whose printed form equals a target path, and SubpathStepSequence is a sequence of steps
 * driven by a pc state number.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using NotNullIfNotNull = System.Diagnostics.CodeAnalysis.NotNullIfNotNullAttribute;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;
using static Vallavan.Syntax.PrismPath.PrismPathModule;
namespace Vallavan.Semantics.PrismPath;
public static partial class PrismPathResolution
{
	internal sealed partial class SubpathStepSequence : GeneratedSequenceBase<PrismPathStep>
	{
		/// <summary>
		/// Jumps the state machine to state 57, which CheckClose handles together with state 1; no
		/// other cleanup work is done here.
		/// </summary>
		public override void Close()
		{
			pc = 57;
		}

		/// <summary>
		/// Every state, the default included, returns false, so closing this sequence never reports
		/// pending cleanup.
		/// </summary>
		public override bool CheckClose
		{
			get
			{
				switch (pc)
				{
				default:
					return false;
				case 2:
					return false;
				case 3:
					return false;
				case 5:
					return false;
				case 4:
					return false;
				case 6:
					return false;
				case 7:
					return false;
				case 8:
					return false;
				case 9:
					return false;
				case 10:
					return false;
				case 11:
					return false;
				case 12:
					return false;
				case 13:
					return false;
				case 14:
					return false;
				case 15:
					return false;
				case 16:
					return false;
				case 17:
					return false;
				case 18:
					return false;
				case 19:
					return false;
				case 20:
					return false;
				case 21:
					return false;
				case 22:
					return false;
				case 23:
					return false;
				case 24:
					return false;
				case 25:
					return false;
				case 26:
					return false;
				case 27:
					return false;
				case 28:
					return false;
				case 29:
					return false;
				case 30:
					return false;
				case 31:
					return false;
				case 32:
					return false;
				case 33:
					return false;
				case 34:
					return false;
				case 35:
					return false;
				case 36:
					return false;
				case 37:
					return false;
				case 38:
					return false;
				case 39:
					return false;
				case 40:
					return false;
				case 41:
					return false;
				case 42:
					return false;
				case 43:
					return false;
				case 44:
					return false;
				case 45:
					return false;
				case 46:
					return false;
				case 47:
					return false;
				case 48:
					return false;
				case 49:
					return false;
				case 50:
					return false;
				case 51:
					return false;
				case 52:
					return false;
				case 53:
					return false;
				case 54:
					return false;
				case 55:
					return false;
				case 56:
					return false;
				case 1:
				case 57:
					return false;
				case 0:
					return false;
				}
			}
		}

		/// <summary>
		/// Returns the step stored by the most recent generation step; on a fresh enumerator it is
		/// still the default value.
		/// </summary>
		[DebuggerNonUserCode]
		public override PrismPathStep LastGenerated
		{
			get
			{
				return current;
			}
		}

		/// <summary>
		/// Copies the captured inputs into a new instance with pc 0 and a default current, so each
		/// enumeration starts from the first state and shares no progress with this instance.
		/// </summary>
		[DebuggerNonUserCode]
		public override IEnumerator<PrismPathStep> GetFreshEnumerator()
		{
			NodePath nodePath = this.nodePath;
			QNaming qnaming = this.qnaming;
			WorkspaceSymbolIndex symbols = this.symbols;
			NodePath subpath = this.subpath;
			int pc = 0;
			PrismPathStep current = default(PrismPathStep);
			return new SubpathStepSequence(nodePath, qnaming, symbols, subpath, null, pc, current);
		}
	}

	/// <summary>
	/// Callback applied to each candidate node path; the caller reads the match from the shared
	/// resultNodePath cell, which must start as None (null) for any match to be stored.
	/// </summary>
	[Serializable]
	internal sealed class MatchCandidateNodePath : FSharpFunc<NodePath, Unit>
	{
		public WorkspaceSymbolIndex symbols;

		public Vallavan.Syntax.PrismPath.PrismPath targetPath;

		/// <summary>
		/// Shared with the caller; stays None until the first match and then keeps that first
		/// candidate.
		/// </summary>
		public FSharpRef<FSharpOption<NodePath>> resultNodePath;

		[DebuggerNonUserCode]
		internal MatchCandidateNodePath(WorkspaceSymbolIndex symbols, Vallavan.Syntax.PrismPath.PrismPath targetPath, FSharpRef<FSharpOption<NodePath>> resultNodePath)
		{
			this.symbols = symbols;
			this.targetPath = targetPath;
			this.resultNodePath = resultNodePath;
		}

		public override Unit Invoke(NodePath candidateNodePath)
		{
			// Once a match is stored, later candidates are skipped, so when two candidates match,
			// the first one visited wins.
			if (resultNodePath.contents == null)
			{
				Vallavan.Syntax.PrismPath.PrismPath val = nodePathToPrismPath(candidateNodePath, QNaming.Qualified, symbols);
				// A candidate matches if the target equals its qualified form, the short form of
				// that qualified path, or its unqualified form; the unqualified conversion is only
				// computed when the first two comparisons fail, because || short-circuits.
				if (prismPathsEqual(targetPath, val) || prismPathsEqual(targetPath, val.Short) || prismPathsEqual(targetPath, nodePathToPrismPath(candidateNodePath, QNaming.Unqualified, symbols)))
				{
					resultNodePath.contents = FSharpOption<NodePath>.Some(candidateNodePath);
				}
			}
			// Null is the unit value here; the callback works only through its side effect on
			// resultNodePath.
			return null;
		}
	}

	/// <summary>
	/// Body of the resolution workflow; it takes unit, so the checks and the symbol lookup below
	/// run each time Invoke is called, and every outcome is returned as an async that completes
	/// with a prepared result.
	/// </summary>
	[Serializable]
	internal sealed class ResolvePrismBody : FSharpFunc<Unit, FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>
	{
		public Vallavan.Syntax.PrismPath.PrismPath path;

		public WorkspaceSymbolIndex symbols;

		[DebuggerNonUserCode]
		internal ResolvePrismBody(Vallavan.Syntax.PrismPath.PrismPath path, WorkspaceSymbolIndex symbols)
		{
			this.path = path;
			this.symbols = symbols;
		}

		public override FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> Invoke(Unit unitVar)
		{
			// A non-empty error list (non-null tail) stops resolution with a ValidationError that
			// carries every error found.
			FSharpList<PrismPathValidationError> val = validateGlobal(path);
			if (val.TailOrNull != null)
			{
				FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(PrismPathResolutionError.NewValidationError(val));
				return AsyncPrimitives.MakeAsync(new ReturnValidationError(x));
			}
			FSharpList<PrismPathStep> steps = path.Steps;
			// A path with no steps resolves to Ok None rather than to an error.
			if (steps.TailOrNull == null)
			{
				FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x2 = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk((FSharpOption<NodePath>)null);
				return AsyncPrimitives.MakeAsync(new ReturnEmptyPath(x2));
			}
			FSharpList<PrismPathStep> t = steps.TailOrNull;
			PrismPathStep val2 = steps.HeadOrDefault;
			// The first step's object reference is looked up without context; the remaining steps
			// in t are resolved later inside the loaded object.
			ObjectReference objectReference = val2.TryObjectReference.Value;
			Ambiguity<int> val3 = symbols.TryContextFreeObjectSymbol(objectReference);
			// No symbol gives Ok None, several give Error Ambiguous, and any other tag is read as
			// a single symbol x3.
			if (val3.Tag != Vallavan.Basis.Ambiguity<int>.Tags.None)
			{
				if (val3.Tag != Vallavan.Basis.Ambiguity<int>.Tags.Many)
				{
					int x3 = val3.Item;
					FSharpValueOption<QualifiedName> val4 = Vallavan.Syntax.Typex_Reference.TryGetQualification(objectReference.Reference);
					// An unqualified reference whose symbol is a namespace is not resolved as an
					// object, so it also ends with Ok None.
					if (val4.IsNone && symbols.TryNamespace(x3) != null)
					{
						FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x4 = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk((FSharpOption<NodePath>)null);
						return AsyncPrimitives.MakeAsync(new ReturnNamespaceObject(x4));
					}
					// FSharpAsync.Catch turns a failing load into Choice2Of2 instead of raising,
					// so ResolveLoadedObject can choose which exceptions to rethrow.
					FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> objectSymbolAlObject = FSharpAsync.Catch(Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.LoadObjectAsync(symbols, x3));
					// The load itself only runs when this async is started; BindLoadedObject then
					// feeds its outcome to ResolveLoadedObject.
					return AsyncPrimitives.MakeAsync(new BindLoadedObject(symbols, t, x3, objectSymbolAlObject));
				}
				FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x5 = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(PrismPathResolutionError.Ambiguous);
				return AsyncPrimitives.MakeAsync(new ReturnAmbiguous(x5));
			}
			FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x6 = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk((FSharpOption<NodePath>)null);
			return AsyncPrimitives.MakeAsync(new ReturnNoObject(x6));
		}
	}

	/// <summary>
	/// Completes the async with the Ok None prepared for a path with no steps.
	/// </summary>
	[Serializable]
	internal sealed class ReturnEmptyPath : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnEmptyPath(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Completes with the Ok None prepared when no object symbol matches the first step.
	/// </summary>
	[Serializable]
	internal sealed class ReturnNoObject : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnNoObject(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Completes with Error Ambiguous when the first step matches several object symbols.
	/// </summary>
	[Serializable]
	internal sealed class ReturnAmbiguous : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnAmbiguous(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Completes with Ok None when the first step is an unqualified name of a namespace.
	/// </summary>
	[Serializable]
	internal sealed class ReturnNamespaceObject : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnNamespaceObject(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}

	/// <summary>
	/// Continuation that receives the caught outcome of the object load, with the steps after the
	/// first and the object symbol captured from ResolvePrismBody.
	/// </summary>
	[Serializable]
	internal sealed class ResolveLoadedObject : FSharpFunc<FSharpChoice<ModuleItem<AlObject>, Exception>, FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>>
	{
		public WorkspaceSymbolIndex symbols;

		public FSharpList<PrismPathStep> remainingSteps;

		public int objectSymbol;

		[DebuggerNonUserCode]
		internal ResolveLoadedObject(WorkspaceSymbolIndex symbols, FSharpList<PrismPathStep> remainingSteps, int objectSymbol)
		{
			this.symbols = symbols;
			this.remainingSteps = remainingSteps;
			this.objectSymbol = objectSymbol;
		}

		public override FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> Invoke(FSharpChoice<ModuleItem<AlObject>, Exception> alObject)
		{
			// Built before the branch, but only the successful-load branch uses it.
			Vallavan.Syntax.PrismPath.PrismPath path = new Vallavan.Syntax.PrismPath.PrismPath(remainingSteps);
			FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x;
			if (!(alObject is FSharpChoice<ModuleItem<AlObject>, Exception>.Choice1Of2))
			{
				FSharpChoice<ModuleItem<AlObject>, Exception>.Choice2Of2 choice2Of = (FSharpChoice<ModuleItem<AlObject>, Exception>.Choice2Of2)(object)alObject;
				// Failures involving out-of-date source are rethrown; ExceptionDispatchInfo keeps
				// the original stack trace, and Throw does not return, so such failures leave the
				// workflow as exceptions.
				if (containsOutOfDateSource(choice2Of.Item))
				{
					Exception item = choice2Of.Item;
					ExceptionDispatchInfo.Capture(item).Throw();
					FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> x2 = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk((FSharpOption<NodePath>)null);
					return AsyncPrimitives.MakeAsync(new ReturnAfterRethrow(x2));
				}
				// Any other load failure is absorbed and reported as Ok None, the same result as
				// an unknown object.
				x = FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk((FSharpOption<NodePath>)null);
				return AsyncPrimitives.MakeAsync(new ReturnLoadFailed(x));
			}
			FSharpChoice<ModuleItem<AlObject>, Exception>.Choice1Of2 val = (FSharpChoice<ModuleItem<AlObject>, Exception>.Choice1Of2)(object)alObject;
			ModuleItem<AlObject> val2 = val.Item;
			// On success the remaining steps are resolved within the loaded object, using the
			// module id it came from and the object symbol found in the index.
			Guid moduleId = val2.ModuleId;
			AlObject item2 = val2.Item;
			x = resolveLocalPath(path, objectSymbol, moduleId, item2, symbols);
			return AsyncPrimitives.MakeAsync(new ReturnResolvedLocalPath(x));
		}
	}

	/// <summary>
	/// Deferred step: when the async runs, it starts the caught load and binds the result to a new
	/// ResolveLoadedObject built from the same symbols, remaining steps and object symbol.
	/// </summary>
	[Serializable]
	internal sealed class BindLoadedObject : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		public WorkspaceSymbolIndex symbols;

		public FSharpList<PrismPathStep> remainingSteps;

		public int objectSymbol;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> computation;

		[DebuggerNonUserCode]
		internal BindLoadedObject(WorkspaceSymbolIndex symbols, FSharpList<PrismPathStep> remainingSteps, int objectSymbol, FSharpAsync<FSharpChoice<ModuleItem<AlObject>, Exception>> computation)
		{
			this.symbols = symbols;
			this.remainingSteps = remainingSteps;
			this.objectSymbol = objectSymbol;
			this.computation = computation;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			// Bind runs computation under the same activation context and passes its Choice result
			// to the continuation, whose returned async then completes the workflow.
			return AsyncPrimitives.Bind(ctxt, computation, new ResolveLoadedObject(symbols, remainingSteps, objectSymbol));
		}
	}

	/// <summary>
	/// Completes with the Ok None stored in the rethrow branch of ResolveLoadedObject.
	/// </summary>
	[Serializable]
	internal sealed class ReturnAfterRethrow : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnAfterRethrow(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}

	[Serializable]
	internal sealed partial class ReturnLoadFailed : FSharpFunc<AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>, AsyncReturn>
	{
		/// <summary>
		/// Holds the Ok None that ResolveLoadedObject builds when a load fails for a reason other
		/// than out-of-date source.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value;

		[DebuggerNonUserCode]
		internal ReturnLoadFailed(FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> value)
		{
			this.value = value;
		}

		/// <summary>
		/// Completes the workflow with that stored value, so the caller sees the load failure as no
		/// resolved node path.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> ctxt)
		{
			return AsyncActivation<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>.Success(ctxt, value);
		}
	}
}
