using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
	// The fields of a link's info under the names the usage search reads them by, in
	// constructor order.
	public readonly partial struct LinkInfo
	{
		internal QualifiedObjectReference cng => Object;
		internal Link cnh => Local;
		internal ImmutableArray<DeclarationReference> cni => Resolution;
		internal LinkView cnj => View;
		internal bool cnk => ShowInBaseObject;
		internal FSharpValueOption<QualifiedObjectReference> cnl => ShownIn;
		internal FSharpValueOption<int> cnm => LineNo;
		internal FSharpValueOption<bool> cnn => IsSkipped;
		internal FSharpValueOption<string> cno => Source;
	}
}
