/*
 * Callback objects for a fold over object declarations that looks for a NodePath; each one
 * combines results its children already produced and does not walk the syntax again. Body-level
 * callbacks for interface, object and extension bodies pass their folded body result through
 * unchanged. Declaration-level callbacks pick the first child that found a path. Those callbacks
 * are curried: a five-argument Func captures the property, layout, actions and views results in a
 * closure, and the closure then takes the analysis views and code results and makes the choice.
 * The Func classes and the interface pass-through each expose a static Instance for the fold to
 * reuse.
 */
using Vallavan.Syntax;
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Folder;

namespace Vallavan.Semantics.PrismPath
{
	public static partial class PrismPathHelpers
	{
		internal sealed partial class InterfaceBodyPassThrough : OptimizedClosures.FSharpFunc<
			NodePath,
			string,
			FSharpList<ObjectReference>,
			Folded<Tuple<Property, ProcedureDeclaration>, FSharpValueOption<NodePath>>,
			ImmutableArray<Position>,
			FSharpValueOption<NodePath>>
		{
			/// <summary>
			/// The class holds no state and Invoke depends only on its arguments, so one shared
			/// instance serves every call.
			/// </summary>
			internal static readonly InterfaceBodyPassThrough Instance = new InterfaceBodyPassThrough();

			public override FSharpValueOption<NodePath> Invoke(
				NodePath ctx,
				string extends,
				FSharpList<ObjectReference> name,
				Folded<Tuple<Property, ProcedureDeclaration>, FSharpValueOption<NodePath>> ibacc,
				ImmutableArray<Position> p)
			{
				// The extends text, name list and positions do not affect the result: whatever
				// path the fold found in the interface body is the path for the whole interface.
				return ibacc.Result;
			}
		}

		/// <summary>
		/// This is the first stage of a seven-argument curried callback. It takes the first five
		/// child results and returns an ObjectDeclPathClosure for the last two, so both stages lead
		/// to one decision point.
		/// </summary>
		[Serializable]
		internal sealed class ObjectDeclPathFunc : OptimizedClosures.FSharpFunc<
			NodePath,
			Folded<Property, FSharpValueOption<NodePath>>,
			FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>>,
			FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>>,
			FSharpOption<Folded<PageViews, FSharpValueOption<NodePath>>>,
			FSharpFunc<
				FSharpOption<Folded<AnalysisViews, FSharpValueOption<NodePath>>>,
				FSharpFunc<
					Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
						FSharpValueOption<NodePath>>,
					FSharpValueOption<NodePath>>>>
		{
			internal static readonly ObjectDeclPathFunc Instance = new ObjectDeclPathFunc();

			internal ObjectDeclPathFunc()
			{
			}

			/// <summary>
			/// The return type is the remaining curried tail: a function from the analysis views
			/// result to a function from the code result to the chosen path.
			/// </summary>
			public override FSharpFunc<
				FSharpOption<Folded<AnalysisViews, FSharpValueOption<NodePath>>>,
				FSharpFunc<
					Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
						FSharpValueOption<NodePath>>,
					FSharpValueOption<NodePath>>> Invoke(
				NodePath ctx,
				Folded<Property, FSharpValueOption<NodePath>> pacc,
				FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc,
				FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc,
				FSharpOption<Folded<PageViews, FSharpValueOption<NodePath>>> pvacc)
			{
				// Nothing is decided yet; the five results are captured so the choice can be made
				// once the analysis views and code results arrive.
				return new ObjectDeclPathClosure(this, ctx, pacc, placc, paacc, pvacc);
			}
		}

