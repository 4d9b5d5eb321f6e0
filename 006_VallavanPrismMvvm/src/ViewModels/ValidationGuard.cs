/*
 * Collects error messages for one property and publishes them to the proxy when disposed, so a
 * using block around the checks replaces that property's errors in one step. An empty list at
 * Dispose clears them.
 */
using System;
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels;

/// <summary>
/// A validation guard which adds the accumulated errors to the proxy object within its <see cref="Dispose()"/>.
/// </summary>
public sealed class ValidationGuard(NotifyDataErrorInfoProxy proxy, string propertyName) : IDisposable
{
	private NotifyDataErrorInfoProxy proxy = proxy;

	private string propertyName = propertyName;

	private ImmutableList<string> errors = [];

	public void AddError(string error)
	{
		errors = errors.Add(error);
	}

	public void NotEmpty(string value, string message)
	{
		if (string.IsNullOrEmpty(value))
		{
			AddError(message ?? "Field must not be empty.");
		}
	}

	public void NotNullOrWhiteSpace(string value, string message)
	{
		if (string.IsNullOrWhiteSpace(value))
		{
			AddError(message ?? "Field must not be empty or whitespace.");
		}
	}

	public IImmutableList<string> Errors => errors;

	public void Dispose()
	{
		proxy.SetErrors(errors, propertyName);
		// The list starts empty again after publishing, so a repeated Dispose would clear the
		// property's errors.
		errors = [];
	}
}
