/*
 * Base for translation picker entries. Its helpers type-test the instance, so a real language
 * answers with its tag and names, and a blank entry answers with false, None or null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Translation;

/// <summary>
/// An item that can be selected in a translation language picker dropdown.
/// </summary>
public partial class SelectableTranslationLanguageViewModel
  : TranslationItemViewModel
{
  [ObservableProperty]
  public partial bool
    IsDefaultTranslationLanguage { get; set; }

  [ObservableProperty]
  public partial TranslationLanguagePickerViewModel?
    Picker { get; set; }

  /// <summary>
  /// Always false for entries that are not TranslationLanguageViewModel, such as the blank entry.
  /// </summary>
  public bool IsLanguage(LanguageTag tag)
    => this is TranslationLanguageViewModel language
        && tag.Equals(language.LanguageTag);

  /// <summary>
  /// Returns ValueNone instead of null so F# callers can pattern-match on whether a language
  /// exists.
  /// </summary>
  public FSharpValueOption<LanguageTag> TryLanguageTag
    => this is TranslationLanguageViewModel language
        ? FSharpValueOption<LanguageTag>.Some(language.LanguageTag)
        : FSharpValueOption<LanguageTag>.None;
  
  public string? EnglishName
    => (this as TranslationLanguageViewModel)?.EnglishName;

  public string? NativeName
    => (this as TranslationLanguageViewModel)?.NativeName;

  public string? TagName
    => (this as TranslationLanguageViewModel)?.LanguageTag.Name;

  public bool IsBlank => this is BlankTranslationLanguageViewModel;
}
