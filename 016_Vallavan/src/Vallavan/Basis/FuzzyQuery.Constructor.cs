/*
 * Stores the given term array itself, without copying it.
 */
namespace Vallavan.Basis;

public sealed partial class FuzzyQuery
{
    internal FuzzyQuery(string[] terms) => this.terms = terms;
}
