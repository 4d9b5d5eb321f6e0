/*
 * Builds the WPF visuals for a schema graph: Render runs HolographicLayoutEngine, resizes and
 * clears the canvas, and then turns every table that has a laid-out node into a glowing card with
 * a header and one row per column. While doing so it fills the shared HolographicRenderCtx with
 * the canvas, the background, an edge-style factory, and lookup maps from table name to card and
 * from (table, column) to row. DrawFieldEdges hands that same ctx to HolographicFieldEdges, so it
 * only finds cards and rows after Render has filled them. The remaining private helpers build
 * pills, gradients, brushes and colours from hex strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.Msagl.Core.Geometry;
using MsaglNode = Microsoft.Msagl.Core.Layout.Node;

namespace Vallavan.Prism.Mvvm.Holographic;

/// <summary>
/// Renders a <see cref="HolographicSchemaModel"/> onto a Canvas with new
/// CSS-prototype styling. Used by both the single-database holographic
/// view and the server mega-graph. The styles:
///
///   - Iridescent border on cards (cyan → violet → rose, 1.5px + glow)
///   - Acid gradient glow around cards (deep violet blur effect)
///   - Dark indigo card fill (#0F1530-ish)
///   - Iridescent Component arrows (cyan → violet → rose, 1.8px + glow)
///   - Dot endpoints: cyan exit, rose entry
///   - Segoe UI font
///   - Pill ← N / → N buttons with violet bg + violet border
///
/// Layout: reuses <see cref="HolographicLayoutEngine"/>, which is
/// geometry-only and produces an MSAGL Graph + node-size map. This
/// renderer turns that geometry into WPF Canvas elements.
/// </summary>
public static class HolographicRenderer
{
    /// <summary>
    /// WPF treats the comma-separated list as a fallback chain, so the first family installed on
    /// the machine is used; one shared instance serves every text element.
    /// </summary>
    private static readonly FontFamily UiFont = new("Segoe UI Variable Text, Segoe UI");

    /// <summary>
    /// Render the model: lays out via <see cref="HolographicLayoutEngine"/>,
    /// then draws cards + a Holographic-Vision canvas background. The
    /// <paramref name="ctx"/> exposes lookup tables so callers (in
    /// particular the FK-edge drawing in HolographicView) can find each
    /// card's Border / column rows by name.
    /// </summary>
    public static Rectangle Render(
        HolographicSchemaModel model,
        Canvas canvas,
        Border background,
        HolographicRenderCtx ctx)
    {
        // Layout runs first because card positions and the canvas size both come from its node
        // centres and bounds.
        var lo = HolographicLayoutEngine.Run(model);

        canvas.Children.Clear();
        // SetCurrentValue changes the effective size without replacing a binding; the extra 80
        // pads the layout bounds, so bounds of 1000 by 600 give a 1080 by 680 canvas.
        canvas.SetCurrentValue(FrameworkElement.WidthProperty,  lo.Bounds.Width  + 80);
        canvas.SetCurrentValue(FrameworkElement.HeightProperty, lo.Bounds.Height + 80);
        background.SetCurrentValue(Border.BackgroundProperty, B("#0A0F1F"));

        // The ctx is reset on every render, so cards and rows from an earlier model do not survive
        // into edge drawing.
        ctx.Canvas   = canvas;
        ctx.BgLayer  = background;
        ctx.Cards.Clear();
        ctx.Rows.Clear();

        // The factory ignores its argument, so every edge gets the same look; each call builds a
        // new brush and effect rather than sharing one.
        ctx.StyleOf = _ => new HolographicEdgeStyle
        {
            Stroke      = MakeIridescent(),
            Thickness   = 1.8,
            Effect      = new DropShadowEffect
            {
                Color = C("#A78BFA"), BlurRadius = 14, ShadowDepth = 0, Opacity = 0.8,
            },
            ExitDot     = B("#67E8F9"),
            EntryDot    = B("#F472B6"),
        };

        foreach (var t in model.Tables)
        {
            // Tables the layout did not place get no card and no rows, so edge lookups for them
            // come back empty.
            if (!lo.NodesByTable.TryGetValue(t.Name, out var node)) continue;
            // Indexing, unlike TryGetValue, throws if a table has a node but no size entry.
            var sz = lo.NodeSize[t.Name];
            var tl = NodeTopLeft(lo, node, sz);

            // Iridescent border + halo wrapper.
            var halo = new Border
            {
                Width  = sz.Width  + 4,
                Height = sz.Height + 4,
                CornerRadius = new CornerRadius(16),
                Background = MakeIridescent(),
                Padding = new Thickness(1.5),
                Effect = new DropShadowEffect
                {
                    Color = C("#A78BFA"), BlurRadius = 22, ShadowDepth = 0, Opacity = 0.7,
                },
            };
            // The halo is 4 units larger than the node and shifted back by 2, so the card stays
            // centred: a 200 by 100 node at (50,30) gets a 204 by 104 halo at (48,28).
            Canvas.SetLeft(halo, tl.X - 2);
            Canvas.SetTop (halo, tl.Y - 2);

            // Inside the halo's 1.5 padding, the card's radius of 15 sits within the halo's 16,
            // leaving a thin ring of gradient visible as the border.
            var card = new Border
            {
                CornerRadius = new CornerRadius(15),
                Background = B("#0F1530"),
            };
            halo.Child = card;
            // The map stores the outer halo rather than the inner card; a repeated table name
            // overwrites the earlier entry.
            ctx.Cards[t.Name] = halo;

            var stack = new StackPanel { Margin = new Thickness(14, 10, 14, 12) };

            // Header row.
            var headerGrid = new Grid { Margin = new Thickness(0, 0, 0, 6) };
            // The star column gives the table name all spare width, while the auto column sizes to
            // the pills and keeps them on the right edge.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var headerTx = new TextBlock
            {
                Text = t.Name, FontSize = 13, FontWeight = FontWeights.SemiBold,
                Foreground = B("#E0E7FF"), FontFamily = UiFont,
                VerticalAlignment = VerticalAlignment.Center,
            };
            Grid.SetColumn(headerTx, 0);
            headerGrid.Children.Add(headerTx);

            // A pill is added only when its count is positive and its callback is set, so this row
            // can end up empty.
            if (t.InUnexplored > 0 || t.OutUnexplored > 0)
            {
                var pillsRow = new StackPanel { Orientation = Orientation.Horizontal };
                if (t.InUnexplored > 0 && t.ExploreIn is not null)
                    pillsRow.Children.Add(MakePill(
                        "←", t.InUnexplored,
                        $"Explore {t.InUnexplored} unexplored incoming relation(s)",
                        t.ExploreIn));
                if (t.OutUnexplored > 0 && t.ExploreOut is not null)
                    pillsRow.Children.Add(MakePill(
                        "→", t.OutUnexplored,
                        $"Explore {t.OutUnexplored} unexplored outgoing relation(s)",
                        t.ExploreOut));
                Grid.SetColumn(pillsRow, 1);
                headerGrid.Children.Add(pillsRow);
            }
            stack.Children.Add(headerGrid);

            // Each ColRow call also records its row in ctx.Rows for edge drawing.
            foreach (var c in t.Columns)
            {
                stack.Children.Add(ColRow(ctx, t.Name, c,
                    fg: "#E0E7FF", typeFg: "#94A3B8",
                    pkColor: "#67E8F9", fkColor: "#F472B6"));
            }
            card.Child = stack;

            // Only the halo goes on the canvas; the card and its contents live inside it.
            canvas.Children.Add(halo);
        }

        // These are the unpadded layout bounds, without the 80 added to the canvas size.
        return lo.Bounds;
    }

    /// <summary>
    /// Draw Component-style edges for an existing render context. Should
    /// be called AFTER every source has been added to the same ctx so
    /// cross-database refs (server mega-graph) can find their target
    /// rows.
    /// </summary>
    public static void DrawFieldEdges(HolographicSchemaModel model, HolographicRenderCtx ctx)
        => HolographicFieldEdges.DrawAll(model, ctx);

    // ---------- accordion pill → Button (transparent, no hover Style) ----------
    private static Button MakePill(string arrow, int count, string tooltip, Action onClick)
    {
        var pill = new Border
        {
            CornerRadius = new CornerRadius(8),
            Background = new SolidColorBrush(Color.FromArgb(0x55, 0xA7, 0x8B, 0xFA)),
            BorderBrush = new SolidColorBrush(Color.FromArgb(0xAA, 0xA7, 0x8B, 0xFA)),
            BorderThickness = new Thickness(1),
            Padding = new Thickness(6, 1, 6, 1),
            Margin = new Thickness(4, 0, 0, 0),
            Child = new TextBlock
            {
                Text = $"{arrow} {count}",
                FontSize = 10, FontWeight = FontWeights.SemiBold,
                Foreground = B("#E0E7FF"), FontFamily = UiFont,
            },
        };
        // With the bare template, the pill Border is the whole visual; Focusable false keeps
        // clicks from taking keyboard focus.
        var btn = new Button
        {
            Content = pill,
            Background = Brushes.Transparent,
            BorderBrush = Brushes.Transparent,
            Padding = new Thickness(0),
            Cursor = System.Windows.Input.Cursors.Hand,
            Focusable = false,
            ToolTip = tooltip,
            Template = MakeBareButtonTemplate(),
        };
        var captured = btn;
        // The callback is queued at Background priority instead of running inside Click, so work
        // that rebuilds the canvas (and removes this button) runs only after the click has
        // finished dispatching.
        btn.Click += (_, _) => captured.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(onClick));
        return btn;
    }

    /// <summary>
    /// A template holding only a ContentPresenter drops the standard button chrome and its hover
    /// and pressed visuals.
    /// </summary>
    private static ControlTemplate MakeBareButtonTemplate()
    {
        var tt = new ControlTemplate(typeof(Button));
        var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
        tt.VisualTree = presenter;
        return tt;
    }

    // ---------- gradient helpers ----------
    private static LinearGradientBrush MakeIridescent()
    {
        // The diagonal gradient runs from the top-left corner to the bottom-right, with stops at
        // 0, 0.5 and 1; each call returns a new brush that is not frozen.
        var gb = new LinearGradientBrush
        {
            StartPoint = new System.Windows.Point(0, 0),
            EndPoint   = new System.Windows.Point(1, 1),
        };
        gb.GradientStops = new GradientStopCollection
        {
            new GradientStop(C("#67E8F9"), 0.0),
            new GradientStop(C("#A78BFA"), 0.5),
            new GradientStop(C("#F472B6"), 1.0),
        };
        return gb;
    }

    // ---------- geometry helpers ----------
    private static System.Windows.Point NodeTopLeft(
        HolographicLayout lo, MsaglNode n, System.Windows.Size sz)
    {
        // The node centre is converted into canvas space, and half the size is subtracted: a
        // centre of (150,80) with size 200 by 100 gives a top-left of (50,30).
        var c = GeomConv.P(n.Center, lo.Bounds);
        return new System.Windows.Point(c.X - sz.Width / 2.0, c.Y - sz.Height / 2.0);
    }

    private static UIElement ColRow(HolographicRenderCtx ctx, string tableName,
                                    HolographicColumn c,
                                    string fg, string typeFg,
                                    string pkColor, string fkColor)
    {
        // The three columns are a fixed 14-wide icon slot, an auto-sized name and a star column
        // whose type text is right-aligned.
        var g = new Grid { Margin = new Thickness(0, 1, 0, 1) };
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(14) });
        g.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        g.ColumnDefinitions.Add(new ColumnDefinition());

        // Primary key is checked before foreign key, so a column that is both shows the key icon
        // and the PK colour.
        var iconText = new TextBlock
        {
            Text = c.IsPrimaryKey ? "🔑" : c.IsForeignKey ? "🔗" : "•",
            FontSize = 10,
            Foreground = B(c.IsPrimaryKey ? pkColor : c.IsForeignKey ? fkColor : "#999999"),
            VerticalAlignment = VerticalAlignment.Center,
        };
        Grid.SetColumn(iconText, 0);
        g.Children.Add(iconText);

        var nameText = new TextBlock
        {
            Text = c.Name,
            FontSize = 11,
            Foreground = B(fg),
            FontWeight = c.IsPrimaryKey ? FontWeights.SemiBold : FontWeights.Normal,
            Margin = new Thickness(2, 0, 8, 0),
            FontFamily = UiFont,
            VerticalAlignment = VerticalAlignment.Center,
        };
        Grid.SetColumn(nameText, 1);
        g.Children.Add(nameText);

        var typeText = new TextBlock
        {
            Text = c.Type,
            FontSize = 10, Foreground = B(typeFg), FontStyle = FontStyles.Italic,
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Center,
            FontFamily = UiFont,
        };
        Grid.SetColumn(typeText, 2);
        g.Children.Add(typeText);

        // Rows are keyed by the (table, column) pair so edge drawing can anchor to a specific
        // field; a duplicate column name replaces the earlier row.
        ctx.Rows[(tableName, c.Name)] = g;
        return g;
    }

    // ---------- color helpers ----------
    private static Color C(string hex)
    {
        // A leading '#' is optional. Eight digits put alpha first, so "80FF0000" gives alpha 0x80,
        // while six digits mean fully opaque. Fewer than six characters make Substring throw, a
        // seventh character is ignored, and non-hex text throws FormatException.
        hex = hex.TrimStart('#');
        byte a = 0xFF;
        if (hex.Length == 8) { a = Convert.ToByte(hex.Substring(0, 2), 16); hex = hex.Substring(2); }
        var r = Convert.ToByte(hex.Substring(0, 2), 16);
        var g = Convert.ToByte(hex.Substring(2, 2), 16);
        var b = Convert.ToByte(hex.Substring(4, 2), 16);
        return Color.FromArgb(a, r, g, b);
    }
    private static SolidColorBrush B(string hex)
    {
        var br = new SolidColorBrush(C(hex));
        // Freezing makes each new brush immutable, so it can be reused without change
        // notifications and read from other threads.
        br.Freeze();
        return br;
    }
}