		[Serializable]
		internal sealed class ObjectDeclPathClosure : OptimizedClosures.FSharpFunc<
			FSharpOption<Folded<AnalysisViews, FSharpValueOption<NodePath>>>,
			Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
				FSharpValueOption<NodePath>>,
			FSharpValueOption<NodePath>>
		{
			public ObjectDeclPathFunc owner;
			public NodePath ctx;
			public Folded<Property, FSharpValueOption<NodePath>> pacc;
			/// <summary>
			/// F# represents the None case of FSharpOption as null, so a page without this section
			/// leaves the field null, and Invoke tests it with != null.
			/// </summary>
			public FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc;
			public FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc;
			public FSharpOption<Folded<PageViews, FSharpValueOption<NodePath>>> pvacc;

			internal ObjectDeclPathClosure(
				ObjectDeclPathFunc owner,
				NodePath ctx,
				Folded<Property, FSharpValueOption<NodePath>> pacc,
				FSharpOption<Folded<PageLayout, FSharpValueOption<NodePath>>> placc,
				FSharpOption<Folded<PageActions, FSharpValueOption<NodePath>>> paacc,
				FSharpOption<Folded<PageViews, FSharpValueOption<NodePath>>> pvacc)
			{
				this.owner = owner;
				this.ctx = ctx;
				this.pacc = pacc;
				this.placc = placc;
				this.paacc = paacc;
				this.pvacc = pvacc;
			}

			/// <summary>
			/// Returns the first Some in the order property, layout, actions, views, analysis
			/// views, then code. Example: property None, no layout section, actions Some(a), views
			/// Some(v), code Some(c) gives a. If every earlier result is None, the code result is
			/// returned as it is, which may itself be None.
			/// </summary>
			public override FSharpValueOption<NodePath> Invoke(
				FSharpOption<Folded<AnalysisViews, FSharpValueOption<NodePath>>> avacc,
				Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
					FSharpValueOption<NodePath>> cacc)
			{
				FSharpValueOption<NodePath> path = pacc.Result;
				if (placc != null)
				{
					// Result is read before the check, so a present section's result is fetched
					// even when an earlier part already supplied the path; only the assignment is
					// guarded.
					FSharpValueOption<NodePath> layoutPath = placc.Value.Result;
					if (!path.IsSome)
					{
						path = layoutPath;
					}
				}
				if (paacc != null)
				{
					FSharpValueOption<NodePath> actionsPath = paacc.Value.Result;
					if (!path.IsSome)
					{
						path = actionsPath;
					}
				}
				if (pvacc != null)
				{
					FSharpValueOption<NodePath> viewsPath = pvacc.Value.Result;
					if (!path.IsSome)
					{
						path = viewsPath;
					}
				}
				if (avacc != null)
				{
					FSharpValueOption<NodePath> analysisViewsPath = avacc.Value.Result;
					if (!path.IsSome)
					{
						path = analysisViewsPath;
					}
				}
				// Code (variables, procedures, events) is the last resort and is not tested for
				// Some: its value, Some or None, becomes the answer when nothing earlier matched.
				FSharpValueOption<NodePath> codePath = cacc.Result;
				return path.IsSome ? path : codePath;
			}
		}

		/// <summary>
		/// At object body level the id, name and positions do not change the outcome; the path is
		/// whatever the fold found for the body tuple of property, optional page sections and code.
		/// </summary>
		[Serializable]
		internal sealed class ObjectBodyPathFunc : OptimizedClosures.FSharpFunc<
			NodePath,
			int,
			string,
			Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>,
					FSharpOption<AnalysisViews>,
					Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
				FSharpValueOption<NodePath>>,
			ImmutableArray<Position>,
			FSharpValueOption<NodePath>>
		{
			internal static readonly ObjectBodyPathFunc Instance = new ObjectBodyPathFunc();

			internal ObjectBodyPathFunc()
			{
			}

			public override FSharpValueOption<NodePath> Invoke(
				NodePath ctx,
				int id,
				string name,
				Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>,
						FSharpOption<AnalysisViews>,
						Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
					FSharpValueOption<NodePath>> pbacc,
				ImmutableArray<Position> p)
			{
				return pbacc.Result;
			}
		}

