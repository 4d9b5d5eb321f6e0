namespace Vallavan.Prism.Mvvm.ViewModels.Al.Translation;

/// <summary>
/// Base class for translation language dropdown items.
/// </summary>
public abstract class TranslationItemViewModel : ViewModel;
