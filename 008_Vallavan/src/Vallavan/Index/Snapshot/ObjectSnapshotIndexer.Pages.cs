/*
 * Turns page syntax whose children have already been folded into index results into typed index
 * nodes for the object snapshot index. Each class is a function object whose Invoke receives a
 * context value c, identifiers or references, and Folded accumulators whose Result holds the index
 * results of child elements. Invoke pulls typed lists out of those results with the shared
 * findProperties, findTriggers, findPageControls and findPageActions helpers, wraps them in a node
 * that carries Some(ctx), and returns a one-element sequence. Control-like elements land under
 * PageControlIndex, action-like ones under PageActionIndex. PageExtensionHandler and ReportSearch
 * take their first five arguments and return PageGroupClosure or PageClosure, which hold those
 * arguments until the remaining ones arrive. Stateless classes expose a shared static Instance.
 */
namespace Vallavan.Index.Snapshot {
  public static partial class ObjectSnapshotIndexer {
    internal sealed partial class PageViewHandler<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      /// <summary>
      /// Builds a PagePart control node from the context, the identifier pid, the properties found
      /// in pacc.Result and the object reference poref. PagePartControlIndexNode takes the
      /// reference after the property list. Only properties are extracted here; no trigger list is
      /// produced, unlike PageLayoutHandler. The context is always wrapped as Some(ctx), even when
      /// ctx is a null reference, so this path never yields a node with None. The returned sequence
      /// holds exactly one PageControlIndex result.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier pid, Vallavan.Syntax.ObjectReference poref, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageControlIndex(Vallavan.Index.Snapshot.PageControlIndexNode<c>.NewPagePart(new Vallavan.Index.Snapshot.PagePartControlIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), pid, properties, poref)))); }
      /// <summary>
      /// Shared instance. The class keeps no fields, so one object serves every call. Static fields
      /// of a generic class exist once per constructed type, so each distinct c gets its own
      /// Instance.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageViewHandler<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageViewHandler<c>();
    }

