/*
 * Concatenates the statement sequences gathered from the parts of a folded object into one
 * sequence, in a fixed order. The factory is a curried F# function value: it takes a node path and
 * four fold results (one required, three optional) and returns a closure. That closure later takes
 * an optional labels result and a required result and does the joining. The first five arguments
 * are captured as fields in between, so the closure can be passed to code that supplies the last
 * two.
 */
namespace Vallavan.Services.WorkspaceQuery
{
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Core.OptimizedClosures;
  using Vallavan.Folder;
  using Vallavan.Semantics;
  using System;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using System.Linq;
  using Vallavan.Syntax;
  
  public static partial class CodeColoring
  {
    internal sealed partial class CollectionChainFactory : FSharpFunc<NodePath, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, FSharpOption<Folded<DataSet, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpOption<Folded<Rendering, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>>
    {
      /// <summary>
      /// Shared instance; the factory keeps no state of its own, so one object serves every call.
      /// </summary>
      internal static readonly CollectionChainFactory Instance = new CollectionChainFactory();
      
      /// <summary>
      /// Takes the first five curried arguments and captures them in a new CollectionChain closure.
      /// No sequence is read at this point.
      /// </summary>
      [DebuggerNonUserCode]
      public override 
      FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, 
      EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, 
      ImmutableArray<Position>>>>>>
      Invoke
      (NodePath ctx, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc, FSharpOption<Folded<DataSet, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, 
      ImmutableArray<Position>>>>>>
      dsacc
      , FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, 
      FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, 
      ImmutableArray<Position>>>>>>
          rpacc, FSharpOption<Folded<Rendering, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> reacc)
      {
        return new CollectionChain(this, ctx, pacc, dsacc, rpacc, reacc);
      }
    }
    
    /// <summary>
    /// Closure made by the factory that holds its five captured arguments until the final two are
    /// supplied.
    /// </summary>
    [Serializable]
    internal sealed class CollectionChain : FSharpFunc<FSharpOption<Folded<Labels, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CodeColoring.CollectionChainFactory Factory;
  
      public NodePath ctx;
  
      /// <summary>
      /// Required statements for the property part; its sequence comes first in the output.
      /// </summary>
      public Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc;
  
      /// <summary>
      /// Optional statements for the data set part; null stands for F# None and means there is
      /// nothing to add.
      /// </summary>
      public FSharpOption<Folded<DataSet, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> dsacc;
  
      /// <summary>
      /// Optional statements for the tuple that holds a Property, layout and actions options,
      /// declarations and an Identifier; null means None.
      /// </summary>
      public FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> rpacc;
  
      /// <summary>
      /// Optional statements for the Rendering part; null means None.
      /// </summary>
      public FSharpOption<Folded<Rendering, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> reacc;
  
      /// <summary>
      /// Only stores the captured values; the factory reference and ctx are kept as given.
      /// </summary>
      [DebuggerNonUserCode]
      internal CollectionChain(CollectionChainFactory factory, NodePath ctx, Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc, FSharpOption<Folded<DataSet, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> dsacc, FSharpOption<Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> rpacc, FSharpOption<Folded<Rendering, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> reacc)
      {
        Factory = factory;
        this.ctx = ctx;
        this.pacc = pacc;
        this.dsacc = dsacc;
        this.rpacc = rpacc;
        this.reacc = reacc;
      }
  
      /// <summary>
      /// Builds the result by appending, in order: property, data set, the Property/Identifier
      /// tuple, rendering, labels, then the cacc sequence. Each missing option is skipped. For
      /// example, pacc = [a], dsacc None, rpacc Some [b], reacc None, lsacc Some [c], cacc = [d]
      /// gives a, b, c, d.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(FSharpOption<Folded<Labels, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> lsacc, Folded<Tuple<FSharpList<VariableDeclarations>, 
      ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cacc)
      {
        // Starts from the required property result, so the output is never built from an empty
        // seed when that result has items.
        IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> statements = pacc.Result;
        // An F# None option is null when seen from C#, so a null check is how a missing part is
        // detected before .Value is read.
        if (dsacc != null)
        {
          // Seq.append is lazy. The source sequences are only read when the result is enumerated,
          // and they are read again on each enumeration.
          statements = SeqModule.Append(statements, dsacc.Value.Result);
        }
        if (rpacc != null)
        {
          statements = SeqModule.Append(statements, rpacc.Value.Result);
        }
        if (reacc != null)
        {
          statements = SeqModule.Append(statements, reacc.Value.Result);
        }
        // Labels come after the three optional parts captured earlier, even though they arrive
        // with the final call.
        if (lsacc != null)
        {
          statements = SeqModule.Append(statements, lsacc.Value.Result);
        }
        // The cacc result is required and is appended last, so its statements follow all the
        // others.
        return SeqModule.Append(statements, cacc.Result);
      }
    }
  }
}
