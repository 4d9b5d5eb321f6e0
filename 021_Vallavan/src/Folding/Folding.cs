/*
 * Callbacks that take Folded accumulators and turn a node's folded children into one lazy sequence
 * of PositionalNode values, plus two helpers that read from a PositionalNode. Most callbacks take
 * a NodePath, one or more Folded values and an array of positions, and return the Result sequences
 * of the Folded values appended in argument order; the path and the positions are not read.
 * Classes with no captured state are shared through a static Instance set in their static
 * constructor, while ChildFinder and the ConstantNode classes keep one captured value per object.
 * PositionSequenceFactory creates NodePositionEnumerator, a resumable state machine that yields
 * two or three positions of a node. The for-loop callback is split in two stages:
 * ForLoopFolderFactory captures its first five arguments in a ForLoopFolder, which takes the last
 * two and appends all four sequences.
 */
using Microsoft.FSharp.Core;
using Semantics = Vallavan.Semantics;
using Syntax = Vallavan.Syntax;

namespace Folding
{
  internal static partial class FoldClosures
  {
    /// <summary>
    /// Function from a PositionalNode to the sequence of its positions. It captures nothing, so one
    /// shared Instance serves every caller.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PositionSequenceFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PositionalNode, global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PositionSequenceFactory() { }

      /// <summary>
      /// Reads nothing from the node yet; it only wraps it in an enumerator at state 0. The node is
      /// read when the sequence is enumerated, so the positions reflect the node's fields at that
      /// time, not at this call.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> Invoke(global::Vallavan.Semantics.PositionalNode node)
      {
        global::Vallavan.Semantics.PositionalNode _input = node;

        // State 0 is not a listed case in GenerateNext, so it takes the default branch, and that
        // branch is the only one that yields cnv.
        int _pc = 0;
        // Placeholder until the first step; LastGenerated returns this default value if it is read
        // before any element has been produced.
        global::Vallavan.Syntax.Position _current = default(global::Vallavan.Syntax.Position);

        return new global::Folding.FoldClosures.NodePositionEnumerator(
          _input,
          _pc,
          _current
        );
      }

      /// <summary>
      /// Shared single instance, set once by the static constructor before any use of the class.
      /// </summary>
      internal static readonly global::Folding.FoldClosures.PositionSequenceFactory Instance;
      static PositionSequenceFactory()
      {
        Instance = new global::Folding.FoldClosures.PositionSequenceFactory();
      }
    }
  }
}

namespace Folding
{
  internal static partial class FoldClosures
  {
    /// <summary>
    /// Lazily yields cnv, then cnw.Value if cnw is not null, then cnx. pc records progress: 0
    /// before the first element, 1 after cnv, 2 after cnw.Value, 3 after cnx, and 4 when finished
    /// or closed. current holds the element produced last.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodePositionEnumerator : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Syntax.Position>
    {
      /// <summary>
      /// Read again on every step. The fields are public and mutable, so changing node during an
      /// enumeration changes what later steps yield.
      /// </summary>
      public global::Vallavan.Semantics.PositionalNode node;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int pc;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Syntax.Position current;

      /// <summary>
      /// Callers pass pc 0 and a default current, which makes every new enumerator start at cnv.
      /// </summary>
      public NodePositionEnumerator(
        global::Vallavan.Semantics.PositionalNode node,
        int pc,
        global::Vallavan.Syntax.Position current
      )
      {
        this.node = node;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// Advances one step per call and does not use next. It returns 1 when current holds a new
      /// element and 0 when the sequence has ended. For example, with cnw set the calls return 1,
      /// 1, 1, 0 and yield cnv, cnw.Value, cnx; with cnw null they return 1, 1, 0 and yield cnv,
      /// cnx.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next)
      {
        switch (this.pc)
        {
          case 1:
            // cnw is optional. When it is null this step yields cnx and moves straight to state 3,
            // so state 2 is skipped and the sequence has two elements instead of three.
            if (this.node.cnw != null)
            {
              this.pc = 2;
              // cnx has not been yielded yet; state 2 makes sure the next call produces it.
              this.current = this.node.cnw.Value;
              return 1;
            }
            this.pc = 3;
            this.current = this.node.cnx;
            return 1;
          // Reached only after cnw.Value was yielded; it produces cnx, the last element.
          case 2:
            this.pc = 3;
            this.current = this.node.cnx;
            return 1;
          // The call after cnx moves to the finished state and falls through below to clear
          // current and report the end.
          case 3:
            this.pc = 4;
            break;
          // Finished or closed: each further call returns 0 again without reading the node, so
          // calling past the end is allowed.
          case 4:
            break;
          // Covers state 0 and any value not listed above; it starts the sequence by yielding cnv.
          default:
            this.pc = 1;
            this.current = this.node.cnv;
            return 1;
        }
        // Resets current, so after the end LastGenerated returns the default Position instead of
        // the last element.
        this.current = default(global::Vallavan.Syntax.Position);
        return 0;
      }

      /// <summary>
      /// Moves straight to state 4, so any later GenerateNext returns 0 without reading the node
      /// again.
      /// </summary>
      public override void Close()
      {
        this.pc = 4;
      }

      /// <summary>
      /// Returns false in every state, so there is no cleanup for any state to run when the
      /// enumerator is closed.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          switch (this.pc)
          {
            case 1:
              return false;
            case 2:
              return false;
            case 3:
              return false;
            default:
              return false;
          }
        }
      }

