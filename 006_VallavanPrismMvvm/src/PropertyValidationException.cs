namespace Vallavan.Prism.Mvvm;

/// <summary>
/// An exception for a value that did not pass validation.
/// </summary>
public class PropertyValidationException(string message) : Exception(message)
{
}
