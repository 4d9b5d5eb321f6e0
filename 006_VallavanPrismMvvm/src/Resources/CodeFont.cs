/*
 * Holds the code font settings in one shared observable instance. The private constructor leaves
 * Current as the only instance, and the generated properties raise change notifications when
 * family, italic family, size or line height is set.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.Resources;

public sealed partial class CodeFont : ObservableObject
{
  public static CodeFont    Current { get; } = new CodeFont();

  CodeFont()
  {
  }

  [ObservableProperty]
  FontFamily            family = new("pack://application:,,,/Fonts/CascadiaCodeNF.ttf#Cascadia Code NF");

  [ObservableProperty]
  FontFamily            italicFamily = new("pack://application:,,,/Fonts/CascadiaCodeNFItalic.ttf#Cascadia Code NF Italic");

  [ObservableProperty]
  double                size = 13d;

  [ObservableProperty]
  double                lineHeight = 20d;
}
