/*
 * Builds and rewrites lists of OutlineTree nodes. mergeTrees combines several parsed trees into
 * one list: a single fields section, then the other nodes, then a single actions section. It then
 * applies property, control and group patches taken from ObjectMods. The other methods resolve
 * :change nodes, which find an anchor sibling through treeName and nameEq and then insert items or
 * move existing siblings around it. Each apply method returns an F# option, which is null in C#
 * when nothing matched, so the dispatchers chain fallbacks with ??, and the resolve methods split
 * a children list with List.partition and fold one part over the other through foldChanges.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections.Generic;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
  // Collapse sections with duplicate SectionKind: merge Section children into the first occurrence of each kind.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> collapseKindDuplicates(Microsoft.FSharp.Collections.FSharpList<OutlineTree> trees)
  {
    // A fresh set is made on every call and handed to the deduplicator, so the kinds seen build up
    // only across this one pass over trees. Because the pass runs front to back, the first section
    // of a kind is the one that survives.
    var seenKinds = new System.Collections.Generic.HashSet<SectionKind>();
    // List.choose keeps only the trees for which the deduplicator returns Some, in their original
    // order, so an entry it answers with None is dropped from the result.
    return Microsoft.FSharp.Collections.ListModule.Choose<OutlineTree, OutlineTree>(
      new OutlineQuery.SectionDeduplicator(trees, seenKinds),
      trees);
  }

  // Merge N parsed trees into one. Rules:
  // - Fields from all trees collected and sorted in source order, followed by the remaining field children
  // - Actions from all trees merged into one section
  // - Sections of the same kind collapsed when more than one tree is merged
  // - Property, control and group patches applied afterwards
  // - All other top-level nodes preserved as-is
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> mergeTrees(Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>> all, Microsoft.FSharp.Collections.FSharpList<ObjectMods> allMods)
  {
    // Property patches come from every ObjectMods entry and are keyed by string in one map. They
    // are used only by FieldPatchApplier below; control and group patches are built separately
    // later.
    var modPropsFromAll = BuildPatchMap(
      Microsoft.FSharp.Collections.ListModule.Collect<ObjectMods, System.Tuple<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>>>(
        OutlineQuery.ObjectPropertyPatchSelector.ObjectPropertyPatchSelectorInstance,
        allMods));

    // Flattened children from every input tuple, whatever its optional int. They are appended
    // after the sorted field nodes inside the same Fields section.
    var fullFields = Microsoft.FSharp.Collections.ListModule.Collect<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, OutlineTree>(
      OutlineQuery.ChildrenFlattener.ChildrenFlattenerInstance,
      all);

    // Fields are gathered from all trees, sorted by an int key and then patched. List.sortBy is
    // stable, so fields with equal keys keep the order in which the trees were listed in all.
    var fieldNodes = Microsoft.FSharp.Collections.ListModule.Map<System.Tuple<OutlineFieldInfo, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, OutlineTree>(
        new OutlineQuery.FieldPatchApplier(
          modPropsFromAll),
        Microsoft.FSharp.Collections.ListModule.SortBy<System.Tuple<OutlineFieldInfo, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, int>(
          OutlineQuery.FieldOrderKeySelector.FieldOrderKeySelectorInstance,
          Microsoft.FSharp.Collections.ListModule.Collect<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, System.Tuple<OutlineFieldInfo, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>>(
            OutlineQuery.FieldCollector.FieldCollectorInstance,
            all)));

    // A Fields section is emitted only when at least one list has nodes. For example, 2 field
    // nodes and 1 flattened child give Section(Fields, [f1, f2, c1]), while two empty lists give
    // no section at all.
    var fieldsSection = fieldNodes.IsEmpty && fullFields.IsEmpty
      ? FSharpList<OutlineTree>.Empty
      : FSharpList<OutlineTree>.Cons(
          OutlineTree.NewSection(
            SectionKind.Fields,
            Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(fieldNodes, fullFields)),
          FSharpList<OutlineTree>.Empty);

    // Only the tuples whose selector returns Some contribute their children lists, and all of
    // those lists are merged into one actions list.
    var actionsSection = mergeAllActionSections(
      Microsoft.FSharp.Collections.ListModule.Choose<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>(
        OutlineQuery.ChildrenOptionSelector.ChildrenOptionSelectorInstance,
        all));

    // An empty merged list yields no Actions section, so output from a tree with no actions has no
    // empty Actions node.
    var actSection = actionsSection.IsEmpty
      ? FSharpList<OutlineTree>.Empty
      : FSharpList<OutlineTree>.Cons(
          OutlineTree.NewSection(SectionKind.Actions, actionsSection),
          FSharpList<OutlineTree>.Empty);

    // Any top-level node that is not routed into the fields or actions sections is kept here, in
    // input order.
    var otherNodes = Microsoft.FSharp.Collections.ListModule.Collect<System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Collections.FSharpList<OutlineTree>>, OutlineTree>(
      OutlineQuery.SectionNodeFilter.SectionNodeFilterInstance,
      all);

    // The fixed output order is the fields section first, then the other nodes, then the actions
    // section at the end.
    var fromAll = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(fieldsSection, Operators.op_Append(otherNodes, actSection));
    // With zero or one input tree, duplicate kinds cannot come from merging, so the collapse pass
    // is skipped. With two or more trees, sections of the same kind are merged into their first
    // occurrence.
    var combined = all.Length <= 1 ? fromAll : collapseKindDuplicates(fromAll);

    // Modify sections are attached after collapsing, so they see the merged sections rather than
    // one copy per input tree.
    var withModifie = attachModifySections(combined);

    // Control patches are built from allMods separately from the property patches, and the tree
    // walk is skipped when no entry produced one.
    var remaining = BuildPatchMap(
      Microsoft.FSharp.Collections.ListModule.Collect<ObjectMods, System.Tuple<string, FSharpList<OutlinePropertyPatch>>>(
        OutlineQuery.ObjectControlPatchSelector.ObjectControlPatchSelectorInstance,
        allMods));

    var walked = remaining.Count == 0
      ? withModifie
      : ApplyPatchesToTrees(remaining, withModifie);

    // Group patches are applied last, on the result of the control pass, and through
    // ApplyChangesToTrees rather than ApplyPatchesToTrees.
    var stillRemaining = BuildPatchMap(
      Microsoft.FSharp.Collections.ListModule.Collect<ObjectMods, System.Tuple<string, FSharpList<OutlinePropertyPatch>>>(
        OutlineQuery.ObjectGroupPatchSelector.ObjectGroupPatchSelectorInstance,
        allMods));

    return stillRemaining.Count > 0 ? ApplyChangesToTrees(stillRemaining, walked) : walked;
  }

  // Semantic name of a tree node, used to match :change anchors. Returns None for node types that have no anchor.
  internal static Microsoft.FSharp.Core.FSharpValueOption<string> treeName(OutlineTree t)
  {
    // Cases are tested top to bottom. A Section gets a name only when its kind is Area, so every
    // other section kind falls through to the default.
    switch (t)
    {
      case OutlineTree.Section section when section._kind is SectionKind.Area area:
          return FSharpValueOption<string>.NewValueSome(area.item);

      case OutlineTree.Action action:
          return FSharpValueOption<string>.NewValueSome(action._name);

      case OutlineTree.ControlGroup controlGroup:
          return FSharpValueOption<string>.NewValueSome(controlGroup._name);

      case OutlineTree.Control control:
          return FSharpValueOption<string>.NewValueSome(control.item.controlName);

      case OutlineTree.DataItem dataItem:
          return FSharpValueOption<string>.NewValueSome(dataItem._name);

      case OutlineTree.View view:
          return FSharpValueOption<string>.NewValueSome(view.item.ViewName);

      case OutlineTree.Field field:
          return FSharpValueOption<string>.NewValueSome(field.item.fieldName);

      case OutlineTree.FieldBlock fieldBlock:
          return FSharpValueOption<string>.NewValueSome(fieldBlock._field.fieldName);

      case OutlineTree.Key key:
          return FSharpValueOption<string>.NewValueSome(key.item.keyName);

      case OutlineTree.EnumValue enumValue:
          return FSharpValueOption<string>.NewValueSome(enumValue.item.NameText);

      case OutlineTree.FieldGroup fieldGroup:
          return FSharpValueOption<string>.NewValueSome(fieldGroup.item.groupName);

      default:
          return FSharpValueOption<string>.ValueNone;
    }
  }

  // Case-insensitive match against anchor, used when locating :change targets in a children list.
  internal static bool nameEq(string anchor, OutlineTree t)
  {
    var n = treeName(t);
    // A node without a name never matches, whatever the anchor is. A named node matches ignoring
    // case, so the anchor "post" matches an action named "Post".
    return n.IsValueSome ? System.StringComparer.OrdinalIgnoreCase.Equals(n.Item, anchor) : false;
  }

  // Splice items before or after a named sibling. Returns None if anchor not found.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applySiblingOp(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    // Only the two add-beside verbs are handled here. Any other verb returns null, which is F#
    // None, so the caller can try another handler.
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.AddAfter:
      case ChangeVerb.Tags.AddBefore:
        {
          // Only the first sibling whose name matches the anchor is used, even if several siblings
          // share that name.
          var anchorIdx = Microsoft.FSharp.Collections.ListModule.TryFindIndex(
            new OutlineQuery.AnchorPredicate(
              anchor),
            sibs);

          if (anchorIdx == null)
            return null;

          var anchorIdxValue = anchorIdx.Value;
          // Example: with sibs [A, B, C] and anchor B at index 1, AddAfter inserts at 2 to give
          // [A, B, items, C], and AddBefore inserts at 1 to give [A, items, B, C].
          var insertAt = verb.Equals(ChangeVerb.AddAfter, LanguagePrimitives.GenericEqualityComparer)
            ? anchorIdxValue + 1
            : anchorIdxValue;

          return FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>>.Some(
            Microsoft.FSharp.Core.Operators.op_Append(
              Microsoft.FSharp.Collections.ListModule.Take(insertAt, sibs),
              Microsoft.FSharp.Core.Operators.op_Append(items, Microsoft.FSharp.Collections.ListModule.Skip(insertAt, sibs))));
        }
      default:
          return null;
    }
  }

  // Apply add-first / add-last / add by inserting into the first sibling matching the anchor.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applyIntoContainer(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    // AddLast and Add are handled the same way: the flag passed below is true only for AddFirst.
    // The result is whatever tryMapFirstSome returns over sibs.
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.AddFirst:
      case ChangeVerb.Tags.AddLast:
      case ChangeVerb.Tags.Add:
        {
          return tryMapFirstSome(
            new OutlineQuery.InsertNearAnchor(
              anchor,
              items,
              verb.Equals(ChangeVerb.AddFirst, LanguagePrimitives.GenericEqualityComparer)),
            sibs);
        }
      default:
          return null;
    }
  }

  // Extract the names of the moved items, take them out of the siblings and reinsert them next to the anchor.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applySiblingMove(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.MoveAfter:
      case ChangeVerb.Tags.MoveBefore:
          {
            // One name is taken from each moved item that has one. Items without a name do not
            // join the move.
            var movedItems = Microsoft.FSharp.Collections.ListModule.Choose<OutlineTree, string>(
              OutlineQuery.TreeNameSelector.Instance,
              items);

            // The value from FindControlId is passed only to MoveOutTarget. The final position is
            // computed from the anchor below.
            var insertAt = FindControlId(items);
            // The siblings are split into the nodes being moved and the ones that stay.
            var partResult = Microsoft.FSharp.Collections.ListModule.Partition<OutlineTree>(
              new OutlineQuery.MoveNameFilter(
                movedItems),
              sibs);

            var removed = partResult.Item1;
            var remaining = partResult.Item2;

            // The move is refused with None unless the number of removed siblings equals the
            // number of names. For example, it fails when one of two names is missing or when a
            // name matches two siblings.
            if (removed.Length != movedItems.Length)
              return null;

            // The output follows the order of movedItems, with at most one node per name, so the
            // moved block takes the order given in items.
            var removedWithNames = Microsoft.FSharp.Collections.ListModule.Choose<string, OutlineTree>(
              new OutlineQuery.MoveOutTarget(
                verb,
                anchor,
                insertAt,
                removed),
              movedItems);

            // The anchor is looked up only after the moved nodes are taken out. If the anchor is
            // one of the moved items, it cannot be found and the move returns None.
            var anchorIdx = Microsoft.FSharp.Collections.ListModule.TryFindIndex<OutlineTree>(
              new OutlineQuery.AnchorNodeMatcher(
                anchor),
              remaining);

            if (anchorIdx == null)
              return null;

            var anchorIdxValue = anchorIdx.Value;
            // Example: sibs [A, B, C, D] with D moved after A leaves remaining [A, B, C]. A is at
            // index 0, so the insert point is 1 and the result is [A, D, B, C].
            var insertAt2 = verb.Equals(ChangeVerb.MoveAfter, LanguagePrimitives.GenericEqualityComparer)
              ? anchorIdxValue + 1
              : anchorIdxValue;

            return FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>>.Some(
              Microsoft.FSharp.Core.Operators.op_Append(
                Microsoft.FSharp.Collections.ListModule.Take(insertAt2, remaining),
                Microsoft.FSharp.Core.Operators.op_Append(removedWithNames, Microsoft.FSharp.Collections.ListModule.Skip(insertAt2, remaining))));
          }
        default:
            return null;
    }
  }

  // Move named items within a container: rewrite the first sibling that accepts the moved names.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applyContainerMove(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.MoveFirst:
      case ChangeVerb.Tags.MoveLast:
          {
            // Names come from TreeLabelSelector here, not from TreeNameSelector as in
            // applySiblingMove.
            var movedNames = Microsoft.FSharp.Collections.ListModule.Choose<OutlineTree, string>(
              OutlineQuery.TreeLabelSelector.Instance,
              items);

            // The value from FindControlSource is handed to the rewriter with the verb, the anchor
            // and the names. The first sibling the rewriter accepts decides the result.
            var insertAt = FindControlSource(items);

            return tryMapFirstSome(
              new OutlineQuery.AnchorSectionRewriter(
                verb,
                anchor,
                movedNames,
                insertAt),
              sibs);
          }
      default:
          return null;
    }
  }

  // Dispatch a child change op to the appropriate insert/move handler for a layout target.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applyToLayout(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.AddAfter:
      case ChangeVerb.Tags.AddBefore:
          {
            // There are three tiers: apply directly on this level, then apply through
            // TryApplyToSiblings, then through TryRelocateAmongSiblings. Because None is null, ??
            // returns the first tier that produced Some, and null if none did.
            return applySiblingOp(verb, anchor, items, sibs)
              ?? TryApplyToSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingOpApplier.Instance)
              ?? TryRelocateAmongSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingOpInvoker.Instance);
          }
      case ChangeVerb.Tags.AddFirst:
      case ChangeVerb.Tags.AddLast:
      case ChangeVerb.Tags.Add:
          {
            // This uses the same three-tier fallback as above, with the container-insert handlers.
            return applyIntoContainer(verb, anchor, items, sibs)
              ?? TryApplyToSiblings(verb, anchor, items, sibs, OutlineQuery.ContainerOpApplier.Instance)
              ?? TryRelocateAmongSiblings(verb, anchor, items, sibs, OutlineQuery.ContainerOpInvoker.Instance);
          }
      case ChangeVerb.Tags.MoveAfter:
      case ChangeVerb.Tags.MoveBefore:
          {
            // A move fails at this level when the names or the anchor are not all among these
            // siblings, and the later tiers are tried in that case.
            return applySiblingMove(verb, anchor, items, sibs)
              ?? TryApplyToSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingMoveApplier.Instance)
              ?? TryRelocateAmongSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingMoveOp.SharedSiblingMove);
          }
      case ChangeVerb.Tags.MoveFirst:
      case ChangeVerb.Tags.MoveLast:
          {
            return applyContainerMove(verb, anchor, items, sibs)
              ?? TryApplyToSiblings(verb, anchor, items, sibs, OutlineQuery.ContainerMoveOp.SharedContainerMove)
              ?? TryRelocateAmongSiblings(verb, anchor, items, sibs, OutlineQuery.ContainerMoveFallback.SharedContainerFallback);
          }
      default:
          return null;
    }
  }

  // Dispatch a child change op to the appropriate insert/move handler for an actions block.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> applyToActions(ChangeVerb verb, string anchor, Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, Microsoft.FSharp.Collections.FSharpList<OutlineTree> sibs)
  {
    switch (verb.Tag)
    {
      case ChangeVerb.Tags.AddAfter:
      case ChangeVerb.Tags.AddBefore:
          {
            // Actions use only two tiers: a direct attempt, then TryChangeAmongSiblings with an
            // operation that matches the verb group.
            return applySiblingOp(verb, anchor, items, sibs)
              ?? TryChangeAmongSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingOp.SharedSiblingOp);
          }
      case ChangeVerb.Tags.AddFirst:
      case ChangeVerb.Tags.AddLast:
      case ChangeVerb.Tags.Add:
          {
            return applyIntoContainer(verb, anchor, items, sibs)
              ?? TryChangeAmongSiblings(verb, anchor, items, sibs, OutlineQuery.IntoContainerOp.SharedIntoContainer);
          }
      case ChangeVerb.Tags.MoveAfter:
      case ChangeVerb.Tags.MoveBefore:
          {
            return applySiblingMove(verb, anchor, items, sibs)
              ?? TryChangeAmongSiblings(verb, anchor, items, sibs, OutlineQuery.SiblingMoveAlt.SharedSiblingMoveAlt);
          }
      case ChangeVerb.Tags.MoveFirst:
      case ChangeVerb.Tags.MoveLast:
          {
            return applyContainerMove(verb, anchor, items, sibs)
              ?? TryChangeAmongSiblings(verb, anchor, items, sibs, OutlineQuery.ContainerMoveRetry.SharedContainerRetry);
          }
      default:
          return null;
    }
  }

  // Partition the children and fold the change nodes over the rest.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> resolveFlat(Microsoft.FSharp.Collections.FSharpList<OutlineTree> children)
  {
    // Nodes accepted by the filter form the base list (Item1). The rest (Item2) are folded over
    // that base in order by foldChanges with the combined-move operation.
    var parts = Microsoft.FSharp.Collections.ListModule.Partition<OutlineTree>(OutlineQuery.NonPlaceholderFilter.SharedNonPlaceholder, children);
    return foldChanges(OutlineQuery.CombinedMoveOp.SharedCombinedMove, parts.Item1, parts.Item2);
  }

  // Fold change nodes into the children of a layout.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> resolveLayoutChildren(Microsoft.FSharp.Collections.FSharpList<OutlineTree> children)
  {
    // This has the same shape as resolveFlat, but uses a different filter and the layout
    // operation, which dispatches the layout verbs.
    var parts = Microsoft.FSharp.Collections.ListModule.Partition<OutlineTree>(OutlineQuery.NonSpacerFilter.SharedNonSpacer, children);
    return foldChanges(OutlineQuery.LayoutOp.SharedLayout, parts.Item1, parts.Item2);
  }

  // Known action :area identifiers.
  internal static System.Collections.Generic.HashSet<string> standardActionAreas
  {
    get
    {
      // Membership tests follow the comparer of the set returned by
      // Telemetry.ActionGroupNames.GroupNames.
      return global::Telemetry.ActionGroupNames.GroupNames;
    }
  }

  // Fold change nodes into the children of an action.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> resolveActionChildren(Microsoft.FSharp.Collections.FSharpList<OutlineTree> children)
  {
    // This has the same partition-then-fold shape as resolveFlat, with the action-area operation
    // and its own filter.
    var parts = Microsoft.FSharp.Collections.ListModule.Partition<OutlineTree>(OutlineQuery.NonGapFilter.SharedNonGap, children);
    return foldChanges(OutlineQuery.ActionAreaOp.SharedActionArea, parts.Item1, parts.Item2);
  }

  // Append columns to the DataItem matching target, or return None if not found in this list.
  internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> addColumnsToDataItem(string target, Microsoft.FSharp.Collections.FSharpList<OutlineTree> cols, Microsoft.FSharp.Collections.FSharpList<OutlineTree> nodes)
  {
    // None means no node in this list accepted the rewriter. The caller then keeps the change node
    // instead of dropping it.
    return tryMapFirstSome(
      new OutlineQuery.DataItemColumnRewriter(
        target,
        cols),
      nodes);
  }

  // Resolve data set children, adding anchored columns to their DataItems and folding all other changes in order.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> resolveDataSetChildren(Microsoft.FSharp.Collections.FSharpList<OutlineTree> children)
  {
    // Item1, the nodes the filter accepts, is the starting accumulator. Item2 holds the change
    // nodes, which are applied one at a time in their original order.
    var parts = Microsoft.FSharp.Collections.ListModule.Partition<OutlineTree>(OutlineQuery.NonHiddenFilter.SharedNonHidden, children);
    var changes = parts.Item2;
    var structural = parts.Item1;

    var acc = structural;
    var restCh = changes;
    var pCh = restCh.TailOrNull;
    // TailOrNull is null only for an empty list, so the loop also runs for the last element. With
    // [x], the tail is Empty, not null, x is processed, and the next tail is null.
    while (pCh != null)
    {
      OutlineTree head = restCh.HeadOrDefault;
      var accSnap = acc;
      // An anchored Add first tries to append its children as columns of the matching DataItem. If
      // none matches, the change node itself is appended at the end of the accumulator. Every
      // other change is folded in alone, so later changes see the result of earlier ones.
      acc = head is OutlineTree.ChangeSection cs && cs._verb.Tag == ChangeVerb.Tags.Add && cs._anchor != null
        ? addColumnsToDataItem(cs._anchor.Value, cs._children, accSnap)?.Value
            ?? Microsoft.FSharp.Core.Operators.op_Append(accSnap, Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(head, FSharpList<OutlineTree>.Empty))
        : foldChanges(OutlineQuery.SiblingOrIntoOp.SharedSiblingOrInto, accSnap, Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(head, FSharpList<OutlineTree>.Empty));
      restCh = pCh;
      pCh = restCh.TailOrNull;
    }
    return acc;
  }

  // Resolve :change sections nested inside section children lists.
  internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> resolveChangeSections(Microsoft.FSharp.Collections.FSharpList<OutlineTree> trees)
  {
    // Each top-level tree is normalized on its own. List.map keeps the count and order of the
    // trees.
    return Microsoft.FSharp.Collections.ListModule.Map<OutlineTree, OutlineTree>(
      OutlineQuery.SectionNormalizer.SharedSectionNormalizer,
      trees);
  }
}
