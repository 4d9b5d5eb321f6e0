using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Automation.Provider;
using Vallavan.Prism.Mvvm.ViewModels.Tree;
using static System.Linq.Enumerable;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// A <see cref="ListBox"/> over flattened tree rows. The listbox's own navigation, virtualisation
/// and focus model apply; this type adds tree keyboard semantics and an accessibility tree that
/// gives each row a name and an expand/collapse state.
/// </summary>
public partial class FlatTreeView : ListBox
{
    /// <summary>
    /// Tree keyboard semantics on the listbox's single selection: Right expands (or steps onto the
    /// first child), Left collapses (or steps onto the parent). Everything else — Up/Down over
    /// visible rows, Home/End, type-ahead — is the listbox's own.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Only unmodified arrows are taken; Shift, Ctrl or Alt with an arrow stays with the
        // listbox, and so does any key when the selection is not a tree node.
        if (e.KeyboardDevice.Modifiers == ModifierKeys.None
            && SelectedItem is ObservableTreeNode node)
        {
            switch (e.Key)
            {
                case Key.Right or Key.Left:
                    // Left and Right are marked handled even when Step returns null, so the
                    // listbox never scrolls sideways on them.
                    e.Handled = true;
                    if (Step(node, right: e.Key == Key.Right) is { } next)
                    {
                        SelectAndFocus(next);
                    }
                    return;
            }
        }
        base.OnKeyDown(e);
    }

    public static readonly DependencyProperty SelectsOnRightClickProperty =
        DependencyProperty.Register(nameof(SelectsOnRightClick), typeof(bool), typeof(FlatTreeView),
            new PropertyMetadata(false));

    public bool SelectsOnRightClick
    {
        get => (bool)GetValue(SelectsOnRightClickProperty);
        set => SetValue(SelectsOnRightClickProperty, value);
    }

    /// <summary>
    /// Marks the right button down as handled so the ListBox never sees it — unless the host
    /// asked for it, because a context menu must know what it is acting on.
    /// </summary>
    protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
    {
        // With SelectsOnRightClick false (the default), the press is marked handled before the
        // listbox sees it, so a right click leaves the selection unchanged.
        if (!SelectsOnRightClick)
        {
            e.Handled = true;
        }
        base.OnPreviewMouseRightButtonDown(e);
    }

    public FlatTreeView()
    {
        // Registered with handledEventsToo, so it runs even after a row has handled the press.
        AddHandler(MouseDownEvent, new MouseButtonEventHandler(OnRowPressed), handledEventsToo: true);
    }

    /// <summary>
    /// Releases the list's mouse capture after a left press, so the list doesn't keep holding
    /// the mouse once a row has taken the press.
    /// </summary>
    private void OnRowPressed(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left && IsMouseCaptured)
        {
            // Only a left press held by the list itself is released; presses with other buttons
            // keep their capture.
            ReleaseMouseCapture();
        }
    }

    /// <summary>
    /// Flushes pending row updates (see <see cref="FlatTree"/>), then selects the node, scrolls
    /// it into view and focuses its row.
    /// </summary>
    public void SelectAndFocus(ObservableTreeNode node)
    {
        // Flushing first makes the rows of a node that was just expanded exist in the items, so
        // ContainerFromItem below can find them.
        FlatTree.GetRows(this)?.Flush();
        SelectedItem = node;
        // Scrolling comes before the container lookup because, with virtualisation, a row off
        // screen may have no container; then the focus call is skipped.
        ScrollIntoView(node);
        (ItemContainerGenerator.ContainerFromItem(node) as ListBoxItem)?.Focus();
    }

    /// <summary>
    /// One keyboard step on the rows: Right expands a collapsed parent, else steps onto the
    /// first child; Left collapses an expanded parent, else steps onto the parent. Null means
    /// there is no row to move to (after expanding or collapsing, a leaf's Right, or the root's
    /// Left). Left on a leaf falls through to the parent, while a leaf's Right does nothing
    /// because it has no level below.
    /// </summary>
    private static ObservableTreeNode? Step(ObservableTreeNode node, bool right)
    {
        // A node counts as a parent only by its visible children, so a node whose children are all
        // filtered out acts as a leaf.
        var hasChildren = node.ChildrenViewCount > 0;
        if (right)
        {
            if (hasChildren && !node.IsExpanded)
            {
                node.IsExpanded = true;
                // Expanding uses up the keypress, so a second Right is needed to move onto the
                // first child.
                return null;
            }
            if (!hasChildren)
            {
                return null;
            }
            // Null when the children view is empty by the time it is enumerated.
            return node.ChildrenView.Cast<ObservableTreeNode>().FirstOrDefault();
        }
        if (hasChildren && node.IsExpanded)
        {
            node.IsExpanded = false;
            return null;
        }
        // Null on a root, so Left there does nothing.
        return node.Parent;
    }

    protected override AutomationPeer OnCreateAutomationPeer() =>
        new FlatTreeViewAutomationPeer(this);

    /// <summary>
    /// Marks the item's automation peer stale once its container has been prepared, so its
    /// children are re-read — see <see cref="FlatTreeViewAutomationPeer"/>.
    /// </summary>
    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        (UIElementAutomationPeer.FromElement(this) as FlatTreeViewAutomationPeer)?.Invalidate(item);
    }

    /// <summary>
    /// Removal and reset can take away the row that holds keyboard focus. When focus was inside
    /// the list, it is re-homed once the dispatcher reaches <see cref="DispatcherPriority.Loaded"/>.
    /// </summary>
    protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        // The focus check runs before the base call, because once the rows are removed the focused
        // element may no longer be under this list.
        var reloads = e.Action is NotifyCollectionChangedAction.Remove or NotifyCollectionChangedAction.Reset
            && HasFocusWithin();
        base.OnItemsChanged(e);
        (UIElementAutomationPeer.FromElement(this) as FlatTreeViewAutomationPeer)?.InvalidateAll();
        if (reloads)
        {
            // Loaded priority runs after layout has produced the new containers, so the selected
            // row can be found again.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, RestoreFocus);
        }
    }

    /// <summary>
    /// Whether keyboard focus is inside this list — the focus in this list's focus scope, so
    /// focus in a sibling control doesn't count.
    /// </summary>
    private bool HasFocusWithin() =>
        FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) is Visual focused
        && (ReferenceEquals(focused, this) || IsAncestorOf(focused));

    /// <summary>
    /// Re-homes keyboard focus after a reload detached the element that held it, preferring the
    /// selected row and falling back to the list itself. A no-op when a row inside the list
    /// still holds focus.
    /// </summary>
    private void RestoreFocus()
    {
        // Focus on the list itself does not count here, so a selected row, if one exists, is
        // preferred over the bare list.
        if (FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) is Visual focused
            && !ReferenceEquals(focused, this)
            && IsAncestorOf(focused))
        {
            return;
        }
        if (SelectedItem != null
            && ItemContainerGenerator.ContainerFromItem(SelectedItem) is ListBoxItem selected)
        {
            selected.Focus();
            return;
        }
        Focus();
    }

    /// <summary>One cache per list, like WPF's own.</summary>
    private sealed class FlatTreeViewAutomationPeer : ListBoxAutomationPeer
    {
        /// <summary>
        /// Item peers keyed by item identity (<see cref="ReferenceEqualityComparer"/>), so each
        /// row keeps a single peer.
        /// </summary>
        private readonly Dictionary<object, FlatTreeItemAutomationPeer> peers =
            new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Rows whose peers need their children cache reset on the next reset pass.
        /// </summary>
        private readonly HashSet<object> stale = new();

        public FlatTreeViewAutomationPeer(FlatTreeView owner) : base(owner)
        {
        }

        internal void Invalidate(object item)
        {
            // Only rows that already have a peer are marked; a row with no peer has no cache to
            // reset. The HashSet keeps a row from being added twice.
            if (peers.TryGetValue(item, out var peer) && stale.Add(item))
            {
                ScheduleReset();
            }
        }

        internal void InvalidateAll()
        {
            // A full pass wins over single-row marks; those marks are handled inside it and then
            // cleared.
            staleAll = true;
            ScheduleReset();
        }

        private bool staleAll;
        private bool resetPending;

        /// <summary>
        /// One reset per list per dispatcher pass, at background priority, so a burst of changes
        /// costs a single reset.
        /// </summary>
        private void ScheduleReset()
        {
            // Any number of calls before the dispatcher runs share one queued reset.
            if (resetPending)
            {
                return;
            }
            resetPending = true;
            Owner.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // Cleared first, so a change made during the reset itself queues a new one.
                resetPending = false;
                if (staleAll)
                {
                    staleAll = false;
                    ResetChildrenCache();
                    // Drops peers of items no longer in the list, so they don't hold on to
                    // former rows.
                    var rows = new HashSet<object>(
                        ((ItemsControl)Owner).Items.Cast<object>(),
                        ReferenceEqualityComparer.Instance);
                    // ToList takes a copy because entries are removed while looping.
                    foreach (var (key, peer) in peers.ToList())
                    {
                        if (!rows.Contains(key))
                        {
                            peers.Remove(key);
                        }
                        else if (stale.Contains(key) || peer.ReportsOtherRows())
                        {
                            // A parent whose live children differ from what it last reported is
                            // reset too, even when its container was not prepared again.
                            peer.ResetChildrenCache();
                        }
                    }
                    stale.Clear();
                    return;
                }
                // In a partial pass, peers that have been dropped since they were marked are
                // skipped.
                foreach (var key in stale)
                {
                    if (peers.TryGetValue(key, out var peer))
                    {
                        peer.ResetChildrenCache();
                    }
                }
                stale.Clear();
            }));
        }

        protected override AutomationControlType GetAutomationControlTypeCore() =>
            AutomationControlType.Tree;

        protected override string GetClassNameCore() => nameof(FlatTreeView);

        /// <summary>
        /// Hands out the cached per-item peer instead of a plain <c>ListBoxItemAutomationPeer</c>,
        /// so a re-read returns the <i>same</i> peer others hold as their parent.
        /// </summary>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item) =>
            PeerFor(item);

        /// <summary>
        /// The cached lookup shared by the hook above and <see cref="GetChildrenCore"/> — the two
        /// must hand out the same peer instance.
        /// </summary>
        internal FlatTreeItemAutomationPeer PeerFor(object item) =>
            peers.TryGetValue(item, out var peer)
                ? peer
                : peers[item] = new FlatTreeItemAutomationPeer(item, this);

        /// <summary>
        /// Roots = items whose parent isn't in this list: every node at the root level, plus
        /// every node whose parent is not shown. Null when there are none.
        /// </summary>
        protected override List<AutomationPeer>? GetChildrenCore()
        {
            var items = ((ItemsControl)Owner).Items;
            // The set compares by reference, so two nodes that are equal by value are still
            // different rows.
            var rows = new HashSet<object>(items.Cast<object>(), ReferenceEqualityComparer.Instance);
            var roots = new List<AutomationPeer>();
            foreach (var row in items)
            {
                // A row whose parent is collapsed away or filtered out shows up as a root rather
                // than vanishing from the tree. Rows that are not tree nodes are left out.
                if (row is ObservableTreeNode node && (node.Parent is null || !rows.Contains(node.Parent)))
                {
                    roots.Add(PeerFor(row));
                }
            }
            // Null, not an empty list, when there are no roots.
            return roots.Count > 0 ? roots : null;
        }
    }

    /// <summary>
    /// One tree item per node, whose children are the node's expanded child rows and which
    /// exposes the expand/collapse pattern on rows that have children.
    /// </summary>
    private sealed partial class FlatTreeItemAutomationPeer : ListBoxItemAutomationPeer, IExpandCollapseProvider
    {
        private FlatTreeView.FlatTreeViewAutomationPeer listPeer;
        private List<object>? reportedRows;

        private ObservableTreeNode? Node => Item as ObservableTreeNode;

        protected override AutomationControlType GetAutomationControlTypeCore() =>
            AutomationControlType.TreeItem;

        /// <summary>
        /// The node's own name when the model has one; otherwise all visible text under the row,
        /// joined. Private-use-area icon glyphs are left out, since screen readers would announce
        /// them as character names.
        /// </summary>
        protected override string GetNameCore()
        {
            // Named from the model first, not from the realised element.
            var name = DataName();
            // A model name of any length wins over the text of the realised row, so the name stays
            // the same when the row scrolls out of view.
            if (name.Length > 0)
            {
                return name;
            }
            var container = ((ItemsControl)listPeer.Owner).ItemContainerGenerator.ContainerFromItem(Item);
            // A virtualised row with no container has no visual text to read.
            if (container is null)
            {
                return Fallback();
            }
            var texts = new List<string>();

            void Collect(DependencyObject element)
            {
                // Hidden TextBlocks are skipped, so collapsed parts of a template are not read
                // out.
                if (element is TextBlock text && text.IsVisible)
                {
                    // Categorical PUA rejection, not a fixed set.
                    var trimmed = new string(text.Text.Where(c => c is < '\uE000' or > '\uF8FF').ToArray()).Trim();
                    if (trimmed.Length > 0)
                    {
                        texts.Add(trimmed);
                    }
                }
                var count = VisualTreeHelper.GetChildrenCount(element);
                for (var index = 0; index < count; index++)
                {
                    // Depth-first in child order, so the parts are joined in visual-tree order.
                    Collect(VisualTreeHelper.GetChild(element, index));
                }
            }

            Collect(container);
            return texts.Count > 0 ? string.Join(" ", texts) : Fallback();
        }

        /// <summary>
        /// Empty for tree nodes, so a ViewModel's class-name ToString() is never exposed; the
        /// base name for anything else.
        /// </summary>
        private string Fallback() => Node is null ? base.GetNameCore() : "";

        /// <summary>The canonical model name. Name, then ToString, then empty.</summary>
        private string DataName()
        {
            // Null data, or a node that is not an ObservableTreeNode, gives an empty name, which
            // hands naming over to the row's text.
            switch (Node?.Data)
            {
                case null:
                    return "";
                case string markdown:
                    return markdown;
            }
            // The Name property is read through reflection; if it is not a string it is ignored,
            // and a null value falls on to ToString.
            var name = Node.Data.GetType().GetProperty("Name")?.GetValue(Node.Data) as string;
            if (name is not null)
            {
                return name;
            }
            // ToString is used only when the type declares its own, hand-written one; object's
            // ToString and a generated one, such as a record's, give "" instead.
            return Node.Data.GetType().GetMethod("ToString", Type.EmptyTypes) is { } toString
                && toString.DeclaringType != typeof(object)
                && !toString.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
                ? Node.Data.ToString() ?? ""
                : "";
        }

        /// <summary>
        /// ExpandCollapse only on rows that actually have children.
        /// </summary>
        public override object? GetPattern(PatternInterface patternInterface) =>
            patternInterface == PatternInterface.ExpandCollapse && Node?.ChildrenViewCount > 0
                ? this
                : base.GetPattern(patternInterface);

        protected override List<AutomationPeer>? GetChildrenCore()
        {
            // The peers of the row's own visual content come first, followed by peers for the
            // child rows.
            var children = base.GetChildrenCore() ?? new List<AutomationPeer>();
            // The child rows are saved as they are reported, so ReportsOtherRows can later tell
            // whether the live children differ.
            reportedRows = ChildRows();
            foreach (var child in reportedRows)
            {
                children.Add(listPeer.PeerFor(child));
            }
            return children.Count > 0 ? children : null;
        }
        /// <summary>
        /// A collapsed node reports no children, which matches what is shown on screen.
        /// </summary>
        private List<object> ChildRows() =>
            Node is { IsExpanded: true, ChildrenViewCount: > 0 } node
                ? node.ChildrenView.Cast<object>().ToList()
                : [];

        /// <summary>
        /// False when the children have never been asked for, since nothing has been reported yet.
        /// </summary>
        internal bool ReportsOtherRows() =>
            reportedRows is not null
            && !reportedRows.SequenceEqual(ChildRows(), ReferenceEqualityComparer.Instance);

        public ExpandCollapseState ExpandCollapseState =>
            Node is not { ChildrenViewCount: > 0 } ? ExpandCollapseState.LeafNode
            : Node.IsExpanded ? ExpandCollapseState.Expanded
            : ExpandCollapseState.Collapsed;

        public void Expand()
        {
            if (Node is not { } node)
            {
                return;
            }
            node.IsExpanded = true;
            // The flush follows the change right away, so the child rows exist before the screen
            // reader reads the tree again.
            FlatTree.GetRows((ItemsControl)listPeer.Owner)?.Flush();
        }

        public void Collapse()
        {
            if (Node is not { } node)
            {
                return;
            }
            node.IsExpanded = false;
            FlatTree.GetRows((ItemsControl)listPeer.Owner)?.Flush();
        }
    }
}
