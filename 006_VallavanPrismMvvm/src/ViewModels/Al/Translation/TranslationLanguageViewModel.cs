/*
 * Wraps a language tag for the picker with its role (source or target), culture names and a flag
 * emoji. The CultureInfo is looked up only when a name, culture or flag is first read, and the
 * flag string is computed once and then stored.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Basis;
using String = System.String;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Translation;

public sealed partial class TranslationLanguageViewModel
  : SelectableTranslationLanguageViewModel
{
  private readonly Lazy<CultureInfo> culture;
  private string? flag;

  [ObservableProperty]
  public partial bool IsApplicable { get; set; }

  public TranslationLanguageViewModel(
    LanguageTag language,
    bool isSource,
    bool isApplicable = true)
  {
    this.LanguageTag = language;
    this.IsSource = isSource;
    // Deferred, so an unrecognised tag name raises CultureNotFoundException at first use of the
    // culture rather than here.
    this.culture = new Lazy<CultureInfo>(
      () => CultureInfo.GetCultureInfo(language.Name)
    );
    this.IsApplicable = isApplicable;
  }

  public LanguageTag LanguageTag { get; }
  public bool IsSource { get; }
  public bool IsTarget => !this.IsSource;

  public string Role => this.IsSource ? "Source" : "Target";
  public string EnglishName => this.culture.Value.EnglishName;
  public string NativeName => this.culture.Value.NativeName;
  public string Language => this.LanguageTag.Name;
  public CultureInfo Culture => this.culture.Value;
  public string Flag => this.flag ?? this.GetFlag();
    
  private string GetFlag() {
    var info = new RegionInfo(this.culture.Value.LCID);

    // Each ASCII letter of the region code is shifted into the Unicode regional-indicator range
    // ('A' 0x41 plus 0x1F1A5 gives 0x1F1E6). For example, "FR" gives two indicators that render as
    // a flag. An empty region code yields null.
    var flag = !String.IsNullOrEmpty(info.TwoLetterISORegionName)
      ? String.Concat(info.TwoLetterISORegionName
          .Select(x => Char.ConvertFromUtf32(x + 0x1F1A5)))
      : null;
    
    this.flag = flag;
    return flag;
  }
}
