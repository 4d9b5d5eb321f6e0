/*
 * Turns already-folded syntax pieces (fields, field groups, query elements, XmlPort nodes) into mf
 * values, with each class being an F# function object that a fold calls once per node. Each Invoke
 * takes a context of type b first, then the node's parts. Child nodes arrive as Folded values
 * whose Result holds their markup and whose Source holds the original syntax. Classes with no
 * state share one static instance, while those that render positions keep the PositionMarkup
 * function given to their constructor. ji, jk and jr take everything but the positions and return
 * a capturing closure that is finished later by a call with the ImmutableArray of positions.
 */
namespace Vallavan.Xform;

using System;
using System.Collections.Immutable;
using System.Linq;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Syntax;

using static Vallavan.Folder;
using mf = Markup.mf;

public static partial class XmlXform
{
	#region Transform

	/// <summary>
	/// Joins two folded fields into a "FieldSequence" node through mt, using only each side's
	/// Result; ctx is not read.
	/// </summary>
	internal sealed class ja<b> : OptimizedClosures.FSharpFunc<b, Folded<Field, mf>, Folded<Field, mf>, mf>
	{
		internal ja()
		{
		}

		public override mf Invoke(b ctx, Folded<Field, mf> f1acc, Folded<Field, mf> f2acc) =>
			mt("FieldSequence", f1acc.Result, f2acc.Result);

