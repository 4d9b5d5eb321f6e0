using System;
using System.Linq;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>A single setting on the Settings page: where it lives and what it is.</summary>
/// <remarks>
/// A query is matched against <see cref="Title"/>, <see cref="Description"/>, <see cref="Group"/> and
/// <see cref="Section"/>; <see cref="Section"/> and <see cref="Group"/> give the setting's location. A
/// <see langword="record"/> because each field is conceptually immutable — structural equality lets two
/// independently-constructed entries for the same setting compare equal.
/// </remarks>
/// <param name="Section">The settings section — Vallavan, an extension, a package, or an investigation view.</param>
/// <param name="Group">The group within the section, or <see langword="null"/> when the section has no groups.</param>
/// <param name="Title">The setting's own name, e.g. <c>Typecheck</c>.</param>
/// <param name="Description">What the setting controls — the prose a search should find the setting by.</param>
public sealed record SettingEntry(string Section, string? Group, string Title, string? Description) {
	/// <summary>Whether this setting matches a filter query.</summary>
	/// <remarks>
	/// The query is split into words and every word must appear — in any order, anywhere in the title, description,
	/// group or section — case-insensitively. Empty words are ignored, so a trailing space never empties the results.
	/// </remarks>
	public bool Matches(string query) {
		// Splitting only on plain spaces means tabs stay inside a word; an empty or all-space
		// query yields no words, and All over nothing is true, so it matches every entry.
		return query.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
			.All(word => Has(Title, word) || Has(Description, word) || Has(Group, word) || Has(Section, word));
	}

	/// <summary>Where the setting lives, as <c>Section › Group</c>, or just the section when it has no group.</summary>
	public string Location =>
		Group is null
			? Section
			: Section + " › " + Group
		;

	/// <summary>
	/// A null description or group never matches; the ordinal ignore-case comparison avoids
	/// culture-specific case rules.
	/// </summary>
	private static bool Has(string? text, string word) {
		return text?.Contains(word, System.StringComparison.OrdinalIgnoreCase) ?? false;
	}
}
