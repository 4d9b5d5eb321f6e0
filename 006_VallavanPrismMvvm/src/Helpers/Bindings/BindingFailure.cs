namespace Vallavan.Prism.Mvvm.Helpers.Bindings;

/// <summary>
/// Represents a failure in binding within the application.
/// </summary>
/// <param name="Message">
/// The message describing the binding failure.
/// </param>
/// <param name="Count">
/// The number of times the binding failure has occurred.
/// </param>
/// <seealso cref="IBindingFailureMetrics"/>
public sealed record BindingFailure(string Message, int Count);