    /// <summary>
    /// Indexes a user-control element as a PageControlIndex.UserControl node, built from its
    /// context, identifier, object reference, properties and triggers.
    /// </summary>
    [System.Serializable]
    internal sealed class PageLayoutHandler<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageLayoutHandler() { }
      /// <summary>
      /// Runs findProperties and findTriggers over the same pacc.Result, so both lists come from
      /// one child sequence. PageUserControlIndexNode takes the object reference cid before the
      /// property list, which is the reverse of PagePartControlIndexNode's order. Keep that order
      /// when editing either constructor call. The result is a single-element sequence holding
      /// Some(ctx), uid, cid, properties and triggers.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier uid, Vallavan.Syntax.ObjectReference cid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.TriggerIndexNode<c>> triggers = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findTriggers<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageControlIndex(Vallavan.Index.Snapshot.PageControlIndexNode<c>.NewUserControl(new Vallavan.Index.Snapshot.PageUserControlIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), uid, cid, properties, triggers)))); }
      /// <summary>
      /// One shared instance per constructed c; the handler holds no state between calls.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageLayoutHandler<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageLayoutHandler<c>();
    }

    /// <summary>
    /// Indexes a page group whose children arrive through three folds: properties, page controls
    /// and page actions. Invoke accepts five arguments and returns a PageGroupClosure, so the sixth
    /// argument, the page-action fold, is applied to that returned closure.
    /// </summary>
    [System.Serializable]
    internal sealed class PageExtensionHandler<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.PageGroupKind, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageExtensionHandler() { }
      /// <summary>
      /// Does no extraction itself. It captures this handler as owner, together with ctx, kind, id,
      /// pacc and pcacc, in a new PageGroupClosure. Nothing is read from the folds until that
      /// closure is invoked. Example: applying the handler to (ctx, kind, id, pacc, pcacc) yields a
      /// closure; applying that closure to paacc yields the one Group result.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode()]
      public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> Invoke(c ctx, Vallavan.Syntax.PageGroupKind kind, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pcacc) { return new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageGroupClosure<c>(this, ctx, kind, id, pacc, pcacc); }
      /// <summary>
      /// Shared, stateless instance; each PageGroupClosure it creates points back to it through
      /// owner.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionHandler<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionHandler<c>();
    }

    /// <summary>
    /// Second stage of PageExtensionHandler. It holds the group arguments captured there until the
    /// page-action fold arrives, then builds the complete PageGroupControlIndexNode.
    /// </summary>
    [System.Serializable]
    internal sealed class PageGroupClosure<c> : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      /// <summary>
      /// Back-reference to the PageExtensionHandler that created this closure.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionHandler<c> owner;
      /// <summary>
      /// Captured context, later wrapped as Some in the group node. These fields are public and
      /// writable, and Invoke reads them only at call time. Changing one after construction
      /// therefore changes what the next Invoke builds.
      /// </summary>
      public c ctx;
      /// <summary>
      /// Group kind, passed unchanged into the node.
      /// </summary>
      public Vallavan.Syntax.PageGroupKind kind;
      /// <summary>
      /// Group identifier, passed unchanged into the node.
      /// </summary>
      public Vallavan.Syntax.Identifier id;
      /// <summary>
      /// Property fold; its Result supplies both the properties and the triggers of the group.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc;
      /// <summary>
      /// Page-control fold; its Result supplies the group's child control nodes.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pcacc;
      /// <summary>
      /// Stores every argument unchanged and performs no extraction. A closure can therefore be
      /// created and invoked later, or never invoked at all.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageGroupClosure(Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionHandler<c> handler, c ctx, Vallavan.Syntax.PageGroupKind kind, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pcacc) { owner = handler; this.ctx = ctx; this.kind = kind; this.id = id; this.pacc = pacc; this.pcacc = pcacc; }
      /// <summary>
      /// Copies the captured fields into locals, then extracts four lists. Properties and triggers
      /// come from the property fold's Result, controls from the control fold's Result, and actions
      /// from paacc.Result. PageGroupControlIndexNode receives them in the order context, kind, id,
      /// properties, triggers, controls, actions. The node is returned as a one-element sequence
      /// under PageControlIndex.Group. Every call repeats the extraction and allocates a new node,
      /// even when the same paacc is passed again.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> paacc) { c context = this.ctx; Vallavan.Syntax.PageGroupKind groupKind = this.kind; Vallavan.Syntax.Identifier groupId = this.id; Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> propertyAcc = this.pacc; Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> controlAcc = this.pcacc; Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(propertyAcc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.TriggerIndexNode<c>> triggers = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findTriggers<c>(propertyAcc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PageControlIndexNode<c>> controls = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findPageControls<c>(controlAcc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PageActionIndexNode<c>> actions = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findPageActions<c>(paacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageControlIndex(Vallavan.Index.Snapshot.PageControlIndexNode<c>.NewGroup(new Vallavan.Index.Snapshot.PageGroupControlIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(context), groupKind, groupId, properties, triggers, controls, actions)))); }
    }

    /// <summary>
    /// Indexes a page action that can carry properties, triggers and nested actions, producing a
    /// PageActionIndex.Action entry.
    /// </summary>
    [System.Serializable]
    internal sealed class PageExtensionSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageExtensionSearch() { }
      /// <summary>
      /// All three helper calls read the same pacc.Result, because no separate action fold is
      /// passed in. Properties, triggers and nested page actions are therefore all drawn from the
      /// property fold. The result is a PageRealActionIndexNode built from Some(ctx), aid and those
      /// three lists, returned as a single-element sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.TriggerIndexNode<c>> triggers = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findTriggers<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PageActionIndexNode<c>> actions = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findPageActions<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewAction(new Vallavan.Index.Snapshot.PageRealActionIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties, triggers, actions)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageExtensionSearch<c>();
    }

    /// <summary>
    /// Indexes an element that carries only an identifier. Invoke takes two arguments and no fold,
    /// so the resulting node holds nothing beyond the context and aid.
    /// </summary>
    [System.Serializable]
    internal sealed class PageViewsSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageViewsSearch() { }
      /// <summary>
      /// Nothing is extracted. Each call returns exactly one PageActionIndex.Separator entry
      /// holding Some(ctx) and aid.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid) { return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewSeparator(new Vallavan.Index.Snapshot.PageActionSeparatorIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageViewsSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageViewsSearch<c>();
    }

    /// <summary>
    /// Builds an action group from a property fold and a page-action fold; the node it produces has
    /// no trigger list.
    /// </summary>
    [System.Serializable]
    internal sealed class AnalysisViewSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal AnalysisViewSearch() { }
      /// <summary>
      /// Properties come from pacc.Result and nested actions from paacc.Result.
      /// PageActionGroupIndexNode receives no trigger list, so findTriggers is not called on the
      /// property results here. The group is returned as the single PageActionIndex.Group entry.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> paacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PageActionIndexNode<c>> actions = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findPageActions<c>(paacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewGroup(new Vallavan.Index.Snapshot.PageActionGroupIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties, actions)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.AnalysisViewSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.AnalysisViewSearch<c>();
    }

    /// <summary>
    /// Indexes a reference to another action. Its second fold ranges over an Identifier, and the
    /// node keeps that Identifier rather than the fold's index results.
    /// </summary>
    [System.Serializable]
    internal sealed class ActionChangeSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal ActionChangeSearch() { }
      /// <summary>
      /// Stores ridacc.Source, which is the folded Identifier itself, not ridacc.Result; only the
      /// property fold's Result is searched, and only for properties. The ActionRefIndexNode
      /// therefore holds Some(ctx), aid, the referenced identifier and the property list, wrapped
      /// as one PageActionIndex.ActionRef entry.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> ridacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewActionRef(new Vallavan.Index.Snapshot.ActionRefIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, ridacc.Source, properties)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ActionChangeSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ActionChangeSearch<c>();
    }

    /// <summary>
    /// Builds a PageActionIndex.CustomAction node from an identifier and its properties only.
    /// </summary>
    [System.Serializable]
    internal sealed class ViewChangeSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal ViewChangeSearch() { }
      /// <summary>
      /// Extracts only properties from pacc.Result. Triggers are not pulled out, so the
      /// CustomActionIndexNode carries Some(ctx), aid and the property list, returned as a
      /// single-element sequence.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewCustomAction(new Vallavan.Index.Snapshot.CustomActionIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ViewChangeSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ViewChangeSearch<c>();
    }

    /// <summary>
    /// Builds a PageActionIndex.SystemAction node from an identifier, its properties and its
    /// triggers.
    /// </summary>
    [System.Serializable]
    internal sealed class ControlChangeSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal ControlChangeSearch() { }
      /// <summary>
      /// Properties and triggers both come from the single pacc.Result. They go into
      /// SystemActionIndexNode after Some(ctx) and aid, and the node is returned as the one result.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.TriggerIndexNode<c>> triggers = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findTriggers<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewSystemAction(new Vallavan.Index.Snapshot.SystemActionIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties, triggers)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ControlChangeSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ControlChangeSearch<c>();
    }

    /// <summary>
    /// Builds a PageActionIndex.FileUploadAction node from an identifier, its properties and its
    /// triggers.
    /// </summary>
    [System.Serializable]
    internal sealed class PageFilterSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageFilterSearch() { }
      /// <summary>
      /// Follows the same steps as ControlChangeSearch: properties and triggers from pacc.Result,
      /// then Some(ctx) and aid. It differs only in the node type, FileUploadActionIndexNode, and
      /// the FileUploadAction case it is wrapped in.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.TriggerIndexNode<c>> triggers = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findTriggers<c>(pacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewFileUploadAction(new Vallavan.Index.Snapshot.FileUploadActionIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties, triggers)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageFilterSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageFilterSearch<c>();
    }

    /// <summary>
    /// Builds an action area from a page-action fold and a property fold. Invoke takes five
    /// arguments, the last being an immutable array of positions.
    /// </summary>
    [System.Serializable]
    internal sealed class PageLabelSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageLabelSearch() { }
      /// <summary>
      /// The page-action fold paacc comes before the property fold pacc in the parameter list,
      /// which is the reverse of AnalysisViewSearch. Callers must pass them in that order.
      /// Properties are taken from pacc.Result and actions from paacc.Result.
      /// PageActionAreaIndexNode holds Some(ctx), aid, properties and actions, returned as the
      /// single PageActionIndex.Area entry.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>> Invoke(c ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> paacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> _p) { Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PropertyIndexNode<c>> properties = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findProperties<c>(pacc.Result); Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.PageActionIndexNode<c>> actions = Vallavan.Index.Snapshot.ObjectSnapshotIndexer.findPageActions<c>(paacc.Result); return Microsoft.FSharp.Collections.SeqModule.Singleton<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>(Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>.NewPageActionIndex(Vallavan.Index.Snapshot.PageActionIndexNode<c>.NewArea(new Vallavan.Index.Snapshot.PageActionAreaIndexNode<c>(Microsoft.FSharp.Core.FSharpOption<c>.Some(ctx), aid, properties, actions)))); }
      /// <summary>
      /// Shared, stateless instance for each constructed c.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageLabelSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageLabelSearch<c>();
    }

    /// <summary>
    /// Starts the indexing of an object that has a property fold, optional layout and actions
    /// folds, and a fold over tuples of variable declarations, procedure, event and positions. It
    /// accepts those five plus the context, then returns a function that still needs an Identifier
    /// and then a positions array.
    /// </summary>
    [System.Serializable]
    internal sealed class ReportSearch<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<c, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>>, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Syntax.Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>>> {
      [System.Diagnostics.DebuggerNonUserCode()]
      internal ReportSearch() { }
      /// <summary>
      /// Performs no extraction itself. It packs this handler and the five arguments into a
      /// PageClosure and returns it. The layout and actions folds stay wrapped as FSharpOption
      /// values, so an absent fold is captured as None rather than being unwrapped here.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode()]
      public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Syntax.Identifier, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> Invoke(c ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> placcOpt, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> paaccOpt, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> cacc) { return new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.PageClosure<c>(this, ctx, pacc, placcOpt, paaccOpt, cacc); }
      /// <summary>
      /// Shared, stateless instance for each constructed c; every PageClosure it returns refers
      /// back to it through Indexer.
      /// </summary>
      internal static readonly Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ReportSearch<c> Instance = new Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ReportSearch<c>();
    }

    [System.Serializable]
    internal sealed partial class PageClosure<c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> {
      /// <summary>
      /// Fields of PageClosure, the two-argument closure that ReportSearch returns. It later
      /// receives the Identifier and the positions array. Indexer is the ReportSearch that built
      /// it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ReportSearch<c> Indexer;
      /// <summary>
      /// Captured context for the nodes this closure produces. Like the other fields, it is public
      /// and writable after construction.
      /// </summary>
      public c ctx;
      /// <summary>
      /// Captured property fold for the object.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc;
      /// <summary>
      /// Optional layout fold; None when ReportSearch was given none.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> placcOpt;
      /// <summary>
      /// Optional actions fold; None when ReportSearch was given none.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> paaccOpt;
      /// <summary>
      /// Captured fold over (variable declarations, procedure, event, positions) tuples and their
      /// index results.
      /// </summary>
      public Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> cacc;
      /// <summary>
      /// Copies the handler and the five captured arguments into fields without reading or
      /// unwrapping any of them.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode()]
      internal PageClosure(Vallavan.Index.Snapshot.ObjectSnapshotIndexer.ReportSearch<c> indexer, c ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> pacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageLayout, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> placcOpt, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.PageActions, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>>> paaccOpt, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>>> cacc) { Indexer = indexer; this.ctx = ctx; this.pacc = pacc; this.placcOpt = placcOpt; this.paaccOpt = paaccOpt; this.cacc = cacc; }
    }

  }

}
