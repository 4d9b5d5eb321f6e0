using System;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>Bridges a host that knows about the Settings page and pages that only need to reach it.</summary>
/// <remarks>
/// A host wires <see cref="Requested"/> to route navigation; each actor that wants a setting shown names a
/// <see cref="SettingEntry"/> through <see cref="Reveal"/>; and the page that is showing takes it with <see cref="Take"/>
/// and brings the setting into view. Each side only names the setting, so a setting is never identified by its position
/// in a tree.
/// </remarks>
public static class SettingsNavigation {

	/// <summary>Raised when some actor wants a setting brought into view.</summary>
	public static event System.EventHandler? Requested;

	/// <summary>Asks for a setting, within a window, to be brought into view.</summary>
	/// <remarks>Raises <see cref="Requested"/>.</remarks>
	public static void Reveal(SettingEntry setting, Window window) {
		// Only one request is held; a second Reveal before Take replaces the first, even for a
		// different window.
		pending = (setting, window);
		// The event carries no data, so handlers read the request through Take; the request is
		// stored before raising so it is already there when they do.
		Requested?.Invoke(null, System.EventArgs.Empty);
	}

	/// <summary>Takes the setting requested for <paramref name="window"/>, or <see langword="null"/> when none is pending.</summary>
	/// <remarks>Consumed on reading.</remarks>
	public static SettingEntry? Take(Window window) {
		// Matches the window by reference; a request for another window stays pending and is not
		// cleared.
		if (pending is var (setting, target) && ReferenceEquals(target, window)) {
			pending = null;
			return setting;
		}

		return null;
	}

	private static (SettingEntry, Window)? pending;
}
