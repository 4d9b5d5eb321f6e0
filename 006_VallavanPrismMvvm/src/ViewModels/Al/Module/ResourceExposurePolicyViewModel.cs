/*
 * Presents a module's three resource-exposure settings for display, where null means the setting
 * is undefined. Each setting gets a tooltip that flags an undefined value and a foreground brush
 * from application resources: primary when set, tertiary when undefined.
 */
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed class ResourceExposurePolicyViewModel : ViewModel
{
  public required bool?   AllowDebugging { get; init; }
  public required bool?   AllowDownloadingSource { get; init; }
  public required bool?   IncludeSourceInSymbolFile { get; init; }

  public string           AllowDebuggingToolTip =>
                            SettingToolTip("Allow debugging code?", AllowDebugging);

  public string           AllowDownloadingSourceToolTip =>
                            SettingToolTip("Allow debugging source from server?", AllowDownloadingSource);

  public string           IncludeSourceInSymbolFileToolTip =>
                            SettingToolTip("Include source code in symbol file (in the .app deployment package)? Prism reads AL code whenever the package contains it, regardless of this setting.", IncludeSourceInSymbolFile);

  /// <summary>
  /// Only presence matters here; true and false both get the primary brush.
  /// </summary>
  public Brush            AllowDebuggingForeground =>
                            ChoosePrimaryTertinaryBrush(AllowDebugging.HasValue);

  public Brush            AllowDownloadingSourceForeground =>
                            ChoosePrimaryTertinaryBrush(AllowDownloadingSource.HasValue);

  public Brush            IncludeSourceInSymbolFileForeground =>
                            ChoosePrimaryTertinaryBrush(IncludeSourceInSymbolFile.HasValue);

  /// <summary>
  /// Example: a null setting turns "Allow debugging code?" into "Allow debugging code? Current
  /// setting is undefined."; true or false keeps the message unchanged.
  /// </summary>
  private static string SettingToolTip(string message, bool? setting)
  {
    if (setting.HasValue == false)
    {
      return $"{message} Current setting is undefined.";
    }

    return message;
  }

  /// <summary>
  /// Looks the brush up on every property read; the result is null when the resource is missing or
  /// is not a SolidColorBrush.
  /// </summary>
  private static Brush? ColorBrush(string resourceName) =>
    System.Windows.Application.Current.Resources[resourceName] as SolidColorBrush;

  private static Brush? ChooseColorBrush(bool setting, string resourceName1, string resourceName2) =>
    setting
    ? ColorBrush(resourceName1)
    : ColorBrush(resourceName2);

  private static Brush? ChoosePrimaryTertinaryBrush(bool setting) =>
    ChooseColorBrush(setting, "TextFillColorPrimaryBrush", "TextFillColorTertiaryBrush");
}
