/*
 * Nested proxy classes give a debugger view of the NodePath step cases. Each proxy holds one step,
 * reached through its constructor, and shows one thing: an Item property that reads the step's
 * item field. The wrapped step itself is hidden, so an expanded step shows only its Item row. The
 * Item types fall into two groups: page control and action areas, views, analysis views, enum
 * values and assemblies carry a syntax Identifier, while the change, action, action ref, .NET type
 * and event subscriber steps carry a Step of a Semantics type of the same name.
 */
using System.Diagnostics;

namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    /// <summary>Debugger view of a PageControlAreaStep: the step it holds, as a single Item row (as ObjectStepProxy and the other step proxies).</summary>
    internal sealed class PageControlAreaStepProxy
    {
        /// <summary>
        /// Never hides the wrapped step in the debugger window; without it the step would appear
        /// next to Item and show the same data twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageControlAreaStep _obj;

        /// <summary>
        /// The step is stored as given with no null check, and Item reads it each time the debugger
        /// asks.
        /// </summary>
        public PageControlAreaStepProxy(PageControlAreaStep obj) { _obj = obj; }

        /// <summary>
        /// A page control area step carries only its identifier, so Item is a Step over a syntax
        /// Identifier.
        /// </summary>
        public Step<Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageControlChangeStep.</summary>
    internal sealed class PageControlChangeStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageControlChangeStep _obj;

        public PageControlChangeStepProxy(PageControlChangeStep obj) { _obj = obj; }

        /// <summary>
        /// Inside NodePath the short name PageControlChangeStep would mean this nested step case,
        /// so the namespace-qualified name is needed to reach the Semantics type that the step's
        /// item wraps.
        /// </summary>
        public Step<Vallavan.Semantics.PageControlChangeStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageActionStep.</summary>
    internal sealed class PageActionStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionStep _obj;

        public PageActionStepProxy(PageActionStep obj) { _obj = obj; }

        /// <summary>
        /// The same rule holds here: the Item type names the Semantics PageActionStep, not the
        /// nested step class of the same name.
        /// </summary>
        public Step<Vallavan.Semantics.PageActionStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageActionRefStep.</summary>
    internal sealed class PageActionRefStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionRefStep _obj;

        public PageActionRefStepProxy(PageActionRefStep obj) { _obj = obj; }

        public Step<Vallavan.Semantics.PageActionRefStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageActionAreaStep.</summary>
    internal sealed class PageActionAreaStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionAreaStep _obj;

        public PageActionAreaStepProxy(PageActionAreaStep obj) { _obj = obj; }

        /// <summary>
        /// Area, view, analysis view, enum value and assembly steps follow the area pattern above,
        /// carrying an Identifier.
        /// </summary>
        public Step<Vallavan.Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageActionChangeStep.</summary>
    internal sealed class PageActionChangeStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageActionChangeStep _obj;

        public PageActionChangeStepProxy(PageActionChangeStep obj) { _obj = obj; }

        /// <summary>
        /// The change steps for actions, views and analysis views qualify their Item types the same
        /// way, for the same name clash.
        /// </summary>
        public Step<Vallavan.Semantics.PageActionChangeStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageViewStep.</summary>
    internal sealed class PageViewStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageViewStep _obj;

        public PageViewStepProxy(PageViewStep obj) { _obj = obj; }

        public Step<Vallavan.Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a PageViewChangeStep.</summary>
    internal sealed class PageViewChangeStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PageViewChangeStep _obj;

        public PageViewChangeStepProxy(PageViewChangeStep obj) { _obj = obj; }

        public Step<Vallavan.Semantics.PageViewChangeStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a AnalysisViewStep.</summary>
    internal sealed class AnalysisViewStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly AnalysisViewStep _obj;

        public AnalysisViewStepProxy(AnalysisViewStep obj) { _obj = obj; }

        public Step<Vallavan.Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a AnalysisViewChangeStep.</summary>
    internal sealed class AnalysisViewChangeStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly AnalysisViewChangeStep _obj;

        public AnalysisViewChangeStepProxy(AnalysisViewChangeStep obj) { _obj = obj; }

        public Step<Vallavan.Semantics.AnalysisViewChangeStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a EnumValueStep.</summary>
    internal sealed class EnumValueStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly EnumValueStep _obj;

        public EnumValueStepProxy(EnumValueStep obj) { _obj = obj; }

        public Step<Vallavan.Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a OptionValueStep.</summary>
    internal sealed class OptionValueStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly OptionValueStep _obj;

        public OptionValueStepProxy(OptionValueStep obj) { _obj = obj; }

        /// <summary>
        /// An option value step carries a syntax OptionValue instead of an Identifier.
        /// </summary>
        public Step<Vallavan.Syntax.OptionValue> Item => _obj.item;
    }

    /// <summary>Debugger view of a DotNetAssemblyStep.</summary>
    internal sealed class DotNetAssemblyStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetAssemblyStep _obj;

        public DotNetAssemblyStepProxy(DotNetAssemblyStep obj) { _obj = obj; }

        public Step<Vallavan.Syntax.Identifier> Item => _obj.item;
    }

    /// <summary>Debugger view of a DotNetTypeStep.</summary>
    internal sealed class DotNetTypeStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetTypeStep _obj;

        public DotNetTypeStepProxy(DotNetTypeStep obj) { _obj = obj; }

        /// <summary>
        /// A .NET type step wraps the Semantics DotNetTypeStep, again fully qualified to avoid the
        /// nested name.
        /// </summary>
        public Step<Vallavan.Semantics.DotNetTypeStep> Item => _obj.item;
    }

    /// <summary>Debugger view of a EventSubscriberStep.</summary>
    internal sealed class EventSubscriberStepProxy
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly EventSubscriberStep _obj;

        public EventSubscriberStepProxy(EventSubscriberStep obj) { _obj = obj; }

        /// <summary>
        /// global:: starts the lookup of Vallavan at the root namespace, so the event subscriber
        /// reference type in Syntax.Extensions is found no matter what the nested scopes declare.
        /// </summary>
        public Step<global::Vallavan.Syntax.Extensions.EventSubscriberReference> Item => _obj.item;
    }
}
