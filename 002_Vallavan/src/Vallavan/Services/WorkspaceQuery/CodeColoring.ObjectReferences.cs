/*
 * Supplies the function objects that a fold over the syntax tree uses to turn each node into a
 * stream of colored code tokens, with each object taking the node's folded children and its source
 * positions. Most selectors pass on the result already folded for one child, while the sequence
 * classes stitch child token streams together with punctuation or keyword tokens placed at the
 * node's positions. The sequence classes are hand-driven state machines on the F#
 * GeneratedSequenceBase: the integer pc records how far the stream has got, and GenerateNext
 * returns 0 to stop, 1 to yield current, or 2 to continue with another sequence. Each stateless
 * class exposes one shared Instance, and every factory starts a new state machine at pc 0 with no
 * enumerator, so tokens are produced only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// Closure over an object reference node whose children have already been folded; applied
        /// to positions, it returns the folded tokens of the property and enum value pair.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceColoringThunk : FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            public ColoringOwner Owner;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            /// <summary>
            /// Folded pair of property and enum value; its Result is what Invoke hands back.
            /// </summary>
            public Folded<Tuple<Property, EnumValue>, IEnumerable<CodeToken>> bacc;

            internal ObjectReferenceColoringThunk(
                ColoringOwner owner,
                NodePath ctx,
                int id,
                string name,
                ObjectReference oref,
                Folded<Tuple<Property, EnumValue>, IEnumerable<CodeToken>> bacc)
            {
                Owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.bacc = bacc;
            }

            /// <summary>
            /// The tokens come entirely from the folded pair, whatever positions are passed.
            /// </summary>
            public override IEnumerable<CodeToken> Invoke(ImmutableArray<Position> p)
            {
                return bacc.Result;
            }
        }

        /// <summary>
        /// Stateless selector for a node made of a context path, a name and one folded property;
        /// its four-argument Invoke lets a caller pass all arguments in one call instead of
        /// currying.
        /// </summary>
        [Serializable]
        internal sealed class PropertyResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal PropertyResultSelector2()
            {
            }

            /// <summary>
            /// Returns the folded property's tokens; the path, name and positions add nothing to
            /// the output.
            /// </summary>
            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                string name,
                Folded<Property, IEnumerable<CodeToken>> pracc,
                ImmutableArray<Position> p)
            {
                return pracc.Result;
            }

            /// <summary>
            /// One shared instance suffices because the selector holds no state.
            /// </summary>
            internal static readonly PropertyResultSelector2 Instance = new PropertyResultSelector2();
        }

        /// <summary>
        /// Same shape as the other selectors plus an object reference; the result still comes only
        /// from the folded property.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal ObjectReferenceResultSelector()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                string name,
                ObjectReference oref,
                Folded<Property, IEnumerable<CodeToken>> pracc,
                ImmutableArray<Position> p)
            {
                // No token is produced for the object reference or the positions here.
                return pracc.Result;
            }

            internal static readonly ObjectReferenceResultSelector Instance = new ObjectReferenceResultSelector();
        }

        /// <summary>
        /// Selector for a node carrying an integer id and a name alongside its folded property.
        /// </summary>
        [Serializable]
        internal sealed class IdentifiedResultSelector : OptimizedClosures.FSharpFunc<NodePath, int, string, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal IdentifiedResultSelector()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                int id,
                string name,
                Folded<Property, IEnumerable<CodeToken>> pracc,
                ImmutableArray<Position> p)
            {
                // Neither id nor name produces a token; only the property's folded tokens are
                // returned.
                return pracc.Result;
            }

            internal static readonly IdentifiedResultSelector Instance = new IdentifiedResultSelector();
        }

        /// <summary>
        /// Takes the five node values and returns a closure that still waits for the positions, so
        /// the positions can be supplied later as a separate step.
        /// </summary>
        [Serializable]
        internal sealed class IdentifiedPartialApplication : OptimizedClosures.FSharpFunc<NodePath, int, string, ObjectReference, Folded<Property, IEnumerable<CodeToken>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>>
        {
            internal IdentifiedPartialApplication()
            {
            }

            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>> Invoke(
                NodePath ctx,
                int id,
                string name,
                ObjectReference oref,
                Folded<Property, IEnumerable<CodeToken>> pracc)
            {
                // Passing this lets the closure keep a link to the factory that made it.
                return new IdentifiedPartialClosure(this, ctx, id, name, oref, pracc);
            }

            internal static readonly IdentifiedPartialApplication Instance = new IdentifiedPartialApplication();
        }

        /// <summary>
        /// Closure produced by IdentifiedPartialApplication; it holds the captured node values
        /// until positions are supplied.
        /// </summary>
        [Serializable]
        internal sealed class IdentifiedPartialClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            public IdentifiedPartialApplication Factory;
            public NodePath ctx;
            public int id;
            public string name;
            public ObjectReference oref;
            public Folded<Property, IEnumerable<CodeToken>> pracc;

            internal IdentifiedPartialClosure(
                IdentifiedPartialApplication factory,
                NodePath ctx,
                int id,
                string name,
                ObjectReference oref,
                Folded<Property, IEnumerable<CodeToken>> pracc)
            {
                Factory = factory;
                this.ctx = ctx;
                this.id = id;
                this.name = name;
                this.oref = oref;
                this.pracc = pracc;
            }

            /// <summary>
            /// Applying positions yields the captured property's folded tokens, the same result
            /// IdentifiedResultSelector gives for the same node.
            /// </summary>
            public override IEnumerable<CodeToken> Invoke(ImmutableArray<Position> p)
            {
                return pracc.Result;
            }
        }

        /// <summary>
        /// Selector for a named node, with the same shape and result as PropertyResultSelector2.
        /// </summary>
        [Serializable]
        internal sealed class NamedResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Property, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal NamedResultSelector()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                string name,
                Folded<Property, IEnumerable<CodeToken>> pracc,
                ImmutableArray<Position> p)
            {
                return pracc.Result;
            }

            internal static readonly NamedResultSelector Instance = new NamedResultSelector();
        }

        /// <summary>
        /// Joins the folded tokens of a property with those of a .NET assembly into one stream.
        /// </summary>
        [Serializable]
        internal sealed class AssemblyAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Property, IEnumerable<CodeToken>>, Folded<DotNetAssembly, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
        {
            internal AssemblyAppender()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                Folded<Property, IEnumerable<CodeToken>> pacc,
                Folded<DotNetAssembly, IEnumerable<CodeToken>> dnaacc)
            {
                // Property tokens come first, then assembly tokens; Concat is deferred, so neither
                // result is enumerated until the joined stream is.
                return pacc.Result.Concat(dnaacc.Result);
            }

            internal static readonly AssemblyAppender Instance = new AssemblyAppender();
        }

        /// <summary>
        /// Selector for a node whose child is a folded tuple of property and assembly.
        /// </summary>
        [Serializable]
        internal sealed class TupleResultSelector : OptimizedClosures.FSharpFunc<NodePath, string, Folded<Tuple<Property, DotNetAssembly>, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal TupleResultSelector()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath ctx,
                string name,
                Folded<Tuple<Property, DotNetAssembly>, IEnumerable<CodeToken>> bacc,
                ImmutableArray<Position> p)
            {
                // Only the tuple's folded tokens are returned.
                return bacc.Result;
            }

            internal static readonly TupleResultSelector Instance = new TupleResultSelector();
        }

        /// <summary>
        /// Builds the token stream for a node that joins two statements.
        /// </summary>
        [Serializable]
        internal sealed class StatementPairSequenceFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<CodeToken>>, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal StatementPairSequenceFactory()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath _arg1,
                Folded<Statement, IEnumerable<CodeToken>> s1,
                Folded<Statement, IEnumerable<CodeToken>> s2,
                ImmutableArray<Position> p)
            {
                // A new state machine starts at pc 0 with no enumerator and no current token, so
                // nothing runs until it is enumerated.
                return new StatementPairSequence(s1, s2, p, null, 0, null);
            }

            internal static readonly StatementPairSequenceFactory Instance = new StatementPairSequenceFactory();
        }

        // Yields the tokens of the first statement, a semicolon, then the tokens of the second statement.
        [Serializable]
        internal sealed class StatementPairSequence : GeneratedSequenceBase<CodeToken>
        {
            /// <summary>
            /// Folded tokens of the statement before the semicolon.
            /// </summary>
            public Folded<Statement, IEnumerable<CodeToken>> FirstStatement;
            /// <summary>
            /// Folded tokens of the statement after the semicolon; handed over whole by a goto
            /// rather than walked here.
            /// </summary>
            public Folded<Statement, IEnumerable<CodeToken>> SecondStatement;
            /// <summary>
            /// Source positions of the node; the semicolon is placed at the first one, so the array
            /// must hold at least one element.
            /// </summary>
            public ImmutableArray<Position> Positions;
            /// <summary>
            /// Live enumerator over the first statement's tokens while pc is 1 or 2, null
            /// otherwise.
            /// </summary>
            public IEnumerator<CodeToken> enumerator;
            /// <summary>
            /// State: 0 start, 1 and 2 walking the first statement, 3 semicolon yielded, 4 after
            /// the goto to the second statement, 5 finished.
            /// </summary>
            public int pc;
            public CodeToken current;

            public StatementPairSequence(
                Folded<Statement, IEnumerable<CodeToken>> firstStatement,
                Folded<Statement, IEnumerable<CodeToken>> secondStatement,
                ImmutableArray<Position> positions,
                IEnumerator<CodeToken> enumerator,
                int pc,
                CodeToken current)
            {
                FirstStatement = firstStatement;
                SecondStatement = secondStatement;
                Positions = positions;
                this.enumerator = enumerator;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// For first tokens a, b and second tokens c, successive calls yield a, b, the
            /// semicolon, then return 2 with next set to the stream holding c, and the base class
            /// takes over for c before calling again to stop.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<CodeToken> next)
            {
                bool enumerate;
                switch (pc)
                {
                    // With pc 1 the first statement is not advanced again; control falls straight
                    // to disposing it and yielding the semicolon.
                    case 1:
                        enumerate = false;
                        break;
                    case 2:
                        enumerate = true;
                        break;
                    // The semicolon has been yielded; returning 2 asks the base class to continue
                    // with the second statement's tokens.
                    case 3:
                        pc = 4;
                        next = SecondStatement.Result;
                        return 2;
                    // Reached after the second statement's stream ends; the sequence is complete.
                    case 4:
                        pc = 5;
                        current = null;
                        return 0;
                    case 5:
                        current = null;
                        return 0;
                    default:
                        // The first statement's tokens are enumerated lazily, starting on the
                        // first call.
                        enumerator = FirstStatement.Result.GetEnumerator();
                        pc = 1;
                        enumerate = true;
                        break;
                }

                if (enumerate && enumerator.MoveNext())
                {
                    pc = 2;
                    current = enumerator.Current;
                    return 1;
                }

                // pc is set to 5 before disposing so that if Dispose throws, the machine is
                // already in its final state and will not dispose twice.
                pc = 5;
                enumerator?.Dispose();
                enumerator = null;
                pc = 3;
                // The semicolon token sits at the node's first position.
                current = CodeToken.NewSemicolon(Positions[0]);
                return 1;
            }

            /// <summary>
            /// Releases the first statement's enumerator when enumeration stops early.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                // Each pass leaves pc at 5 even if Dispose throws, so the loop body runs at most
                // once.
                while (pc != 5)
                {
                    try
                    {
                        if (pc == 1 || pc == 2)
                        {
                            // pc moves to 5 ahead of Dispose so a throwing Dispose cannot lead to
                            // a second dispose attempt.
                            pc = 5;
                            enumerator?.Dispose();
                        }
                        pc = 5;
                        current = null;
                    }
                    catch (Exception ex)
                    {
                        // The exception is kept and thrown only after the state is final.
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Close has work only while the first statement's enumerator is open.
            /// </summary>
            public override bool CheckClose => pc == 1 || pc == 2;

            public override CodeToken LastGenerated => current;

            /// <summary>
            /// A fresh machine over the same inputs, so each enumeration starts from the first
            /// token again.
            /// </summary>
            public override IEnumerator<CodeToken> GetFreshEnumerator()
            {
                return new StatementPairSequence(FirstStatement, SecondStatement, Positions, null, 0, null);
            }
        }

        /// <summary>
        /// Builds the token stream for a node that wraps one statement between an opening and a
        /// closing keyword.
        /// </summary>
        [Serializable]
        internal sealed class StatementSequenceFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal StatementSequenceFactory()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath _arg2,
                Folded<Statement, IEnumerable<CodeToken>> s,
                ImmutableArray<Position> p)
            {
                // Only the folded statement and the positions shape the stream.
                return new StatementKeywordSequence(s, p, null, 0, null);
            }

            internal static readonly StatementSequenceFactory Instance = new StatementSequenceFactory();
        }

        // Yields a keyword, the tokens of the statement, then a closing keyword.
        [Serializable]
        internal sealed class StatementKeywordSequence : GeneratedSequenceBase<CodeToken>
        {
            public Folded<Statement, IEnumerable<CodeToken>> Statement;
            /// <summary>
            /// Needs at least two entries: the opening keyword uses the first and the closing
            /// keyword the second.
            /// </summary>
            public ImmutableArray<Position> Positions;
            public IEnumerator<CodeToken> enumerator;
            /// <summary>
            /// State: 0 start, 1 opening keyword yielded, 2 and 3 walking the statement, 4 closing
            /// keyword yielded, 5 finished.
            /// </summary>
            public int pc;
            public CodeToken current;

            public StatementKeywordSequence(
                Folded<Statement, IEnumerable<CodeToken>> statement,
                ImmutableArray<Position> positions,
                IEnumerator<CodeToken> enumerator,
                int pc,
                CodeToken current)
            {
                Statement = statement;
                Positions = positions;
                this.enumerator = enumerator;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// For statement tokens x, successive calls yield the opening keyword, x, the closing
            /// keyword, then return 0.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<CodeToken> next)
            {
                bool enumerate;
                switch (pc)
                {
                    case 1:
                        // The statement's enumerator is opened only after the opening keyword has
                        // been consumed.
                        enumerator = Statement.Result.GetEnumerator();
                        pc = 2;
                        enumerate = true;
                        break;
                    // pc 2 skips MoveNext and goes straight to cleanup and the closing keyword.
                    case 2:
                        enumerate = false;
                        break;
                    case 3:
                        enumerate = true;
                        break;
                    case 4:
                        pc = 5;
                        current = null;
                        return 0;
                    case 5:
                        current = null;
                        return 0;
                    default:
                        // The opening keyword is yielded before the statement is touched.
                        pc = 1;
                        current = CodeToken.NewKeyword(Positions[0]);
                        return 1;
                }

                if (enumerate && enumerator.MoveNext())
                {
                    pc = 3;
                    current = enumerator.Current;
                    return 1;
                }

                // As in the pair sequence, pc is final before Dispose so a failure cannot lead to
                // a second dispose.
                pc = 5;
                enumerator?.Dispose();
                enumerator = null;
                pc = 4;
                // The closing keyword is placed at the node's second position.
                current = CodeToken.NewKeyword(Positions[1]);
                return 1;
            }

            public override void Close()
            {
                Exception error = null;
                while (pc != 5)
                {
                    try
                    {
                        // The enumerator is open in states 2 and 3 here, because state 1 only
                        // marks that the opening keyword was yielded.
                        if (pc == 2 || pc == 3)
                        {
                            pc = 5;
                            enumerator?.Dispose();
                        }
                        pc = 5;
                        current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Close must run only while the statement's enumerator is open.
            /// </summary>
            public override bool CheckClose => pc == 2 || pc == 3;

            public override CodeToken LastGenerated => current;

            public override IEnumerator<CodeToken> GetFreshEnumerator()
            {
                // Restarts at pc 0 so the opening keyword is yielded again.
                return new StatementKeywordSequence(Statement, Positions, null, 0, null);
            }
        }

        /// <summary>
        /// Builds the token stream for an assignment node.
        /// </summary>
        [Serializable]
        internal sealed class AssignmentSequenceFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, AssignOperator, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
        {
            internal AssignmentSequenceFactory()
            {
            }

            public override IEnumerable<CodeToken> Invoke(
                NodePath _arg4,
                Folded<Expression, IEnumerable<CodeToken>> e1,
                AssignOperator _arg3,
                Folded<Expression, IEnumerable<CodeToken>> e2,
                ImmutableArray<Position> p)
            {
                // The sequence receives the two folded expressions and the positions; the operator
                // token is built from a position alone.
                return new AssignmentSequence(e1, e2, p, null, 0, null);
            }

            internal static readonly AssignmentSequenceFactory Instance = new AssignmentSequenceFactory();
        }

        // Yields the tokens of the target, the assign operator, then the tokens of the value.
        [Serializable]
        internal sealed partial class AssignmentSequence : GeneratedSequenceBase<CodeToken>
        {
            public Folded<Expression, IEnumerable<CodeToken>> FirstExpression;
            public Folded<Expression, IEnumerable<CodeToken>> SecondExpression;
            /// <summary>
            /// The operator token uses the first position, so at least one entry is required.
            /// </summary>
            public ImmutableArray<Position> Positions;
            public IEnumerator<CodeToken> enumerator;
            /// <summary>
            /// Same states as the pair sequence: 1 and 2 walk the target, 3 operator yielded, 4
            /// after the goto to the value, 5 finished.
            /// </summary>
            public int pc;
            public CodeToken current;

            public AssignmentSequence(
                Folded<Expression, IEnumerable<CodeToken>> firstExpression,
                Folded<Expression, IEnumerable<CodeToken>> secondExpression,
                ImmutableArray<Position> positions,
                IEnumerator<CodeToken> enumerator,
                int pc,
                CodeToken current)
            {
                FirstExpression = firstExpression;
                SecondExpression = secondExpression;
                Positions = positions;
                this.enumerator = enumerator;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// For target tokens x and value tokens y, calls yield x, the operator, then return 2
            /// with next set to the stream holding y, and a final call returns 0.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<CodeToken> next)
            {
                bool enumerate;
                switch (pc)
                {
                    case 1:
                        enumerate = false;
                        break;
                    case 2:
                        enumerate = true;
                        break;
                    case 3:
                        pc = 4;
                        // The value's tokens are handed to the base class as a goto rather than
                        // walked by this machine.
                        next = SecondExpression.Result;
                        return 2;
                    case 4:
                        pc = 5;
                        current = null;
                        return 0;
                    case 5:
                        current = null;
                        return 0;
                    default:
                        enumerator = FirstExpression.Result.GetEnumerator();
                        pc = 1;
                        enumerate = true;
                        break;
                }

                if (enumerate && enumerator.MoveNext())
                {
                    pc = 2;
                    current = enumerator.Current;
                    return 1;
                }

                // pc is set to 5 before Dispose, so a throwing Dispose leaves the machine
                // finished.
                pc = 5;
                enumerator?.Dispose();
                enumerator = null;
                pc = 3;
                current = CodeToken.NewAssignOperator(Positions[0]);
                return 1;
            }

            /// <summary>
            /// Disposes the target's enumerator if enumeration stops while it is open, then throws
            /// any error from Dispose once pc is final.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (pc != 5)
                {
                    try
                    {
                        if (pc == 1 || pc == 2)
                        {
                            pc = 5;
                            enumerator?.Dispose();
                        }
                        pc = 5;
                        current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
        }
    }
}
