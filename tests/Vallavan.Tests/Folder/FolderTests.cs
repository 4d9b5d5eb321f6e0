/*
 * Tests Folder.fold on a hand-built syntax tree that matches the codeunit in the comment below.
 * ProcedureName supplies the context, which is the name of the enclosing procedure. Names starts
 * from the default context-sequence combiners and replaces only the identifier, call and variable
 * declaration combiners, so each of them emits one "context:text" string. Fold concatenates the
 * results of the children in source order. Two recursion controls are compared: FullyRecursive,
 * and NoAl, which leaves code bodies out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Syntax;

namespace Vallavan.Tests.Folder;

public class FolderTests
{
    // codeunit 50100 "Sales Helper"
    // {
    //     var Counter: Integer;
    //     procedure Run()
    //     var Total: Integer;
    //     begin
    //         Total := Counter;
    //         DoIt(Total);
    //     end;
    // }
    static int offset;
    /// <summary>
    /// Each call moves the offset on by 10. For example, the first call, Id("Run") with offset 0,
    /// gives Position(1, 10, 10, 12), because the last value is offset + 3 - 1.
    /// </summary>
    static Identifier Id(string name) { offset += 10; return new Identifier(name, new Position(1, offset, offset, offset + name.Length - 1)); }
    /// <summary>
    /// A single position that is reused for every node whose position the tests don't look at.
    /// </summary>
    static readonly ImmutableArray<Position> P = ImmutableArray.Create(new Position(1, 0, 0, 1));

    /// <summary>
    /// Wraps one Integer variable, with no annotations, in a VariableDeclarations node.
    /// </summary>
    static VariableDeclarations Var(string name) =>
        VariableDeclarations.NewVariableDeclarations((null, VariableDeclaration.NewVariableDeclaration((FSharpList<Annotation>.Empty, Id(name), TypeDefinition.NewTypeInteger(P), P)), P));

    static AlObject SalesHelper()
    {
        // The body is Total := Counter followed by the call statement DoIt(Total).
        var body = Statement.NewStmtSequence((
            Statement.NewStmtAssign((Expression.NewIdentifier(Id("Total")), AssignOperator.AssignSet, Expression.NewIdentifier(Id("Counter")), P)),
            Statement.NewStmtExp(Expression.NewCall((Id("DoIt"), Expression.NewIdentifier(Id("Total")), P))),
            P));
        // The header is a global procedure Run with no parameters and no return type. The Some
        // body carries the local variable Total and the statements above.
        var run = ProcedureDeclaration.NewProcedureDeclaration((
            Tuple.Create(FSharpList<Annotation>.Empty, ProcedureScope.Global, Id("Run"), ParameterDeclaration.ParameterDeclarationEmpty, (FSharpOption<ReturnType>)null, P),
            FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>.Some(Tuple.Create(FSharpOption<VariableDeclarations>.Some(Var("Total")), body, P)),
            P));
        // The object's members are the global variable Counter, the procedure Run, and no events.
        var members = Tuple.Create(ListModule.OfSeq(new[] { Var("Counter") }), run, EventDeclaration.EventDeclarationEmpty, P);
        return AlObject.NewCodeunit(50100, "Sales Helper", FSharpList<ObjectReference>.Empty, Tuple.Create(Property.PropertyEmpty, members), P);
    }

    /// <summary>The context is the name of the innermost procedure ("" outside any).</summary>
    sealed class ProcedureName : ContextBuilder<string>
    {
        /// <summary>
        /// A procedure node makes its own name the context for its children. Any other kind of node
        /// keeps the outer context.
        /// </summary>
        public string Procedure(ProcedureDeclaration node, string ctx) =>
            node is ProcedureDeclaration._ProcedureDeclaration p ? p.Item.Item1.Item3.Name : ctx;
    }

    /// <summary>Names the declarations and the used identifiers, each with the procedure it is in.</summary>
    static Combiners<string, IEnumerable<string>> Names()
    {
        // The initial context is "", so any declaration outside a procedure is reported with an
        // empty prefix.
        var d = SuperCombiner.ContextSeqCombiners<string, string>("");
        var ex = d.ExpCombiners;
        var cd = d.CodeCombiners;
        // The fourth argument is the identifier combiner and the eighth is the call combiner. A
        // call emits its own entry before the results of its arguments, so "call DoIt" comes
        // before the Total inside it.
        var exp = new ExpCombiners<string, IEnumerable<string>>(ex.fExpressionEmpty, ex.fIdentifierSequence, ex.fExpressionSequence,
            Common.func<string, Identifier, IEnumerable<string>>((c, id) => new[] { c + ":" + id.Name }),
            ex.fQualifiedName, ex.fBigInt, ex.fBracketedExp,
            Common.func<string, Identifier, Folded<Expression, IEnumerable<string>>, ImmutableArray<Position>, IEnumerable<string>>((c, id, args, p) => new[] { c + ":call " + id.Name }.Concat(args.Result)),
            ex.fDate, ex.fDateTime, ex.fFalse, ex.fInt, ex.fUnaryOp, ex.fBinaryOp, ex.fConditional, ex.fArrayRef, ex.fIn, ex.fReal, ex.fString, ex.fTime, ex.fTrue);
        // The variable declaration combiner ignores annotations and type, and labels the name
        // local or global according to scope.
        var code = new CodeCombiners<string, IEnumerable<string>>(cd.fVariableDeclarationEmpty, cd.fVariableDeclarationSequence,
            Common.func<string, Folded<FSharpList<Annotation>, IEnumerable<string>>, Identifier, Folded<TypeDefinition, IEnumerable<string>>, VariableScope, ImmutableArray<Position>, IEnumerable<string>>(
                (c, a, id, t, scope, p) => new[] { c + ":" + (scope.IsLocal ? "local " : "global ") + id.Name }),
            cd.fVariableDeclarations, cd.fVariableDeclarationsList, cd.fParameterDeclarationEmpty, cd.fParameterDeclarationSequence, cd.fParameterDeclaration,
            cd.fProcedureBody, cd.fReturnType, cd.fProcedureHeader, cd.fProcedureDeclarationEmpty, cd.fProcedureDeclarationSequence, cd.fProcedureDeclaration,
            cd.fEventHeader, cd.fEventDeclarationEmpty, cd.fEventDeclarationSequence, cd.fEventDeclaration, cd.fCode, cd.fTypeDotNet, cd.fTypeOption,
            cd.fOptionValue, cd.fOptionValues, cd.fTypeArray, cd.fTypeDictionary, cd.fTypeList, cd.fTypeDefault, cd.fAnnotation, cd.fAnnotations);
        return new Combiners<string, IEnumerable<string>>(d.StmtCombiners, exp, code, d.PropertyCombiners, d.PageCombiners, d.ReportCombiners,
            d.TableCombiners, d.QueryCombiners, d.XmlPortCombiners, d.EnumCombiners, d.DotNetCombiners, d.ObjectCombiners);
    }

    [Fact]
    public void FoldCombinesChildrenInSourceOrderWithTheirContext()
    {
        // The seed is an empty sequence, and the fold combines the children's sequences in source
        // order.
        var names = Vallavan.Folder.Folder.fold(SalesHelper(), "", new ProcedureName(), RecursionControlModule.FullyRecursive,
            SystemFields.None, Enumerable.Empty<string>(), Names()).ToArray();

        // Counter is declared outside Run, so its context is empty. Inside Run come the local
        // Total, then the assignment target Total and its source Counter, then the call DoIt and
        // its argument Total.
        Assert.Equal(new[] { ":global Counter", "Run:local Total", "Run:Total", "Run:Counter", "Run:call DoIt", "Run:Total" }, names);
    }

    [Fact]
    public void NoAlLeavesCodeBodiesOutButKeepsTheirDeclarations()
    {
        // Under NoAl the statement body is not visited, so only the two declarations remain.
        var names = Vallavan.Folder.Folder.fold(SalesHelper(), "", new ProcedureName(), RecursionControlModule.NoAl,
            SystemFields.None, Enumerable.Empty<string>(), Names()).ToArray();

        Assert.Equal(new[] { ":global Counter", "Run:local Total" }, names);
    }
}
