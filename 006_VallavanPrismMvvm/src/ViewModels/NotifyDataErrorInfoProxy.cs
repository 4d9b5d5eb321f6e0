/*
 * Keeps per-property validation errors for an INotifyDataErrorInfo source and raises ErrorsChanged
 * with that source as the sender. SetErrors stores or removes a property's list and raises the
 * event only when the list actually changes. ValidationGuard collects errors and passes them to
 * SetErrors on Dispose. The source is held weakly, and events are skipped once it has been
 * collected or cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Mvvm.ViewModels;

public sealed class NotifyDataErrorInfoProxy(INotifyDataErrorInfo source = null)
{
	/// <summary>
	/// Only non-empty lists are stored, so HasErrors is true exactly when some property has at
	/// least one error.
	/// </summary>
	private readonly Dictionary<string, ImmutableArray<string>> errorStore = [];

	private WeakReference<INotifyDataErrorInfo> sourceRef = source != null ? new(source) : null;

	public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

	public bool HasErrors => errorStore.Count > 0;

	/// <summary>
	/// An unknown property gives an empty array rather than null.
	/// </summary>
	public IEnumerable GetErrors([CallerMemberName] string propertyName = "") =>
		errorStore.TryGetValue(propertyName, out var errors) ? errors : Array.Empty<string>();

	public bool IsValid([CallerMemberName] string propertyName = "") =>
		!errorStore.TryGetValue(propertyName, out var errors) || errors.Length == 0;

	public void NotifyAll()
	{
		if (sourceRef != null && sourceRef.TryGetTarget(out var source))
		{
			// A null property name in the event arguments tells listeners that errors for every
			// property may have changed.
			ErrorsChanged?.Invoke(source, new(null));
		}
	}

	public void SetErrors(IEnumerable<string> errors, [CallerMemberName] string propertyName = "")
	{
		if (propertyName is null)
		{
			return;
		}

		var sourceErrors = errors.ToImmutableArray();
		// Non-empty input counts as a change when nothing is stored or the stored list differs in
		// content or order. Empty input counts only if it removed a stored list, so clearing an
		// already valid property raises nothing.
		var errorsChanged = sourceErrors.Any()
			? !errorStore.TryGetValue(propertyName, out var storedErrors) || !AreEqual(storedErrors, sourceErrors)
			: errorStore.Remove(propertyName);
		if (errorsChanged)
		{
			if (!sourceErrors.IsEmpty)
			{
				errorStore[propertyName] = sourceErrors;
			}

			if (sourceRef != null && sourceRef.TryGetTarget(out var source))
			{
				ErrorsChanged?.Invoke(source, new(propertyName));
			}
		}
	}

	public ValidationGuard Validate<T>([CallerMemberName] string propertyName = "") => new(this, propertyName);

	public void SetValid([CallerMemberName] string propertyName = "") => SetErrors([], propertyName);

	public INotifyDataErrorInfo Source
	{
		get => sourceRef?.TryGetTarget(out var source) is true ? source : null;

		// Null drops the weak reference; otherwise an existing reference is retargeted instead of
		// being replaced.
		set
		{
			if (value == null)
			{
				sourceRef = null;
			}
			else if (sourceRef is not { } currentSource)
			{
				sourceRef = new(value);
			}
			else
			{
				currentSource.SetTarget(value);
			}
		}
	}

	private static bool AreEqual(ImmutableArray<string> a, ImmutableArray<string> b) => a.AsSpan().SequenceEqual(b.AsSpan());
}
