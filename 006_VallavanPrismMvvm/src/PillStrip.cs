/*
 * Lays out the pills of an object as badges in one row, with a "+N" badge last for the pills that
 * do not fit. Setting Pills runs Show, which relabels cached badges and rebuilds Children as the
 * pill badges in order, then the overflow badge. MeasureOverride adds up the natural badge widths.
 * When the total is too wide, it drops badges from the end and re-measures the "+N" badge until
 * both fit. It stores the number kept in shown, which ArrangeOverride then reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;

namespace Vallavan.Prism.Mvvm
{
    /// <summary>
    /// The pills of an object, one badge per pill and a trailing <c>+N</c> for what does not fit.
    /// A pill that does not fit counts as overflow whole, so the shown pills always show in full.
    /// </summary>
    public sealed class PillStrip : Panel
    {
        const double MaxBadgeTextWidth = 120;

        public static readonly DependencyProperty PillsProperty = DependencyProperty.Register(
            nameof(Pills), typeof(IReadOnlyList<ObjectPillViewModel>), typeof(PillStrip),
            new PropertyMetadata(null, (d, e) => ((PillStrip)d).Show((IReadOnlyList<ObjectPillViewModel>)e.NewValue)));

        public IReadOnlyList<ObjectPillViewModel> Pills
        {
            get => (IReadOnlyList<ObjectPillViewModel>)GetValue(PillsProperty);
            set => SetValue(PillsProperty, value);
        }

        /// <summary>How many of Pills fit on the last measure.</summary>
        int shown;

        /// <summary>One badge per pill, created once and relabelled when the pills change.</summary>
        readonly List<Border> badges = new List<Border>();
        /// <summary>
        /// One badge reused for the indicator; MeasureOverflow rewrites its text and tooltip on
        /// every pass that overflows.
        /// </summary>
        readonly Border overflow = CreateBadge();

        /// <summary>The one style shared by the TextBlock of every badge.</summary>
        static readonly Style BadgeTextStyle = CreateBadgeTextStyle();

        public PillStrip()
        {
            // When even the lone "+N" badge is wider than the space, MeasureOverride still asks
            // for its width, so clipping keeps it inside the panel.
            ClipToBounds = true;
            ((TextBlock)overflow.Child).SetResourceReference(TextBlock.ForegroundProperty,
                AccentBrushKey(PillAccent.Neutral));
        }

        void Show(IReadOnlyList<ObjectPillViewModel> pills)
        {
            int count = pills?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                // i reaches badges.Count only one step at a time, so the cache grows by one. It
                // never shrinks, and unused badges wait for a longer list.
                if (i == badges.Count)
                    badges.Add(CreateBadge());
                Label(badges[i], pills[i]);
            }

            Children.Remove(overflow); // shown last: the arranged positions then follow the children order
            // With overflow removed, Children holds badges[0..] in order. For example, 5 children
            // and 3 pills drops two; 2 children and 4 pills adds badges[2] and badges[3].
            if (Children.Count > count)
                Children.RemoveRange(count, Children.Count - count);
            for (int i = Children.Count; i < count; i++)
                Children.Add(badges[i]);
            if (count > 0)
                Children.Add(overflow);
        }

        int PillCount => Pills?.Count ?? 0;

        protected override Size MeasureOverride(Size availableSize)
        {
            int count = PillCount;
            double width = 0;
            double height = 0;
            for (int i = 0; i < count; i++)
            {
                // An unbounded width gives each badge its natural width, limited only by the 120
                // text cap plus padding and margin.
                badges[i].Measure(new Size(double.PositiveInfinity, availableSize.Height));
                width += badges[i].DesiredSize.Width;
                height = Math.Max(height, badges[i].DesiredSize.Height);
            }

            shown = count;
            if (width <= availableSize.Width)
                return new Size(width, height);
            double indicator = 0;
            // Example: with 100 available and badges of 40, 40, 40 (120), dropping one leaves 80.
            // If "+1" measures 25 that is 105, so a second is dropped: 40 + "+2" = 65 fits, so
            // shown is 1.
            while (shown > 0)
            {
                width -= badges[--shown].DesiredSize.Width;
                indicator = MeasureOverflow(count - shown, availableSize.Height);
                if (width + indicator <= availableSize.Width)
                    break;
            }
            // If the loop runs out at zero, the size is the indicator alone even if that exceeds
            // the available width.
            return new Size(width + indicator, Math.Max(height, overflow.DesiredSize.Height));
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = PillCount;
            double x = 0;
            for (int i = 0; i < count; i++)
                x += Place(badges[i], i < shown, x, finalSize.Height);
            // Hidden badges added no width, so the indicator sits right after the last shown
            // badge.
            Place(overflow, shown < count, x, finalSize.Height);
            return finalSize;
        }

        /// <summary>A badge that is not shown is arranged at zero size rather than hidden.</summary>
        static double Place(Border badge, bool visible, double x, double height)
        {
            // The badge stays in Children, so Show does not need to rebuild anything when shown
            // changes.
            double width = visible ? badge.DesiredSize.Width : 0;
            badge.Arrange(new Rect(x, 0, width, visible ? height : 0));
            return width;
        }

        double MeasureOverflow(int hidden, double height)
        {
            // The tooltip names what the indicator hides
            var label = (TextBlock)overflow.Child;
            label.Text = $"+{hidden}";
            // These are the last hidden pills, exactly the ones MeasureOverride dropped from the
            // end.
            label.ToolTip = string.Join(Environment.NewLine, Pills.Skip(PillCount - hidden).Select(p => p.Text));
            overflow.Measure(new Size(double.PositiveInfinity, height));
            return overflow.DesiredSize.Width;
        }

        static Border CreateBadge()
        {
            var badge = new Border
            {
                CornerRadius = new CornerRadius(3),
                Margin = new Thickness(2, 0, 2, 0),
                Padding = new Thickness(4, 1, 4, 1),
                Child = new TextBlock
                {
                    FontSize = 12,
                    Style = BadgeTextStyle,
                    MaxWidth = MaxBadgeTextWidth,
                    TextTrimming = TextTrimming.CharacterEllipsis
                }
            };
            badge.SetResourceReference(Border.BackgroundProperty, "SubtleFillColorTertiaryBrush");
            return badge;
        }

        static Style CreateBadgeTextStyle()
        {
            var style = new Style(typeof(TextBlock));
            // An explicit style, even an empty one, keeps implicit TextBlock styles in resources
            // from reaching badge text. A sealed style cannot be changed.
            style.Seal();
            return style;
        }

        static void Label(Border badge, ObjectPillViewModel pill)
        {
            var label = (TextBlock)badge.Child;
            label.Text = pill.Text;
            // The pill's text is put in front of its tooltip unless the tooltip already contains
            // it.
            label.ToolTip = pill.ToolTip.Contains(pill.Text, StringComparison.Ordinal)
                ? pill.ToolTip
                : pill.Text + Environment.NewLine + pill.ToolTip;
            label.SetResourceReference(TextBlock.ForegroundProperty, AccentBrushKey(pill.Accent));
        }

        /// <summary>
        /// Neutral and any other unlisted accent fall to the secondary text brush.
        /// </summary>
        static string AccentBrushKey(PillAccent accent) => accent switch
        {
            PillAccent.Primary => "AccentTextFillColorPrimaryBrush",
            PillAccent.Caution => "SystemFillColorCautionBrush",
            PillAccent.Success => "SystemFillColorSuccessBrush",
            _ => "TextFillColorSecondaryBrush",
        };
    }
}