      /// <summary>
      /// Element from the most recent GenerateNext that returned 1, or the default Position before
      /// the first step and after the end.
      /// </summary>
      public override global::Vallavan.Syntax.Position LastGenerated
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.current;
        }
      }

      /// <summary>
      /// Builds a separate enumerator over the same node at state 0. Each enumeration of the
      /// sequence therefore starts again from cnv and does not change this object's pc or current.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> GetFreshEnumerator()
      {
        global::Vallavan.Semantics.PositionalNode _input = this.node;

        int _pc = 0;
        global::Vallavan.Syntax.Position _current = default(global::Vallavan.Syntax.Position);

        return new global::Folding.FoldClosures.NodePositionEnumerator(
          _input,
          _pc,
          _current
        );
      }
    }
  }
}

namespace Folding
{
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Function that looks up a node by an index fixed when the object is created; each distinct
    /// index needs its own ChildFinder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ChildFinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.PositionalNode, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Set once by the constructor and passed unchanged to every lookup this object makes.
      /// </summary>
      public int index;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ChildFinder(int index) { this.index = index; }

      /// <summary>
      /// Calls node.TryFind with the captured index and returns its option as given, so a missing
      /// entry comes back as an option from TryFind, not as something this method builds.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.PositionalNode node)
      {
        return node.TryFind(index);
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback for a node with two statement children. The result is the first statement's
    /// sequence followed by the second's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AppendStatementsFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AppendStatementsFolder() { }

      /// <summary>
      /// SeqModule.Append is lazy, so neither Result is enumerated here. For example, [a] and [b,
      /// c] read back as [a, b, c]. ctx and p are not read.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> s1acc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> s2acc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(s1acc.Result, s2acc.Result);
      }

