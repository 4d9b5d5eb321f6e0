/*
 * Holds one link as found on an object: the object reference, the link, an array of
 * DeclarationReference values, a LinkView, and optional details such as line number, skip flag and
 * source text. The struct is readonly, and the constructor sets each property once. Create builds
 * a starting value from an object and a link. It localizes the link, leaves the array empty and
 * the optional details unset, and keeps only the source and base-object flag the caller passes.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
	[Serializable]
	public readonly partial struct LinkInfo
	{
		public LinkInfo(QualifiedObjectReference @object, Link local, System.Collections.Immutable.ImmutableArray<DeclarationReference> resolution, LinkView view, bool showInBaseObject, FSharpValueOption<QualifiedObjectReference> shownIn, FSharpValueOption<int> lineNo, FSharpValueOption<bool> isSkipped, FSharpValueOption<string> source)
		{
			this.Object = @object;
			this.Local = local;
			this.Resolution = resolution;
			this.View = view;
			this.ShowInBaseObject = showInBaseObject;
			this.ShownIn = shownIn;
			this.LineNo = lineNo;
			this.IsSkipped = isSkipped;
			this.Source = source;
		}
		public QualifiedObjectReference Object { get; }
		public Link Local { get; }
		public System.Collections.Immutable.ImmutableArray<DeclarationReference> Resolution { get; }
		public LinkView View { get; }
		public bool ShowInBaseObject { get; }
		public FSharpValueOption<QualifiedObjectReference> ShownIn { get; }
		public FSharpValueOption<int> LineNo { get; }
		public FSharpValueOption<bool> IsSkipped { get; }
		public FSharpValueOption<string> Source { get; }
		/// <summary>
		/// Lists this object's members by name. The text is for reading, not for parsing.
		/// </summary>
		public override string ToString() => $"LinkInfo {{ Object = {this.Object}, Local = {this.Local}, Resolution = {this.Resolution}, View = {this.View}, ShowInBaseObject = {this.ShowInBaseObject}, ShownIn = {this.ShownIn}, LineNo = {this.LineNo}, IsSkipped = {this.IsSkipped}, Source = {this.Source} }}";
		public static LinkInfo Create(QualifiedObjectReference objectRef, Link local, FSharpOption<string> source = null, FSharpOption<bool> showInBaseObject = null)
		{
			var obj = objectRef;
			// The stored link is local.Localize, not the link as passed in.
			var local2 = local.Localize;
			// Empty rather than default, because a default ImmutableArray throws when its Length
			// is read or it is enumerated.
			var res = System.Collections.Immutable.ImmutableArray<DeclarationReference>.Empty;
			// New entries always start in LinkView.Current.
			var view = LinkView.Current;
			// An omitted showInBaseObject (null, the F# None) means false.
			var baseObj = showInBaseObject == null ? false : showInBaseObject.Value;
			FSharpValueOption<QualifiedObjectReference> shownIn = FSharpValueOption<QualifiedObjectReference>.ValueNone;
			FSharpValueOption<int> lineNo = FSharpValueOption<int>.ValueNone;
			FSharpValueOption<bool> skipped = FSharpValueOption<bool>.ValueNone;
			// Converts the reference option to a value option: a null source becomes ValueNone,
			// and otherwise its string is wrapped in ValueSome.
			FSharpValueOption<string> source2 = source == null ? FSharpValueOption<string>.ValueNone : FSharpValueOption<string>.NewValueSome(source.Value);
			return new LinkInfo(obj, local2, res, view, baseObj, shownIn, lineNo, skipped, source2);
		}
	}
}