		/// <summary>
		/// This is the counterpart of ObjectDeclPathFunc for page extensions, taking the extension
		/// layout, actions and views results. It likewise returns a closure that waits for the
		/// analysis views and code results.
		/// </summary>
		[Serializable]
		internal sealed class ExtensionObjectDeclPathFunc : OptimizedClosures.FSharpFunc<
			NodePath,
			Folded<Property, FSharpValueOption<NodePath>>,
			FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>>,
			FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>>,
			FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>>,
			FSharpFunc<
				FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>,
				FSharpFunc<
					Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
						FSharpValueOption<NodePath>>,
					FSharpValueOption<NodePath>>>>
		{
			internal static readonly ExtensionObjectDeclPathFunc Instance = new ExtensionObjectDeclPathFunc();

			internal ExtensionObjectDeclPathFunc()
			{
			}

			public override FSharpFunc<
				FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>,
				FSharpFunc<
					Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
						FSharpValueOption<NodePath>>,
					FSharpValueOption<NodePath>>> Invoke(
				NodePath ctx,
				Folded<Property, FSharpValueOption<NodePath>> pacc,
				FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt,
				FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt,
				FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt)
			{
				return new ExtensionObjectDeclPathClosure(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
			}
		}

		[Serializable]
		internal sealed class ExtensionObjectDeclPathClosure : OptimizedClosures.FSharpFunc<
			FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>>,
			Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
				FSharpValueOption<NodePath>>,
			FSharpValueOption<NodePath>>
		{
			public ExtensionObjectDeclPathFunc owner;
			public NodePath ctx;
			public Folded<Property, FSharpValueOption<NodePath>> pacc;
			public FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt;
			public FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt;
			public FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt;

			internal ExtensionObjectDeclPathClosure(
				ExtensionObjectDeclPathFunc owner,
				NodePath ctx,
				Folded<Property, FSharpValueOption<NodePath>> pacc,
				FSharpOption<Folded<PageExtensionLayout, FSharpValueOption<NodePath>>> pelaccOpt,
				FSharpOption<Folded<PageExtensionActions, FSharpValueOption<NodePath>>> peaaccOpt,
				FSharpOption<Folded<PageExtensionViews, FSharpValueOption<NodePath>>> pvaccOpt)
			{
				this.owner = owner;
				this.ctx = ctx;
				this.pacc = pacc;
				this.pelaccOpt = pelaccOpt;
				this.peaaccOpt = peaaccOpt;
				this.pvaccOpt = pvaccOpt;
			}

			/// <summary>
			/// This makes the same first-Some choice as ObjectDeclPathClosure, but here views are
			/// checked before actions. With layout None, views Some(v) and actions Some(a), the
			/// result is v, where the non-extension closure would yield a. Keep this order in mind
			/// when both sections can find a path.
			/// </summary>
			public override FSharpValueOption<NodePath> Invoke(
				FSharpOption<Folded<PageExtensionAnalysisViews, FSharpValueOption<NodePath>>> peavaccOpt,
				Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
					FSharpValueOption<NodePath>> cacc)
			{
				// A property result, when Some, outranks every page extension section and the
				// code.
				FSharpValueOption<NodePath> path = pacc.Result;
				if (pelaccOpt != null)
				{
					FSharpValueOption<NodePath> layoutPath = pelaccOpt.Value.Result;
					if (!path.IsSome)
					{
						path = layoutPath;
					}
				}
				if (pvaccOpt != null)
				{
					FSharpValueOption<NodePath> viewsPath = pvaccOpt.Value.Result;
					if (!path.IsSome)
					{
						path = viewsPath;
					}
				}
				if (peaaccOpt != null)
				{
					FSharpValueOption<NodePath> actionsPath = peaaccOpt.Value.Result;
					if (!path.IsSome)
					{
						path = actionsPath;
					}
				}
				// The analysis views option is an argument of this second stage, not a captured
				// field, so it is only known once the closure is invoked.
				if (peavaccOpt != null)
				{
					FSharpValueOption<NodePath> analysisViewsPath = peavaccOpt.Value.Result;
					if (!path.IsSome)
					{
						path = analysisViewsPath;
					}
				}
				// When the property and every present section give None, the code result is
				// returned unchanged.
				FSharpValueOption<NodePath> codePath = cacc.Result;
				return path.IsSome ? path : codePath;
			}
		}

		/// <summary>
		/// At extension object level the five arguments are captured and a one-argument function
		/// over positions is returned, so the result is produced only once the positions are
		/// supplied.
		/// </summary>
		[Serializable]
		internal sealed class ExtensionObjectPathFunc : OptimizedClosures.FSharpFunc<
			NodePath,
			int,
			string,
			ObjectReference,
			Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
					FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>,
					Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
				FSharpValueOption<NodePath>>,
			FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
		{
			internal static readonly ExtensionObjectPathFunc Instance = new ExtensionObjectPathFunc();

			internal ExtensionObjectPathFunc()
			{
			}

			public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(
				NodePath ctx,
				int id,
				string name,
				ObjectReference oref,
				Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
						FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>,
						Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
					FSharpValueOption<NodePath>> pebacc)
			{
				// ux holds the captured id, name, object reference and body result until the
				// positions arrive.
				return new ux(this, ctx, id, name, oref, pebacc);
			}
		}

		[Serializable]
		internal sealed partial class ux : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
		{
			public ExtensionObjectPathFunc owner;
			public NodePath ctx;
			public int id;
			public string name;
			public ObjectReference oref;
			public Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
					FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>,
					Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
				FSharpValueOption<NodePath>> pebacc;

			internal ux(ExtensionObjectPathFunc owner, NodePath ctx, int id, string name, ObjectReference oref,
				Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>,
						FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>,
						Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>,
					FSharpValueOption<NodePath>> pebacc)
			{
				this.owner = owner;
				this.ctx = ctx;
				this.id = id;
				this.name = name;
				this.oref = oref;
				this.pebacc = pebacc;
			}

			/// <summary>The extension's id, name and extended object add nothing: the path found in its body.</summary>
			public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) => pebacc.Result;
		}
	}
}
