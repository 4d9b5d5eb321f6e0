/*
 * Builds the position lists that go with folded procedure and parameter nodes, and passes each
 * list with its child nodes to PositionFolder.SpanningNodes. For a procedure, BodyPositionSequence
 * lazily yields the positions of the header's folded nodes, then those of the body's nodes, then
 * the procedure's own positions, while the child list is the header nodes followed by the cny list
 * of the body's first node. ProcedurePositionSequence runs on demand and pairs the parameter
 * declaration's folded nodes with AnnotationPositionSequence, which yields each annotation's
 * positions, the scope's positions, the return type's positions when present, and then its own
 * array. Both sequence classes are resumable state machines on FSharp.Core's
 * GeneratedSequenceBase: State records where the next GenerateNext call resumes, and Close
 * disposes whichever inner enumerators are still open.
 */
namespace Folding {
  internal static partial class FoldClosures {
    /// <summary>
    /// A deferred step: the constructor only stores the folded inputs, and positions and child
    /// nodes are built only when Invoke is called with unit, so a caller can hold this object
    /// without running any enumeration.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedurePositionSequence : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
      /// <summary>
      /// Path of the node being folded, passed unchanged to SpanningNodes.
      /// </summary>
      public global::Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// Its Source, the annotation list, supplies the first positions in the sequence built by
      /// Invoke.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annos;
      /// <summary>
      /// Stored from the constructor's ps argument; its positions come after all annotation
      /// positions.
      /// </summary>
      public global::Vallavan.Syntax.ProcedureScope Scope;
      /// <summary>
      /// Its Result is the child node list handed to SpanningNodes.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pdacc;
      /// <summary>
      /// Its Source is an F# option; None is null at run time and means no return type positions
      /// are yielded.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> rtoacc;
      /// <summary>
      /// Yielded last, after every annotation, scope and return type position.
      /// </summary>
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;
      
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcedurePositionSequence(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annos, global::Vallavan.Syntax.ProcedureScope ps, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pdacc, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> rtoacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        this.ctx = ctx;
        this.annos = annos;
        this.Scope = ps;
        this.pdacc = pdacc;
        this.rtoacc = rtoacc;
        this.Positions = p;
      }
      
