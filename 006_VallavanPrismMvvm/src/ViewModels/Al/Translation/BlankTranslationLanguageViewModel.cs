/*
 * Marks a picker entry without a language, which IsBlank on the base class detects.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Translation;

public sealed class BlankTranslationLanguageViewModel
  : SelectableTranslationLanguageViewModel;
