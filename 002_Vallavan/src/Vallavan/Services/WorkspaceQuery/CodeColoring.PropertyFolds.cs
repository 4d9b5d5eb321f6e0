/*
 * Supplies the combining functions that a CodeColoring fold over the syntax tree calls at each
 * node. Each takes the Folded accumulators already built for the node's children and returns one
 * sequence of (NodePath, (optional VariableDeclarations, Statement, positions)) entries. The
 * stateless classes, each reached through a single static instance, either concatenate their
 * children's Result sequences with Seq.append in parameter order or pass one child's Result
 * through unchanged. A property needs eight arguments. A factory takes the first five and captures
 * them in a closure object, and that closure builds the combined sequence when it receives the
 * last three.
 */
namespace Vallavan.Services.WorkspaceQuery
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Diagnostics;
	using Microsoft.FSharp.Collections;
	using Microsoft.FSharp.Control;
	using Microsoft.FSharp.Core;
	using Vallavan.Semantics;
	using FSharp = Microsoft.FSharp.Core;
	
	public static partial class CodeColoring
	{
		/// <summary>
		/// Has no fields of its own. Invoke only packages its five arguments into a
		/// PropertyFoldClosure, which the caller then applies to the return-type accumulator, the
		/// body accumulator and the positions. The eight arguments are therefore applied in two
		/// calls of five and three.
		/// </summary>
		[Serializable]
		internal sealed class PropertyFoldFactory : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Syntax.Property, Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Syntax.Identifier, Folder.Folded<Vallavan.Syntax.ParameterDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<Folder.Folded<Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>>>>
		{
			
			[DebuggerNonUserCode]
			internal PropertyFoldFactory()
			{
			}

			/// <summary>
			/// Does no combining itself. The returned closure keeps references to ctx, node,
			/// annosacc, n and paramacc, and reads the two accumulators only when it is invoked, so
			/// nothing is concatenated before all eight arguments are supplied.
			/// </summary>
			[DebuggerNonUserCode]
			public override FSharpFunc<Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<Folder.Folded<Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>>> Invoke(NodePath ctx, Vallavan.Syntax.Property node, Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> annosacc, Vallavan.Syntax.Identifier n, Folder.Folded<Vallavan.Syntax.ParameterDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> paramacc)
			{
				// Each call allocates a fresh closure, so the results of separate calls never
				// share captured fields; passing this stores the creating factory in the closure.
				return new CodeColoring.PropertyFoldClosure(this, ctx, node, annosacc, n, paramacc);
			}

			/// <summary>
			/// A single instance is enough because the factory holds no state; closures created
			/// through it keep this same object in their Factory field.
			/// </summary>
			internal static readonly CodeColoring.PropertyFoldFactory SharedFactory = new CodeColoring.PropertyFoldFactory();
		}

		/// <summary>
		/// Carries the first five arguments of a property fold between the two calls. Once the last
		/// three arrive, Invoke joins the annotation, parameter and body entries into one sequence.
		/// </summary>
		[Serializable]
		internal sealed class PropertyFoldClosure : OptimizedClosures.FSharpFunc<Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public CodeColoring.PropertyFoldFactory Factory;

			public NodePath ctx;

			public Vallavan.Syntax.Property node;

			/// <summary>
			/// Accumulator for the property's annotation list; its Result forms the front of the
			/// closure's output.
			/// </summary>
			public Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> annosacc;

			public Vallavan.Syntax.Identifier Name;

			/// <summary>
			/// Accumulator for the parameter declaration; its Result follows the annotation entries
			/// in the output.
			/// </summary>
			public Folder.Folded<Vallavan.Syntax.ParameterDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> paramacc;

			/// <summary>
			/// Only stores references. No accumulator is read and no sequence is enumerated until
			/// Invoke runs.
			/// </summary>
			[DebuggerNonUserCode]
			internal PropertyFoldClosure(CodeColoring.PropertyFoldFactory factory, NodePath ctx, Vallavan.Syntax.Property node, Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> annosacc, Vallavan.Syntax.Identifier n, Folder.Folded<Vallavan.Syntax.ParameterDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> paramacc)
			{
				this.Factory = factory;
				this.ctx = ctx;
				this.node = node;
				this.annosacc = annosacc;
				this.Name = n;
				this.paramacc = paramacc;
			}

			/// <summary>
			/// Output order is annotations, then parameters, then pbacc. For example, annotation
			/// entries [a1], parameter entries [p1, p2] and body entries [b1] yield a1, p1, p2, b1.
			/// </summary>
			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(Folder.Folded<FSharpOption<Vallavan.Syntax.ReturnType>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> retOpt, Folder.Folded<Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pbacc, ImmutableArray<Vallavan.Syntax.Position> p)
			{
				// The captured fields are public and writable. Whatever they hold when Invoke runs
				// is what gets concatenated, which need not be the values passed to the
				// constructor.
				Folder.Folded<FSharpList<Vallavan.Syntax.Annotation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> annotations = this.annosacc;
				Folder.Folded<Vallavan.Syntax.ParameterDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> parameters = this.paramacc;
				// Seq.append is lazy, so no Result is enumerated here. Each source is walked when
				// the returned sequence is enumerated, and walked again on every later
				// enumeration.
				return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(annotations.Result, parameters.Result), pbacc.Result);
			}
		}

		/// <summary>
		/// Takes three arguments, but its result depends only on the property accumulator pacc; the
		/// path and positions are accepted and left unused.
		/// </summary>
		[Serializable]
		internal sealed class PropertyResultSelector3 : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, ImmutableArray<Vallavan.Syntax.Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{
		
			[DebuggerNonUserCode]
			internal PropertyResultSelector3()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, ImmutableArray<Vallavan.Syntax.Position> p)
			{
				// Returns pacc.Result as it is, adding or removing no entries, so an empty
				// property result stays empty.
				return pacc.Result;
			}

			/// <summary>
			/// One shared instance suffices because the class has no fields, and every call depends
			/// only on its arguments.
			/// </summary>
			internal static readonly CodeColoring.PropertyResultSelector3 Instance = new CodeColoring.PropertyResultSelector3();
		}

		/// <summary>
		/// Combines one table relation's entries with those of a list of relations, tracc's first
		/// and trsacc's after. If tracc belongs to a list's head and trsacc to its tail, then head
		/// [r1] and tail [r2, r3] yield r1, r2, r3, which keeps the list order.
		/// </summary>
		[Serializable]
		internal sealed class TableRelationFoldAppender : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.TableRelation, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<FSharpList<Vallavan.Syntax.TableRelation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{

			[DebuggerNonUserCode]
			internal TableRelationFoldAppender()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.TableRelation, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> tracc, Folder.Folded<FSharpList<Vallavan.Syntax.TableRelation>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> trsacc)
			{
				// An empty side contributes nothing, and two empty Results give an empty sequence.
				// Neither side is enumerated until the caller reads the output.
				return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(tracc.Result, trsacc.Result);
			}

			/// <summary>
			/// Stateless, so this one instance serves every call.
			/// </summary>
			internal static readonly CodeColoring.TableRelationFoldAppender Instance = new CodeColoring.TableRelationFoldAppender();
		}

		/// <summary>
		/// Joins three accumulators in the order cacc, tablefieldacc, facc, with ctx playing no
		/// part. For example, entries [c1], [t1] and [f1, f2] produce c1, t1, f1, f2.
		/// </summary>
		[Serializable]
		internal sealed class ConditionFoldAppender : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<Vallavan.Syntax.QualifiedName, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{

			[DebuggerNonUserCode]
			internal ConditionFoldAppender()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> cacc, Folder.Folded<Vallavan.Syntax.QualifiedName, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> tablefieldacc, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> facc)
			{
				// The nested appends give the same order as a three-way concatenation. The inner
				// append is built first but, like the outer one, enumerates nothing until the
				// result is read.
				return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(cacc.Result, tablefieldacc.Result), facc.Result);
			}

			/// <summary>
			/// Shared instance; the class keeps no per-call state.
			/// </summary>
			internal static readonly CodeColoring.ConditionFoldAppender Instance = new CodeColoring.ConditionFoldAppender();
		}

		/// <summary>
		/// Same shape as TableRelationFoldAppender, applied to conditions: the single condition's
		/// entries come first, then those of the condition list.
		/// </summary>
		[Serializable]
		internal sealed class ConditionListFoldAppender : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Condition, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{

			[DebuggerNonUserCode]
			internal ConditionListFoldAppender()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Condition, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> cacc, Folder.Folded<FSharpList<Vallavan.Syntax.Condition>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> csacc)
			{
				// Swapping the arguments would reverse the order between this condition's entries
				// and the list's. Within each side the order is whatever its own fold produced.
				return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(cacc.Result, csacc.Result);
			}

			/// <summary>
			/// Shared instance; the class keeps no per-call state.
			/// </summary>
			internal static readonly CodeColoring.ConditionListFoldAppender Instance = new CodeColoring.ConditionListFoldAppender();
		}

		/// <summary>
		/// Places the identifier's entries ahead of the condition expression's. For example,
		/// identifier [i1] and expression [e1, e2] give i1, e1, e2.
		/// </summary>
		[Serializable]
		internal sealed class IdentifierFoldAppender : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, Folder.Folded<Vallavan.Syntax.ConditionExpression, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{
			
			[DebuggerNonUserCode]
			internal IdentifierFoldAppender()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Identifier, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> facc, Folder.Folded<Vallavan.Syntax.ConditionExpression, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> vacc)
			{
				// Concatenation is lazy and makes no copy, so the sources are read each time the
				// result is enumerated.
				return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>(facc.Result, vacc.Result);
			}

			/// <summary>
			/// Shared instance; the class keeps no per-call state.
			/// </summary>
			internal static readonly CodeColoring.IdentifierFoldAppender Instance = new CodeColoring.IdentifierFoldAppender();
		}

		/// <summary>
		/// Passes an expression's folded Result through with nothing to combine, so this node's
		/// output equals its child's.
		/// </summary>
		[Serializable]
		internal sealed class ExpressionFoldSelector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>>
		{
		
			[DebuggerNonUserCode]
			internal ExpressionFoldSelector()
			{
			}

			public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Folder.Folded<Vallavan.Syntax.Expression, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, ImmutableArray<Vallavan.Syntax.Position>>>>> eacc)
			{
				// No copying or filtering; an empty child result gives an empty output.
				return eacc.Result;
			}

			/// <summary>
			/// Shared instance; the class has no fields, so one object serves every call.
			/// </summary>
			internal static readonly CodeColoring.ExpressionFoldSelector Instance = new CodeColoring.ExpressionFoldSelector();
		}
	}
}
