/*
 * Defines the function objects that the outline rewrite code hands to F# list functions, for
 * patching view properties and for moving or inserting nodes next to a named anchor.
 * OutlineChangeMapper walks the whole tree, rebuilding each view that has patches and recursing
 * through sections and change sections. The predicate classes compare a captured name with a node
 * through nameEq. The rewriter classes return Some with a rebuilt node, or null (F# None) when the
 * node is not their target. The stateless four-argument classes wrap applySiblingOp,
 * applyIntoContainer and applySiblingMove so that the area and group rewriters can take the list
 * operation as their apply field.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class OutlineQuery
  {
    internal sealed partial class OutlineChangeMapper : FSharpFunc<OutlineTree, OutlineTree>
    {
      /// <summary>
      /// Returns a new tree and never mutates the input. Section and ChangeSection children are
      /// mapped with this same mapper, so views nested at any depth under those two kinds are
      /// reached.
      /// </summary>
      public override OutlineTree Invoke(OutlineTree other)
      {
        switch (other)
        {
          case OutlineTree.View view:
          {
            OutlineViewInfo t = view.item;
            // A null result means patchMap has no entry for this view name, and the view is then
            // rebuilt with its fields as they were.
            FSharpOption<FSharpList<OutlinePropertyPatch>> matchValue = OutlineQuery.FindPatches(t.ViewName, patchMap);
            if (matchValue == null)
            {
              return OutlineTree.NewView(t);
            }
            FSharpList<OutlinePropertyPatch> patches = matchValue.Value;
            // t_ gathers the patches in list order, and each one builds a fresh record that copies
            // the other fields. With the patches Caption "A", SharedLayout true and Caption "B",
            // the result has caption "B" and shared layout true, because a later patch of the same
            // kind overwrites an earlier one.
            OutlineViewInfo t_ = t;
            foreach (OutlinePropertyPatch patch in patches)
            {
              // The switch has no default, so a patch of any other override kind leaves t_
              // unchanged.
              switch (patch.propertyOverride)
              {
                case OutlinePropertyOverride.Caption caption:
                  t_ = new OutlineViewInfo(t_.ViewName, FSharpOption<string>.Some(caption.item), t_.SharedLayoutFlag, t_.SourceIndex, t_.PropertyPatches);
                  break;
                
                case OutlinePropertyOverride.SharedLayout sharedLayout:
                  t_ = new OutlineViewInfo(t_.ViewName, t_.CaptionText, FSharpOption<bool>.Some(sharedLayout.item), t_.SourceIndex, t_.PropertyPatches);
                  break;
              }
            }
            // The rebuilt view stores the matched patch list in PropertyPatches, replacing the
            // list carried by the view on input.
            return OutlineTree.NewView(new OutlineViewInfo(t_.ViewName, t_.CaptionText, t_.SharedLayoutFlag, t_.SourceIndex, patches));
          }
          
          case OutlineTree.Section section:
            // Keeps the section kind and maps only the children.
            return OutlineTree.NewSection(section._kind, ListModule.Map<OutlineTree, OutlineTree>(
              this,
              section._children
            ));
          
          case OutlineTree.ChangeSection changeSection:
            // Keeps the verb, anchor and source, and maps only the children.
            return OutlineTree.NewChangeSection(changeSection._verb, changeSection._anchor, ListModule.Map<OutlineTree, OutlineTree>(
              this,
              changeSection._children
            ), changeSection._source);
          
          // Every other node kind is returned as is, ControlGroup and Action included, so views
          // beneath those nodes are not patched by this mapper.
          default:
            return other;
        }
      }
    }
    
    [Serializable]
    internal sealed class AnchorPredicate : FSharpFunc<OutlineTree, bool>
    {
      public string anchor;
      
      [DebuggerNonUserCode]
      internal AnchorPredicate(string anchor)
      {
        this.anchor = anchor;
      }
      
      public override bool Invoke(OutlineTree t)
      {
        return OutlineQuery.nameEq(anchor, t);
      }
    }
    
    [Serializable]
    internal sealed class InsertNearAnchor : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      public string anchor;
      
      public FSharpList<OutlineTree> items;
      
      public bool prepend;
      
      [DebuggerNonUserCode]
      internal InsertNearAnchor(string anchor, FSharpList<OutlineTree> items, bool prepend)
      {
        this.anchor = anchor;
        this.items = items;
        this.prepend = prepend;
      }
      
      public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
      {
        // A non-anchor node yields None, which marks it as not the insertion point.
        if (!OutlineQuery.nameEq(anchor, node))
        {
          return null;
        }
        // The prepend flag is passed through unchanged, and the last argument is None.
        return OutlineQuery.AddChildrenToNode(items, prepend, node, null);
      }
    }
    
    [Serializable]
    internal sealed class TreeNameSelector : FSharpFunc<OutlineTree, FSharpOption<string>>
    {
      [DebuggerNonUserCode]
      internal TreeNameSelector()
      {
      }
      
      public override FSharpOption<string> Invoke(OutlineTree x)
      {
        return OutlineQuery.StringOptionFromValue(
          OutlineQuery.treeName(
            x
          )
        );
      }
      
      /// <summary>
      /// A single shared instance is enough because the selector captures no state.
      /// </summary>
      internal static readonly TreeNameSelector Instance = new TreeNameSelector();
    }
    
    [Serializable]
    internal sealed class MoveNameFilter : FSharpFunc<OutlineTree, bool>
    {
      public FSharpList<string> moveNames;
      
      [DebuggerNonUserCode]
      internal MoveNameFilter(FSharpList<string> moveNames)
      {
        this.moveNames = moveNames;
      }
      
      public override bool Invoke(OutlineTree n)
      {
        return OutlineQuery.ListContainsName(n, moveNames);
      }
    }
    
    [Serializable]
    internal sealed class MoveOutTarget : FSharpFunc<string, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      public string anchor;
      
      public FSharpOption<int> extSrcOpt;
      
      public FSharpList<OutlineTree> toMove;
      
      [DebuggerNonUserCode]
      internal MoveOutTarget(ChangeVerb verb, string anchor, FSharpOption<int> extSrcOpt, FSharpList<OutlineTree> toMove)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.extSrcOpt = extSrcOpt;
        this.toMove = toMove;
      }
      
      public override FSharpOption<OutlineTree> Invoke(string m)
      {
        // TryFind returns the first match, so if toMove holds two nodes with the same name, only
        // the first one is used.
        FSharpOption<OutlineTree> matchValue = ListModule.TryFind<OutlineTree>(
          new OutlineQuery.NameMatcher(
            m
          ),
          toMove
        );
        // A name with no node in toMove yields None and not an error.
        if (matchValue == null)
        {
          return null;
        }
        OutlineTree a = matchValue.Value;
        // The captured verb, anchor and extSrcOpt are applied to the found node through
        // MoveOutNode. When this is called once per name, the results follow the order of the
        // names and not the order of toMove.
        return FSharpOption<OutlineTree>.Some(OutlineQuery.MoveOutNode(verb, anchor, extSrcOpt, a));
      }
    }
    
    [Serializable]
    internal sealed class NameMatcher : FSharpFunc<OutlineTree, bool>
    {
      public string TargetName;
      
      [DebuggerNonUserCode]
      internal NameMatcher(string targetName)
      {
        this.TargetName = targetName;
      }
      
      public override bool Invoke(OutlineTree t)
      {
        return OutlineQuery.nameEq(TargetName, t);
      }
    }
    
    [Serializable]
    internal sealed class AnchorNodeMatcher : FSharpFunc<OutlineTree, bool>
    {
      public string anchor;
      
      [DebuggerNonUserCode]
      internal AnchorNodeMatcher(string anchor)
      {
        this.anchor = anchor;
      }
      
      public override bool Invoke(OutlineTree t)
      {
        return OutlineQuery.nameEq(anchor, t);
      }
    }
    
    [Serializable]
    internal sealed class TreeLabelSelector : FSharpFunc<OutlineTree, FSharpOption<string>>
    {
      [DebuggerNonUserCode]
      internal TreeLabelSelector()
      {
      }
      
      public override FSharpOption<string> Invoke(OutlineTree x)
      {
        return OutlineQuery.StringOptionFromValueOrNull(
          OutlineQuery.treeName(
            x
          )
        );
      }
      
      /// <summary>
      /// A shared stateless instance.
      /// </summary>
      internal static readonly TreeLabelSelector Instance = new TreeLabelSelector();
    }
    
    [Serializable]
    internal sealed class MoveNameFilter2 : FSharpFunc<OutlineTree, bool>
    {
      public FSharpList<string> moveNames;
      
      [DebuggerNonUserCode]
      internal MoveNameFilter2(FSharpList<string> moveNames)
      {
        this.moveNames = moveNames;
      }
      
      public override bool Invoke(OutlineTree n)
      {
        return OutlineQuery.ListHasNodeName(n, moveNames);
      }
    }
    
    [Serializable]
    internal sealed class MoveInTarget : FSharpFunc<string, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string anchor;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<int> extSrcOpt;
      
      public FSharpList<OutlineTree> toMove;
      
      [DebuggerNonUserCode]
      internal MoveInTarget(ChangeVerb verb, string anchor, FSharpOption<int> extSrcOpt, FSharpList<OutlineTree> toMove)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.extSrcOpt = extSrcOpt;
        this.toMove = toMove;
      }
      
      public override FSharpOption<OutlineTree> Invoke(string m)
      {
        FSharpOption<OutlineTree> matchValue = ListModule.TryFind<OutlineTree>(
          new OutlineQuery.NamePredicate(
            m
          ),
          toMove
        );
        // A missing name gives None, so that name produces no node.
        if (matchValue == null)
        {
          return null;
        }
        OutlineTree a = matchValue.Value;
        return FSharpOption<OutlineTree>.Some(OutlineQuery.MoveInNode(verb, anchor, extSrcOpt, a));
      }
    }
    
    [Serializable]
    internal sealed class NamePredicate : FSharpFunc<OutlineTree, bool>
    {
      public string TargetName;
      
      [DebuggerNonUserCode]
      internal NamePredicate(string targetName)
      {
        this.TargetName = targetName;
      }
      
      public override bool Invoke(OutlineTree t)
      {
        return OutlineQuery.nameEq(TargetName, t);
      }
    }
    
    [Serializable]
    internal sealed class AnchorSectionRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      public string anchor;
      
      public FSharpList<string> moveNames;
      
      public FSharpOption<int> extSrcOpt;
      
      [DebuggerNonUserCode]
      internal AnchorSectionRewriter(ChangeVerb verb, string anchor, FSharpList<string> moveNames, FSharpOption<int> extSrcOpt)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.moveNames = moveNames;
        this.extSrcOpt = extSrcOpt;
      }
      
      public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
      {
        // Only the node named by the anchor is considered, and all other nodes return None.
        if (!OutlineQuery.nameEq(anchor, node))
        {
          return null;
        }
        FSharpOption<FSharpList<OutlineTree>> matchValue;
        switch (node)
        {
          case OutlineTree.Section section:
            // ApplyMoveByNames works on the anchor's direct children. Its None result propagates,
            // leaving the caller to treat this node as unchanged or not found.
            matchValue = OutlineQuery.ApplyMoveByNames(verb, anchor, moveNames, extSrcOpt, section._children);
            if (matchValue == null)
            {
              return null;
            }
            return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(section._kind, matchValue.Value));
          
          case OutlineTree.ControlGroup group:
            matchValue = OutlineQuery.ApplyMoveByNames(verb, anchor, moveNames, extSrcOpt, group._children);
            if (matchValue == null)
            {
              return null;
            }
            // The rebuilt group keeps its name, kind and source, and only the children list is
            // replaced.
            return FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(group._name, group._groupKind, matchValue.Value, group._source));
          
          case OutlineTree.Action action:
            matchValue = OutlineQuery.ApplyMoveByNames(verb, anchor, moveNames, extSrcOpt, action._children);
            if (matchValue == null)
            {
              return null;
            }
            // The rebuilt action keeps its name, shape and source, and only the children list is
            // replaced.
            return FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(action._name, action._shape, matchValue.Value, action._source));
          
          default:
            // An anchor match on any node kind other than Section, ControlGroup or Action yields
            // None.
            return null;
        }
      }
    }
    
    [Serializable]
    internal sealed class AreaSectionRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      public string anchor;
      
      public FSharpList<OutlineTree> items;
      
      /// <summary>
      /// apply is a curried function that takes the verb, the anchor, the items and the sibling
      /// list, and returns the new sibling list or None.
      /// </summary>
      public FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply;
      
      [DebuggerNonUserCode]
      internal AreaSectionRewriter(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.items = items;
        this.apply = apply;
      }
      
      public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
      {
        // Only Section nodes whose kind is Area are handled. This class does not compare names
        // with the anchor, so matching the anchor is left to apply.
        if (node is OutlineTree.Section section && section._kind is SectionKind.Area area)
        {
          // InvokeFast hands all four arguments to apply in one call. When apply is one of the
          // four-argument classes below, this reaches their Invoke directly.
          FSharpOption<FSharpList<OutlineTree>> matchValue = FSharpFunc<ChangeVerb, string>.InvokeFast(
            apply,
            verb,
            anchor,
            items,
            section._children
          );
          if (matchValue == null)
          {
            return null;
          }
          // The area kind is rebuilt with the same item, and only the children change.
          return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(SectionKind.NewArea(area.item), matchValue.Value));
        }
        return null;
      }
    }
    
    [Serializable]
    internal sealed class AreaChildRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      public string anchor;
      
      public FSharpList<OutlineTree> items;
      
      public FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply;
      
      [DebuggerNonUserCode]
      internal AreaChildRewriter(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.items = items;
        this.apply = apply;
      }
      
      public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
      {
        if (node is OutlineTree.Section section && section._kind is SectionKind.Area area)
        {
          // The children are passed to tryMapFirstSome together with a ControlGroupRewriter, and
          // the list it returns replaces the area's children.
          FSharpOption<FSharpList<OutlineTree>> matchValue = OutlineQuery.tryMapFirstSome(
            new OutlineQuery.ControlGroupRewriter(
              verb,
              anchor,
              items,
              apply
            ),
            section._children
          );
          // A None result leaves this area unchanged as far as the caller is concerned.
          if (matchValue == null)
          {
            return null;
          }
          return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(SectionKind.NewArea(area.item), matchValue.Value));
        }
        return null;
      }
    }
    
    [Serializable]
    internal sealed class ControlGroupRewriter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      public ChangeVerb verb;
      
      public string anchor;
      
      public FSharpList<OutlineTree> items;
      
      public FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply;
      
      [DebuggerNonUserCode]
      internal ControlGroupRewriter(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpFunc<ChangeVerb, FSharpFunc<string, FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>>>> apply)
      {
        this.verb = verb;
        this.anchor = anchor;
        this.items = items;
        this.apply = apply;
      }
      
      public override FSharpOption<OutlineTree> Invoke(OutlineTree node)
      {
        // Nodes that are not ControlGroup always give None.
        if (node is OutlineTree.ControlGroup group)
        {
          FSharpOption<FSharpList<OutlineTree>> matchValue = FSharpFunc<ChangeVerb, string>.InvokeFast(
            apply,
            verb,
            anchor,
            items,
            group._children
          );
          if (matchValue == null)
          {
            return null;
          }
          // Name, group kind and source are copied across, and only the children list comes from
          // apply.
          return FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(group._name, group._groupKind, matchValue.Value, group._source));
        }
        return null;
      }
    }
    
    [Serializable]
    internal sealed class SiblingOpApplier : OptimizedClosures.FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
    {
      [DebuggerNonUserCode]
      internal SiblingOpApplier()
      {
      }
      
      public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
      {
        return OutlineQuery.applySiblingOp(verb, anchor, items, sibs);
      }
      
      internal static readonly SiblingOpApplier Instance = new SiblingOpApplier();
    }
    
    [Serializable]
    internal sealed class SiblingOpInvoker : OptimizedClosures.FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
    {
      [DebuggerNonUserCode]
      internal SiblingOpInvoker()
      {
      }
      
      public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
      {
        return OutlineQuery.applySiblingOp(verb, anchor, items, sibs);
      }
      
      internal static readonly SiblingOpInvoker Instance = new SiblingOpInvoker();
    }
    
    [Serializable]
    internal sealed class ContainerOpApplier : OptimizedClosures.FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
    {
      [DebuggerNonUserCode]
      internal ContainerOpApplier()
      {
      }
      
      public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
      {
        return OutlineQuery.applyIntoContainer(verb, anchor, items, sibs);
      }
      
      internal static readonly ContainerOpApplier Instance = new ContainerOpApplier();
    }
    
    [Serializable]
    internal sealed class ContainerOpInvoker : OptimizedClosures.FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
    {
      [DebuggerNonUserCode]
      internal ContainerOpInvoker()
      {
      }
      
      public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
      {
        return OutlineQuery.applyIntoContainer(verb, anchor, items, sibs);
      }
      
      internal static readonly ContainerOpInvoker Instance = new ContainerOpInvoker();
    }
    
    [Serializable]
    internal sealed class SiblingMoveApplier : OptimizedClosures.FSharpFunc<ChangeVerb, string, FSharpList<OutlineTree>, FSharpList<OutlineTree>, FSharpOption<FSharpList<OutlineTree>>>
    {
      [DebuggerNonUserCode]
      internal SiblingMoveApplier()
      {
      }
      
      public override FSharpOption<FSharpList<OutlineTree>> Invoke(ChangeVerb verb, string anchor, FSharpList<OutlineTree> items, FSharpList<OutlineTree> sibs)
      {
        return OutlineQuery.applySiblingMove(verb, anchor, items, sibs);
      }
      
      /// <summary>
      /// Shared instance, since the closure holds no per-call state.
      /// </summary>
      internal static readonly SiblingMoveApplier Instance = new SiblingMoveApplier();
    }
  }
}
