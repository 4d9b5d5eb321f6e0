/*
 * Animates a chosen double dependency property on the attached element each time Value changes.
 * The callback runs from the previous Value to the new Value over Duration, applying
 * EasingFunction when one is set. Values pass through SafeDouble first, so NaN and infinities turn
 * into 0. Nothing runs in design mode or before the behavior is attached.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;

namespace Vallavan.Prism.Mvvm.Behaviors;

public class AnimateDoubleBehavior : Behavior<FrameworkElement>
{
    public static readonly DependencyProperty ToAnimateProperty = DependencyProperty.Register(nameof(ToAnimate), typeof(DependencyProperty), typeof(AnimateDoubleBehavior), new FrameworkPropertyMetadata(null));
    /// <summary>
    /// Value is the only trigger. WPF calls OnValueChanged only when the value actually differs,
    /// and the first change animates from the default 0.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(AnimateDoubleBehavior), new FrameworkPropertyMetadata(default(double), OnValueChanged));
    public static readonly DependencyProperty DurationProperty = DependencyProperty.Register(nameof(Duration), typeof(Duration), typeof(AnimateDoubleBehavior), new FrameworkPropertyMetadata(new Duration(new TimeSpan(0, 0, 1))));
    public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register(nameof(EasingFunction), typeof(IEasingFunction), typeof(AnimateDoubleBehavior), new FrameworkPropertyMetadata(null));

    public DependencyProperty ToAnimate
    {
        get { return (DependencyProperty)GetValue(ToAnimateProperty); }
        set { SetValue(ToAnimateProperty, value); }
    }
    public double Value
    {
        get { return (double)GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }

    public double SafeValue => SafeDouble(Value);
    public Duration Duration
    {
        get { return (Duration)GetValue(DurationProperty); }
        set { SetValue(DurationProperty, value); }
    }
    public IEasingFunction EasingFunction
    {
        get { return (IEasingFunction)GetValue(EasingFunctionProperty); }
        set { SetValue(EasingFunctionProperty, value); }
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (DesignerProperties.GetIsInDesignMode(d))
            return;

        // A change made while detached is dropped and is not replayed after attaching.
        if (d is AnimateDoubleBehavior behavior && behavior.AssociatedObject != null)
        {
            double oldValue = SafeDouble((double)e.OldValue);
            double newValue = SafeDouble((double)e.NewValue);

            // From is the previous Value, not the on-screen value, so 10→20 always starts at 10
            // even if an earlier animation stopped partway.
            var da = new DoubleAnimation(oldValue, newValue, behavior.Duration);
            if (behavior.EasingFunction != null)
                da.EasingFunction = behavior.EasingFunction;

            behavior.AssociatedObject.BeginAnimation(behavior.ToAnimate, da);
        }
    }

    /// <summary>
    /// NaN always gives 0. +∞ gives maxDefault and −∞ gives minDefault, falling back to 0:
    /// SafeDouble(+∞, maxDefault: 100) returns 100.
    /// </summary>
    public static double SafeDouble(double x, double? minDefault = null, double? maxDefault = null)
    {
        if (double.IsNaN(x)) return 0d;
        if (x == double.PositiveInfinity) return maxDefault ?? 0d;
        if (x == double.NegativeInfinity) return minDefault ?? 0d;
        return x;
    }
}
