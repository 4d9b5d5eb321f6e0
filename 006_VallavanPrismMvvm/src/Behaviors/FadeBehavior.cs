/*
 * Fades the attached element in or out when IsVisible changes by animating Opacity over Duration
 * with quadratic easing. A fade-in makes the element Visible first. A fade-out sets Visibility to
 * Invisibility only after its animation completes. OnAttached applies the starting state directly,
 * without animating.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;

namespace Vallavan.Prism.Mvvm.Behaviors;

public class FadeBehavior : Behavior<UIElement>
{
    public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(FadeBehavior), new PropertyMetadata(false, OnIsVisibleChanged));
    /// <summary>
    /// The default is Visible (the enum's zero value), so unless this is set to Hidden or
    /// Collapsed, a faded-out element stays Visible at opacity 0.
    /// </summary>
    public static readonly DependencyProperty InvisibilityProperty = DependencyProperty.Register(nameof(Invisibility), typeof(Visibility), typeof(FadeBehavior), new PropertyMetadata(default(Visibility)));
    public static readonly DependencyProperty DurationProperty = DependencyProperty.Register(nameof(Duration), typeof(Duration), typeof(FadeBehavior), new PropertyMetadata(new Duration(TimeSpan.FromSeconds(0.1))));

    public bool IsVisible
    {
        get { return (bool)GetValue(IsVisibleProperty); }
        set { SetValue(IsVisibleProperty, value); }
    }

    private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (DesignerProperties.GetIsInDesignMode(d))
            return;

        var instance = d as FadeBehavior;
        instance?.UpdateOpacity((bool)e.NewValue);
    }

    public Visibility Invisibility
    {
        get { return (Visibility)GetValue(InvisibilityProperty); }
        set { SetValue(InvisibilityProperty, value); }
    }

    public Duration Duration
    {
        get { return (Duration)GetValue(DurationProperty); }
        set { SetValue(DurationProperty, value); }
    }

    private void UpdateOpacity(bool isVisible)
    {
        var target = AssociatedObject;
        // When not attached, nothing is stored; OnAttached later reads IsVisible instead.
        if (target == null)
        {
            return;
        }

        // From is fixed at 0 or 1, so reversing mid-fade makes the opacity jump to the start
        // value.
        var animation = new DoubleAnimation
        {
            Duration = Duration,
            From = isVisible ? 0 : 1,
            To = isVisible ? 1 : 0,
            EasingFunction = new QuadraticEase()
        };

        if (isVisible)
        {
            // Visible must be set before the animation begins, or the fade-in would run on an
            // element that is not shown.
            target.Visibility = Visibility.Visible;
        }
        else
        {
            // The handler detaches itself once it has applied Invisibility.
            void OnCompleted(object sender, EventArgs e)
            {
                target.Visibility = Invisibility;
                animation.Completed -= OnCompleted;
            }

            animation.Completed += OnCompleted;
        }
        
        target.BeginAnimation(UIElement.OpacityProperty, animation);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        // SetCurrentValue sets the starting opacity and visibility without replacing any bindings
        // on them.
        AssociatedObject.SetCurrentValue(UIElement.OpacityProperty, IsVisible ? 1d : 0.0d);
        AssociatedObject.SetCurrentValue(UIElement.VisibilityProperty, IsVisible ? Visibility.Visible : Invisibility);
    }
}
