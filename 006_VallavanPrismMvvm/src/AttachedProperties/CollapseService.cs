/*
 * Animates an element between an expanded and a collapsed state whenever the attached IsCollapsed
 * changes. The first change records the element's MaxHeight and Margin as a baseline in private
 * attached properties, using ExpandedMaxHeight when MaxHeight is unbounded. Each later change
 * builds a storyboard that drives Opacity, MaxHeight and Margin to zero or back to that baseline.
 * In design mode the same end values are set at once instead.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Vallavan.Prism.Mvvm.AttachedProperties;

/// <summary>
/// Optional vertical collapse/expand on any element. Bind IsCollapsed to the collapse state and the element
/// animates its own MaxHeight, Margin and Opacity. The expanded height and margin are captured once as the
/// baseline; in design mode the end state is applied directly instead of animating.
/// </summary>
public static class CollapseService
{
    /// <summary>
    /// Starts slowly and speeds up towards the end; used for every collapse animation.
    /// </summary>
    private static readonly KeySpline AccelerateSpline = new(0.7, 0, 1, 0.5);
    /// <summary>
    /// Moves quickly at first and eases into the end value; used for every expand animation.
    /// </summary>
    private static readonly KeySpline DecelerateSpline = new(0.1, 0.9, 0.2, 1);
    /// <summary>
    /// Collapse timeline: opacity fades over 0 to 100 ms, then height and margin shrink from 50 to
    /// 250 ms, so content is mostly hidden before it is squeezed.
    /// </summary>
    private static readonly Duration ExitSizeDuration = new(TimeSpan.FromMilliseconds(200));
    private static readonly Duration ExitOpacityDuration = new(TimeSpan.FromMilliseconds(100));
    /// <summary>
    /// Expand timeline: height and margin grow over 0 to 300 ms and opacity returns from 120 to 320
    /// ms, so content fades in once there is room for it.
    /// </summary>
    private static readonly Duration EnterSizeDuration = new(TimeSpan.FromMilliseconds(300));
    private static readonly Duration EnterOpacityDuration = new(TimeSpan.FromMilliseconds(200));
    private static readonly TimeSpan EnterOpacityDelay = TimeSpan.FromMilliseconds(120);
    private static readonly TimeSpan ExitSizeDelay = TimeSpan.FromMilliseconds(50);

    public static readonly DependencyProperty IsCollapsedProperty =
        DependencyProperty.RegisterAttached(nameof(IsCollapsedProperty).Replace("Property", ""),
            typeof(bool), typeof(CollapseService),
            new PropertyMetadata(false, OnIsCollapsedChanged));

    /// <summary>
    /// Fallback height, 480 by default, taken as the baseline only when the element's own MaxHeight
    /// is infinite or NaN at capture; such an element is held at this height after it expands.
    /// </summary>
    public static readonly DependencyProperty ExpandedMaxHeightProperty =
        DependencyProperty.RegisterAttached(nameof(ExpandedMaxHeightProperty).Replace("Property", ""),
            typeof(double), typeof(CollapseService),
            new PropertyMetadata(480.0));

    // The baseline is kept in dependency properties: once an animation holds the height and margin at 0,
    // reading them afresh would capture the collapsed state as the baseline.
    private static readonly DependencyProperty BaselineMaxHeightProperty =
        DependencyProperty.RegisterAttached(nameof(BaselineMaxHeightProperty).Replace("Property", ""),
            typeof(double), typeof(CollapseService), new PropertyMetadata(double.NaN));

    private static readonly DependencyProperty BaselineMarginProperty =
        DependencyProperty.RegisterAttached(nameof(BaselineMarginProperty).Replace("Property", ""),
            typeof(Thickness), typeof(CollapseService), new PropertyMetadata(default(Thickness)));

    /// <summary>
    /// Set once the baseline is recorded, so later changes never overwrite it.
    /// </summary>
    private static readonly DependencyProperty IsBaselineCapturedProperty =
        DependencyProperty.RegisterAttached(nameof(IsBaselineCapturedProperty).Replace("Property", ""),
            typeof(bool), typeof(CollapseService), new PropertyMetadata(false));

    public static bool GetIsCollapsed(DependencyObject obj) => (bool)obj.GetValue(IsCollapsedProperty);
    public static void SetIsCollapsed(DependencyObject obj, bool value) => obj.SetValue(IsCollapsedProperty, value);
    public static double GetExpandedMaxHeight(DependencyObject obj) => (double)obj.GetValue(ExpandedMaxHeightProperty);
    public static void SetExpandedMaxHeight(DependencyObject obj, double value) => obj.SetValue(ExpandedMaxHeightProperty, value);

    private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Other DependencyObjects have no MaxHeight or Margin, so they are ignored.
        if (d is not FrameworkElement element)
            return;
        // At design time, snap to the end state instead of running the animation.
        if (DesignerProperties.GetIsInDesignMode(element))
        {
            ApplyEndState(element, (bool)e.NewValue);
            return;
        }
        // Captured before any storyboard runs on the element, so the baseline reads its own values
        // rather than animated ones.
        EnsureBaselineCaptured(element);
        if ((bool)e.NewValue)
            Animate(element, collapsing: true);
        else
            Animate(element, collapsing: false);
    }

    private static void EnsureBaselineCaptured(FrameworkElement element)
    {
        if ((bool)element.GetValue(IsBaselineCapturedProperty))
            return;
        // An unbounded MaxHeight, the WPF default, gives no finite value to animate back to, so
        // ExpandedMaxHeight is used.
        var height = element.MaxHeight;
        if (double.IsInfinity(height) || double.IsNaN(height))
            height = GetExpandedMaxHeight(element);
        element.SetCurrentValue(BaselineMaxHeightProperty, height);
        element.SetCurrentValue(BaselineMarginProperty, element.Margin);
        element.SetCurrentValue(IsBaselineCapturedProperty, true);
    }

    private static void ApplyEndState(FrameworkElement element, bool collapsed)
    {
        // The design-mode path returns before the capture in OnIsCollapsedChanged, so the capture
        // is done here before the end values are written.
        EnsureBaselineCaptured(element);
        if (collapsed)
        {
            element.SetCurrentValue(FrameworkElement.MaxHeightProperty, 0d);
            element.SetCurrentValue(FrameworkElement.MarginProperty, new Thickness(0));
            element.SetCurrentValue(UIElement.OpacityProperty, 0d);
        }
        else
        {
            // Expanding restores the recorded baseline, not whatever MaxHeight and Margin the
            // element has now.
            element.SetCurrentValue(FrameworkElement.MaxHeightProperty, (double)element.GetValue(BaselineMaxHeightProperty));
            element.SetCurrentValue(FrameworkElement.MarginProperty, (Thickness)element.GetValue(BaselineMarginProperty));
            element.SetCurrentValue(UIElement.OpacityProperty, 1d);
        }
    }

    private static void Animate(FrameworkElement element, bool collapsing)
    {
        var baselineHeight = (double)element.GetValue(BaselineMaxHeightProperty);
        var baselineMargin = (Thickness)element.GetValue(BaselineMarginProperty);
        var sb = new Storyboard();
        if (collapsing)
        {
            sb.Children.Add(BuildDoubleAnimation(element, nameof(FrameworkElement.Opacity),
                0, ExitOpacityDuration, AccelerateSpline, TimeSpan.Zero));
            sb.Children.Add(BuildDoubleAnimation(element, nameof(FrameworkElement.MaxHeight),
                0, ExitSizeDuration, AccelerateSpline, ExitSizeDelay));
            sb.Children.Add(BuildThicknessAnimation(element, nameof(FrameworkElement.Margin),
                new Thickness(0), ExitSizeDuration, AccelerateSpline, ExitSizeDelay));
        }
        else
        {
            sb.Children.Add(BuildDoubleAnimation(element, nameof(FrameworkElement.MaxHeight),
                baselineHeight, EnterSizeDuration, DecelerateSpline, TimeSpan.Zero));
            sb.Children.Add(BuildThicknessAnimation(element, nameof(FrameworkElement.Margin),
                baselineMargin, EnterSizeDuration, DecelerateSpline, TimeSpan.Zero));
            sb.Children.Add(BuildDoubleAnimation(element, nameof(FrameworkElement.Opacity),
                1, EnterOpacityDuration, DecelerateSpline, EnterOpacityDelay));
        }
        // Begin with isControllable true uses SnapshotAndReplace handoff, so a toggle during a
        // running storyboard replaces its animations and continues from the current animated
        // values instead of jumping; HoldEnd keeps the end values after it finishes.
        sb.FillBehavior = FillBehavior.HoldEnd;
        sb.Begin(element, true);
    }

    /// <summary>
    /// One spline key frame at the end of the duration and no From value, so the animation starts
    /// from the property's current value, which lets an interrupted collapse or expand resume
    /// smoothly.
    /// </summary>
    private static DoubleAnimationUsingKeyFrames BuildDoubleAnimation(
        FrameworkElement target, string property, double to,
        Duration duration, KeySpline spline, TimeSpan beginTime)
    {
        var anim = new DoubleAnimationUsingKeyFrames { Duration = duration, BeginTime = beginTime, FillBehavior = FillBehavior.HoldEnd };
        anim.KeyFrames.Add(new SplineDoubleKeyFrame { Value = to, KeyTime = KeyTime.FromTimeSpan(duration.TimeSpan), KeySpline = spline });
        Storyboard.SetTarget(anim, target);
        Storyboard.SetTargetProperty(anim, new PropertyPath(property));
        return anim;
    }

    /// <summary>
    /// Same shape as BuildDoubleAnimation, for Margin.
    /// </summary>
    private static ThicknessAnimationUsingKeyFrames BuildThicknessAnimation(
        FrameworkElement target, string property, Thickness to,
        Duration duration, KeySpline spline, TimeSpan beginTime)
    {
        var anim = new ThicknessAnimationUsingKeyFrames { Duration = duration, BeginTime = beginTime, FillBehavior = FillBehavior.HoldEnd };
        anim.KeyFrames.Add(new SplineThicknessKeyFrame { Value = to, KeyTime = KeyTime.FromTimeSpan(duration.TimeSpan), KeySpline = spline });
        Storyboard.SetTarget(anim, target);
        Storyboard.SetTargetProperty(anim, new PropertyPath(property));
        return anim;
    }
}