		/// <summary>
		/// Static fields of a generic class exist once per closed type, so each b gets one shared
		/// instance; the class holds no state, so sharing it across calls has no effect on results.
		/// </summary>
		internal static readonly ja<b> ub = new ja<b>();
	}
	/// <summary>
	/// Renders a field from its header tuple (number, name, type definition), its folded type
	/// definition and properties, and its positions.
	/// </summary>
	internal sealed class jb<b> : OptimizedClosures.FSharpFunc<
		b, Tuple<int, Identifier, TypeDefinition>, Folded<TypeDefinition, mf>,
		   Folded<Property, mf>, ImmutableArray<Position>, mf>
	{
		/// <summary>
		/// Function from a Position to markup, handed on to nb and nl so that they render positions
		/// consistently.
		/// </summary>
		public FSharpFunc<Position, mf> PositionMarkup;

		internal jb(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		/// <summary>
		/// The header tuple is ordered Item1 = field number, Item2 = name, Item3 = type definition;
		/// for example, (3, Amount, td) yields FieldNumber "3" and FieldName "Amount".
		/// </summary>
		public override mf Invoke(b ctx, Tuple<int, Identifier, TypeDefinition> fh,
										 Folded<TypeDefinition, mf> tdacc,
										 Folded<Property, mf> pacc,
										 ImmutableArray<Position> p)
		{
			var fname = fh.Item2;
			var td = fh.Item3;
			var fno = fh.Item1;
			// The type markup comes from nl applied to the raw td and ctx, not from tdacc.Result,
			// so the folded type definition result is not read here.
			return nb(PositionMarkup, "Field", mf.NewAttribute("FieldNumber", fno.ToString()),
							   mf.NewAttribute("FieldName", fname.Name),
							   nl<b>(PositionMarkup, ctx, td), pacc.Result, p);
		}
	}
	internal sealed class jc<b> : OptimizedClosures.FSharpFunc<b, SystemField, mf>
	{
		internal jc()
		{
		}

		public override mf Invoke(b ctx, SystemField sf) => throw new System.Exception("TODO");

		internal static readonly jc<b> uc = new jc<b>();
	}
	internal sealed class jd<b> : OptimizedClosures.FSharpFunc<b, Folded<SystemField, mf>, Folded<FSharpList<SystemField>, mf>,
															mf>
	{
		internal jd()
		{
		}

		public override mf Invoke(b ctx, Folded<SystemField, mf> sfacc,
										Folded<FSharpList<SystemField>, mf> sfsacc) =>
			throw new System.Exception("TODO");

		internal static readonly jd<b> ud = new jd<b>();
	}
	/// <summary>
	/// Renders a field modification: the Name attribute comes from idacc.Source.Name, which is the
	/// identifier itself rather than its folded markup, followed by the property markup and
	/// positions.
	/// </summary>
	internal sealed class je<b> : OptimizedClosures.FSharpFunc<b, Folded<Identifier, mf>, Folded<Property, mf>,
		ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal je(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override mf Invoke(b ctx, Folded<Identifier, mf> idacc, Folded<Property, mf> pacc,
								  ImmutableArray<Position> p)
			=> mz(PositionMarkup, "FieldModification", mf.NewAttribute("Name", idacc.Source.Name),
				pacc.Result, p);
	}
	/// <summary>
	/// Wraps the folded markup of the field list in a "Fields" node through my, together with the
	/// positions.
	/// </summary>
	internal sealed class jf<b> : OptimizedClosures.FSharpFunc<b, Folded<Field, mf>, ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal jf(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override mf Invoke(b ctx, Folded<Field, mf> facc, ImmutableArray<Position> p)
			=> my(PositionMarkup, "Fields", facc.Result, p);
	}
	/// <summary>
	/// Result for an empty field group: an element "FieldGroupEmpty" whose content is mf.Empty,
	/// built from ctx alone.
	/// </summary>
	internal sealed class jg<b> : FSharpFunc<b, mf>
	{
		internal jg()
		{
		}

		public override mf Invoke(b ctx) => mf.NewElement("FieldGroupEmpty", mf.Empty);

		internal static readonly jg<b> ue = new jg<b>();
	}
	/// <summary>
	/// Joins two folded field groups into a "FieldGroupSequence" node through mt, in argument
	/// order.
	/// </summary>
	internal sealed class jh<b> : OptimizedClosures.FSharpFunc<b, Folded<FieldGroup, mf>, Folded<FieldGroup, mf>, mf>
	{
		internal jh()
		{
		}

		public override mf Invoke(b ctx, Folded<FieldGroup, mf> fg1acc, Folded<FieldGroup, mf> fg2acc) =>
			mt("FieldGroupSequence", fg1acc.Result, fg2acc.Result);

		internal static readonly jh<b> uf = new jh<b>();
	}
	/// <summary>
	/// First stage of rendering a numbered field group: it takes the optional number, identifier,
	/// folded field list and properties, and returns a jj that captures them along with this
	/// instance as owner, so the positions can be supplied in a second call.
	/// </summary>
	internal sealed class ji<b> : OptimizedClosures.FSharpFunc<b, FSharpOption<int>, Identifier, Folded<FSharpList<Identifier>, mf>,
														Folded<Property, mf>,
					  FSharpFunc<ImmutableArray<Position>, mf>>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal ji(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override FSharpFunc<ImmutableArray<Position>, mf>
			Invoke(b ctx, FSharpOption<int> no, Identifier id,
							Folded<FSharpList<Identifier>, mf> fieldsacc,
							Folded<Property, mf> pacc) 
			=> new jj<b>(PositionMarkup, this, ctx, no, id, fieldsacc, pacc);
	}

	/// <summary>
	/// Holds the arguments captured by ji until the positions are given.
	/// </summary>
	internal sealed class jj<b>: FSharpFunc<ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;
		/// <summary>
		/// Back-reference to the ji that created this closure.
		/// </summary>
		public ji<b> owner;
		public b ctx;
		public Microsoft.FSharp.Core.FSharpOption<int> no;
		public Vallavan.Syntax.Identifier id;
		public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, mf> fieldsacc;
		public Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pacc;

		[System.Diagnostics.DebuggerNonUserCode]
		internal jj(Microsoft.FSharp.Core.FSharpFunc<Vallavan.Syntax.Position, mf> PositionMarkup,
					  ji<b> owner, b ctx, Microsoft.FSharp.Core.FSharpOption<int> no,
					  Vallavan.Syntax.Identifier id,
					  Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, mf> fieldsacc,
					  Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pacc) {
			this.PositionMarkup = PositionMarkup;
			this.owner = owner;
			this.ctx = ctx;
			this.no = no;
			this.id = id;
			this.fieldsacc = fieldsacc;
			this.pacc = pacc;
		}
	}

	/// <summary>
	/// First stage of rendering a field group modification: it captures the anchor, modification
	/// kind, field list and properties in a jl, which is completed once the positions are passed to
	/// it.
	/// </summary>
	internal sealed class jk<b>: 
		OptimizedClosures.FSharpFunc<b, Folded<Identifier, mf>, FieldGroupModification, Folded<FSharpList<Identifier>, mf>, Folded<Property, mf>, FSharpFunc<ImmutableArray<Position>, mf>>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal jk(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override FSharpFunc<ImmutableArray<Position>, mf>
			Invoke(b ctx, Folded<Identifier, mf> idacc, FieldGroupModification fgm, Folded<FSharpList<Identifier>, mf> ids, Folded<Property, mf> pacc)
			=> new jl<b>(PositionMarkup, this, ctx, idacc, fgm, ids, pacc);
	}

	/// <summary>
	/// Closure holding jk's arguments; its Invoke builds the "FieldGroup" node when the positions
	/// arrive.
	/// </summary>
	internal sealed class jl<b>: FSharpFunc<ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;
		/// <summary>
		/// The jk that created this closure; Invoke reads PositionMarkup through it.
		/// </summary>
		public jk<b> owner;
		public b ctx;
		public Folded<Identifier, mf> idacc;
		public Vallavan.Syntax.FieldGroupModification fgm;
		public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, mf> ids;
		public Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pacc;

