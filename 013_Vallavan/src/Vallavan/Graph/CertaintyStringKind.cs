/*
 * A three-member enum whose explicit values 0 to 2 survive any reordering.
 */
namespace Vallavan.Graph;

[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public enum CertaintyStringKind
{
	Name = 0,
	Letter = 1,
	LogicSymbol = 2
}
