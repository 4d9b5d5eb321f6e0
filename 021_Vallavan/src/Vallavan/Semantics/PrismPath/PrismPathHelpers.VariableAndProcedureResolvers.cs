/*
 * Finds the NodePath, if any, that a lookup lands on while the syntax tree is folded, returning
 * the first match in a fixed priority order. Each class is a curried function over one node's
 * parts. It asks NodePathIfInIdentifier, with the shared localKey, whether the node's own
 * identifier (or alias) matches. If not, it falls back to the Result of child accumulators such as
 * properties, annotations, type definitions, parameters and return type, in the order its body
 * lists them. Factory classes take the leading arguments and return a resolver object that
 * captures them and finishes once given the positions array. A resolver yields ValueNone only when
 * its identifier check and every one of its accumulators yield ValueNone.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    internal sealed partial class IdentifierResolveFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Identifier, global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>>, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      /// <summary>
      /// Priority is the node's own identifier, then pacc, then tacc. For example, with the
      /// identifier check ValueNone, pacc ValueSome(A) and tacc ValueSome(B), the result is A. Both
      /// accumulator Results are read before the choice is made, so they are fetched whether or not
      /// an earlier source matched.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id, global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>> pacc, global::Vallavan.Folder.Folded<DotNetTypeDeclaration, FSharpValueOption<NodePath>> tacc, ImmutableArray<Position> p) { FSharpValueOption<NodePath> tmp = NodePathIfInIdentifier(this.localKey, id, ctx); FSharpValueOption<NodePath> tmp1 = pacc.Result; FSharpValueOption<NodePath> tmp2; if (tmp.IsSome) { tmp2 = tmp; } else { tmp2 = tmp1; } FSharpValueOption<NodePath> tmp3 = tacc.Result; if (tmp2.IsSome) { return tmp2; } else { return tmp3; } }
    }
    /// <summary>
    /// First stage of alias-binding resolution. It takes the context, identifier, expression,
    /// optional alias and property accumulator, and returns an AliasBindingResolver holding them,
    /// which completes when the positions array is supplied.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AliasBindingFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, Identifier, Expression, FSharpOption<Identifier>, global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
    {
      /// <summary>
      /// Key handed to NodePathIfInIdentifier; resolvers built by this factory read it back through
      /// their Factory reference.
      /// </summary>
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AliasBindingFactory(int localKey)
      {
        this.localKey = localKey;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> @alias, global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>> pacc) { return new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.AliasBindingResolver(localKey, this, ctx, id, exp, @alias, pacc); }
    }
    /// <summary>
    /// Second stage of alias-binding resolution: holds the values captured by AliasBindingFactory
    /// and resolves when applied to the positions array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AliasBindingResolver : global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Semantics.PrismPath.PrismPathHelpers.AliasBindingFactory Factory;
      public NodePath ctx;
      public Identifier id;
      public Expression exp;
      public FSharpOption<Identifier> @alias;
      /// <summary>
      /// Property accumulator whose Result is the fallback once both identifier checks give
      /// ValueNone.
      /// </summary>
      public global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>> pacc;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AliasBindingResolver(int localKey, global::Vallavan.Semantics.PrismPath.PrismPathHelpers.AliasBindingFactory a, NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> @alias, global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>> pacc)
      {
        this.localKey = localKey;
        this.Factory = a;
        this.ctx = ctx;
        this.id = id;
        this.exp = exp;
        this.alias = @alias;
        this.pacc = pacc;
      }
      /// <summary>
      /// Order is the bound identifier, then the optional alias, then the property accumulator. For
      /// example, if id does not match but the alias does, the alias path is returned and pacc's
      /// result is ignored. pacc.Result is still read in every case, after both identifier checks
      /// have run.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) { global::Vallavan.Semantics.PrismPath.PrismPathHelpers.AliasBindingFactory tmp = this.Factory; NodePath ctx_ = this.ctx; Identifier id_ = this.id; Expression exp_ = this.exp; FSharpOption<Identifier> alias_ = this.alias; global::Vallavan.Folder.Folded<Property, FSharpValueOption<NodePath>> pacc_ = this.pacc; FSharpValueOption<NodePath> tmp1; tmp1 = NodePathIfInIdentifier(tmp.localKey, id_, ctx_); FSharpValueOption<NodePath> tmp2; tmp2 = NodePathIfInOptionalIdentifier(tmp.localKey, alias_, ctx_); FSharpValueOption<NodePath> tmp3; if (tmp1.IsSome) { tmp3 = tmp1; } else { tmp3 = tmp2; } FSharpValueOption<NodePath> tmp4; tmp4 = pacc_.Result; FSharpValueOption<NodePath> tmp5; if (tmp3.IsSome) { tmp5 = tmp3; } else { tmp5 = tmp4; } return tmp5; }
    }
    /// <summary>
    /// Captures a node's context, annotation accumulator, name, type-definition accumulator and
    /// VariableScope, and returns a VariableScopeResolver that finishes on the positions array.
    /// </summary>
    [global::System.Serializable]
    internal sealed class VariableScopeResolverFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>, Identifier, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>>, VariableScope, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal VariableScopeResolverFactory(int localKey)
      {
        this.localKey = localKey;
      }
      /// <summary>
      /// Builds a new resolver per call; the localKey it passes is the factory's current value.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc, Identifier id, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc, VariableScope vs) { return new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.VariableScopeResolver(localKey, this, ctx, annoacc, id, tdacc, vs); }
    }
    [global::System.Serializable]
    internal sealed class VariableScopeResolver : global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Semantics.PrismPath.PrismPathHelpers.VariableScopeResolverFactory Factory;
      public NodePath ctx;
      /// <summary>
      /// Annotation-list accumulator, consulted second after the identifier.
      /// </summary>
      public global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc;
      public Identifier id;
      /// <summary>
      /// Type-definition accumulator, consulted last.
      /// </summary>
      public global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc;
      public VariableScope vs;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal VariableScopeResolver(int localKey, global::Vallavan.Semantics.PrismPath.PrismPathHelpers.VariableScopeResolverFactory a, NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc, Identifier id, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc, VariableScope vs)
      {
        this.localKey = localKey;
        this.Factory = a;
        this.ctx = ctx;
        this.annoacc = annoacc;
        this.id = id;
        this.tdacc = tdacc;
        this.vs = vs;
      }
      /// <summary>
      /// Checks the identifier first, then annotations, then the type definition. With the
      /// identifier check and annoacc both ValueNone and tdacc ValueSome(T), T is returned. A match
      /// on the name shadows any path found in the annotations or type.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(ImmutableArray<Position> p) { global::Vallavan.Semantics.PrismPath.PrismPathHelpers.VariableScopeResolverFactory tmp = this.Factory; NodePath ctx_ = this.ctx; global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc_ = this.annoacc; Identifier id_ = this.id; global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc_ = this.tdacc; VariableScope vs_ = this.vs; FSharpValueOption<NodePath> tmp1; tmp1 = NodePathIfInIdentifier(tmp.localKey, id_, ctx_); FSharpValueOption<NodePath> tmp2; tmp2 = annoacc_.Result; FSharpValueOption<NodePath> tmp3; if (tmp1.IsSome) { tmp3 = tmp1; } else { tmp3 = tmp2; } FSharpValueOption<NodePath> tmp4; tmp4 = tdacc_.Result; if (tmp3.IsSome) { return tmp3; } else { return tmp4; } }
    }
    /// <summary>
    /// Resolves a parameter-evaluation node in a single call, with no factory stage: its identifier
    /// wins, otherwise the type-definition accumulator's result is used.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParameterEvaluationResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ParameterEvaluationResolver(int localKey)
      {
        this.localKey = localKey;
      }
      /// <summary>
      /// If NodePathIfInIdentifier gives ValueSome(P), P is returned even when tdacc also holds a
      /// path, so the identifier shadows anything inside the type definition.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc, ImmutableArray<Position> p) { FSharpValueOption<NodePath> tmp = NodePathIfInIdentifier(this.localKey, id, ctx); FSharpValueOption<NodePath> tmp1 = tdacc.Result; if (tmp.IsSome) { return tmp; } else { return tmp1; } }
    }
    /// <summary>
    /// Handles a node whose identifier may be absent, falling back to the type-definition
    /// accumulator.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OptionalIdentifierResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Identifier>, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OptionalIdentifierResolver(int localKey)
      {
        this.localKey = localKey;
      }
      /// <summary>
      /// An F# option is null when None, so an absent identifier skips NodePathIfInIdentifier
      /// entirely. The intermediate Some/ValueSome wrapping collapses to one value: None gives
      /// ValueNone, and Some(id) gives whatever the identifier check returned. Either ValueNone
      /// case then falls back to tdacc.Result; for example, a missing name with tdacc ValueSome(T)
      /// yields T.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, FSharpOption<Identifier> idOpt, global::Vallavan.Folder.Folded<TypeDefinition, FSharpValueOption<NodePath>> tdacc) { FSharpOption<FSharpValueOption<NodePath>> tmp; if (idOpt != null) { Identifier id_ = idOpt.Value; tmp = FSharpOption<FSharpValueOption<NodePath>>.Some(NodePathIfInIdentifier(this.localKey, id_, ctx)); } else { tmp = null; } FSharpValueOption<FSharpValueOption<NodePath>> tmp1; if (tmp != null) { FSharpOption<FSharpValueOption<NodePath>> elem1 = tmp; tmp1 = FSharpValueOption<FSharpValueOption<NodePath>>.NewValueSome(elem1.Value); } else { tmp1 = FSharpValueOption<FSharpValueOption<NodePath>>.ValueNone; } FSharpValueOption<NodePath> tmp2; if (tmp1.IsSome) { tmp2 = tmp1.Item; } else { tmp2 = FSharpValueOption<NodePath>.ValueNone; } FSharpValueOption<NodePath> tmp3 = tdacc.Result; if (tmp2.IsSome) { return tmp2; } else { return tmp3; } }
    }
    /// <summary>
    /// Takes five leading arguments of a procedure node and returns a curried function that still
    /// needs the return-type accumulator and then the positions array. The ProcedureResolver it
    /// builds covers both remaining steps.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedureResolverFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>, ProcedureScope, Identifier, global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<FSharpOption<ReturnType>, FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedureResolverFactory(int localKey)
      {
        this.localKey = localKey;
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<FSharpOption<ReturnType>, FSharpValueOption<NodePath>>, global::Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc, ProcedureScope ps, Identifier id, global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>> pdacc) { return new global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ProcedureResolver(localKey, this, ctx, annoacc, ps, id, pdacc); }
    }
    /// <summary>
    /// As a two-argument optimized closure, it can be applied to the return-type accumulator and
    /// the positions together or one at a time, giving the same result either way.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedureResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Folder.Folded<FSharpOption<ReturnType>, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ProcedureResolverFactory Factory;
      public NodePath ctx;
      /// <summary>
      /// Annotation accumulator, consulted right after the procedure name.
      /// </summary>
      public global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc;
      public ProcedureScope ps;
      public Identifier id;
      /// <summary>
      /// Parameter-declaration accumulator, consulted third, ahead of the return type.
      /// </summary>
      public global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>> pdacc;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ProcedureResolver(int localKey, global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ProcedureResolverFactory a, NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc, ProcedureScope ps, Identifier id, global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>> pdacc)
      {
        this.localKey = localKey;
        this.Factory = a;
        this.ctx = ctx;
        this.annoacc = annoacc;
        this.ps = ps;
        this.id = id;
        this.pdacc = pdacc;
      }
      /// <summary>
      /// Four-level priority: procedure name, annotations, parameter declarations, then the
      /// optional return type. For example, with name and annotations ValueNone, pdacc ValueSome(Q)
      /// and rtoacc ValueSome(R), the result is Q, so a path inside the parameter list beats one in
      /// the return type. Every accumulator's Result is read before the final choice is made.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(global::Vallavan.Folder.Folded<FSharpOption<ReturnType>, FSharpValueOption<NodePath>> rtoacc, ImmutableArray<Position> p) { global::Vallavan.Semantics.PrismPath.PrismPathHelpers.ProcedureResolverFactory tmp = this.Factory; NodePath ctx_ = this.ctx; global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annoacc_ = this.annoacc; ProcedureScope ps_ = this.ps; Identifier id_ = this.id; global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>> pdacc_ = this.pdacc; FSharpValueOption<NodePath> tmp1; tmp1 = NodePathIfInIdentifier(tmp.localKey, id_, ctx_); FSharpValueOption<NodePath> tmp2; tmp2 = annoacc_.Result; FSharpValueOption<NodePath> tmp3; if (tmp1.IsSome) { tmp3 = tmp1; } else { tmp3 = tmp2; } FSharpValueOption<NodePath> tmp4; tmp4 = pdacc_.Result; FSharpValueOption<NodePath> tmp5; if (tmp3.IsSome) { tmp5 = tmp3; } else { tmp5 = tmp4; } FSharpValueOption<NodePath> tmp6; tmp6 = rtoacc.Result; if (tmp5.IsSome) { return tmp5; } else { return tmp6; } }
    }
    /// <summary>
    /// Resolves a declaration with annotations: its own identifier first, then its annotation
    /// accumulator, then the ParameterDeclaration accumulator.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParameterDeclarationResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>>, Identifier, global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ParameterDeclarationResolver(int localKey)
      {
        this.localKey = localKey;
      }
      /// <summary>
      /// For example, with the identifier check ValueNone, annosacc ValueSome(A) and pdacc
      /// ValueSome(D), the result is A; only when both earlier sources are ValueNone does pdacc's
      /// result come through.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, global::Vallavan.Folder.Folded<FSharpList<Annotation>, FSharpValueOption<NodePath>> annosacc, Identifier id, global::Vallavan.Folder.Folded<ParameterDeclaration, FSharpValueOption<NodePath>> pdacc, ImmutableArray<Position> p) { FSharpValueOption<NodePath> tmp = NodePathIfInIdentifier(this.localKey, id, ctx); FSharpValueOption<NodePath> tmp1 = annosacc.Result; FSharpValueOption<NodePath> tmp2; if (tmp.IsSome) { tmp2 = tmp; } else { tmp2 = tmp1; } FSharpValueOption<NodePath> tmp3 = pdacc.Result; if (tmp2.IsSome) { return tmp2; } else { return tmp3; } }
    }
    /// <summary>
    /// Unlike the other resolvers, it takes no child accumulator, so its result depends on the
    /// option value's identifier alone.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OptionValueResolver : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<NodePath, OptionValue, FSharpValueOption<NodePath>>
    {
      public int localKey;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OptionValueResolver(int localKey)
      {
        this.localKey = localKey;
      }
      /// <summary>
      /// ov.Identifier is an F# option and is null for None. In that case ValueNone is returned
      /// without calling NodePathIfInIdentifier, so an option value without a name never resolves
      /// to a path.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, OptionValue ov) { global::Microsoft.FSharp.Core.FSharpValueOption<NodePath> tmp14 = default; if (ov.Identifier != null) { Identifier id_ = ov.Identifier.Value; { tmp14 = NodePathIfInIdentifier(this.localKey, id_, ctx); } } else { tmp14 = FSharpValueOption<NodePath>.ValueNone; } return tmp14; }
    }
}
