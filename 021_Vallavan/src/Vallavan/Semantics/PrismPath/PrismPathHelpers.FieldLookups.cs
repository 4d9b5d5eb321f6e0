/*
 * Supplies the per-node closures that a fold over the syntax tree calls to search field, member,
 * object and page-group nodes for the location matching an integer key, each returning a NodePath
 * as a value option. Closures that hold a key first ask TestId whether the node's own identifier
 * matches under the current NodePath, then fall back to the fold results of the node's children in
 * a fixed order, usually ending with the properties. Node kinds with six arguments are split: a
 * five-argument optimized closure returns a second object that captures those values and finishes
 * the search when the last argument arrives. Stateless combiners are shared through a static
 * Instance.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;
using Id = Vallavan.Syntax.Identifier;

namespace Vallavan.Semantics.PrismPath {
  public static partial class PrismPathHelpers {
    /// <summary>
    /// Takes the first five arguments of this node kind and returns a FieldsProgramOptionalRest
    /// holding them, so the search runs only once the position array is supplied.
    /// </summary>
    [Serializable]
    internal sealed class FieldsProgramOptional : OptimizedClosures.FSharpFunc<NodePath, bool, Id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> {
      /// <summary>
      /// Key passed to TestId; it is set by the constructor, and the Rest closure reads it through
      /// its parent reference.
      /// </summary>
      public int localKey;

      internal FieldsProgramOptional(int localKey) {
        this.localKey = localKey;
      }

      /// <summary>
      /// Builds a new Rest object on each call, so every node keeps its own captured context and
      /// accumulators; nothing is searched until that object is invoked.
      /// </summary>
      public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, bool _enabled, Id id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) =>
        new FieldsProgramOptionalRest(localKey, this, ctx, _enabled, id, fieldsacc, pacc);
    }

    [Serializable]
    internal sealed class FieldsProgramOptionalRest : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> {
      public int localKey;
      /// <summary>
      /// The Rest closure reads the key from this parent when it is invoked.
      /// </summary>
      public FieldsProgramOptional parent;
      public NodePath ctx;
      public bool _enabled;
      public Id id;
      public Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc;
      public Folded<Property, FSharpValueOption<NodePath>> pacc;

      internal FieldsProgramOptionalRest(int localKey, FieldsProgramOptional parent, NodePath ctx, bool _enabled, Id id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        this.localKey = localKey;
        this.parent = parent;
        this.ctx = ctx;
        this._enabled = _enabled;
        this.id = id;
        this.fieldsacc = fieldsacc;
        this.pacc = pacc;
      }

      /// <summary>
      /// The priority is the node's own id, then the folded list of field ids, then the properties,
      /// and the first Some wins. Every Result is read even when TestId has already matched.
      /// Example: TestId gives None, fieldsacc.Result is Some(a) and pacc.Result is Some(b), so
      /// first is Some(a) and a is returned; if all three are None the result is None.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) {
        var found = TestId(parent.localKey, id, ctx);
        var fields = fieldsacc.Result;
        var first = found.IsSome ? found : fields;
        var props = pacc.Result;
        return first.IsSome ? first : props;
      }
    }

    /// <summary>
    /// Receives all five arguments in one call, so no second closure is needed. The tested
    /// identifier is the middle item of the tuple, and nested type definitions are searched before
    /// the properties.
    /// </summary>
    [Serializable]
    internal sealed class LookGroupDefinitionFields : OptimizedClosures.FSharpFunc<NodePath, Tuple<int, Id, TypeDefinition>, Folded<TypeDefinition, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookGroupDefinitionFields(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Tuple<int, Id, TypeDefinition> fh, Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> p) {
        var found = TestId(localKey, fh.Item2, ctx);
        var definitions = tdacc.Result;
        var first = found.IsSome ? found : definitions;
        var props = pacc.Result;
        return first.IsSome ? first : props;
      }
    }

    [Serializable]
    internal sealed class LookSystemField : OptimizedClosures.FSharpFunc<NodePath, SystemField, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookSystemField(int localKey) {
        this.localKey = localKey;
      }

      /// <summary>
      /// Tests the virtual identifier that Index.Typex_VirtualDeclaration.VirtualId derives from
      /// the system field, not an identifier taken from the syntax.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, SystemField sf) =>
        TestId(localKey, Index.Typex_VirtualDeclaration.VirtualId(sf), ctx);
    }

    /// <summary>
    /// Stateless, so one shared Instance serves every node. It calls no TestId and only merges two
    /// child results.
    /// </summary>
    [Serializable]
    internal sealed class LookSystemFieldsDeclaration : OptimizedClosures.FSharpFunc<NodePath, Folded<SystemField, FSharpValueOption<NodePath>>, Folded<FSharpList<SystemField>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      internal static readonly LookSystemFieldsDeclaration Instance = new LookSystemFieldsDeclaration();

      internal LookSystemFieldsDeclaration() {
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath _ctx, Folded<SystemField, FSharpValueOption<NodePath>> sfacc, Folded<FSharpList<SystemField>, FSharpValueOption<NodePath>> sfsacc) {
        var field = sfacc.Result;
        var fields = sfsacc.Result;
        // The single field's result wins over the list's. Example: sfacc gives None and sfsacc
        // gives Some(x), so x is returned.
        return field.IsSome ? field : fields;
      }
    }

    /// <summary>
    /// The same split and the same search order as FieldsProgramOptional, for a node that carries
    /// an optional number in place of the boolean.
    /// </summary>
    [Serializable]
    internal sealed class FieldsSubscription : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<int>, Id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> {
      public int localKey;

      internal FieldsSubscription(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, FSharpOption<int> no, Id id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) =>
        new FieldsSubscriptionRest(localKey, this, ctx, no, id, fieldsacc, pacc);
    }

    [Serializable]
    internal sealed class FieldsSubscriptionRest : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> {
      public int localKey;
      public FieldsSubscription parent;
      public NodePath ctx;
      public FSharpOption<int> no;
      public Id id;
      public Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc;
      public Folded<Property, FSharpValueOption<NodePath>> pacc;

      internal FieldsSubscriptionRest(int localKey, FieldsSubscription parent, NodePath ctx, FSharpOption<int> no, Id id, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        this.localKey = localKey;
        this.parent = parent;
        this.ctx = ctx;
        this.no = no;
        this.id = id;
        this.fieldsacc = fieldsacc;
        this.pacc = pacc;
      }

      /// <summary>
      /// The order is the identifier, then the field list, then the properties, exactly as in
      /// FieldsProgramOptionalRest. The key comes from parent, which received the same value at
      /// construction.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) {
        var found = TestId(parent.localKey, id, ctx);
        var fields = fieldsacc.Result;
        var first = found.IsSome ? found : fields;
        var props = pacc.Result;
        return first.IsSome ? first : props;
      }
    }

    /// <summary>
    /// Split like the other six-argument closures. This node's identifier arrives already wrapped
    /// in a fold accumulator, so the Rest closure tests the Id taken from it.
    /// </summary>
    [Serializable]
    internal sealed class GroupModificationFields : OptimizedClosures.FSharpFunc<NodePath, Folded<Id, FSharpValueOption<NodePath>>, FieldGroupModification, Folded<FSharpList<Id>, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> {
      public int localKey;

      internal GroupModificationFields(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Folded<Id, FSharpValueOption<NodePath>> aidacc, FieldGroupModification fgm, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) =>
        new GroupModificationFieldsRest(localKey, this, ctx, aidacc, fgm, fieldsacc, pacc);
    }

    [Serializable]
    internal sealed class GroupModificationFieldsRest : FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> {
      public int localKey;
      public GroupModificationFields parent;
      public NodePath ctx;
      public Folded<Id, FSharpValueOption<NodePath>> aidacc;
      public FieldGroupModification fgm;
      public Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc;
      public Folded<Property, FSharpValueOption<NodePath>> pacc;

      internal GroupModificationFieldsRest(int localKey, GroupModificationFields parent, NodePath ctx, Folded<Id, FSharpValueOption<NodePath>> aidacc, FieldGroupModification fgm, Folded<FSharpList<Id>, FSharpValueOption<NodePath>> fieldsacc, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        this.localKey = localKey;
        this.parent = parent;
        this.ctx = ctx;
        this.aidacc = aidacc;
        this.fgm = fgm;
        this.fieldsacc = fieldsacc;
        this.pacc = pacc;
      }

      public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) {
        // Passes aidacc.Source, the Id itself, to TestId rather than using aidacc.Result. The
        // identifier's own folded result therefore takes no part here, and the match is decided by
        // TestId at this level.
        var found = TestId(parent.localKey, aidacc.Source, ctx);
        var fields = fieldsacc.Result;
        // If the identifier misses, the folded field list is used next, and then the properties.
        // Example: TestId gives None, fieldsacc gives None and pacc gives Some(p), so p is
        // returned.
        var first = found.IsSome ? found : fields;
        var props = pacc.Result;
        return first.IsSome ? first : props;
      }
    }

    /// <summary>
    /// Stateless and shared via Instance. It prefers the identifier's folded result over the
    /// properties' result and calls no TestId, so a match on the identifier can only come from its
    /// own fold.
    /// </summary>
    [Serializable]
    internal sealed class LookIdOrProperty : OptimizedClosures.FSharpFunc<NodePath, Folded<Id, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>> {
      internal static readonly LookIdOrProperty Instance = new LookIdOrProperty();

      internal LookIdOrProperty() {
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Id, FSharpValueOption<NodePath>> idacc, Folded<Property, FSharpValueOption<NodePath>> pacc, ImmutableArray<Position> p) {
        var found = idacc.Result;
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// A member access has no other child fold, so the member id is tested first and the properties
    /// are the only fallback.
    /// </summary>
    [Serializable]
    internal sealed class LookMemberAccess : OptimizedClosures.FSharpFunc<NodePath, Id, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookMemberAccess(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id lid, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        var found = TestId(localKey, lid, ctx);
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// Searches the member id, then the folded expression, then the properties. Example: the id
    /// misses and the expression yields Some(e), so e is returned even when the properties also
    /// yield a path.
    /// </summary>
    [Serializable]
    internal sealed class LookMemberExpression : OptimizedClosures.FSharpFunc<NodePath, Id, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Property, FSharpValueOption<NodePath>>, Position, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookMemberExpression(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id fid, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Property, FSharpValueOption<NodePath>> pacc, Position epos) {
        // The key is compared against fid only; the expression's position epos is not consulted.
        var found = TestId(localKey, fid, ctx);
        var expressions = eacc.Result;
        var first = found.IsSome ? found : expressions;
        var props = pacc.Result;
        return first.IsSome ? first : props;
      }
    }

    /// <summary>
    /// Only pid goes to TestId; the second Id is not tested here, so a key that matches only that
    /// identifier is found only if the property fold finds it.
    /// </summary>
    [Serializable]
    internal sealed class LookObjectTypeExpression : OptimizedClosures.FSharpFunc<NodePath, Id, Id, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookObjectTypeExpression(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id pid, Id typ, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        var found = TestId(localKey, pid, ctx);
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// Same rule as LookObjectTypeExpression: pid is tested first, then the property results are
    /// used.
    /// </summary>
    [Serializable]
    internal sealed class LookObjectDefinition : OptimizedClosures.FSharpFunc<NodePath, Id, Id, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookObjectDefinition(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id pid, Id typ, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        var found = TestId(localKey, pid, ctx);
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// Tests pid against the key and otherwise returns the properties' result; the ObjectReference
    /// is not searched by this closure.
    /// </summary>
    [Serializable]
    internal sealed class LookObjectLiteralExpression : OptimizedClosures.FSharpFunc<NodePath, Id, ObjectReference, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookObjectLiteralExpression(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id pid, ObjectReference poref, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        var found = TestId(localKey, pid, ctx);
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// Same order as LookObjectLiteralExpression: the node's identifier first, then the properties;
    /// the ObjectReference argument is not searched.
    /// </summary>
    [Serializable]
    internal sealed class LookAnonymousObject : OptimizedClosures.FSharpFunc<NodePath, Id, ObjectReference, Folded<Property, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> {
      public int localKey;

      internal LookAnonymousObject(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Id uid, ObjectReference cid, Folded<Property, FSharpValueOption<NodePath>> pacc) {
        var found = TestId(localKey, uid, ctx);
        var props = pacc.Result;
        return found.IsSome ? found : props;
      }
    }

    /// <summary>
    /// Takes five arguments and returns a PageGroupPageActionsRest carrying the key, this parent
    /// and those values; the fold then applies it to the folded page actions to finish the search.
    /// </summary>
    [Serializable]
    internal sealed class PageGroupPageActions : OptimizedClosures.FSharpFunc<NodePath, PageGroupKind, Id, Folded<Property, FSharpValueOption<NodePath>>, Folded<PageControl, FSharpValueOption<NodePath>>, FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>> {
      public int localKey;

      internal PageGroupPageActions(int localKey) {
        this.localKey = localKey;
      }

      public override FSharpFunc<Folded<PageAction, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, PageGroupKind kind, Id id, Folded<Property, FSharpValueOption<NodePath>> pacc, Folded<PageControl, FSharpValueOption<NodePath>> pcacc) =>
        new PageGroupPageActionsRest(localKey, this, ctx, kind, id, pacc, pcacc);
    }
  }
}
