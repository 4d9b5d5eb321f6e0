using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Translation;

/// <summary>
/// Holds the open state of a translation language picker dropdown.
/// </summary>
public sealed partial class TranslationLanguagePickerViewModel
  : ViewModel
{
  /// <summary>
  /// Generated observable property for binding the dropdown's open state.
  /// </summary>
  [ObservableProperty]
  public partial bool IsOpen { get; set; }
}