		[System.Diagnostics.DebuggerNonUserCode]
		internal jl(FSharpFunc<Position, mf> PositionMarkup,
					  jk<b> owner, b ctx, Folded<Identifier, mf> idacc,
					  FieldGroupModification fgm,
					  Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, mf> ids,
					  Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pacc) {
			this.PositionMarkup = PositionMarkup;
			this.owner = owner;
			this.ctx = ctx;
			this.idacc = idacc;
			this.fgm = fgm;
			this.ids = ids;
			this.pacc = pacc;
		}
		/// <summary>
		/// Reads owner.PositionMarkup at call time, so a later assignment to jk's public field is
		/// seen here even though the copy in this.PositionMarkup keeps the value from construction.
		/// </summary>
		public override mf Invoke(ImmutableArray<Position> p) {
			// Attributes are Anchor from the anchor identifier's name, FieldGroup from
			// fgm.ToString() and Fields from the list's names joined by ", "; for example, names
			// A, B, C give "A, B, C", and an empty list gives "".
			return nb(owner.PositionMarkup, "FieldGroup", Markup.mf.NewAttribute("Anchor", idacc.Source.Name), Markup.mf.NewAttribute("FieldGroup", fgm.ToString()), Markup.mf.NewAttribute("Fields", string.Join(", ", ids.Source.Select(i => i.Name))), pacc.Result, p);
		}
	}

	/// <summary>
	/// Wraps the folded field groups in a "FieldGroups" node through my, together with the
	/// positions.
	/// </summary>
	internal sealed class jm<b>: OptimizedClosures.FSharpFunc<b, Folded<FieldGroup, mf>, ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal jm(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override mf
			Invoke(b ctx, Folded<FieldGroup, mf> fgacc, ImmutableArray<Position> p)
			=> my(PositionMarkup, "FieldGroups", fgacc.Result, p);
	}

	/// <summary>
	/// Wraps the folded query elements in an "Elements" node through my, together with the
	/// positions.
	/// </summary>
	internal sealed class jn<b>: OptimizedClosures.FSharpFunc<b, Folded<QueryElement, mf>, ImmutableArray<Position>, mf>
	{
		public Microsoft.FSharp.Core.FSharpFunc<Vallavan.Syntax.Position, mf> PositionMarkup;

		internal jn(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override mf
			Invoke(b ctx, Folded<QueryElement, mf> eacc, ImmutableArray<Position> p)
			=> my(PositionMarkup, "Elements", eacc.Result, p);
	}
	/// <summary>
	/// Result for an empty element list: an "ElementsEmpty" element whose content is mf.Empty.
	/// </summary>
	internal sealed class jo<b>: FSharpFunc<b, mf>
	{
		internal jo()
		{
		}

		public override mf Invoke(b ctx) => mf.NewElement("ElementsEmpty", mf.Empty);

		internal static readonly jo<b> ui = new jo<b>();
	}
	/// <summary>
	/// Joins two folded query elements into an "ElementSequence" node through mt, in argument
	/// order.
	/// </summary>
	internal sealed class jp<b>: OptimizedClosures.FSharpFunc<b, Folded<QueryElement, mf>, Folded<QueryElement, mf>, mf>
	{
		internal jp()
		{
		}

		public override mf
			Invoke(b ctx, Folded<QueryElement, mf> e1acc, Folded<QueryElement, mf> e2acc)
			=> mt("ElementSequence", e1acc.Result, e2acc.Result);

		internal static readonly jp<b> uj = new jp<b>();
	}
	internal sealed class jq<b>: OptimizedClosures.FSharpFunc<b, Folded<AbstractQueryElement, mf>,
							 ImmutableArray<Position>, mf>
	{
		internal jq()
		{
		}

		public override mf Invoke(b ctx, Folded<AbstractQueryElement, mf> aqeacc,
										 ImmutableArray<Position> p)
			=> throw new System.Exception("todo");

		internal static readonly jq<b> uk = new jq<b>();
	}
	/// <summary>
	/// First stage for a named query element: it captures the identifier, object reference, nested
	/// elements and properties in a js, which is completed when the positions are given.
	/// </summary>
	internal sealed class jr<b>: OptimizedClosures.FSharpFunc<b, Identifier, ObjectReference, Folded<QueryElement, mf>,
							Folded<Property, mf>
							, FSharpFunc<ImmutableArray<Position>, mf>>
	{
		internal jr()
		{
		}

		public override FSharpFunc<ImmutableArray<Position>, mf>
			Invoke(b ctx, Identifier id, ObjectReference tref,
						 Folded<QueryElement, mf> qeacc, Folded<Property, mf> pracc) 
			=> new js<b>(this, ctx, id, tref, qeacc, pracc);

		internal static readonly jr<b> ul = new jr<b>();
	}

	internal sealed class js<b>: FSharpFunc<ImmutableArray<Position>, mf>
	{
		public jr<b> owner;
		public b ctx;
		public Vallavan.Syntax.Identifier id;
		public Vallavan.Syntax.ObjectReference tref;
		public Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, mf> qeacc;
		public Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pracc;

		[System.Diagnostics.DebuggerNonUserCode]
		internal js(jr<b> owner, b ctx, Vallavan.Syntax.Identifier id,
					  Vallavan.Syntax.ObjectReference tref,
					  Vallavan.Folder.Folded<Vallavan.Syntax.QueryElement, mf> qeacc,
					  Vallavan.Folder.Folded<Vallavan.Syntax.Property, mf> pracc) {
			this.owner = owner;
			this.ctx = ctx;
			this.id = id;
			this.tref = tref;
			this.qeacc = qeacc;
			this.pracc = pracc;
		}
		public override mf
			Invoke(ImmutableArray<Position> p) {
			throw new System.Exception("todo");
		}
	}
	internal sealed class jt<b>: OptimizedClosures.FSharpFunc<b, Identifier, Folded<FSharpOption<Identifier>, mf>, 
							   Folded<Property, mf>, ImmutableArray<Position>, mf>
	{
		internal jt()
		{
		}

		public override mf Invoke(b ctx, Identifier name, Folded<FSharpOption<Identifier>, mf> field,
										 Folded<Property, mf> pracc, ImmutableArray<Position> p)
			=> throw new System.Exception("todo");

		internal static readonly jt<b> un = new jt<b>();
	}	
	internal sealed class ju<b>: OptimizedClosures.FSharpFunc<b, Identifier, Folded<Identifier, mf>, Folded<Property, mf>,
							   ImmutableArray<Position>, mf>
	{
		internal ju()
		{
		}

		public override mf
			Invoke(b ctx, Identifier name, Folded<Identifier, mf> field,
						  Folded<Property, mf> pracc, ImmutableArray<Position> p)
			=> throw new System.Exception("todo");

		internal static readonly ju<b> uo = new ju<b>();
	}
	/// <summary>
	/// Wraps the folded XmlPort nodes in a "Schema" node through my, together with the positions.
	/// </summary>
	internal sealed class jv<b>: OptimizedClosures.FSharpFunc<b, Folded<XmlPortNode, mf>, ImmutableArray<Position>, mf>
	{
		public FSharpFunc<Position, mf> PositionMarkup;

		internal jv(FSharpFunc<Position, mf> PositionMarkup)
		{
			this.PositionMarkup = PositionMarkup;
		}

		public override mf
			Invoke(b ctx, Folded<XmlPortNode, mf> nacc, ImmutableArray<Position> p)
			=> my(PositionMarkup, "Schema", nacc.Result, p);
	}
	/// <summary>
	/// Result for an empty XmlPort node list: an element named "ElementsEmpty" whose content is
	/// mf.Empty.
	/// </summary>
	internal sealed class jw<b>: FSharpFunc<b, mf>
	{
		internal jw()
		{
		}

		public override mf
			Invoke(b ctx) => mf.NewElement("ElementsEmpty", mf.Empty);

		internal static readonly jw<b> up = new jw<b>();
	}
	/// <summary>
	/// Joins two folded XmlPort nodes into a "NodeSequence" node through mt, in argument order.
	/// </summary>
	internal sealed class jx<b>: OptimizedClosures.FSharpFunc<b, Folded<XmlPortNode, mf>, Folded<XmlPortNode, mf>, mf>
	{
		internal jx()
		{
		}

		public override mf
			Invoke(b ctx, Folded<XmlPortNode, mf> e1acc, Folded<XmlPortNode, mf> e2acc)
			=> mt("NodeSequence", e1acc.Result, e2acc.Result);

		internal static readonly jx<b> uq = new jx<b>();
	}
	[Serializable]
	internal sealed partial class jy<b>:
		OptimizedClosures.FSharpFunc<b, Folded<AbstractXmlPortNode, mf>, FSharpFunc<ImmutableArray<Position>,
				   mf>>
	{
		/// <summary>
		/// Takes no arguments and sets no fields, so an instance captures nothing.
		/// </summary>
		internal jy()
		{
		}
	}
}
#endregion
