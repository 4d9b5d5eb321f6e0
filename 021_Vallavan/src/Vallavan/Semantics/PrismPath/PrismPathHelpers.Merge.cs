/*
 * Supplies the callbacks, as curried F# functions, that combine already-folded child results while
 * searching syntax for a NodePath. Each reads the Result of its Folded arguments in a fixed order
 * and returns the first that is ValueSome, or the last one read when none is. The context path,
 * identifiers, names, interface lists and positions they receive are ignored, so only the
 * children's results decide the outcome. Several return a further function of a Position or
 * position array, so their Results are read only once that last argument is applied. The Unwrap
 * helpers build functions that ignore their NodePath and hand back a captured value.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Position = Vallavan.Syntax.Position;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
	/// <summary>
	/// The xmlport node result beats the property result; when both are ValueNone, the property's
	/// ValueNone is what comes back.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<XmlPortNode, FSharpValueOption<NodePath>>, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>>> XmlPortPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Folded<XmlPortNode, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(
			(_, _, nacc, pacc) =>
			{
				FSharpValueOption<NodePath> a = nacc.Result;
				if (a.IsNone)
				{
					return pacc.Result;
				}

				return a;
			});

	/// <summary>
	/// FromFunc covers five arguments and returns a converter over the Position, so the three
	/// Results are read only when that sixth argument is applied. The order of preference is
	/// expression, then xmlport node, then property; for example, eacc ValueNone, nacc ValueSome n
	/// and pacc ValueSome p gives n.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, FSharpValueOption<NodePath>>, FSharpFunc<Folded<XmlPortNode, FSharpValueOption<NodePath>>, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<Position, FSharpValueOption<NodePath>>>>>>> XmlPortExprPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, Folded<XmlPortNode, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<Position, FSharpValueOption<NodePath>>>(
			(_, _, eacc, nacc, pacc) =>
				FSharpFunc<Position, FSharpValueOption<NodePath>>.FromConverter(_ =>
				{
					FSharpValueOption<NodePath> a = eacc.Result;
					if (a.IsNone)
					{
						// The node result is taken only when the expression found nothing; the
						// next check then covers both being none.
						a = nacc.Result;
					}

					if (a.IsNone)
					{
						return pacc.Result;
					}

					return a;
				}));

	/// <summary>
	/// Only the property accumulator can supply a path here; the context and identifier are
	/// dropped.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>> PropPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(
			(_, _, acc) => acc.Result);

	/// <summary>
	/// The expression result wins over the property result; the trailing Position is the fifth
	/// FromFunc argument and is ignored.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, FSharpValueOption<NodePath>>, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<Position, FSharpValueOption<NodePath>>>>>> ExprPropPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, Position, FSharpValueOption<NodePath>>(
			(_, _, eacc, pacc, _) =>
			{
				FSharpValueOption<NodePath> a = eacc.Result;
				if (a.IsNone)
				{
					return pacc.Result;
				}

				return a;
			});

	/// <summary>
	/// The property result wins over the procedure result, and the context is unused. For example,
	/// a.Result ValueNone and b.Result ValueSome q gives q; when both are ValueSome, a's path is
	/// kept.
	/// </summary>
	private static FSharpValueOption<NodePath> Merge(
		NodePath _ctx,
		Folded<Property, FSharpValueOption<NodePath>> a,
		Folded<ProcedureDeclaration, FSharpValueOption<NodePath>> b)
	{
		FSharpValueOption<NodePath> x = a.Result;
		if (x.IsNone)
		{
			return b.Result;
		}

		return x;
	}

	/// <summary>
	/// This is the curried form of Merge, so it can be passed where an F# function of three
	/// arguments is expected.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<Folded<ProcedureDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>> MergeA =
		FuncConvert.FromFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>, Folded<ProcedureDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(Merge);

	/// <summary>
	/// This is a left-biased choice between two EnumValue results: the first argument is kept
	/// whenever it found a path.
	/// </summary>
	private static FSharpValueOption<NodePath> MergeEv(
		NodePath _ctx,
		Folded<EnumValue, FSharpValueOption<NodePath>> a,
		Folded<EnumValue, FSharpValueOption<NodePath>> b)
	{
		FSharpValueOption<NodePath> x = a.Result;
		if (x.IsNone)
		{
			return b.Result;
		}

		return x;
	}

	/// <summary>
	/// This is the curried form of MergeEv.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Folded<EnumValue, FSharpValueOption<NodePath>>, FSharpFunc<Folded<EnumValue, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>> MergeEvalg =
		FuncConvert.FromFunc<NodePath, Folded<EnumValue, FSharpValueOption<NodePath>>, Folded<EnumValue, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(MergeEv);

	/// <summary>
	/// The enum value's integer, identifier and positions are ignored; the answer is the property
	/// accumulator's result.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<int, FSharpFunc<Identifier, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>>> EnumValuePlaces =
		FuncConvert.FromFunc<NodePath, int, Identifier, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>(
			(_, _, _, acc, _) => acc.Result);

	// DotNetTypeDeclaration-in-match-arm comparator: Property pacc wins, else tacc.
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>,
		FSharpFunc<Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>>> DotNetTypeDeclPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Folded<Property, FSharpValueOption<NodePath>>,
			Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>(
			(_, _, pacc, tacc, _) =>
			{
				FSharpValueOption<NodePath> a = pacc.Result;
				if (a.IsNone)
				{
					return tacc.Result;
				}

				return a;
			});

	/// <summary>
	/// The expression and optional identifier carry no result; after four arguments it returns a
	/// function of the position array that yields the property result.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Identifier, FSharpFunc<Expression, FSharpFunc<FSharpOption<Identifier>, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>>>> PropAltPlaces =
		FuncConvert.FromFunc<NodePath, Identifier, Expression, FSharpOption<Identifier>, Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>(
			(_, _, _, _, pacc) =>
				FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(_ => pacc.Result));

	/// <summary>
	/// This is the curried form of MergeDotNetTypeDecl; it refers to a method, not a field, so it
	/// works even though the method appears below.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, FSharpFunc<Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>> DotNetTypeDeclCombine =
		FuncConvert.FromFunc<NodePath, Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(
			MergeDotNetTypeDecl);

	/// <summary>
	/// This applies the same first-wins rule as Merge, to two type declaration results.
	/// </summary>
	private static FSharpValueOption<NodePath> MergeDotNetTypeDecl(
		NodePath _ctx,
		Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>> a,
		Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>> b)
	{
		FSharpValueOption<NodePath> x = a.Result;
		if (x.IsNone)
		{
			return b.Result;
		}

		return x;
	}

	/// <summary>
	/// The property result is preferred over the result folded from the tuple of variable
	/// declarations, procedure, event and positions.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Folded<Property, FSharpValueOption<NodePath>>,
		FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>,
		FSharpValueOption<NodePath>>>> ObjDeclPlaces =
		FuncConvert.FromFunc<NodePath, Folded<Property, FSharpValueOption<NodePath>>,
			Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, FSharpValueOption<NodePath>>,
			FSharpValueOption<NodePath>>(
			(_, pacc, cacc) =>
			{
				FSharpValueOption<NodePath> a = pacc.Result;
				if (a.IsNone)
				{
					return cacc.Result;
				}

				return a;
			});

	/// <summary>
	/// Only the nested tuple accumulator counts; the integer, name and interface list are named but
	/// unused, and its Result is read when the position array is applied.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<int, FSharpFunc<string, FSharpFunc<FSharpList<ObjectReference>, FSharpFunc<Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>>,
		FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>>>> ObjDeclArrayPlaces =
		FuncConvert.FromFunc<NodePath, int, string, FSharpList<ObjectReference>, Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, FSharpValueOption<NodePath>>,
			FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>(
			(ctx, id, name, interfaces, cbacc) =>
				FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>.FromConverter(_ => cbacc.Result));

	/// <summary>
	/// This returns a function that ignores its NodePath and always yields initial, so a fixed
	/// result can stand where a path-taking function is expected.
	/// </summary>
	private static FSharpFunc<NodePath, FSharpValueOption<NodePath>> UnwrapProcOp(FSharpValueOption<NodePath> initial) =>
		FSharpFunc<NodePath, FSharpValueOption<NodePath>>.FromConverter(_ => initial);

	/// <summary>
	/// It behaves the same as UnwrapProcOp: a constant function returning initial.
	/// </summary>
	private static FSharpFunc<NodePath, FSharpValueOption<NodePath>> UnwrapEvOp(FSharpValueOption<NodePath> initial) =>
		FSharpFunc<NodePath, FSharpValueOption<NodePath>>.FromConverter(_ => initial);

	/// <summary>
	/// It behaves the same as UnwrapProcOp: a constant function returning initial.
	/// </summary>
	private static FSharpFunc<NodePath, FSharpValueOption<NodePath>> UnwrapAssemblyOp(FSharpValueOption<NodePath> initial) =>
		FSharpFunc<NodePath, FSharpValueOption<NodePath>>.FromConverter(_ => initial);

	/// <summary>
	/// The first assembly result wins, else the second; the rule is written inline rather than
	/// through a named method.
	/// </summary>
	private static readonly FSharpFunc<NodePath, FSharpFunc<Folded<DotNetAssembly, FSharpValueOption<NodePath>>, FSharpFunc<Folded<DotNetAssembly, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>>> AssemblyCombine =
		FuncConvert.FromFunc<NodePath, Folded<DotNetAssembly, FSharpValueOption<NodePath>>, Folded<DotNetAssembly, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>(
			(_, a, b) =>
			{
				FSharpValueOption<NodePath> x = a.Result;
				if (x.IsNone)
				{
					return b.Result;
				}

				return x;
			});

	internal sealed partial class InterfacePropProcPlaces : OptimizedClosures.FSharpFunc<NodePath, string, FSharpList<ObjectReference>, Folded<Tuple<Property, ProcedureDeclaration>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
	{
		/// <summary>
		/// The class holds no state, so one instance can serve every call; OptimizedClosures lets
		/// F# callers pass all five arguments to Invoke at once instead of building intermediate
		/// closures.
		/// </summary>
		internal InterfacePropProcPlaces()
		{
		}

		/// <summary>The interface's name and extended interfaces add nothing: the path found in its body.</summary>
		public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string name, FSharpList<ObjectReference> extends, Folded<Tuple<Property, ProcedureDeclaration>, FSharpValueOption<NodePath>> bacc, ImmutableArray<Position> p) => bacc.Result;
	}
}
