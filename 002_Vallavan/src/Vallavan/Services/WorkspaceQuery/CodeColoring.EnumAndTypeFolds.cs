/*
 * Supplies the function objects that a fold over the syntax tree calls to combine per-node results
 * into one sequence, where each element pairs a NodePath with an optional VariableDeclarations, a
 * Statement and an array of positions. Most of the combiners take the accumulated results of two
 * children and join them with SeqModule.Append. SelectPropertyResult and the factory closures pass
 * one child's result through untouched, and the stored-sequence classes return a fixed sequence
 * for any path. The argument-free classes hold no state and are reached through a static Instance.
 * The two factories take five arguments and return a further function that still waits for a
 * position array.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery {
  
  public static partial class CodeColoring {

    /// <summary>
    /// Combines the folded results of two enum values into one sequence. Deriving from
    /// OptimizedClosures.FSharpFunc lets a caller pass the path and both accumulators in a single
    /// Invoke instead of applying them one at a time.
    /// </summary>
    internal sealed class AppendEnumFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal AppendEnumFolds(){}
      /// <summary>
      /// The result depends only on the two Result sequences, not on ctx. Order is kept: if
      /// ev1acc.Result yields x and ev2acc.Result yields y and z, enumeration gives x, y, z.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> ev1acc, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> ev2acc) {
        // SeqModule.Append builds a lazy sequence, so neither input is enumerated until the caller
        // iterates the combined result.
        return
          SeqModule.Append(ev1acc.Result, ev2acc.Result);
      }

      /// <summary>
      /// The class has no fields, so this one shared instance serves every fold call.
      /// </summary>
      internal static readonly AppendEnumFolds Instance = new AppendEnumFolds();
    }

    /// <summary>
    /// Folds a property node that carries a path, an int, an Identifier, the property's accumulator
    /// and a position array, and yields only the accumulator's Result.
    /// </summary>
    internal sealed class SelectPropertyResult : OptimizedClosures.FSharpFunc<NodePath, int, Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal SelectPropertyResult(){}
      /// <summary>
      /// Only pacc feeds the output. The id, name and positions are taken so that the signature
      /// matches the five-argument shape the fold expects.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, int id, Identifier name, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, System.Collections.Immutable.ImmutableArray<Position> p) {
        // The same sequence object is returned, not a copy. If pacc.Result yields a and b, the
        // caller sees exactly a and b.
        return pacc.Result;
      }

      /// <summary>
      /// The class is stateless, so one cached instance is reused.
      /// </summary>
      internal static readonly SelectPropertyResult Instance = new SelectPropertyResult();
    }

    /// <summary>
    /// A one-argument fold function that maps any NodePath to the sequence given at construction.
    /// It is the constant case, used where a node contributes a fixed result.
    /// </summary>
    internal sealed class ConstantSequence3 : FSharpFunc<NodePath, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// Invoke reads this public field on every call, so assigning a new sequence here changes
      /// what later calls return.
      /// </summary>
      public IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      internal ConstantSequence3(IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial) {
        this.initial = initial;
      }

      /// <summary>
      /// ctx is not read, so two different paths give the identical sequence reference.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Joins the accumulated results of two assembly nodes, keeping the first assembly's elements
    /// ahead of the second's.
    /// </summary>
    internal sealed class AppendAssemblyFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal AppendAssemblyFolds(){}
      /// <summary>
      /// Both arguments are Folded values over DotNetAssembly. Only their Result sequences are
      /// used, and the path is not read.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> a1acc, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> a2acc) {
        return
          SeqModule.Append(a1acc.Result, a2acc.Result);
      }

      internal static readonly AppendAssemblyFolds Instance = new AppendAssemblyFolds();
    }

    /// <summary>
    /// Combines a property accumulator with a type-declaration accumulator for a node that also
    /// carries an Identifier and positions. It is a five-argument OptimizedClosures function
    /// returning one sequence.
    /// </summary>
    internal sealed class AppendPropertyTypeFolds : OptimizedClosures.FSharpFunc<NodePath, Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal AppendPropertyTypeFolds(){}
      /// <summary>
      /// The property results come first and the type-declaration results follow. If pacc yields p1
      /// and tacc yields t1 and t2, the output is p1, t1, t2. The id and positions do not affect
      /// the result.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> tacc, System.Collections.Immutable.ImmutableArray<Position> p) {
        return SeqModule.Append(pacc.Result, tacc.Result);
      }

      internal static readonly AppendPropertyTypeFolds Instance = new AppendPropertyTypeFolds();
    }

    /// <summary>
    /// Holds a sequence and returns it for any NodePath, the same behaviour as ConstantSequence3.
    /// </summary>
    internal sealed class StoredSequence : FSharpFunc<NodePath, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// This field is public and mutable, and Invoke reads it on each call.
      /// </summary>
      public IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial;
      internal StoredSequence(IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> initial) {
        this.initial = initial;
      }

      /// <summary>
      /// No work depends on ctx. The caller receives the stored reference itself.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx) {
        return initial;
      }
    }

    /// <summary>
    /// Appends the results of two type-declaration accumulators in argument order, so elements from
    /// t1acc precede those from t2acc.
    /// </summary>
    internal sealed class AppendTypeFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal AppendTypeFolds(){}
      /// <summary>
      /// The combined sequence is lazy. If either Result sequence is re-enumerated by the caller,
      /// its work runs again.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> t1acc, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetTypeDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> t2acc) {
        return
          SeqModule.Append(t1acc.Result, t2acc.Result);
      }

      internal static readonly AppendTypeFolds Instance = new AppendTypeFolds();
    }

    /// <summary>
    /// Takes the first five arguments of a property case (path, Identifier, Expression, optional
    /// alias, accumulator). It returns a PropertyClosure that still needs the position array before
    /// it yields the sequence.
    /// </summary>
    internal sealed class PropertyClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Identifier, Expression, FSharpOption<Identifier>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> {
      internal PropertyClosureFactory(){}
      /// <summary>
      /// Splitting the call this way gives an arity of five followed by one. The fold therefore
      /// applies the positions separately, to the function this method returns.
      /// </summary>
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc) {
        // A new closure is allocated on every call, carrying this factory and all five arguments.
        return new PropertyClosure(this, ctx, id, exp, alias, pacc);
      }

      /// <summary>
      /// The factory itself holds no state, so one shared instance creates every closure.
      /// </summary>
      internal static readonly PropertyClosureFactory Instance = new PropertyClosureFactory();
    }

    /// <summary>
    /// The second stage of PropertyClosureFactory: it receives the positions and produces the
    /// property's folded result.
    /// </summary>
    internal sealed class PropertyClosure : FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      /// <summary>
      /// Keeps a reference to the factory that built this closure. Invoke does not read it.
      /// </summary>
      public CodeColoring.PropertyClosureFactory Owner;
      public NodePath ctx;
      public Identifier id;
      public Expression exp;
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> alias;
      /// <summary>
      /// The property accumulator captured from the first stage. It is the only captured field
      /// whose value reaches the output.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc;
      internal PropertyClosure(CodeColoring.PropertyClosureFactory owner, NodePath ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc) {
        Owner = owner;
        this.ctx = ctx;
        this.id = id;
        this.exp = exp;
        this.alias = alias;
        this.pacc = pacc;
      }

      /// <summary>
      /// The positions are accepted but do not change the outcome. Invoking with any array returns
      /// pacc.Result, the same reference each time.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(System.Collections.Immutable.ImmutableArray<Position> p) {
        return pacc.Result;
      }
    }

    /// <summary>
    /// Merges a property accumulator with the accumulator of a tuple of VariableDeclarations list,
    /// ProcedureDeclaration, EventDeclaration and positions. It yields one appended sequence.
    /// </summary>
    internal sealed class AppendProcedureEventFolds : OptimizedClosures.FSharpFunc<NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, Vallavan.Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> {
      internal AppendProcedureEventFolds(){}
      /// <summary>
      /// The property elements come first, followed by those from the procedure/event tuple. If
      /// pacc yields one element and cacc yields two, enumeration gives three, in that order.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>> Invoke(NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> pacc, Vallavan.Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cacc) {
        return
          SeqModule.Append(pacc.Result, cacc.Result);
      }

      internal static readonly AppendProcedureEventFolds Instance = new AppendProcedureEventFolds();
    }

    /// <summary>
    /// The five-argument first stage for an object node. It takes the path, an int, a name string,
    /// the list of ObjectReference interfaces and the accumulator over paired property and
    /// procedure/event data, and returns a function still awaiting positions.
    /// </summary>
    internal sealed class ColoringScope : OptimizedClosures.FSharpFunc<NodePath, int, string, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference>, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>> {
      internal ColoringScope(){}
      /// <summary>
      /// Like PropertyClosureFactory, the positions are applied afterwards to the returned function
      /// rather than passed here.
      /// </summary>
      public override FSharpFunc<System.Collections.Immutable.ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> Invoke(NodePath ctx, int id, string name, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<Tuple<Vallavan.Syntax.Property, Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>> cbacc) {
        // Each call builds a new ObjectFoldContinuation capturing this instance and all five
        // arguments. What the sequence contains is decided when that continuation is invoked with
        // positions.
        return new ObjectFoldContinuation(this, ctx, id, name, interfaces, cbacc);
      }

      /// <summary>
      /// No fields are held, so every object node in the fold can share this single instance.
      /// </summary>
      internal static readonly ColoringScope Instance = new ColoringScope();
    }
  }
}
