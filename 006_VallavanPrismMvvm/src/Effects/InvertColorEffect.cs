/*
 * Wraps one pixel shader as a WPF ShaderEffect. The shader is loaded once from a pack URI and
 * shared by every instance, and the Input brush feeds sampler register 0.
 */
using System.Windows;
using System.Windows.Media.Effects;

namespace Vallavan.Prism.Mvvm.Effects;

public sealed class InvertColorEffect : ShaderEffect
{
    public InvertColorEffect()
    { 
        PixelShader = _pixelShader;

        // Sends the initial Input value to the shader register.
        UpdateShaderValue(InputProperty);
    }

    public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty(
        "Input", typeof(InvertColorEffect), 0);

    public System.Windows.Media.Brush Input
    {
        get => (System.Windows.Media.Brush)GetValue(InputProperty);
        set => SetValue(InputProperty, value);
    }

    private static readonly PixelShader _pixelShader = new()
    {
        UriSource = new Uri("pack://application:,,,/Controls;component/Effects/InvertColorEffect/InvertColorEffect.ps")
    };
}
