/*
 * Five comparison operators: equality plus strict and non-strict less and greater.
 */
namespace Vallavan.Prism.Mvvm.Converters;

public enum NumericComparisonOperator
{
    EqualTo,
    LessThan,
    LessThanOrEqualTo,
    GreaterThan,
    GreaterThanOrEqualTo
}