      /// <summary>
      /// The unit argument is ignored. A new AnnotationPositionSequence is built each time, so
      /// every call gets its own enumeration state rather than sharing one.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        global::Vallavan.Semantics.NodePath context = this.ctx;
        global::Vallavan.Semantics.NodePath c = context;
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annotations = this.annos;
        global::Vallavan.Syntax.ProcedureScope procedureScope = this.Scope;
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> returnType = this.rtoacc;
        global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p = this.Positions;
        // State 0 is the default branch of GenerateNext, which opens the annotation enumerator on
        // the first call.
        int num = 0;
        // The current item starts as the default Position and is only read after GenerateNext has
        // yielded something.
        global::Vallavan.Syntax.Position position = default(global::Vallavan.Syntax.Position);
        // Example: annotations with positions [a] and [b, c], a scope reporting [s], no return
        // type and Positions [p] give the order a, b, c, s, p, paired with the parameter
        // declaration's folded nodes as children.
        return global::Helpers.PositionFolder.SpanningNodes(c, new FoldClosures.AnnotationPositionSequence(annotations, procedureScope, returnType, p, null, null, null, null, num, position), this.pdacc.Result);
      }
    }
    
    /// <summary>
    /// Lazy sequence of positions in four stages: each annotation's positions in list order, the
    /// scope's positions, the return type's positions when there is one, then the Positions array.
    /// State values: 0 start, 1 to 3 annotations, 4 and 5 scope, 6 and 7 return type, 8 handing
    /// over Positions, 9 finished.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Serializable]
    internal sealed class AnnotationPositionSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Syntax.Position> {
      /// <summary>
      /// Source is enumerated as a sequence of Annotation, and each annotation's Positions is
      /// enumerated in turn.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annos;
      public global::Vallavan.Syntax.ProcedureScope Scope;
      /// <summary>
      /// Its Source option is checked for null only after the scope stage ends.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> rtoacc;
      /// <summary>
      /// Not enumerated here; it is handed to the caller through next.
      /// </summary>
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;
      /// <summary>
      /// Outer enumerator over the annotation list; open in states 1 to 3 and disposed when the
      /// annotations run out or on Close.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation> @enum;
      /// <summary>
      /// Inner enumerator over the current annotation's positions; open in states 2 and 3 and
      /// replaced for each annotation.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum0;
      /// <summary>
      /// Enumerator over the scope positions; open in states 4 and 5.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum1;
      /// <summary>
      /// Enumerator over the return type positions; open in states 6 and 7 and never opened when
      /// the return type is None.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum2;
      /// <summary>
      /// Where the next GenerateNext call resumes; each yield stores its resume state before
      /// returning 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int State;
      /// <summary>
      /// Last yielded position, exposed through LastGenerated and reset to default when the
      /// sequence finishes or is closed.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Syntax.Position current;
      
      /// <summary>
      /// Every field comes from an argument, so an instance can start at any state; Invoke and
      /// GetFreshEnumerator both pass state 0 and null enumerators.
      /// </summary>
      public AnnotationPositionSequence(global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annos, global::Vallavan.Syntax.ProcedureScope ps, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> rtoacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum0, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum1, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum2, int pc, global::Vallavan.Syntax.Position current) {
        this.annos = annos;
        this.Scope = ps;
        this.rtoacc = rtoacc;
        this.Positions = p;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.enum1 = enum1;
        this.enum2 = enum2;
        this.State = pc;
        this.current = current;
      }
      
      /// <summary>
      /// Follows the GeneratedSequenceBase contract: return 1 after storing a new current, 2 after
      /// putting a sequence in next for the caller to drain, 0 when done. Each case resumes the
      /// stage recorded in State and falls through to the next stage when that one is exhausted.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        switch (this.State) {
          // Resuming at 1 closes the annotation enumerator and moves to the scope stage.
          case 1:
            return this.AfterAnnotations(ref next);
          case 2:
            this.EndAnnotation();
            return this.NextAnnotationPosition(false) ? 1 : this.AfterAnnotations(ref next);
          // Resumes inside the current annotation's positions after a yield; when they run out,
          // later annotations are tried before the scope stage starts.
          case 3:
            return this.NextAnnotationPosition(true) ? 1 : this.AfterAnnotations(ref next);
          case 4:
            return this.AfterScopePositions(ref next);
          case 5:
            return this.NextScopePosition() ? 1 : this.AfterScopePositions(ref next);
          case 6:
            return this.AfterReturnTypePositions(ref next);
          case 7:
            return this.NextReturnTypePosition() ? 1 : this.AfterReturnTypePositions(ref next);
          // Reached after the caller has drained Positions from next; moving to 9 makes later
          // calls return 0.
          case 8:
            this.State = 9;
            return this.Finish();
          case 9:
            return this.Finish();
          // First call: annos.Source is read as a sequence of annotations and the outer enumerator
          // opened before any inner one. Example: an empty annotation list makes
          // NextAnnotationPosition return false at once, so the first position yielded comes from
          // the scope.
          default:
            this.@enum = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Annotation>)(this.annos.Source)).GetEnumerator();
            this.State = 1;
            return this.NextAnnotationPosition(false) ? 1 : this.AfterAnnotations(ref next);
        }
      }
      
      /// <summary>
      /// Returns true after yielding one position with resume state 3, false when the annotation
      /// list is exhausted. With resumeInner false it goes straight to the next annotation;
      /// annotations with no positions are passed over inside the loop, each inner enumerator
      /// disposed before the next is opened, so at most one inner enumerator is open at a time.
      /// </summary>
      private bool NextAnnotationPosition(bool resumeInner) {
        while (true) {
          if (resumeInner) {
            if (this.enum0.MoveNext()) {
              global::Vallavan.Syntax.Position p = this.enum0.Current;
              this.State = 3;
              this.current = p;
              return true;
            }
            // Disposes the finished inner enumerator and leaves state 1, so if the outer MoveNext
            // then throws, Close disposes only the outer enumerator.
            this.EndAnnotation();
          }
          if (!this.@enum.MoveNext()) {
            return false;
          }
          global::Vallavan.Syntax.Annotation anno = this.@enum.Current;
          // The annotation's Positions is read as a sequence of Position, and its enumerator
          // becomes the inner one.
          this.enum0 = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position>)(object)anno.Positions).GetEnumerator();
          // State 2 marks that enum0 is open, so Close disposes it even if the first MoveNext on
          // it throws.
          this.State = 2;
          resumeInner = true;
        }
      }
      
      /// <summary>
      /// Sets state 1 before disposing, so if Dispose throws, Close does not dispose enum0 again
      /// but still disposes the outer enumerator; the field is then cleared so it never holds a
      /// disposed enumerator.
      /// </summary>
      private void EndAnnotation() {
        this.State = 1;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum0);
        this.enum0 = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>);
      }
      
      /// <summary>
      /// Ends the annotation stage and opens the scope stage. State goes to 9 before the dispose so
      /// a Dispose that throws is not repeated by Close, then to 4 once enum1 is open.
      /// </summary>
      private int AfterAnnotations(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 9;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation>>(this.@enum);
        this.@enum = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation>);
        // The positions for Scope are whatever Extensions.ScopePositions returns,
        // read as a sequence of Position.
        this.enum1 = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position>)(object)global::Vallavan.Syntax.Extensions.ScopePositions(this.Scope)).GetEnumerator();
        this.State = 4;
        return this.NextScopePosition() ? 1 : this.AfterScopePositions(ref next);
      }
      
      /// <summary>
      /// Yields one scope position with resume state 5, or returns false so the caller moves to the
      /// next stage.
      /// </summary>
      private bool NextScopePosition() {
        if (this.enum1.MoveNext()) {
          global::Vallavan.Syntax.Position p = this.enum1.Current;
          this.State = 5;
          this.current = p;
          return true;
        }
        return false;
      }
      
      /// <summary>
      /// Closes the scope stage, then picks the next stage from rtoacc.Source: None, which is null
      /// at run time, jumps straight to the Positions array; Some opens enum2 over
      /// ReturnTypePositions of the wrapped value.
      /// </summary>
      private int AfterScopePositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 9;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum1);
        this.enum1 = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>);
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType> option = this.rtoacc.Source;
        if ((object)option == null) {
          return this.YieldOwnPositions(ref next);
        }
        this.enum2 = ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position>)(object)global::Vallavan.Syntax.Extensions.ReturnTypePositions(option.Value)).GetEnumerator();
        this.State = 6;
        return this.NextReturnTypePosition() ? 1 : this.AfterReturnTypePositions(ref next);
      }
      
      /// <summary>
      /// Same pattern as the scope stage, resuming at state 7.
      /// </summary>
      private bool NextReturnTypePosition() {
        if (this.enum2.MoveNext()) {
          global::Vallavan.Syntax.Position p = this.enum2.Current;
          this.State = 7;
          this.current = p;
          return true;
        }
        return false;
      }
      
      /// <summary>
      /// Disposes the return type enumerator, with state 9 set first for the same reason as in the
      /// other stages, and hands over the Positions array.
      /// </summary>
      private int AfterReturnTypePositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 9;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum2);
        this.enum2 = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>);
        return this.YieldOwnPositions(ref next);
      }
      
      /// <summary>
      /// Returns 2 with next set to Positions, so the caller yields those positions itself; state 8
      /// makes the following GenerateNext call finish. An empty Positions array adds nothing to the
      /// output.
      /// </summary>
      private int YieldOwnPositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 8;
        next = this.Positions;
        return 2;
      }
      
      /// <summary>
      /// Clears current and returns 0, the end signal; states 8 and 9 both end here, so calls after
      /// the end keep returning 0.
      /// </summary>
      private int Finish() {
        this.current = default(global::Vallavan.Syntax.Position);
        return 0;
      }
      
      /// <summary>
      /// Disposes whatever enumerators the current state holds, innermost first, and ends in state
      /// 9. Each case sets the next state before disposing, so a Dispose that throws is not
      /// retried; the exception is kept, the loop runs again from the new state, and the last one
      /// caught is rethrown after all cleanup.
      /// </summary>
      public override void Close() {
        global::System.Exception pendingError = null;
        while (this.State != 9) {
          try {
            switch (this.State) {
              case 6:
              case 7:
                this.State = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum2);
                break;
              case 4:
              case 5:
                this.State = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum1);
                break;
              case 2:
              case 3:
                // State 1 is set before the inner dispose so that, if that Dispose throws, the
                // next pass of the loop still disposes the outer annotation enumerator.
                this.State = 1;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum0);
                this.State = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation>>(this.@enum);
                break;
              case 1:
                this.State = 9;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Annotation>>(this.@enum);
                break;
            }
            // Also covers states 0 and 8, which hold no enumerator, and marks the sequence
            // finished after any case.
            this.State = 9;
            this.current = default(global::Vallavan.Syntax.Position);
          }
          catch (global::System.Exception ex) {
            // The object inside a RuntimeWrappedException is kept rather than the wrapper itself.
            object wrapped = (ex is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
            pendingError = (global::System.Exception)wrapped;
          }
        }
        
        if (pendingError != null) {
          throw pendingError;
        }
      }
      
      /// <summary>
      /// True in states 1 to 7, where at least one enumerator is open and Close has work to do;
      /// false at 0, 8 and 9.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.State) {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7: {
              return true;
            }
            default: {
              return false;
            }
          }
        }
      }
      
      /// <summary>
      /// The value read after GenerateNext returns 1.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Syntax.Position LastGenerated {
        get {
          return this.current;
        }
      }
      
      /// <summary>
      /// Returns a new instance at state 0 over the same captured inputs and leaves this instance's
      /// state untouched, so each enumeration starts again from the first annotation.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> GetFreshEnumerator() {
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annotations = this.annos;
        global::Vallavan.Syntax.ProcedureScope procedureScope = this.Scope;
        global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> returnType = this.rtoacc;
        global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions = this.Positions;
        int pc = 0;
        global::Vallavan.Syntax.Position position = default(global::Vallavan.Syntax.Position);
        return new FoldClosures.AnnotationPositionSequence(annotations, procedureScope, returnType, positions, null, null, null, null, pc, position);
      }
    }
    
    /// <summary>
    /// Fold step for a whole procedure, combining the folded header with the optional folded body:
    /// positions come from BodyPositionSequence, and child nodes are the header nodes followed by
    /// the cny list of the body's first node.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ProcedurePositionCollector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.ProcedureDeclaration, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
      /// <summary>
      /// Shared instance set by the static constructor; the class has no instance fields, so one
      /// object serves every call.
      /// </summary>
      internal static readonly FoldClosures.ProcedurePositionCollector Instance;
      
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcedurePositionCollector() {
      }
      
      /// <summary>
      /// Builds the lazy position sequence first, then the child list. Example: header nodes [h1,
      /// h2], a body whose first result node has cny [b1], and p = [q] give children h1, h2, b1 and
      /// positions from the header nodes, then all body nodes, then q.
      /// </summary>
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.ProcedureDeclaration node, global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> phacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> pbaccOpt, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        int state = 0;
        global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> positions = new FoldClosures.BodyPositionSequence(phacc, pbaccOpt, p, null, null, state, default(global::Vallavan.Syntax.Position));
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Semantics.PositionalNode> bodyNodes;
        // A None body is null at run time, and such a procedure gets no body children.
        if ((object)pbaccOpt == null)
          bodyNodes = global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Semantics.PositionalNode>.Empty;
        else {
          global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> body = pbaccOpt.Value;
          // Seq.head throws on an empty sequence, so this line fails if a present body folds to no
          // nodes; only the first node's cny list becomes children, although the position sequence
          // reads every body node.
          bodyNodes = global::Microsoft.FSharp.Collections.SeqModule.Head<global::Vallavan.Semantics.PositionalNode>(body.Result).cny;
        }
        // Seq.append is lazy, so neither the header nor the body results are enumerated until
        // SpanningNodes reads the child sequence.
        return global::Helpers.PositionFolder.SpanningNodes(ctx, positions, global::Microsoft.FSharp.Collections.SeqModule.Append<global::Vallavan.Semantics.PositionalNode>(phacc.Result, ((global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>)(bodyNodes))));
      }
      
      static ProcedurePositionCollector() {
        Instance = new FoldClosures.ProcedurePositionCollector();
      }
    }
    
    /// <summary>
    /// Lazy sequence of positions in three stages: those PositionalNode.Positions reports for the
    /// header's folded nodes, then for the body's folded nodes when there is a body, then the
    /// Positions array. States: 0 start, 1 and 2 header, 3 and 4 body, 5 handing over Positions, 6
    /// finished.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Serializable]
    internal sealed class BodyPositionSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Syntax.Position> {
      /// <summary>
      /// Only Result, the header's folded nodes, is read.
      /// </summary>
      public global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> phacc;
      /// <summary>
      /// None (null) skips the body stage entirely.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> pbaccOpt;
      /// <summary>
      /// The procedure's own positions, handed over last through next.
      /// </summary>
      public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;
      /// <summary>
      /// Enumerator over the header positions, open in states 1 and 2.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> @enum;
      /// <summary>
      /// Enumerator over the body positions, open in states 3 and 4.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum0;
      /// <summary>
      /// Resume point for GenerateNext, using the numbering given on the class.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int State;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Syntax.Position current;
      
      /// <summary>
      /// ProcedurePositionCollector.Invoke and GetFreshEnumerator both start it at state 0 with
      /// null enumerators.
      /// </summary>
      public BodyPositionSequence(global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> phacc, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> pbaccOpt, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> @enum, global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> enum0, int pc, global::Vallavan.Syntax.Position current) {
        this.phacc = phacc;
        this.pbaccOpt = pbaccOpt;
        this.Positions = p;
        this.@enum = @enum;
        this.enum0 = enum0;
        this.State = pc;
        this.current = current;
      }
      
      /// <summary>
      /// Same return protocol as AnnotationPositionSequence: 1 for a new current, 2 for a sequence
      /// placed in next, 0 at the end.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        switch (this.State) {
          case 1:
            return this.AfterHeaderPositions(ref next);
          case 2:
            return this.NextHeaderPosition() ? 1 : this.AfterHeaderPositions(ref next);
          case 3:
            return this.AfterBodyPositions(ref next);
          // Resumes the body positions after a yield.
          case 4:
            return this.NextBodyPosition() ? 1 : this.AfterBodyPositions(ref next);
          // Positions has been drained by the caller, so the sequence moves to its finished state.
          case 5:
            this.State = 6;
            return this.Finish();
          case 6:
            return this.Finish();
          // First call opens the header enumerator. Example: a header that reports no positions
          // moves on to the body stage within the same call.
          default:
            this.@enum = global::Vallavan.Semantics.PositionalNode.Positions(this.phacc.Result).GetEnumerator();
            this.State = 1;
            return this.NextHeaderPosition() ? 1 : this.AfterHeaderPositions(ref next);
        }
      }
      
      /// <summary>
      /// Yields one header position with resume state 2.
      /// </summary>
      private bool NextHeaderPosition() {
        if (this.@enum.MoveNext()) {
          global::Vallavan.Syntax.Position p = this.@enum.Current;
          this.State = 2;
          this.current = p;
          return true;
        }
        return false;
      }
      
      /// <summary>
      /// State 6 is set before disposing so a Dispose that throws is not retried by Close. Without
      /// a body the Positions array follows at once; otherwise enum0 is opened over the body's
      /// positions and state becomes 3.
      /// </summary>
      private int AfterHeaderPositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 6;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.@enum);
        this.@enum = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>);
        if ((object)this.pbaccOpt == null) {
          return this.YieldOwnPositions(ref next);
        }
        global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> body = this.pbaccOpt.Value;
        this.enum0 = global::Vallavan.Semantics.PositionalNode.Positions(body.Result).GetEnumerator();
        this.State = 3;
        return this.NextBodyPosition() ? 1 : this.AfterBodyPositions(ref next);
      }
      
      /// <summary>
      /// Yields one body position with resume state 4.
      /// </summary>
      private bool NextBodyPosition() {
        if (this.enum0.MoveNext()) {
          global::Vallavan.Syntax.Position p = this.enum0.Current;
          this.State = 4;
          this.current = p;
          return true;
        }
        return false;
      }
      
      /// <summary>
      /// Disposes the body enumerator, with state 6 set first, then hands over Positions.
      /// </summary>
      private int AfterBodyPositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 6;
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum0);
        this.enum0 = default(global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>);
        return this.YieldOwnPositions(ref next);
      }
      
      /// <summary>
      /// Returns 2 with next set to Positions; state 5 makes the following call finish.
      /// </summary>
      private int YieldOwnPositions(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> next) {
        this.State = 5;
        next = this.Positions;
        return 2;
      }
      
      /// <summary>
      /// Returns 0 and clears current; states 5 and 6 both end here, so calls after the end keep
      /// returning 0.
      /// </summary>
      private int Finish() {
        this.current = default(global::Vallavan.Syntax.Position);
        return 0;
      }
      
      /// <summary>
      /// Disposes the open enumerator for the current state, with state 6 set before the Dispose so
      /// it runs once; a thrown exception is kept and rethrown after the loop. The header
      /// enumerator is disposed before the body one is opened, so at most one is open and a single
      /// pass reaches state 6.
      /// </summary>
      public override void Close() {
        global::System.Exception pendingError = null;
        while (this.State != 6) {
          try {
            switch (this.State) {
              case 3:
              case 4:
                this.State = 6;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.enum0);
                break;
              case 1:
              case 2:
                this.State = 6;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position>>(this.@enum);
                break;
            }
            // Also handles states 0 and 5, which hold no enumerator.
            this.State = 6;
            this.current = default(global::Vallavan.Syntax.Position);
          }
          catch (global::System.Exception ex) {
            object wrapped = (ex is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
            pendingError = (global::System.Exception)wrapped;
          }
        }
        
        if (pendingError != null) {
          throw pendingError;
        }
      }
      
      /// <summary>
      /// True only in states 1 to 4, the ones holding an open enumerator.
      /// </summary>
      public override bool CheckClose {
        get {
          switch (this.State) {
            case 1:
            case 2:
            case 3:
            case 4: {
              return true;
            }
            default: {
              return false;
            }
          }
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::Vallavan.Syntax.Position LastGenerated {
        get {
          return this.current;
        }
      }
      
      /// <summary>
      /// New instance at state 0 over the same header, body and Positions, so each enumeration
      /// starts from the first header position.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Syntax.Position> GetFreshEnumerator() {
        global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::Vallavan.Syntax.ProcedureScope, global::Vallavan.Syntax.Identifier, global::Vallavan.Syntax.ParameterDeclaration, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> header = this.phacc;
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>, global::Vallavan.Syntax.Statement, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>> body = this.pbaccOpt;
        global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> positions = this.Positions;
        int pc = 0;
        global::Vallavan.Syntax.Position position = default(global::Vallavan.Syntax.Position);
        return new FoldClosures.BodyPositionSequence(header, body, positions, null, null, pc, position);
      }
    }
    
    /// <summary>
    /// Fold step for a parameter. Positions come from the annotations and p through
    /// AnnotationPositionSequence2, and the node list passed on is the one folded from the nested
    /// parameter declaration.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ParameterPositionCollector : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> {
      /// <summary>
      /// Single shared instance from the static constructor; with no instance fields, one object
      /// serves every call.
      /// </summary>
      internal static readonly FoldClosures.ParameterPositionCollector Instance;
      
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ParameterPositionCollector() {
      }
      
      public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> annos, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration, global::System.Collections.Generic.IEnumerable<global::Vallavan.Semantics.PositionalNode>> pdacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
        global::Vallavan.Semantics.NodePath context = ctx;
        int pc = 0;
        global::System.Collections.Generic.IEnumerable<global::Vallavan.Syntax.Position> positions = new FoldClosures.AnnotationPositionSequence2(annos, p, null, null, pc, default(global::Vallavan.Syntax.Position));
        // The nodes folded from the nested parameter declaration are passed on as child nodes.
        return global::Helpers.PositionFolder.SpanningNodes(context, positions, pdacc.Result);
      }
      
      static ParameterPositionCollector() {
        Instance = new FoldClosures.ParameterPositionCollector();
      }
    }
  }
}