      /// <summary>
      /// Shared single instance, set once by the static constructor.
      /// </summary>
      internal static readonly FoldClosures.AppendStatementsFolder Instance;
      static AppendStatementsFolder()
      {
        Instance = new global::Folding.FoldClosures.AppendStatementsFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Syntax;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Returns the same captured sequence for any NodePath it is given.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantNodeSource2 : global::Microsoft.FSharp.Core.FSharpFunc<Semantics.NodePath, IEnumerable<Semantics.PositionalNode>>
    {
      /// <summary>
      /// Returned directly on each call, so every caller enumerates the same sequence object.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<Semantics.PositionalNode> initial;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantNodeSource2(IEnumerable<Semantics.PositionalNode> initial) { this.initial = initial; }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx)
      {
        IEnumerable<Semantics.PositionalNode> initial = this.initial;

        return initial;
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with one statement child; it passes that statement's Result through unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SelectStatementsFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SelectStatementsFolder() { }

      /// <summary>
      /// The result is sacc.Result itself. No wrapping or copying is added, and ctx and p are not
      /// read.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return sacc.Result;
      }

      internal static readonly FoldClosures.SelectStatementsFolder Instance;
      static SelectStatementsFolder()
      {
        Instance = new global::Folding.FoldClosures.SelectStatementsFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with two expression children and an AssignOperator. It appends the first
    /// expression's sequence before the second's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AssignmentAppendFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,global::Vallavan.Syntax.AssignOperator,Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AssignmentAppendFolder() { }

      /// <summary>
      /// op has no effect on the result, so every AssignOperator folds the same way. For example,
      /// [x] and [y, z] give [x, y, z].
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e1acc, global::Vallavan.Syntax.AssignOperator op, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e2acc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(e1acc.Result, e2acc.Result);
      }

      internal static readonly FoldClosures.AssignmentAppendFolder Instance;
      static AssignmentAppendFolder()
      {
        Instance = new global::Folding.FoldClosures.AssignmentAppendFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Two-argument callback, with no positions array, that returns the expression's Result
    /// unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExpressionResultSelector() { }

      /// <summary>
      /// Returns eacc.Result as it is; ctx is not read.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc)
      {
        return eacc.Result;
      }

      internal static readonly FoldClosures.ExpressionResultSelector Instance;
      static ExpressionResultSelector()
      {
        Instance = new global::Folding.FoldClosures.ExpressionResultSelector();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with an expression and two statements. It appends the expression's sequence, then
    /// the first statement's, then the second's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IfElseFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IfElseFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> s1acc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> s2acc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        // The nested appends set the order: eacc and s1acc are joined first, then s2acc goes last.
        // For example, [x], [] and [y, z] give [x, y, z], because an empty part adds nothing.
        return global::Microsoft.FSharp.Collections.SeqModule.Append(global::Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, s1acc.Result), s2acc.Result);
      }

      internal static readonly FoldClosures.IfElseFolder Instance;
      static IfElseFolder()
      {
        Instance = new global::Folding.FoldClosures.IfElseFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with one expression and one statement; the expression's sequence comes before the
    /// statement's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConditionBodyFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConditionBodyFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, sacc.Result);
      }

      internal static readonly FoldClosures.ConditionBodyFolder Instance;
      static ConditionBodyFolder()
      {
        Instance = new global::Folding.FoldClosures.ConditionBodyFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with an expression, a Case and a CaseElse. It appends their Result sequences in
    /// that order.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SelectCaseFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.CaseElse, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SelectCaseFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>> cacc, Folded<Syntax.CaseElse, IEnumerable<Semantics.PositionalNode>> ceacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        // The inner append joins the expression and Case results, and the CaseElse result goes
        // last. For example, [s], [c1, c2] and [e] give [s, c1, c2, e].
        return global::Microsoft.FSharp.Collections.SeqModule.Append(global::Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, cacc.Result), ceacc.Result);
      }

      internal static readonly FoldClosures.SelectCaseFolder Instance;
      static SelectCaseFolder()
      {
        Instance = new global::Folding.FoldClosures.SelectCaseFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Joins two Case results, the first before the second, so the output keeps the order of the
    /// arguments.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CaseAppendFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CaseAppendFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>> c1acc, Folded<Syntax.Case, IEnumerable<Semantics.PositionalNode>> c2acc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(c1acc.Result, c2acc.Result);
      }

      internal static readonly FoldClosures.CaseAppendFolder Instance;
      static CaseAppendFolder()
      {
        Instance = new global::Folding.FoldClosures.CaseAppendFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Syntax;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Behaves the same as ConstantNodeSource2: it returns its captured sequence for any NodePath.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantNodeSequence2 : global::Microsoft.FSharp.Core.FSharpFunc<Semantics.NodePath, IEnumerable<Semantics.PositionalNode>>
    {
      /// <summary>
      /// Returned directly on each call, so all callers share the same sequence object.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<Semantics.PositionalNode> initial;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantNodeSequence2(IEnumerable<Semantics.PositionalNode> initial) { this.initial = initial; }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx)
      {
        IEnumerable<Semantics.PositionalNode> initial = this.initial;

        return initial;
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with one expression and one statement; it appends the expression's Result before
    /// the statement's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoopBodyFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LoopBodyFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, sacc.Result);
      }

      internal static readonly FoldClosures.LoopBodyFolder Instance;
      static LoopBodyFolder()
      {
        Instance = new global::Folding.FoldClosures.LoopBodyFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Syntax;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// A third class with the same behaviour: it returns the captured sequence for any NodePath and
    /// ignores the path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantNodeProvider : global::Microsoft.FSharp.Core.FSharpFunc<Semantics.NodePath, IEnumerable<Semantics.PositionalNode>>
    {
      /// <summary>
      /// Returned directly on each call, so all callers share the same sequence object.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<Semantics.PositionalNode> initial;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantNodeProvider(IEnumerable<Semantics.PositionalNode> initial) { this.initial = initial; }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx)
      {
        IEnumerable<Semantics.PositionalNode> initial = this.initial;

        return initial;
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with one statement and a positions array; like SelectStatementsFolder, it returns
    /// the statement's Result unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StatementResultSelector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StatementResultSelector() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return sacc.Result;
      }

      internal static readonly FoldClosures.StatementResultSelector Instance;
      static StatementResultSelector()
      {
        Instance = new global::Folding.FoldClosures.StatementResultSelector();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Callback with one expression and one statement; the expression's Result comes first, then
    /// the statement's.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionBodyFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExpressionBodyFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        return global::Microsoft.FSharp.Collections.SeqModule.Append(eacc.Result, sacc.Result);
      }

      internal static readonly FoldClosures.ExpressionBodyFolder Instance;
      static ExpressionBodyFolder()
      {
        Instance = new global::Folding.FoldClosures.ExpressionBodyFolder();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// Takes the statement before the expression and keeps that order in the output: the
    /// statement's Result comes first.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StatementExpressionFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StatementExpressionFolder() { }

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> eacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        // For example, a statement result of [s] and an expression result of [e1, e2] give [s, e1,
        // e2].
        return global::Microsoft.FSharp.Collections.SeqModule.Append(sacc.Result, eacc.Result);
      }

      internal static readonly FoldClosures.StatementExpressionFolder Instance;
      static StatementExpressionFolder()
      {
        Instance = new global::Folding.FoldClosures.StatementExpressionFolder();
      }
    }
  }
}

namespace Folding
{
  using Microsoft.FSharp.Core;
  using Vallavan.Folder;
  using Vallavan.Syntax;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Linq;

  internal static partial class FoldClosures
  {
    /// <summary>
    /// First stage of a seven-argument callback. OptimizedClosures.FSharpFunc takes at most five
    /// arguments, so this stage receives the path, three expression results and the direction. It
    /// returns a ForLoopFolder that waits for the statement result and the positions.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ForLoopFolderFactory : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.ForDirection, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ForLoopFolderFactory() { }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override FSharpFunc<Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>, FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>> Invoke(Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e1acc, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e2acc, ForDirection d, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e3acc)
      {
        // Nothing is appended yet. The arguments are stored in the returned closure and used only
        // when it is called with sacc and p.
        return new FoldClosures.ForLoopFolder(this, ctx, e1acc, e2acc, d, e3acc);
      }

      /// <summary>
      /// Shared single instance; each call to it creates a new ForLoopFolder, so the state lives in
      /// those objects and not in this one.
      /// </summary>
      internal static readonly FoldClosures.ForLoopFolderFactory Instance;
      static ForLoopFolderFactory()
      {
        Instance = new global::Folding.FoldClosures.ForLoopFolderFactory();
      }
    }
  }
}

namespace Folding
{
  using Vallavan.Folder;
  using Vallavan.Syntax;
  using System.Collections.Generic;
  using System.Linq;

  internal static partial class FoldClosures
  {
    [global::System.Serializable]
    internal sealed class ForLoopFolder : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// The stage that created this closure, passed in by ForLoopFolderFactory.Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Folding.FoldClosures.ForLoopFolderFactory Factory;
      /// <summary>
      /// Arguments of the first stage, captured by the constructor and fixed for the life of this
      /// closure.
      /// </summary>
      public global::Vallavan.Semantics.NodePath ctx;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> e1acc;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> e2acc;
      public global::Vallavan.Syntax.ForDirection d;
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> e3acc;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ForLoopFolder(FoldClosures.ForLoopFolderFactory factory, Semantics.NodePath ctx, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e1acc, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e2acc, ForDirection d, Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e3acc)
      {
        this.Factory = factory;
        this.ctx = ctx;
        this.e1acc = e1acc;
        this.e2acc = e2acc;
        this.d = d;
        this.e3acc = e3acc;
      }

      /// <summary>
      /// Second stage of the for-loop callback. It appends e1acc, e2acc and e3acc, then sacc. For
      /// example, [a], [b], [] and [c, d] give [a, b, c, d]. The result depends only on these four
      /// sequences.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Folded<Syntax.Statement, IEnumerable<Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Syntax.Position> p)
      {
        Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e1acc = this.e1acc;
        Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e2acc = this.e2acc;
        Folded<Syntax.Expression, IEnumerable<Semantics.PositionalNode>> e3acc = this.e3acc;

        // The innermost append joins e1acc and e2acc first, then e3acc is added, and the
        // statement's Result goes last. The whole chain stays lazy until it is enumerated.
        return global::Microsoft.FSharp.Collections.SeqModule.Append(global::Microsoft.FSharp.Collections.SeqModule.Append(global::Microsoft.FSharp.Collections.SeqModule.Append(e1acc.Result, e2acc.Result), e3acc.Result), sacc.Result);
      }
    }
  }
}
