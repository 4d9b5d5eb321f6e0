/*
 * The four arithmetic operators; Multiplication is declared first, so it is the default value.
 */
namespace Vallavan.Prism.Mvvm.Converters;

public enum NumericOperator
{
    Multiplication, 
    Addition,
    Subtraction, 
    Division
}
