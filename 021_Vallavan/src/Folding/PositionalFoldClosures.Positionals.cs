/*
 * Supplies the closures a fold uses to build positional nodes. Each closure takes the current
 * NodePath, the parts of one syntax node and that node's positions. Some parts arrive already
 * folded, as Folded values whose Result is a sequence of PositionalNode. Every closure ends by
 * handing SpanningNodes the path, the positions and one nested sequence: empty for labels and
 * identifier-string lists, a single folded Result for data-set changes and property-bearing
 * members, or an element or expression Result followed by the properties Result. Where the
 * positions would be a sixth argument, Invoke takes the first five, stores them in an At closure
 * and returns it, and that closure waits for the position array.
 */
namespace Folding;

static partial class PositionalFoldClosures {
	/// <summary>
	/// Positional nodes for a label: a label contributes no nested nodes, so only the label's own
	/// positions are passed to global::Folding.PositionalFoldHelpers.SpanningNodes with an empty sequence. The identifier, text and
	/// attributes are accepted so the signature matches the fold, but they add nothing here.
	/// </summary>
	[System.Serializable]
	internal sealed class LabelPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, string, Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// One shared instance is enough, because the class has no instance fields. The same object
		/// serves every label in every fold.
		/// </summary>
		internal static readonly LabelPositionals Instance = new LabelPositionals();

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier lid, string str, Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attrs, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> pos) {
			var l = Microsoft.FSharp.Collections.SeqModule.Empty<Vallavan.Semantics.PositionalNode>();

			// Since l is empty, two labels with equal ctx and pos produce identical calls to
			// SpanningNodes even when their identifiers, text or attributes differ.
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, pos, l);
		}
	}

	/// <summary>
	/// Positional nodes for an identifier followed by a list of identifier-equals-string pairs. The
	/// pairs add no nested nodes, so only the element's positions reach global::Folding.PositionalFoldHelpers.SpanningNodes. An empty list
	/// gives the same result as a full one.
	/// </summary>
	[System.Serializable]
	internal sealed class IdentifierStringsPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// One shared instance; the class holds no per-call state.
		/// </summary>
		internal static readonly IdentifierStringsPositionals Instance = new IdentifierStringsPositionals();

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier lid, Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> idss, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> pos) {
			// idss is never enumerated, so a list of one pair and a list of fifty pairs cost the
			// same here and give the same l.
			var l = Microsoft.FSharp.Collections.SeqModule.Empty<Vallavan.Semantics.PositionalNode>();

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, pos, l);
		}
	}

	/// <summary>
	/// Positional nodes for a data-set change whose content the fold has already processed. The
	/// nested sequence is whatever the fold produced for that change. This closure takes only the
	/// path, the folded value and the positions, so it returns nodes directly with no second stage.
	/// </summary>
	[System.Serializable]
	internal sealed class DataSetChangePositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly DataSetChangePositionals Instance = new DataSetChangePositionals();

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<global::Vallavan.Syntax.ConcreteDataSetChange, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cdscacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> pos) {
			// cdscacc.Result is passed on as it is, so the order and count of nested nodes are
			// exactly those the fold produced for the change; an empty Result leaves SpanningNodes
			// with positions only.
			var l = cdscacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, pos, l);
		}
	}

	/// <summary>
	/// Positional nodes for a field given as a tuple of an int, an identifier and a type
	/// definition, plus a folded type definition and folded properties. Only the folded properties
	/// feed the nested sequence. Nodes in tdacc.Result are not included, so anything folded from
	/// the type definition does not appear in this field's output.
	/// </summary>
	[System.Serializable]
	internal sealed class FieldPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition>, Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly FieldPositionals Instance = new FieldPositionals();

		/// <summary>
		/// All five arguments, with the position array last, arrive in a single Invoke, so no
		/// intermediate closure is allocated for a field.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, System.Tuple<int, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.TypeDefinition> fh, Vallavan.Folder.Folded<global::Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			// If pacc.Result yields two property nodes, l yields those same two, and SpanningNodes
			// receives ctx, p and that two-node sequence.
			var l = pacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// Positional nodes for an identifier with properties, both already folded. The nested sequence
	/// is pacc.Result alone: id.Result is not appended, so nodes the fold produced for the
	/// identifier are absent from this output.
	/// </summary>
	[System.Serializable]
	internal sealed class IdentifierPropertiesPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly IdentifierPropertiesPositionals Instance = new IdentifierPropertiesPositionals();

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> id, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			// With no properties, pacc.Result is whatever empty sequence the fold gives, and the
			// call below depends only on ctx and p.
			var l = pacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// First stage for a field list that carries a bool flag, a name, a folded identifier list and
	/// folded properties. Invoke takes these five values and returns a
	/// FlaggedFieldListPositionalsAt. The caller must then apply that object to the position array
	/// to get any nodes.
	/// </summary>
	[System.Serializable]
	internal sealed class FlaggedFieldListPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, bool, global::Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
		/// <summary>
		/// One shared instance for the first stage; per-call values live in the At object instead.
		/// </summary>
		internal static readonly FlaggedFieldListPositionals Instance = new FlaggedFieldListPositionals();

		public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fs, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			// A fresh object per call, because it holds this call's values; the shared Instance
			// stays free of fields.
			return new FlaggedFieldListPositionalsAt(ctx, e, n, fs, pacc);
		}
	}

	/// <summary>
	/// Second stage of the flagged field list. It keeps the five first-stage values in public
	/// fields, each set once by the constructor. Its Invoke reads only ctx and pacc, so the values
	/// in e, n and fs are carried along without affecting the result.
	/// </summary>
	[System.Serializable]
	internal sealed class FlaggedFieldListPositionalsAt : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		/// <summary>
		/// Path of the node, passed unchanged to SpanningNodes when the positions arrive.
		/// </summary>
		public Vallavan.Semantics.NodePath ctx;
		public bool e;
		public global::Vallavan.Syntax.Identifier n;
		public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fs;
		/// <summary>
		/// Folded properties whose Result becomes the nested sequence.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

		internal FlaggedFieldListPositionalsAt(Vallavan.Semantics.NodePath ctx, bool e, global::Vallavan.Syntax.Identifier n, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fs, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			this.ctx = ctx;
			this.e = e;
			this.n = n;
			this.fs = fs;
			this.pacc = pacc;
		}

		/// <summary>
		/// Runs once the node's position array is known. pacc.Result is read here, at this call,
		/// not when the first stage built the object.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			var l = pacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// First stage for a field list with an optional number, an identifier, a folded identifier
	/// list and folded properties. It returns a NumberedFieldListPositionalsAt to be applied to the
	/// positions, following the same two-step order as the flagged field list.
	/// </summary>
	[System.Serializable]
	internal sealed class NumberedFieldListPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Microsoft.FSharp.Core.FSharpOption<int>, global::Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly NumberedFieldListPositionals Instance = new NumberedFieldListPositionals();

		public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Microsoft.FSharp.Core.FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			// no is an FSharpOption<int> and is never inspected. A list with a number and one with
			// None therefore follow the same path.
			return new NumberedFieldListPositionalsAt(ctx, no, id, fieldsacc, pacc);
		}
	}

	/// <summary>
	/// Second stage of the numbered field list. Of its five stored values, only ctx and pacc reach
	/// SpanningNodes.
	/// </summary>
	[System.Serializable]
	internal sealed class NumberedFieldListPositionalsAt : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		public Vallavan.Semantics.NodePath ctx;
		public Microsoft.FSharp.Core.FSharpOption<int> no;
		public global::Vallavan.Syntax.Identifier id;
		/// <summary>
		/// Folded identifier list; it is stored, but its Result is not part of the nested sequence.
		/// </summary>
		public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc;
		/// <summary>
		/// Folded properties; their Result becomes l when the positions arrive.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

		internal NumberedFieldListPositionalsAt(Vallavan.Semantics.NodePath ctx, Microsoft.FSharp.Core.FSharpOption<int> no, global::Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			this.ctx = ctx;
			this.no = no;
			this.id = id;
			this.fieldsacc = fieldsacc;
			this.pacc = pacc;
		}

		/// <summary>
		/// Receives the positions as the final argument; p goes straight through to SpanningNodes.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			var l = pacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// First stage for a field group with a folded identifier, a FieldGroupModification, a folded
	/// identifier list and folded properties. It returns a FieldGroupPositionalsAt that waits for
	/// the position array.
	/// </summary>
	[System.Serializable]
	internal sealed class FieldGroupPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.FieldGroupModification, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly FieldGroupPositionals Instance = new FieldGroupPositionals();

		public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> aid, Vallavan.Syntax.FieldGroupModification fgm, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> ids, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			// fgm is captured as it is and not examined. Every kind of modification leads to the
			// same second-stage object.
			return new FieldGroupPositionalsAt(ctx, aid, fgm, ids, pacc);
		}
	}

	/// <summary>
	/// Second stage of the field group. It stores five values, but its result depends only on ctx,
	/// the positions and pacc.Result. Nodes folded from aid and ids are not forwarded.
	/// </summary>
	[System.Serializable]
	internal sealed class FieldGroupPositionalsAt : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		public Vallavan.Semantics.NodePath ctx;
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> aid;
		public Vallavan.Syntax.FieldGroupModification fgm;
		public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> ids;
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

		internal FieldGroupPositionalsAt(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> aid, Vallavan.Syntax.FieldGroupModification fgm, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> ids, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			this.ctx = ctx;
			this.aid = aid;
			this.fgm = fgm;
			this.ids = ids;
			this.pacc = pacc;
		}

		/// <summary>
		/// pacc.Result is read at this point, so the properties' nodes are the only nested nodes
		/// for the group.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			var l = pacc.Result;

			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// First stage for a report data item with an identifier, an object reference, a folded element
	/// and folded properties. Unlike the field-list closures, both folded values contribute to the
	/// output.
	/// </summary>
	[System.Serializable]
	internal sealed class ReportDataItemPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly ReportDataItemPositionals Instance = new ReportDataItemPositionals();

		public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			// The identifier and object reference are captured with the rest, then applied later
			// together with the positions.
			return new ReportDataItemPositionalsAt(ctx, id, tref, eltacc, pacc);
		}
	}

	/// <summary>
	/// Second stage of the report data item. It combines the element's nodes with the properties'
	/// nodes before calling SpanningNodes, so the order of the two inputs matters.
	/// </summary>
	[System.Serializable]
	internal sealed class ReportDataItemPositionalsAt : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		public Vallavan.Semantics.NodePath ctx;
		public global::Vallavan.Syntax.Identifier id;
		public global::Vallavan.Syntax.ObjectReference tref;
		/// <summary>
		/// Folded element whose Result comes first in the nested sequence.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc;
		/// <summary>
		/// Folded properties whose Result follows the element's nodes.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;

		internal ReportDataItemPositionalsAt(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Syntax.ObjectReference tref, Vallavan.Folder.Folded<global::Vallavan.Syntax.ReportDataItemElement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eltacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc) {
			this.ctx = ctx;
			this.id = id;
			this.tref = tref;
			this.eltacc = eltacc;
			this.pacc = pacc;
		}

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			// Seq.append yields every node from eltacc.Result, then every node from pacc.Result.
			// If the element gives A and B and the properties give C, l yields A, B, C. If both
			// are empty, l is empty.
			var l = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(eltacc.Result, pacc.Result);

			// The combined sequence is handed over lazily; it is enumerated only when something
			// consumes what SpanningNodes returns.
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}

	/// <summary>
	/// First stage for an expression column with an identifier, a folded expression, folded
	/// properties and a single Position. It returns an ExpressionColumnPositionalsAt that still
	/// needs the position array. The single epos and the array are separate inputs.
	/// </summary>
	[System.Serializable]
	internal sealed class ExpressionColumnPositionals : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, global::Vallavan.Syntax.Position, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
		/// <summary>
		/// One shared instance; the class has no instance fields.
		/// </summary>
		internal static readonly ExpressionColumnPositionals Instance = new ExpressionColumnPositionals();

		public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, global::Vallavan.Syntax.Position epos) {
			return new ExpressionColumnPositionalsAt(ctx, id, eacc, pacc, epos);
		}
	}

	/// <summary>
	/// Closure that holds an expression column until its positions arrive. epos is stored but not
	/// passed to global::Folding.PositionalFoldHelpers.SpanningNodes; only the array p is.
	/// </summary>
	[System.Serializable]
	internal sealed class ExpressionColumnPositionalsAt : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
		public Vallavan.Semantics.NodePath ctx;
		public global::Vallavan.Syntax.Identifier id;
		/// <summary>
		/// Folded expression whose Result comes first in the nested sequence.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc;
		/// <summary>
		/// Folded properties whose Result follows the expression's nodes.
		/// </summary>
		public Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
		/// <summary>
		/// Single position kept from the first stage, distinct from the array given to Invoke.
		/// </summary>
		public global::Vallavan.Syntax.Position epos;

		internal ExpressionColumnPositionalsAt(Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, global::Vallavan.Syntax.Position epos) {
			this.ctx = ctx;
			this.id = id;
			this.eacc = eacc;
			this.pacc = pacc;
			this.epos = epos;
		}

		public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
			// Expression nodes come before property nodes. An expression yielding X and properties
			// yielding Y and Z give l as X, Y, Z.
			var l = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(eacc.Result, pacc.Result);

			// Only the array p is passed on as the positions.
			return global::Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, l);
		}
	}
}
