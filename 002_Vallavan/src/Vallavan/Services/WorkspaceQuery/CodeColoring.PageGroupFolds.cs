/*
 * Merges the result sequences of folded syntax nodes, where each element pairs a NodePath with an
 * optional VariableDeclarations, a Statement and an array of Positions. Every class here is an F#
 * function value. The appenders read the Result of two or three Folded values and join them with
 * Seq.append in a fixed order. The selectors pass one Result through untouched, and the constant
 * functions hand back a sequence fixed at construction. Each result depends only on the Folded
 * values or on the captured sequence, never on the path, identifier or position arguments. Classes
 * without fields expose one shared Instance, and the others capture their values in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
	/// <summary>
	/// A one-argument function whose only argument is the page-action fold result. The property and
	/// control results are captured up front, so the object stands for a partly applied function
	/// that completes once that last result is supplied. Its output lists properties first, then
	/// controls, then actions.
	/// </summary>
	[global::System.Serializable]
	internal sealed class PageGroupClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public PageColoringScope Owner;

		public global::Vallavan.Semantics.NodePath ctx;

		public global::Vallavan.Syntax.PageGroupKind kind;

		public global::Vallavan.Syntax.Identifier id;

		/// <summary>
		/// Folded property result whose sequence comes first in Invoke's output.
		/// </summary>
		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc;

		/// <summary>
		/// Folded control result whose sequence follows the property sequence and precedes the
		/// page-action sequence in Invoke's output.
		/// </summary>
		public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pcacc;

		/// <summary>
		/// Stores each argument unchanged and performs no checks. pacc.Result and pcacc.Result are
		/// not read here but only when Invoke runs, so their values at that later point are the
		/// ones used.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PageGroupClosure(PageColoringScope owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.PageGroupKind kind, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pcacc) : base()
		{
			this.Owner = owner;
			this.ctx = ctx;
			this.kind = kind;
			this.id = id;
			this.pacc = pacc;
			this.pcacc = pcacc;
		}

		/// <summary>
		/// Joins the three results in a fixed order. For example, properties yielding p1, controls
		/// yielding c1 and c2, and page actions yielding nothing give p1, c1, c2. If page actions
		/// also yield a1, the output becomes p1, c1, c2, a1.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> paacc)
		{
			// Properties go first and controls second. Seq.append keeps each sequence's own order
			// and puts the first argument's elements ahead, so swapping the arguments would change
			// the order that consumers see.
			var controlsAndProperties = global::Microsoft.FSharp.Collections.SeqModule.Append(this.pacc.Result, this.pcacc.Result);
			// The page-action elements are appended last. Seq.append is lazy, so none of the three
			// sequences is enumerated here, and each enumeration of the returned sequence walks
			// all of them again from the start.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(controlsAndProperties, paacc.Result);
		}
	}

	/// <summary>
	/// A function of a NodePath that returns the sequence given to the constructor on every call,
	/// whatever path it receives. This lets a fixed result be used wherever a path-to-sequence
	/// function is expected.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ConstantPathFunction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// The sequence returned by every call. It is set once in the constructor and is not
		/// reassigned anywhere in this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

		/// <summary>
		/// Keeps the reference as given. Null is not rejected here, so a null initial would reach
		/// callers of Invoke unchanged.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ConstantPathFunction2(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial) : base()
		{
			this.initial = initial;
		}

		/// <summary>
		/// Returns the stored reference itself, so every call hands out the same sequence object
		/// whatever ctx is. A caller that enumerates it twice enumerates the same source twice.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx)
		{
			var initial = this.initial;
			return initial;
		}
	}

	/// <summary>
	/// Merges two folded PageControlArea results for a path, yielding the first area's elements
	/// followed by the second's. Deriving from the three-argument optimized closure lets callers
	/// pass all three arguments in one Invoke call, while the inherited one-argument form still
	/// allows partial application.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ControlAreaAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// One shared instance is enough because the class has no fields, so every use can reuse it
		/// instead of allocating.
		/// </summary>
		internal static readonly ControlAreaAppender Instance = new ControlAreaAppender();

		/// <summary>
		/// Internal code can still create more instances, and they behave exactly like Instance
		/// because there is no state.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ControlAreaAppender() : base()
		{
		}

		/// <summary>
		/// The path plays no part in the result. For example, pca1acc.Result yielding e1 and
		/// pca2acc.Result yielding e2 and e3 gives e1, e2, e3. When one side is empty, the other
		/// passes through unchanged.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pca1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControlArea, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pca2acc)
		{
			// The first area's elements precede the second's, matching the order of the arguments.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(pca1acc.Result, pca2acc.Result);
		}
	}

	/// <summary>
	/// A five-argument merge over a path, an Identifier, a folded PageControl result, a folded
	/// Property result and a Position array; only the two folded results shape the output. Its
	/// order is controls then properties, the reverse of PageGroupClosure, which puts properties
	/// ahead of controls.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ControlThenPropertyAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Shared instance of a stateless class; reuse it rather than constructing a new one.
		/// </summary>
		internal static readonly ControlThenPropertyAppender Instance = new ControlThenPropertyAppender();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ControlThenPropertyAppender() : base()
		{
		}

		/// <summary>
		/// The path, identifier and Position array do not affect the result; only the two Result
		/// sequences are read. For example, pcacc.Result yielding c1 and pacc.Result yielding p1
		/// and p2 gives c1, p1, p2.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageControl, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pcacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> _p)
		{
			// Control elements come first and property elements second. Seq.append pulls from
			// neither sequence until the result is enumerated.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(pcacc.Result, pacc.Result);
		}
	}

	/// <summary>
	/// Like ConstantPathFunction2, this is a function of a NodePath that returns the sequence fixed
	/// at construction on every call, regardless of the path.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ConstantSeqFunction : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Set by the constructor and returned as the same reference from every Invoke call.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

		/// <summary>
		/// Captures the sequence reference without validating it. Whatever the underlying source
		/// yields at enumeration time is what callers of Invoke see.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ConstantSeqFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial) : base()
		{
			this.initial = initial;
		}

		/// <summary>
		/// Ignores ctx and returns initial untouched. If the sequence is lazy, its elements are
		/// produced only when a caller enumerates it.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx)
		{
			var initial = this.initial;
			return initial;
		}
	}

	/// <summary>
	/// Joins two folded PageAction results for one path, the first argument's elements and then the
	/// second's. It is the action counterpart of ControlAreaAppender and follows the same ordering
	/// rule.
	/// </summary>
	[global::System.Serializable]
	internal sealed class PageActionAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Single shared instance, since the class keeps no state.
		/// </summary>
		internal static readonly PageActionAppender Instance = new PageActionAppender();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PageActionAppender() : base()
		{
		}

		/// <summary>
		/// The path does not affect the output. For example, pa1cc.Result yielding a1 and a2 and
		/// pa2cc.Result yielding a3 gives a1, a2, a3, and two empty results give an empty sequence.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pa1cc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pa2cc)
		{
			// Left-to-right order is kept, so swapping the two arguments would reorder the actions
			// seen downstream.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(pa1cc.Result, pa2cc.Result);
		}
	}

	/// <summary>
	/// A three-argument function over a path, an Identifier and a folded Property result. It
	/// returns the property result as it is, adding and reordering nothing.
	/// </summary>
	[global::System.Serializable]
	internal sealed class PropertySelector2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Shared instance; the class has no fields, so one object serves every call.
		/// </summary>
		internal static readonly PropertySelector2 Instance = new PropertySelector2();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PropertySelector2() : base()
		{
		}

		/// <summary>
		/// ctx and aid are not read. For example, with pacc.Result yielding p1 and p2 the output is
		/// p1, p2, and it is the very sequence object held by pacc.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc)
		{
			// No Seq.append wrapper is created, so the caller receives the Result reference
			// directly, and an empty property result stays empty.
			return pacc.Result;
		}
	}

	/// <summary>
	/// A two-argument function over a path and an Identifier that returns the sequence fixed at
	/// construction, whatever arguments it gets.
	/// </summary>
	[global::System.Serializable]
	internal sealed class ConstantIdFunction : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Returned from every Invoke call as the same reference; set only by the constructor
		/// within this class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial;

		/// <summary>
		/// Stores the sequence reference as given. A null initial is not rejected and would be
		/// handed back as null.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ConstantIdFunction(global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> initial) : base()
		{
			this.initial = initial;
		}

		/// <summary>
		/// Neither ctx nor aid influences the result, so two calls with different identifiers get
		/// the same sequence object back.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid)
		{
			var initial = this.initial;
			return initial;
		}
	}

	/// <summary>
	/// Merges a folded Property result with a folded PageAction result for a path and an
	/// Identifier, emitting the properties before the actions.
	/// </summary>
	[global::System.Serializable]
	internal sealed class PropertyThenActionAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Stateless, so the single Instance is shared by all uses.
		/// </summary>
		internal static readonly PropertyThenActionAppender Instance = new PropertyThenActionAppender();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PropertyThenActionAppender() : base()
		{
		}

		/// <summary>
		/// Only pacc and paacc are read. For example, pacc.Result yielding p1 and paacc.Result
		/// yielding a1 and a2 gives p1, a1, a2, keeping the same properties-before-actions order as
		/// PageGroupClosure.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.PageAction, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> paacc)
		{
			// Seq.append defers enumeration, so each pass over the result re-enumerates
			// pacc.Result and then paacc.Result.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(pacc.Result, paacc.Result);
		}
	}

	/// <summary>
	/// Merges a folded Identifier result with a folded Property result, emitting the identifier
	/// elements first and the property elements after them.
	/// </summary>
	[global::System.Serializable]
	internal sealed class IdentifierPropertyAppender4 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Shared instance of a stateless class; no per-call allocation is needed.
		/// </summary>
		internal static readonly IdentifierPropertyAppender4 Instance = new IdentifierPropertyAppender4();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal IdentifierPropertyAppender4() : base()
		{
		}

		/// <summary>
		/// The path and the plain Identifier argument do not shape the output; only ridacc and pacc
		/// do. For example, ridacc.Result yielding r1 and pacc.Result yielding nothing gives just
		/// r1.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> ridacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc)
		{
			// Identifier elements precede property elements, following the argument order.
			return global::Microsoft.FSharp.Collections.SeqModule.Append(ridacc.Result, pacc.Result);
		}
	}

	/// <summary>
	/// Returns the folded Property result unchanged for a path and an Identifier; it gives the same
	/// output as PropertySelector2 for the same arguments.
	/// </summary>
	[global::System.Serializable]
	internal sealed class PropertySelectorById : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>>
	{
		/// <summary>
		/// Shared instance; the class holds no state, so every call can use this one object.
		/// </summary>
		internal static readonly PropertySelectorById Instance = new PropertySelectorById();

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PropertySelectorById() : base()
		{
		}

		/// <summary>
		/// ctx and aid are ignored and the output is exactly pacc.Result. An empty property result
		/// therefore gives an empty sequence, and the same reference is returned on every call with
		/// the same pacc.
		/// </summary>
		public override global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier aid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Semantics.NodePath, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>>>> pacc)
		{
			return pacc.Result;
		}
	}
}
