/*
 * Folds a parsed AL object, or a single expression or statement, into one value of a caller-chosen
 * type A. A private walker holds the context builder, the recursion switch, the zero value and the
 * combiner groups. Each visit first asks the builder for the node's context, given its parent's
 * context. It then folds the children under that context and hands context, raw parts and folded
 * children to one combiner. Results are paired with their source nodes as Folded values, and every
 * expression and statement node, sequences included, gets its own context, while most declaration,
 * page, report and table sequence nodes pass the parent context through.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Syntax;
using static Vallavan.Folder.Common;

namespace Vallavan.Folder;

/// <summary>
/// The fold over a whole AL object. Every node is visited bottom-up: its children are folded
/// first, then the node's combiner gets the node's context, its own parts and the folded
/// children, and returns the node's result. The context of a node comes from the context builder
/// (<see cref="ContextBuilder{C}.Object"/> and the other members), given the parent's context.
/// Empty lists give the zero result; with <see cref="RecursionControlModule.NoAl"/> the
/// statements of code bodies are not visited and give the zero result too.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Folder
{
    /// <summary>Folds <paramref name="obj"/> and returns the object's result.</summary>
    public static A fold<C, A>(AlObject obj, C ctx, ContextBuilder<C> contextBuilder, RecursionControl recursionControl, FSharpList<SystemField> systemFields, A zero, Combiners<C, A> combiners) =>
        new Walk<C, A>(contextBuilder, recursionControl, zero, combiners).Object(obj, ctx, systemFields).Result;

    /// <summary>
    /// Gives the same result as fold for the same arguments and forwards all of them unchanged. ctx
    /// serves as the parent context of the object, and systemFields are read only when the object
    /// is a table.
    /// </summary>
    public static A FoldObject<C, A>(AlObject obj, C ctx, ContextBuilder<C> contextBuilder, RecursionControl recursionControl, FSharpList<SystemField> systemFields, A zero, Combiners<C, A> combiners) =>
        fold(obj, ctx, contextBuilder, recursionControl, systemFields, zero, combiners);

    /// <summary>
    /// Another forwarder to fold with identical arguments and result, so any change to fold shows
    /// up through all three names.
    /// </summary>
    public static A FoldAlObject<C, A>(AlObject obj, C ctx, ContextBuilder<C> contextBuilder, RecursionControl recursionControl, FSharpList<SystemField> systemFields, A zero, Combiners<C, A> combiners) =>
        fold(obj, ctx, contextBuilder, recursionControl, systemFields, zero, combiners);

    /// <summary>Folds one expression, for callers that hold an expression outside an object.</summary>
    public static Folded<Expression, A> foldExpression<C, A>(Expression expression, C ctx, ContextBuilder<C> contextBuilder, A zero, Combiners<C, A> combiners) =>
        new Walk<C, A>(contextBuilder, RecursionControlModule.FullyRecursive, zero, combiners).Exp(expression, ctx);

    /// <summary>Folds one statement, for callers that hold a statement outside an object.</summary>
    public static Folded<Statement, A> foldStatement<C, A>(Statement statement, C ctx, ContextBuilder<C> contextBuilder, A zero, Combiners<C, A> combiners) =>
        new Walk<C, A>(contextBuilder, RecursionControlModule.FullyRecursive, zero, combiners).Stmt(statement, ctx);

    /// <summary>
    /// Carries the fold's fixed settings through the recursive visits. Every field is readonly and
    /// set once in the constructor, so one walker can fold an entire tree. Each visit returns a
    /// Folded that pairs the source node with its result, and callers that need only the value read
    /// Result.
    /// </summary>
    internal sealed class Walk<C, A>
    {
        /// <summary>
        /// Gives each node its context from its parent's context. It is called once for each node
        /// kind that owns a context, before that node's children are folded.
        /// </summary>
        readonly ContextBuilder<C> b;
        /// <summary>
        /// Read only by Code, which decides whether the statements of procedure and trigger bodies
        /// are folded.
        /// </summary>
        readonly RecursionControl rc;
        /// <summary>
        /// Result for absent options, empty lists, empty names and any variant a switch does not
        /// name. It is returned as is and not passed to a combiner.
        /// </summary>
        readonly A zero;
        /// <summary>
        /// The combiner groups are read out of the Combiners record once, so each visit reads one
        /// field. st, ex and cd serve statements, expressions and declarations, and the rest serve
        /// parts specific to an object kind.
        /// </summary>
        readonly StmtCombiners<C, A> st;
        readonly ExpCombiners<C, A> ex;
        readonly CodeCombiners<C, A> cd;
        readonly PropertyCombiners<C, A> pr;
        /// <summary>
        /// Serves page bodies, page extensions and request pages alike, including the request pages
        /// of reports and xmlports.
        /// </summary>
        readonly PageCombiners<C, A> pg;
        /// <summary>
        /// Covers report bodies as well as the data set changes and labels of report extensions.
        /// </summary>
        readonly ReportCombiners<C, A> rp;
        readonly TableCombiners<C, A> tb;
        readonly QueryCombiners<C, A> qr;
        readonly XmlPortCombiners<C, A> xp;
        /// <summary>
        /// Used only by EnumValues, for both enums and enum extensions.
        /// </summary>
        readonly EnumCombiners<C, A> en;
        /// <summary>
        /// Used only by Assemblies and DotNetTypes.
        /// </summary>
        readonly DotNetCombiners<C, A> dn;
        /// <summary>
        /// Holds the per-object-kind and body combiners, used only by Object, PageBody and
        /// TableBody.
        /// </summary>
        readonly ObjectCombiners<C, A> ob;

        /// <summary>
        /// Reads each combiner group from combiners once. No combiner is invoked and no node is
        /// visited here.
        /// </summary>
        internal Walk(ContextBuilder<C> contextBuilder, RecursionControl recursionControl, A zero, Combiners<C, A> combiners)
        {
            b = contextBuilder;
            rc = recursionControl;
            this.zero = zero;
            st = combiners.StmtCombiners;
            ex = combiners.ExpCombiners;
            cd = combiners.CodeCombiners;
            pr = combiners.PropertyCombiners;
            pg = combiners.PageCombiners;
            rp = combiners.ReportCombiners;
            tb = combiners.TableCombiners;
            qr = combiners.QueryCombiners;
            xp = combiners.XmlPortCombiners;
            en = combiners.EnumCombiners;
            dn = combiners.DotNetCombiners;
            ob = combiners.ObjectCombiners;
        }

        /// <summary>
        /// Pairs a source node with an already computed result, and is used for every node whose
        /// result comes from a combiner.
        /// </summary>
        static Folded<S, A> F<S>(S source, A result) => new Folded<S, A>(source, result);

        /// <summary>
        /// Pairs a source node with the zero value and skips all combiners, as for an empty list or
        /// an absent option.
        /// </summary>
        Folded<S, A> Zero<S>(S source) => new Folded<S, A>(source, zero);

        /// <summary>
        /// Wraps a value as an F# Some. The None side is written as null throughout, matching how
        /// F# represents None at runtime.
        /// </summary>
        static FSharpOption<T> Some<T>(T value) => FSharpOption<T>.Some(value);

        /// <summary>An F# list, folded from its end: the empty list gives zero, a cons its combiner.</summary>
        Folded<FSharpList<T>, A> List<T>(FSharpList<T> list, C ctx, Func<T, Folded<T, A>> item, FSharpFunc<C, FSharpFunc<Folded<T, A>, FSharpFunc<Folded<FSharpList<T>, A>, A>>> cons)
        {
            // An empty list, which includes the end of every non-empty one, returns zero without
            // calling cons, so cons always sees zero as its innermost tail.
            if (list.IsEmpty)
                return Zero(list);
            // The head is folded before the tail, so items are visited front to back even though
            // their results combine from the back.
            var head = item(list.Head);
            // Recursion depth equals the list length. Every step keeps the same ctx, because List
            // builds no context of its own.
            var tail = List(list.Tail, ctx, item, cons);
            // For [a; b] the result is cons(ctx, a', cons(ctx, b', zero)). Each folded item is
            // paired with its source and each tail with its sub-list.
            return F(list, invoke(cons, ctx, head, tail));
        }

        /// <summary>
        /// None arrives as null and gives zero. For Some, the caller's function computes only the
        /// result, which is then paired with the option itself.
        /// </summary>
        Folded<FSharpOption<T>, A> Optional<T>(FSharpOption<T> value, Func<T, A> some) =>
            value == null ? Zero(value) : F(value, some(value.Value));

        /// <summary>
        /// Unlike Optional, no zero is produced: None stays None (null) and Some holds the folded
        /// child, so an absent part reaches the combiner differently from one that folded to zero.
        /// </summary>
        static FSharpOption<Folded<T, A>> Map<T>(FSharpOption<T> value, Func<T, Folded<T, A>> fold) =>
            value == null ? null : Some(fold(value.Value));

        // ---- expressions, identifiers, qualified names

        internal Folded<Identifier, A> Id(Identifier id, C ctx) => F(id, invoke(ex.fIdentifier, ctx, id));

        /// <summary>
        /// Each identifier goes through fIdentifier and the list through fIdentifierSequence, all
        /// under ctx. An empty list gives zero.
        /// </summary>
        Folded<FSharpList<Identifier>, A> Ids(FSharpList<Identifier> ids, C ctx) => List(ids, ctx, i => Id(i, ctx), ex.fIdentifierSequence);

        /// <summary>
        /// An absent identifier gives zero. A present one gives the fIdentifier result, paired with
        /// the option rather than with the identifier.
        /// </summary>
        Folded<FSharpOption<Identifier>, A> OptId(FSharpOption<Identifier> id, C ctx) => Optional(id, i => invoke(ex.fIdentifier, ctx, i));

        /// <summary>
        /// Treats the identifiers as a cons list: the first is combined with the fold of a new name
        /// holding the rest. A.B.C therefore gives fQualifiedName(A', fQualifiedName(B',
        /// fQualifiedName(C', zero))).
        /// </summary>
        Folded<QualifiedName, A> QName(QualifiedName name, C ctx)
        {
            // IsDefaultOrEmpty covers both an uninitialised ImmutableArray and an empty one, so
            // neither reaches Identifiers[0]. This check also ends the recursion, and a null name
            // gives zero as well.
            if (name == null || name.Identifiers.IsDefaultOrEmpty)
                return Zero(name);
            // RemoveAt(0) returns a new, shorter array each step, so a name of n parts builds n
            // smaller names while the name passed in is left as it is.
            var rest = new QualifiedName(name.Identifiers.RemoveAt(0));
            // The head identifier is folded before the rest, because C# evaluates arguments left
            // to right.
            return F(name, invoke(ex.fQualifiedName, ctx, Id(name.Identifiers[0], ctx), QName(rest, ctx)));
        }

        /// <summary>
        /// Literal and identifier cases pass their raw parts straight to their combiners without
        /// folding them. Only sub-expressions are folded recursively.
        /// </summary>
        internal Folded<Expression, A> Exp(Expression e, C parent)
        {
            // The builder is called for this node before any child, so builder calls come in
            // pre-order while combiner calls come in post-order. Every sub-expression is folded
            // under c, so contexts nest with the expression tree.
            var c = b.Expression(e, parent);
            A r;
            switch (e)
            {
                // The first two parts are folded in order, and the third is passed through
                // unfolded.
                case Expression.ExpressionSequence x:
                    r = invoke(ex.fExpressionSequence, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                // An identifier expression goes to fIdentifier, the same combiner Id uses, but
                // under the expression's own context c.
                case Expression.Identifier x:
                    r = invoke(ex.fIdentifier, c, x.Item);
                    break;
                // Only the second part of a call is folded as an expression. The first and third
                // parts reach fCall raw.
                case Expression.Call x:
                    r = invoke(ex.fCall, c, x.Item.Item1, Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Expression.BigInt x:
                    r = invoke(ex.fBigInt, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.BracketedExpression x:
                    r = invoke(ex.fBracketedExp, c, Exp(x.Item.Item1, c), x.Item.Item2);
                    break;
                case Expression.Date x:
                    r = invoke(ex.fDate, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.DateTime x:
                    r = invoke(ex.fDateTime, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.False x:
                    r = invoke(ex.fFalse, c, x.Item);
                    break;
                case Expression.Integer x:
                    r = invoke(ex.fInt, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.UnaryOp x:
                    r = invoke(ex.fUnaryOp, c, x.Item.Item1, Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                // The left operand is folded, the operator passed raw and the right operand
                // folded. Left-to-right argument evaluation keeps the visits in source order.
                case Expression.BinaryOp x:
                    r = invoke(ex.fBinaryOp, c, Exp(x.Item.Item1, c), x.Item.Item2, Exp(x.Item.Item3, c), x.Item.Item4);
                    break;
                // All three parts are folded under the same context c, and none of them gets a
                // context of its own.
                case Expression.Conditional x:
                    r = invoke(ex.fConditional, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), Exp(x.Item.Item3, c), x.Item.Item4);
                    break;
                case Expression.ArrayRef x:
                    r = invoke(ex.fArrayRef, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Expression.In x:
                    r = invoke(ex.fIn, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Expression.Real x:
                    r = invoke(ex.fReal, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.String x:
                    r = invoke(ex.fString, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.Time x:
                    r = invoke(ex.fTime, c, x.Item.Item1, x.Item.Item2);
                    break;
                case Expression.True x:
                    r = invoke(ex.fTrue, c, x.Item);
                    break;
                // Every other case, an empty expression included, calls fExpressionEmpty rather
                // than returning zero, so the combiner decides what an empty expression is worth.
                default:
                    r = invoke(ex.fExpressionEmpty, c);
                    break;
            }
            return F(e, r);
        }

        // ---- statements

        internal Folded<Statement, A> Stmt(Statement s, C parent)
        {
            // As with expressions, the builder runs for the statement before its children. Every
            // child statement, expression, case branch and else part is folded under this c.
            var c = b.Statement(s, parent);
            A r;
            switch (s)
            {
                // A sequence is a binary node whose two halves are folded in order, so a run of
                // statements becomes a nested chain of fStmtSequence calls.
                case Statement.StmtSequence x:
                    r = invoke(st.fStmtSequence, c, Stmt(x.Item.Item1, c), Stmt(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Statement.StmtBlock x:
                    r = invoke(st.fStmtBlock, c, Stmt(x.Item.Item1, c), x.Item.Item2);
                    break;
                case Statement.StmtIfThen x:
                    r = invoke(st.fStmtIfThen, c, Exp(x.Item.Item1, c), Stmt(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Statement.StmtIfThenElse x:
                    r = invoke(st.fStmtIfThenElse, c, Exp(x.Item.Item1, c), Stmt(x.Item.Item2, c), Stmt(x.Item.Item3, c), x.Item.Item4);
                    break;
                // The case branches and the else part go through Case and CaseElse, which build no
                // context and reuse c.
                case Statement.StmtCase x:
                    r = invoke(st.fStmtCase, c, Exp(x.Item.Item1, c), Case(x.Item.Item2, c), CaseElse(x.Item.Item3, c), x.Item.Item4);
                    break;
                case Statement.StmtWhile x:
                    r = invoke(st.fStmtWhile, c, Exp(x.Item.Item1, c), Stmt(x.Item.Item2, c), x.Item.Item3);
                    break;
                case Statement.StmtRepeat x:
                    r = invoke(st.fStmtRepeat, c, Stmt(x.Item.Item1, c), Exp(x.Item.Item2, c), x.Item.Item3);
                    break;
                // The first, second and fourth parts are folded as expressions and the fifth as
                // the body. The third and sixth parts reach fStmtFor raw.
                case Statement.StmtFor x:
                    r = invoke(st.fStmtFor, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), x.Item.Item3, Exp(x.Item.Item4, c), Stmt(x.Item.Item5, c), x.Item.Item6);
                    break;
                case Statement.StmtForEach x:
                    r = invoke(st.fStmtForEach, c, Exp(x.Item.Item1, c), Exp(x.Item.Item2, c), Stmt(x.Item.Item3, c), x.Item.Item4);
                    break;
                case Statement.StmtWith x:
                    r = invoke(st.fStmtWith, c, Exp(x.Item.Item1, c), Stmt(x.Item.Item2, c), x.Item.Item3);
                    break;
                // This exit carries an expression that is folded. The exit without a value below
                // has its own combiner, which receives only the raw part.
                case Statement.StmtExit x:
                    r = invoke(st.fStmtExit, c, Exp(x.Item.Item1, c), x.Item.Item2);
                    break;
                case Statement.StmtExitNone x:
                    r = invoke(st.fStmtExitNone, c, x.Item);
                    break;
                case Statement.StmtBreak x:
                    r = invoke(st.fStmtBreak, c, x.Item);
                    break;
                case Statement.StmtAssign x:
                    r = invoke(st.fStmtAssign, c, Exp(x.Item.Item1, c), x.Item.Item2, Exp(x.Item.Item3, c), x.Item.Item4);
                    break;
                case Statement.StmtExp x:
                    r = invoke(st.fStmtExp, c, Exp(x.Item, c));
                    break;
                case Statement.StmtAssertError x:
                    r = invoke(st.fStmtAssertError, c, Stmt(x.Item.Item1, c), x.Item.Item2);
                    break;
                // Any statement kind not matched above, empty ones included, calls fStmtEmpty with
                // c.
                default:
                    r = invoke(st.fStmtEmpty, c);
                    break;
            }
            return F(s, r);
        }

        /// <summary>
        /// Case branches are visited with the context they are given, and no builder call is made
        /// for a branch or a branch sequence. A branch that matches neither shape calls fCaseEmpty.
        /// </summary>
        Folded<Case, A> Case(Case k, C ctx) => k switch
        {
            Syntax.Case._Case x => F(k, invoke(st.fCase, ctx, Exp(x.Item.Item1, ctx), Stmt(x.Item.Item2, ctx), x.Item.Item3)),
            Syntax.Case.CaseSequence x => F(k, invoke(st.fCaseSequence, ctx, Case(x.Item.Item1, ctx), Case(x.Item.Item2, ctx), x.Item.Item3)),
            _ => F(k, invoke(st.fCaseEmpty, ctx)),
        };

        /// <summary>
        /// A missing else part is still folded through fCaseElseEmpty, so fStmtCase always gets a
        /// folded else value.
        /// </summary>
        Folded<CaseElse, A> CaseElse(CaseElse k, C ctx) => k switch
        {
            Syntax.CaseElse.Else x => F(k, invoke(st.fCaseElse, ctx, Stmt(x.Item.Item1, ctx), x.Item.Item2)),
            _ => F(k, invoke(st.fCaseElseEmpty, ctx)),
        };

        /// <summary>A code body's statement: folded unless the fold leaves AL code out.</summary>
        Folded<Statement, A> Code(Statement s, C ctx) => rc.IncludeAl ? Stmt(s, ctx) : Zero(s);

        // ---- declarations

        Folded<FSharpList<Annotation>, A> Annotations(FSharpList<Annotation> annotations, C ctx) =>
            List(annotations, ctx, a => F(a, invoke(cd.fAnnotation, ctx, a.Identifier, Exp(a.Arguments, ctx), a.Positions)), cd.fAnnotations);

        /// <summary>
        /// Builds the type's context from parent, then folds nested types under it, so the key type
        /// of an array of dictionaries sits three contexts deep. Every combiner also receives the
        /// raw TypeDefinition t. Types without nested parts, and any kind not listed, go to
        /// fTypeDefault.
        /// </summary>
        Folded<TypeDefinition, A> Type(TypeDefinition t, C parent)
        {
            var c = b.TypeDefinition(t, parent);
            A r = t switch
            {
                TypeDefinition.TypeDotNet x => invoke(cd.fTypeDotNet, c, t, QName(x.Item1, c), x.Item2),
                TypeDefinition.TypeOption x => invoke(cd.fTypeOption, c, t, OptionValues(x.Item1, c), x.Item2),
                TypeDefinition.TypeArray x => invoke(cd.fTypeArray, c, t, x.Item1, Type(x.Item2, c), x.Item3),
                TypeDefinition.TypeDictionary x => invoke(cd.fTypeDictionary, c, t, Type(x.Item1, c), Type(x.Item2, c), x.Item3),
                TypeDefinition.TypeList x => invoke(cd.fTypeList, c, t, Type(x.Item1, c), x.Item2),
                _ => invoke(cd.fTypeDefault, c, t),
            };
            return F(t, r);
        }

        /// <summary>
        /// Each list item is wrapped in an OptionValue and given its own context by the builder,
        /// while the cons steps use ctx. A None item is wrapped and folded like any other.
        /// </summary>
        Folded<FSharpList<FSharpOption<Identifier>>, A> OptionValues(FSharpList<FSharpOption<Identifier>> values, C ctx)
        {
            return List(values, ctx, v =>
            {
                // The combiner receives the wrapped value, but the result is paired with the raw
                // option v to match the list's item type.
                var ov = new OptionValue(v);
                return F(v, invoke(cd.fOptionValue, b.OptionValue(ov, ctx), ov));
            }, cd.fOptionValues);
        }

        /// <summary>
        /// The source recorded for every result is the pair of declaration and scope. Only single
        /// declarations get a context from the builder; a sequence passes ctx and the same scope to
        /// both halves, and an empty one calls fVariableDeclarationEmpty.
        /// </summary>
        Folded<Tuple<VariableDeclaration, VariableScope>, A> Variable(VariableDeclaration v, VariableScope scope, C ctx)
        {
            var source = Tuple.Create(v, scope);
            switch (v)
            {
                case VariableDeclaration._VariableDeclaration x:
                    // Annotations and the type are folded under the variable's own context c,
                    // which the builder derives from name, type and scope.
                    var (annotations, name, type, p) = x.Item;
                    var c = b.Variable(name, type, scope, ctx);
                    return F(source, invoke(cd.fVariableDeclaration, c, Annotations(annotations, c), name, Type(type, c), scope, p));
                case VariableDeclaration.VariableDeclarationSequence x:
                    // Both halves keep scope, so every variable in one section shares the
                    // section's scope.
                    return F(source, invoke(cd.fVariableDeclarationSequence, ctx, Variable(x.Item.Item1, scope, ctx), Variable(x.Item.Item2, scope, ctx)));
                default:
                    return F(source, invoke(cd.fVariableDeclarationEmpty, ctx));
            }
        }

        /// <summary>A var section: global ones (an object's) have the section's access modifier as their scope.</summary>
        Folded<VariableDeclarations, A> VariableSection(VariableDeclarations v, bool global, C parent)
        {
            // The section's context is built from parent first, and the declarations inside it are
            // folded under that context.
            var c = b.VariableDeclarations(v, parent);
            var (access, declarations, p) = v.Item;
            // Local sections carry no access modifier, so access shapes only the scope of global
            // sections.
            var scope = global ? VariableScope.NewGlobal(access) : VariableScope.Local;
            // Variable's result is paired again with the bare declarations, so the combiner sees a
            // Folded keyed by the declarations alone and not by the declaration-scope pair.
            return F(v, invoke(cd.fVariableDeclarations, c, access, F(declarations, Variable(declarations, scope, c).Result), p));
        }

        /// <summary>
        /// Only object-level sections come through here, so each one is folded as global.
        /// Procedure-local sections arrive through Body instead.
        /// </summary>
        Folded<FSharpList<VariableDeclarations>, A> VariableSections(FSharpList<VariableDeclarations> sections, C ctx) =>
            List(sections, ctx, v => VariableSection(v, true, ctx), cd.fVariableDeclarationsList);

        /// <summary>
        /// A single parameter gets a context from evaluation, name and type, and its type is folded
        /// under that context. A sequence folds both halves with ctx, and anything else calls
        /// fParameterDeclarationEmpty.
        /// </summary>
        Folded<ParameterDeclaration, A> Parameters(ParameterDeclaration d, C ctx)
        {
            switch (d)
            {
                case ParameterDeclaration._ParameterDeclaration x:
                    var (evaluation, name, type, p) = x.Item;
                    var c = b.Parameter(evaluation, name, type, ctx);
                    return F(d, invoke(cd.fParameterDeclaration, c, evaluation, name, Type(type, c), p));
                case ParameterDeclaration.ParameterDeclarationSequence x:
                    return F(d, invoke(cd.fParameterDeclarationSequence, ctx, Parameters(x.Item.Item1, ctx), Parameters(x.Item.Item2, ctx), x.Item.Item3));
                default:
                    return F(d, invoke(cd.fParameterDeclarationEmpty, ctx));
            }
        }

        /// <summary>
        /// An absent return type gives zero. A named one passes Some(name) and an unnamed one
        /// passes None (null) to the same fReturnType, and the cast gives that null its option
        /// type. The type is folded under ctx, because no context is built for a return type.
        /// </summary>
        Folded<FSharpOption<ReturnType>, A> ReturnType(FSharpOption<ReturnType> returnType, C ctx) =>
            Optional(returnType, t => t switch
            {
                Syntax.ReturnType.NamedReturn x => invoke(cd.fReturnType, ctx, Some(x.Item.Item1), Type(x.Item.Item2, ctx)),
                Syntax.ReturnType.UnNamedReturn x => invoke(cd.fReturnType, ctx, (FSharpOption<Identifier>)null, Type(x.Item.Item1, ctx)),
                _ => zero,
            });

        /// <summary>
        /// The local var section, if there is one, is folded as local, and the statement goes
        /// through Code. With AL excluded, the statement yields zero while the local variables are
        /// still folded.
        /// </summary>
        Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, A> Body(Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>> body, C ctx) =>
            F(body, invoke(cd.fProcedureBody, ctx, Map(body.Item1, v => VariableSection(v, false, ctx)), Code(body.Item2, ctx), body.Item3));

        /// <summary>
        /// A single procedure gets its context from the whole declaration d, and its header parts
        /// and body are all folded under it. A procedure with no body passes None on, while a body
        /// whose statements were skipped still passes Some. Sequences and empty declarations use
        /// parent.
        /// </summary>
        Folded<ProcedureDeclaration, A> Procedures(ProcedureDeclaration d, C parent)
        {
            switch (d)
            {
                case ProcedureDeclaration._ProcedureDeclaration x:
                    var (header, body, p) = x.Item;
                    var c = b.Procedure(d, parent);
                    // The header parts in order: annotations folded, second and third parts raw,
                    // parameters folded, return type folded, sixth part raw. The header is wrapped
                    // as its own Folded before fProcedureDeclaration sees it.
                    var h = F(header, invoke(cd.fProcedureHeader, c, Annotations(header.Item1, c), header.Item2, header.Item3, Parameters(header.Item4, c), ReturnType(header.Item5, c), header.Item6));
                    return F(d, invoke(cd.fProcedureDeclaration, c, d, h, Map(body, bd => Body(bd, c)), p));
                case ProcedureDeclaration.ProcedureDeclarationSequence x:
                    return F(d, invoke(cd.fProcedureDeclarationSequence, parent, Procedures(x.Item.Item1, parent), Procedures(x.Item.Item2, parent)));
                default:
                    return F(d, invoke(cd.fProcedureDeclarationEmpty, parent));
            }
        }

        /// <summary>
        /// Mirrors Procedures for events, except that events have no body and their context is
        /// built from the header's second part rather than from the whole declaration.
        /// </summary>
        Folded<EventDeclaration, A> Events(EventDeclaration d, C parent)
        {
            switch (d)
            {
                case EventDeclaration._EventDeclaration x:
                    var header = x.Item;
                    var c = b.Event(header.Item2, parent);
                    var h = F(header, invoke(cd.fEventHeader, c, Annotations(header.Item1, c), header.Item2, Parameters(header.Item3, c), header.Item4));
                    return F(d, invoke(cd.fEventDeclaration, c, h));
                case EventDeclaration.EventDeclarationSequence x:
                    return F(d, invoke(cd.fEventDeclarationSequence, parent, Events(x.Item.Item1, parent), Events(x.Item.Item2, parent)));
                default:
                    return F(d, invoke(cd.fEventDeclarationEmpty, parent));
            }
        }

        /// <summary>An object's members: global variables, procedures and events.</summary>
        Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A> Members(Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> m, C ctx) =>
            F(m, invoke(cd.fCode, ctx, VariableSections(m.Item1, ctx), Procedures(m.Item2, ctx), Events(m.Item3, ctx), m.Item4));

        // ---- properties

        internal Folded<Property, A> Prop(Property p, C parent)
        {
            // Sequences and triggers are handled first because they do not follow the
            // one-context-per-property pattern below. A sequence reuses parent for both halves,
            // and a trigger's context is built in two steps.
            switch (p)
            {
                case Property.PropertySequence x:
                    return F(p, invoke(pr.fPropertySequence, parent, Prop(x.Item.Item1, parent), Prop(x.Item.Item2, parent), x.Item.Item3));
                case Property.TriggerProperty x:
                    {
                        var t = x.Item;
                        // The trigger's context wraps the property's context: b.Property runs
                        // first, then b.Trigger on its result. Annotations, parameters, return
                        // type and body are all folded under that inner context.
                        var c = b.Trigger(t, b.Property(p, parent));
                        // The body goes through Body, so the recursion switch applies to trigger
                        // code as it does to procedure code.
                        return F(p, invoke(pr.fTrigger, c, p, Annotations(t.Annotations, c), t.Identifier, Parameters(t.Parameters, c), ReturnType(t.ReturnType, c), Body(t.Body, c), t.Positions));
                    }
            }
            // An empty property is checked after the sequence and trigger cases. It calls
            // fPropertyEmpty with parent, without asking the builder for a context.
            if (p.IsPropertyEmpty)
                return F(p, invoke(pr.fPropertyEmpty, parent));
            // Every other property gets one context k, which all of its folded parts share.
            var k = b.Property(p, parent);
            // Each case passes the raw property p first, then its parts. Parts holding
            // expressions, identifiers, lists, views or conditions are folded under k, and the
            // rest go through raw.
            A r = p switch
            {
                Property.PropertyNull x => invoke(pr.fPropertyNull, k, p, (Identifier)null, x.Item),
                Property.StringProperty x => invoke(pr.fStringProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.EnumLiteralProperty x => invoke(pr.fEnumLiteralProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.EnumLiteralsProperty x => invoke(pr.fEnumLiteralsProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.LabelProperty x => invoke(pr.fLabelProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3, x.Item.Item4),
                Property.OptionValuesProperty x => invoke(pr.fOptionValuesProperty, k, p, x.Item.Item1, OptionValues(x.Item.Item2, k), x.Item.Item3),
                Property.MultiLanguageProperty x => invoke(pr.fMultiLanguageProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.InterfaceImplementationsProperty x => invoke(pr.fInterfaceImplementationsProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.IntProperty x => invoke(pr.fIntProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.BooleanProperty x => invoke(pr.fBooleanProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.ExpressionProperty x => invoke(pr.fExpressionProperty, k, p, x.Item.Item1, Exp(x.Item.Item2, k), x.Item.Item3, x.Item.Item4),
                Property.LiteralOrEnumLiteralProperty x => invoke(pr.fLiteralOrEnumLiteralProperty, k, p, x.Item.Item1, Exp(x.Item.Item2, k), x.Item.Item3, x.Item.Item4),
                Property.TableRelationProperty x => invoke(pr.fTableRelationProperty, k, p, x.Item.Item1, List(x.Item.Item2, k, t => TableRelation(t, k), pr.fTableRelationList), x.Item.Item3),
                Property.ViewProperty x => invoke(pr.fViewProperty, k, p, x.Item.Item1, View(x.Item.Item2, k), x.Item.Item3),
                Property.OrderByProperty x => invoke(pr.fOrderByProperty, k, p, x.Item.Item1, OrderBy(x.Item.Item2, k), x.Item.Item3),
                Property.LinkProperty x => invoke(pr.fLinkProperty, k, p, x.Item.Item1, Conditions(x.Item.Item2, k), x.Item.Item3),
                Property.CalcFormulaProperty x => invoke(pr.fCalcFormulaProperty, k, p, x.Item.Item1, CalcFormula(x.Item.Item2, k), x.Item.Item3),
                Property.FieldListProperty x => invoke(pr.fFieldListProperty, k, p, x.Item.Item1, Ids(x.Item.Item2, k), x.Item.Item3),
                Property.PageFieldReferenceProperty x => invoke(pr.fPageFieldReferenceProperty, k, p, x.Item.Item1, Id(x.Item.Item2, k), x.Item.Item3),
                Property.ObjectReferenceProperty x => invoke(pr.fObjectReferenceProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.ObjectReferencesProperty x => invoke(pr.fObjectReferencesProperty, k, p, x.Item.Item1, x.Item.Item2, x.Item.Item3),
                Property.PermissionProperty x => invoke(pr.fPermissionProperty, k, p, x.Item.Item1, Permission(x.Item.Item2, p, k), x.Item.Item3),
                _ => zero,
            };
            return F(p, r);
        }

        /// <summary>
        /// The enclosing property is carried down unchanged, so each fPermission call receives it.
        /// Sequences fold both halves in order under ctx, and anything else calls fPermissionEmpty.
        /// </summary>
        Folded<Permission, A> Permission(Permission perm, Property property, C ctx) => perm switch
        {
            Syntax.Permission._Permission x => F(perm, invoke(pr.fPermission, ctx, property, x.Item.Item1, x.Item.Item2)),
            Syntax.Permission.PermissionSequence x => F(perm, invoke(pr.fPermissionSequence, ctx, Permission(x.Item.Item1, property, ctx), Permission(x.Item.Item2, property, ctx), x.Item.Item3)),
            _ => F(perm, invoke(pr.fPermissionEmpty, ctx)),
        };

        /// <summary>
        /// Conditions, the related table field and the filters are all folded under the relation's
        /// own context, conditions first.
        /// </summary>
        Folded<TableRelation, A> TableRelation(TableRelation relation, C parent)
        {
            var c = b.TableRelation(relation, parent);
            return F(relation, invoke(pr.fTableRelation, c, Conditions(relation.Conditions, c), QName(relation.RelatedTableField, c), Conditions(relation.Filters, c)));
        }

        /// <summary>
        /// Each condition builds its own context from ctx through Condition, and an empty list
        /// gives zero.
        /// </summary>
        Folded<FSharpList<Condition>, A> Conditions(FSharpList<Condition> conditions, C ctx) =>
            List(conditions, ctx, k => Condition(k, ctx), pr.fConditionList);

        /// <summary>
        /// The expression's variant is folded to a bare result r first. That result is then paired
        /// with the expression and passed to fCondition with the folded field identifier, so each
        /// condition costs a variant call and then an fCondition call.
        /// </summary>
        Folded<Condition, A> Condition(Condition condition, C parent)
        {
            var c = b.Condition(condition, parent);
            var e = condition.Expression;
            // FIELD passes its second part raw, while DataItemField folds both identifiers. Any
            // other variant gives zero, which fCondition still receives.
            A r = e switch
            {
                ConditionExpression.CONST x => invoke(pr.fConditionExpressionConst, c, Exp(x.Item, c)),
                ConditionExpression.FILTER x => invoke(pr.fConditionExpressionFilter, c, Filter(x.Item, c)),
                ConditionExpression.FIELD x => invoke(pr.fConditionExpressionField, c, Id(x.Item1, c), x.Item2),
                ConditionExpression.DataItemField x => invoke(pr.fConditionExpressionDataItemField, c, Id(x.Item1, c), Id(x.Item2, c)),
                _ => zero,
            };
            return F(condition, invoke(pr.fCondition, c, Id(condition.Field, c), F(e, r)));
        }

        /// <summary>
        /// Composite filters recurse into Filter for both sides, while the other kinds fold their
        /// operands as expressions. Operators pass raw, and no context is built at any level.
        /// </summary>
        Folded<FilterExpression, A> Filter(FilterExpression f, C ctx) => f switch
        {
            FilterExpression.AtomicFilterExpression x => F(f, invoke(pr.fAtomicFilterExpression, ctx, Exp(x.Expression, ctx))),
            FilterExpression.UnaryFilterExpression x => F(f, invoke(pr.fUnaryFilterExpression, ctx, x.Operator, Exp(x.Expression, ctx))),
            FilterExpression.RangeFromFilterExpression x => F(f, invoke(pr.fRangeFromFilterExpression, ctx, Exp(x.Expression, ctx))),
            FilterExpression.SimpleBinaryFilterExpression x => F(f, invoke(pr.fSimpleBinaryFilterExpression, ctx, Exp(x.Left, ctx), x.Operator, Exp(x.Right, ctx))),
            FilterExpression.CompositeBinaryFilterExpression x => F(f, invoke(pr.fCompositeBinaryFilterExpression, ctx, Filter(x.Left, ctx), x.Operator, Filter(x.Right, ctx))),
            FilterExpression.ParenthesizedFilterExpression x => F(f, Filter(x.Item, ctx).Result),
            _ => Zero(f),
        };

        /// <summary>
        /// Method and reverse flag go raw, while the field name is folded as a qualified name and
        /// the conditions as a list, all under ctx.
        /// </summary>
        Folded<CalcFormula, A> CalcFormula(CalcFormula formula, C ctx) =>
            F(formula, invoke(pr.fCalcFormula, ctx, formula.Method, formula.Reverse, QName(formula.Field, ctx), Conditions(formula.Conditions, ctx)));

        /// <summary>
        /// Each order-by expression folds its field list under ctx and passes its direction raw.
        /// The expressions are then combined as a list.
        /// </summary>
        Folded<FSharpList<OrderByExpression>, A> OrderBy(FSharpList<OrderByExpression> orderBy, C ctx) =>
            List(orderBy, ctx, o => F(o, invoke(pr.fOrderByExpression, ctx, o.Direction, Ids(o.Fields, ctx))), pr.fOrderByExpressionList);

        /// <summary>
        /// Fields are folded first, then the raw order is passed, then the conditions are folded.
        /// No view context is built.
        /// </summary>
        Folded<ViewExpression, A> View(ViewExpression view, C ctx) =>
            F(view, invoke(pr.fViewExpression, ctx, Ids(view.Fields, ctx), view.Order, Conditions(view.Conditions, ctx)));

        // ---- tables

        Folded<Fields, A> Fields(Fields fields, C ctx) => F(fields, invoke(tb.fFields, ctx, Field(fields.Item.Item1, ctx), fields.Item.Item2));

        /// <summary>
        /// A new field gets its context from its header tuple and folds its type and properties
        /// under it. A field modification builds its context from its name instead and has no type
        /// to fold. A sequence uses parent for both halves.
        /// </summary>
        Folded<Field, A> Field(Field f, C parent)
        {
            switch (f)
            {
                case Syntax.Field._Field x:
                    {
                        var (field, properties, p) = x.Item;
                        // The type is the third part of the header tuple, and the whole header is
                        // still passed raw to fField.
                        var type = field.Item3;
                        var c = b.Field(field, parent);
                        return F(f, invoke(tb.fField, c, field, Type(type, c), Prop(properties, c), p));
                    }
                case Syntax.Field.FieldModification x:
                    {
                        var (name, properties, p) = x.Item;
                        var c = b.FieldModification(name, parent);
                        return F(f, invoke(tb.fFieldModification, c, Id(name, c), Prop(properties, c), p));
                    }
                case Syntax.Field.FieldSequence x:
                    return F(f, invoke(tb.fFieldSequence, parent, Field(x.Item.Item1, parent), Field(x.Item.Item2, parent)));
                default:
                    // Any other field gives zero directly, with no empty combiner call.
                    return Zero(f);
            }
        }

        /// <summary>
        /// Each system field gets its own context from the builder, while the cons steps use ctx.
        /// The list comes from the fold's caller, not from the object body.
        /// </summary>
        Folded<FSharpList<SystemField>, A> SystemFields(FSharpList<SystemField> fields, C ctx) =>
            List(fields, ctx, f => F(f, invoke(tb.fSystemField, b.SystemField(f, ctx), f)), tb.fSystemFields);

        /// <summary>
        /// Folds the key tree under ctx and passes the trailing part raw.
        /// </summary>
        Folded<Keys, A> Keys(Keys keys, C ctx) => F(keys, invoke(tb.fKeys, ctx, Key(keys.Item.Item1, ctx), keys.Item.Item2));

        /// <summary>
        /// A single key builds its context from its name and field list, then folds the field
        /// identifiers and properties under it. Flag and name reach fKey raw, and sequences reuse
        /// parent.
        /// </summary>
        Folded<Key, A> Key(Key key, C parent)
        {
            switch (key)
            {
                case Syntax.Key._Key x:
                    var (flag, name, fields, properties, p) = x.Item;
                    var c = b.Key(name, fields, parent);
                    return F(key, invoke(tb.fKey, c, flag, name, Ids(fields, c), Prop(properties, c), p));
                case Syntax.Key.KeySequence x:
                    return F(key, invoke(tb.fKeySequence, parent, Key(x.Item.Item1, parent), Key(x.Item.Item2, parent)));
                default:
                    return F(key, invoke(tb.fKeyEmpty, parent));
            }
        }

        /// <summary>
        /// Folds the field-group tree under ctx and passes the trailing part raw.
        /// </summary>
        Folded<FieldGroups, A> FieldGroups(FieldGroups groups, C ctx) => F(groups, invoke(tb.fFieldGroups, ctx, FieldGroup(groups.Item.Item1, ctx), groups.Item.Item2));

        /// <summary>
        /// A new group's context comes from its second and third parts, a modification's from its
        /// first and third. In both, the identifier list and properties fold under that context,
        /// and a modification also folds its first part as an identifier.
        /// </summary>
        Folded<FieldGroup, A> FieldGroup(FieldGroup group, C parent)
        {
            switch (group)
            {
                case Syntax.FieldGroup._FieldGroup x:
                    {
                        var c = b.FieldGroup(x.Item2, x.Item3, parent);
                        return F(group, invoke(tb.fFieldGroup, c, x.Item1, x.Item2, Ids(x.Item3, c), Prop(x.Item4, c), x.Item5));
                    }
                case Syntax.FieldGroup.FieldGroupModification x:
                    {
                        var c = b.FieldGroupModification(x.Item1, x.Item3, parent);
                        return F(group, invoke(tb.fFieldGroupModification, c, Id(x.Item1, c), x.Item2, Ids(x.Item3, c), Prop(x.Item4, c), x.Item5));
                    }
                case Syntax.FieldGroup.FieldGroupSequence x:
                    return F(group, invoke(tb.fFieldGroupSequence, parent, FieldGroup(x.Item.Item1, parent), FieldGroup(x.Item.Item2, parent)));
                default:
                    return F(group, invoke(tb.fFieldGroupEmpty, parent));
            }
        }

        // ---- pages

        Folded<PageLayout, A> Layout(PageLayout layout, C ctx) => F(layout, invoke(pg.fPageLayout, ctx, ControlArea(layout.Item.Item1, ctx), layout.Item.Item2));

        /// <summary>
        /// Each area builds a context from its name, and its controls and properties are folded
        /// under it. Sequences use parent, and any other shape calls fPageControlAreaEmpty.
        /// </summary>
        Folded<PageControlArea, A> ControlArea(PageControlArea area, C parent)
        {
            switch (area)
            {
                case PageControlArea._PageControlArea x:
                    var (name, controls, properties, p) = x.Item;
                    var c = b.PageControlArea(name, parent);
                    return F(area, invoke(pg.fPageControlArea, c, name, Controls(controls, c), Prop(properties, c), p));
                case PageControlArea.PageControlAreaSequence x:
                    return F(area, invoke(pg.fPageControlAreaSequence, parent, ControlArea(x.Item.Item1, parent), ControlArea(x.Item.Item2, parent)));
                default:
                    return F(area, invoke(pg.fPageControlAreaEmpty, parent));
            }
        }

        /// <summary>
        /// The concrete control is folded by Control to a bare result and then paired with itself.
        /// fPageControl therefore receives a Folded of the concrete control plus the raw positions.
        /// </summary>
        Folded<PageControl, A> Controls(PageControl control, C parent)
        {
            switch (control)
            {
                case PageControl._PageControl x:
                    var (concrete, p) = x.Item;
                    var c = b.PageControl(concrete, parent);
                    return F(control, invoke(pg.fPageControl, c, F(concrete, Control(concrete, c)), p));
                case PageControl.PageControlSequence x:
                    return F(control, invoke(pg.fPageControlSequence, parent, Controls(x.Item.Item1, parent), Controls(x.Item.Item2, parent)));
                default:
                    return F(control, invoke(pg.fPageControlEmpty, parent));
            }
        }

        /// <summary>
        /// Group controls recurse into Controls and Actions under the same context c, which is how
        /// nested groups and their actions are reached. Other kinds fold only their properties, a
        /// field control also folds its expression, and unknown kinds give zero.
        /// </summary>
        A Control(ConcretePageControl control, C c) => control switch
        {
            ConcretePageControl.LabelControl x => invoke(pg.fLabelControl, c, x.Name, Prop(x.Properties, c)),
            ConcretePageControl.FieldControl x => invoke(pg.fFieldControl, c, x.Name, Exp(x.Expression, c), Prop(x.Properties, c), x.ExpressionPosition),
            ConcretePageControl.ChartPartControl x => invoke(pg.fChartPartControl, c, x.Name, x.ChartPartType, Prop(x.Properties, c)),
            ConcretePageControl.SystemPartControl x => invoke(pg.fSystemPartControl, c, x.Name, x.SystemPartType, Prop(x.Properties, c)),
            ConcretePageControl.PagePart x => invoke(pg.fPagePart, c, x.Name, x.Part, Prop(x.Properties, c)),
            ConcretePageControl.UserControl x => invoke(pg.fUserControl, c, x.Name, x.Control, Prop(x.Properties, c)),
            ConcretePageControl.PageGroupControl x => invoke(pg.fPageGroupControl, c, x.Kind, x.Name, Prop(x.Properties, c), Controls(x.Controls, c), Actions(x.Actions, c)),
            _ => zero,
        };

        /// <summary>
        /// Folds the action-area tree under ctx and passes the second part raw.
        /// </summary>
        Folded<PageActions, A> ActionAreas(PageActions actions, C ctx) => F(actions, invoke(pg.fPageActions, ctx, ActionArea(actions.Item.Item1, ctx), actions.Item.Item2));

        /// <summary>
        /// Same shape as ControlArea: the area's name gives its context, which is used for its
        /// actions and properties.
        /// </summary>
        Folded<PageActionArea, A> ActionArea(PageActionArea area, C parent)
        {
            switch (area)
            {
                case PageActionArea._PageActionArea x:
                    var (name, actions, properties, p) = x.Item;
                    var c = b.PageActionArea(name, parent);
                    return F(area, invoke(pg.fPageActionArea, c, name, Actions(actions, c), Prop(properties, c), p));
                case PageActionArea.PageActionAreaSequence x:
                    return F(area, invoke(pg.fPageActionAreaSequence, parent, ActionArea(x.Item.Item1, parent), ActionArea(x.Item.Item2, parent)));
                default:
                    return F(area, invoke(pg.fPageActionAreaEmpty, parent));
            }
        }

        /// <summary>
        /// Same shape as Controls: the concrete action is folded by Action, paired with itself and
        /// passed to fPageAction with the positions.
        /// </summary>
        Folded<PageAction, A> Actions(PageAction action, C parent)
        {
            switch (action)
            {
                case PageAction._PageAction x:
                    var (concrete, p) = x.Item;
                    var c = b.PageAction(concrete, parent);
                    return F(action, invoke(pg.fPageAction, c, F(concrete, Action(concrete, c)), p));
                case PageAction.PageActionSequence x:
                    return F(action, invoke(pg.fPageActionSequence, parent, Actions(x.Item.Item1, parent), Actions(x.Item.Item2, parent)));
                default:
                    return F(action, invoke(pg.fPageActionEmpty, parent));
            }
        }

        /// <summary>
        /// Action groups recurse into Actions under c, and an action reference also folds the
        /// referenced identifier. A separator has no properties to fold, and unknown kinds give
        /// zero.
        /// </summary>
        A Action(ConcretePageAction action, C c) => action switch
        {
            ConcretePageAction.RealPageAction x => invoke(pg.fRealPageAction, c, x.Name, Prop(x.Properties, c)),
            ConcretePageAction.ActionSeparator x => invoke(pg.fActionSeparator, c, x.Name),
            ConcretePageAction.PageActionGroup x => invoke(pg.fPageActionGroup, c, x.Name, Prop(x.Properties, c), Actions(x.Actions, c)),
            ConcretePageAction.ActionRef x => invoke(pg.fActionRef, c, x.Name, Id(x.Action, c), Prop(x.Properties, c)),
            ConcretePageAction.CustomAction x => invoke(pg.fCustomAction, c, x.Name, Prop(x.Properties, c)),
            ConcretePageAction.SystemAction x => invoke(pg.fSystemAction, c, x.Name, Prop(x.Properties, c)),
            ConcretePageAction.FileUploadAction x => invoke(pg.fFileUploadAction, c, x.Name, Prop(x.Properties, c)),
            _ => zero,
        };

        /// <summary>
        /// Each page view tuple gets a context from its identifier. Its properties and optional
        /// extension layout are folded under that context, and a missing layout passes as None.
        /// </summary>
        Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A> Views(FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> views, C ctx) =>
            List(views, ctx, v =>
            {
                var c = b.PageView(v.Item1, ctx);
                return F(v, invoke(pg.fPageView, c, v.Item1, Prop(v.Item2, c), Map(v.Item3, l => ExtensionLayout(l, c)), v.Item4));
            }, pg.fPageViewList);

        /// <summary>
        /// Each analysis view gets a context from its name and folds only its properties.
        /// </summary>
        Folded<FSharpList<AnalysisView>, A> AnalysisViews(FSharpList<AnalysisView> views, C ctx) =>
            List(views, ctx, v =>
            {
                var c = b.AnalysisView(v.Name, ctx);
                return F(v, invoke(pg.fAnalysisView, c, v.Name, Prop(v.Properties, c), v.Positions));
            }, pg.fAnalysisViewList);

        /// <summary>
        /// Unwraps the control-change tree and folds it under ctx.
        /// </summary>
        Folded<PageExtensionLayout, A> ExtensionLayout(PageExtensionLayout layout, C ctx) => F(layout, invoke(pg.fPageExtensionLayout, ctx, ControlChanges(layout.Item, ctx)));

        /// <summary>
        /// Each change builds its context from the concrete change. Its variant then folds to a
        /// bare result r, which is paired with the concrete change for fControlChange, so each
        /// change costs a variant call plus a wrapper call.
        /// </summary>
        Folded<ControlChange, A> ControlChanges(ControlChange change, C parent)
        {
            switch (change)
            {
                case ControlChange._ControlChange x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.ControlChange(concrete, parent);
                        A r = concrete switch
                        {
                            ConcreteControlChange.Add y => invoke(pg.fControlAddChange, c, y.Item.Item1, Id(y.Item.Item2, c), Controls(y.Item.Item3, c)),
                            ConcreteControlChange.Modify y => invoke(pg.fControlModifyChange, c, Id(y.Item.Item1, c), Prop(y.Item.Item2, c)),
                            ConcreteControlChange.Move y => invoke(pg.fControlMoveChange, c, y.Item.Item1, Id(y.Item.Item2, c), Ids(y.Item.Item3, c)),
                            _ => zero,
                        };
                        return F(change, invoke(pg.fControlChange, c, F(concrete, r), p));
                    }
                case ControlChange.ControlChangeSequence x:
                    return F(change, invoke(pg.fControlChangeSequence, parent, ControlChanges(x.Item.Item1, parent), ControlChanges(x.Item.Item2, parent)));
                default:
                    return F(change, invoke(pg.fControlChangeEmpty, parent));
            }
        }

        /// <summary>
        /// Unwraps the action-change tree and folds it under ctx.
        /// </summary>
        Folded<PageExtensionActions, A> ExtensionActions(PageExtensionActions actions, C ctx) => F(actions, invoke(pg.fPageExtensionActions, ctx, ActionChanges(actions.Item, ctx)));

        /// <summary>
        /// Mirrors ControlChanges for actions, with parts read by their field names. A newly added
        /// action goes through Actions and so gets the full action fold.
        /// </summary>
        Folded<ActionChange, A> ActionChanges(ActionChange change, C parent)
        {
            switch (change)
            {
                case ActionChange._ActionChange x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.ActionChange(concrete, parent);
                        A r = concrete switch
                        {
                            ConcreteActionChange.Add y => invoke(pg.fActionAddChange, c, y.Item.position, Id(y.Item.search, c), Actions(y.Item.action, c)),
                            ConcreteActionChange.Modify y => invoke(pg.fActionModifyChange, c, Id(y.Item.name, c), Prop(y.Item.properties, c)),
                            ConcreteActionChange.Move y => invoke(pg.fActionMoveChange, c, y.Item.position, Id(y.Item.search, c), Ids(y.Item.directory, c)),
                            _ => zero,
                        };
                        return F(change, invoke(pg.fActionChange, c, F(concrete, r), p));
                    }
                case ActionChange.ActionChangeSequence x:
                    return F(change, invoke(pg.fActionChangeSequence, parent, ActionChanges(x.Item.Item1, parent), ActionChanges(x.Item.Item2, parent)));
                default:
                    return F(change, invoke(pg.fActionChangeEmpty, parent));
            }
        }

        /// <summary>
        /// Unwraps the view-change tree and folds it under ctx.
        /// </summary>
        Folded<PageExtensionViews, A> ExtensionViews(PageExtensionViews views, C ctx) => F(views, invoke(pg.fPageExtensionViews, ctx, ViewChanges(views.Item, ctx)));

        /// <summary>
        /// Mirrors ControlChanges for views. Add and Move fold their optional anchor through OptId,
        /// so a missing anchor gives zero, while positioning and keyword pass raw.
        /// </summary>
        Folded<ViewChange, A> ViewChanges(ViewChange change, C parent)
        {
            switch (change)
            {
                case ViewChange._ViewChange x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.ViewChange(concrete, parent);
                        A r = concrete switch
                        {
                            ConcreteViewChange.Add y => invoke(pg.fViewAddChange, c, y.positioning, OptId(y.anchor, c), Views(y.views, c), y.keyword),
                            ConcreteViewChange.Modify y => invoke(pg.fViewModifyChange, c, Id(y.anchor, c), Prop(y.modification, c)),
                            ConcreteViewChange.Move y => invoke(pg.fViewMoveChange, c, y.positioning, OptId(y.anchor, c), Ids(y.subjects, c), y.keyword),
                            _ => zero,
                        };
                        return F(change, invoke(pg.fViewChange, c, F(concrete, r), p));
                    }
                case ViewChange.ViewChangeSequence x:
                    return F(change, invoke(pg.fViewChangeSequence, parent, ViewChanges(x.Item.Item1, parent), ViewChanges(x.Item.Item2, parent)));
                default:
                    return F(change, invoke(pg.fViewChangeEmpty, parent));
            }
        }

        /// <summary>
        /// Unlike the other change kinds, there is no wrapper combiner per change: the variant
        /// result is the item result, and fAnalysisViewChangeList combines the list. Each change
        /// still gets its own context.
        /// </summary>
        Folded<FSharpList<AnalysisViewChange>, A> AnalysisViewChanges(FSharpList<AnalysisViewChange> changes, C ctx) =>
            List(changes, ctx, change =>
            {
                var c = b.AnalysisViewChange(change, ctx);
                A r = change switch
                {
                    AnalysisViewChange.Add y => invoke(pg.fAnalysisViewAddChange, c, y.positioning, OptId(y.anchor, c), AnalysisViews(y.analysisViews, c), y.keyword),
                    AnalysisViewChange.Modify y => invoke(pg.fAnalysisViewModifyChange, c, Id(y.anchor, c), Prop(y.modification, c), y.positions),
                    AnalysisViewChange.Move y => invoke(pg.fAnalysisViewMoveChange, c, y.positioning, OptId(y.anchor, c), Ids(y.subjects, c), y.keyword),
                    _ => zero,
                };
                return F(change, r);
            }, pg.fAnalysisViewChangeList);

        /// <summary>
        /// The request page's context is built from its Item5 part, the global var sections of its
        /// members and its properties. Properties, optional layout and actions, and members are
        /// then folded under it, and missing layout or actions pass as None.
        /// </summary>
        Folded<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A> RequestPage(Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>> page, C parent)
        {
            var c = b.RequestPage(page.Item5, page.Item4.Item1, page.Item1, parent);
            return F(page, invoke(pg.fRequestPage, c, Prop(page.Item1, c), Map(page.Item2, l => Layout(l, c)), Map(page.Item3, a => ActionAreas(a, c)), Members(page.Item4, c), page.Item5, page.Item6));
        }

        Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>, A> RequestPageExtension(Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>> page, C parent)
        {
            // Extension request pages call b.RequestPage with the same arguments, so they get
            // their context exactly as plain request pages do. Only the combiner differs, and
            // layout and actions are folded as extension changes.
            var c = b.RequestPage(page.Item5, page.Item4.Item1, page.Item1, parent);
            return F(page, invoke(pg.fRequestPageExtension, c, Prop(page.Item1, c), Map(page.Item2, l => ExtensionLayout(l, c)), Map(page.Item3, a => ExtensionActions(a, c)), Members(page.Item4, c), page.Item5, page.Item6));
        }

        // ---- reports

        Folded<DataSet, A> DataSet(DataSet dataSet, C ctx) => F(dataSet, invoke(rp.fDataSet, ctx, DataItems(dataSet.Item.Item1, ctx), dataSet.Item.Item2));

        /// <summary>
        /// A single data item's result is used as is, with no wrapper combiner. Sequences fold both
        /// halves under ctx, and anything else calls fReportDataItemsEmpty.
        /// </summary>
        Folded<ReportDataItems, A> DataItems(ReportDataItems items, C ctx) => items switch
        {
            ReportDataItems.ReportDataItem x => F(items, DataItem(x.Item, ctx)),
            ReportDataItems.ReportDataItemsSequence x => F(items, invoke(rp.fReportDataItemsSequence, ctx, DataItems(x.Item.Item1, ctx), DataItems(x.Item.Item2, ctx))),
            _ => F(items, invoke(rp.fReportDataItemsEmpty, ctx)),
        };

        /// <summary>
        /// Returns a bare result rather than a Folded, so each caller pairs it with the node that
        /// holds it. The context comes from identifier, table and properties, and the elements and
        /// then the properties are folded under it.
        /// </summary>
        A DataItem(ReportDataItem item, C parent)
        {
            var c = b.ReportDataItem(item.Identifier, item.Table, item.Properties, parent);
            return invoke(rp.fReportDataItem, c, item.Identifier, item.Table, Elements(item.Elements, c), Prop(item.Properties, c), item.Positions);
        }

        /// <summary>A data item's elements kept as a list: folded as the element sequence the list stands for.</summary>
        Folded<ReportDataItemElement, A> Elements(FSharpList<ReportElement> elements, C ctx) =>
            Elements(ListModule.FoldBack(FSharpFunc<ReportElement, FSharpFunc<ReportDataItemElement, ReportDataItemElement>>.FromConverter(e => FSharpFunc<ReportDataItemElement, ReportDataItemElement>.FromConverter(rest =>
                ReportDataItemElement.NewReportDataItemElementSequence((ReportDataItemElement.NewReportDataItemElement(e), rest)))), elements, ReportDataItemElement.ReportDataItemElementEmpty), ctx);

        /// <summary>
        /// The list overload above turns [e1; e2] into Sequence(Element(e1), Sequence(Element(e2),
        /// Empty)) with FoldBack, and that tree is folded here. An empty list therefore reaches the
        /// last arm and calls fReportDataItemElementEmpty instead of giving zero.
        /// </summary>
        Folded<ReportDataItemElement, A> Elements(ReportDataItemElement elements, C ctx) => elements switch
        {
            ReportDataItemElement.ReportElementCase x => F(elements, invoke(rp.fReportDataItemElement, ctx, Element(x.Item, ctx))),
            ReportDataItemElement.ReportDataItemElementSequence x => F(elements, invoke(rp.fReportDataItemElementSequence, ctx, Elements(x.Item.Item1, ctx), Elements(x.Item.Item2, ctx))),
            _ => F(elements, invoke(rp.fReportDataItemElementEmpty, ctx)),
        };

        /// <summary>
        /// Columns and nested data items return bare results, which are paired with the element. A
        /// nested data item builds its own context from ctx, so data item contexts nest with the
        /// report's data item tree. Any other element gives zero.
        /// </summary>
        Folded<ReportElement, A> Element(ReportElement element, C ctx) => element switch
        {
            ReportElement.Column x => F(element, Column(x.Item, ctx)),
            ReportElement.DataItem x => F(element, DataItem(x.Item, ctx)),
            _ => Zero(element),
        };

        /// <summary>
        /// The column's context comes from its identifier. The source expression and properties are
        /// folded under it, while the source and node positions pass raw.
        /// </summary>
        A Column(ReportColumn column, C parent)
        {
            var c = b.ReportColumn(column.Identifier, parent);
            return invoke(rp.fReportColumn, c, column.Identifier, Exp(column.SourceExpression, c), Prop(column.Properties, c), column.SourcePosition, column.Positions);
        }

        /// <summary>
        /// Same shape as DataItems: a single column's result is used directly, sequences combine
        /// both halves, and anything else calls fReportColumnsEmpty.
        /// </summary>
        Folded<ReportColumns, A> Columns(ReportColumns columns, C ctx) => columns switch
        {
            ReportColumns.ReportColumn x => F(columns, Column(x.Item, ctx)),
            ReportColumns.ReportColumnsSequence x => F(columns, invoke(rp.fReportColumnsSequence, ctx, Columns(x.Item.Item1, ctx), Columns(x.Item.Item2, ctx))),
            _ => F(columns, invoke(rp.fReportColumnsEmpty, ctx)),
        };

        /// <summary>
        /// Unwraps the layout tree and folds it under ctx.
        /// </summary>
        Folded<Rendering, A> Rendering(Rendering rendering, C ctx) => F(rendering, invoke(rp.fRendering, ctx, ReportLayouts(rendering.Item, ctx)));

        /// <summary>
        /// Each layout builds its context from its name and folds its properties under it, while
        /// sequences use parent.
        /// </summary>
        Folded<ReportLayout, A> ReportLayouts(ReportLayout layout, C parent)
        {
            switch (layout)
            {
                case ReportLayout._ReportLayout x:
                    var (name, properties) = x.Item;
                    var c = b.ReportLayout(name, parent);
                    return F(layout, invoke(rp.fReportLayout, c, name, Prop(properties, c)));
                case ReportLayout.ReportLayoutSequence x:
                    return F(layout, invoke(rp.fReportLayoutSequence, parent, ReportLayouts(x.Item.Item1, parent), ReportLayouts(x.Item.Item2, parent)));
                default:
                    return F(layout, invoke(rp.fReportLayoutEmpty, parent));
            }
        }

        /// <summary>
        /// Folds the label tree under ctx and passes the trailing part raw.
        /// </summary>
        Folded<Labels, A> Labels(Labels labels, C ctx) => F(labels, invoke(rp.fLabels, ctx, ReportLabels(labels.Item.Item1, ctx), labels.Item.Item2));

        /// <summary>
        /// Both label kinds get their context from their first part through b.ReportLabel and pass
        /// all parts raw, so labels fold nothing below them. Sequences reuse parent.
        /// </summary>
        Folded<ReportLabel, A> ReportLabels(ReportLabel label, C parent) => label switch
        {
            ReportLabel._ReportLabel x => F(label, invoke(rp.fReportLabel, b.ReportLabel(x.Item.Item1, parent), x.Item.Item1, x.Item.Item2, x.Item.Item3, x.Item.Item4)),
            ReportLabel.MultilanguageReportLabel x => F(label, invoke(rp.fMultilanguageReportLabel, b.ReportLabel(x.Item.Item1, parent), x.Item.Item1, x.Item.Item2, x.Item.Item3)),
            ReportLabel.ReportLabelSequence x => F(label, invoke(rp.fReportLabelSequence, parent, ReportLabels(x.Item.Item1, parent), ReportLabels(x.Item.Item2, parent))),
            _ => F(label, invoke(rp.fReportLabelEmpty, parent)),
        };

        /// <summary>
        /// The wrapper has no combiner of its own: the change tree's result is reused and paired
        /// with the wrapper.
        /// </summary>
        Folded<DataSetChanges, A> DataSetChanges(DataSetChanges changes, C ctx) => F(changes, DataSetChange(changes.Item, ctx).Result);

        /// <summary>
        /// Same shape as ControlChanges: the context comes from the concrete change, and the
        /// variant result is wrapped by fDataSetChange. AddDataItems passes its first part raw and
        /// folds new data items, each of which builds its own context.
        /// </summary>
        Folded<DataSetChange, A> DataSetChange(DataSetChange change, C parent)
        {
            switch (change)
            {
                case Syntax.DataSetChange._DataSetChange x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.DataSetChange(concrete, parent);
                        A r = concrete switch
                        {
                            ConcreteDataSetChange.AddColumns y => invoke(rp.fDataSetAddColumnsChange, c, Id(y.Item.Item1, c), Columns(y.Item.Item2, c)),
                            ConcreteDataSetChange.AddDataItems y => invoke(rp.fDataSetAddDataItemsChange, c, y.Item.Item1, Id(y.Item.Item2, c), DataItems(y.Item.Item3, c)),
                            ConcreteDataSetChange.Modify y => invoke(rp.fDataSetModifyChange, c, Id(y.Item.Item1, c), Prop(y.Item.Item2, c)),
                            _ => zero,
                        };
                        return F(change, invoke(rp.fDataSetChange, c, F(concrete, r), p));
                    }
                case Syntax.DataSetChange.DataSetChangeSequence x:
                    return F(change, invoke(rp.fDataSetChangeSequence, parent, DataSetChange(x.Item.Item1, parent), DataSetChange(x.Item.Item2, parent)));
                default:
                    return F(change, invoke(rp.fDataSetChangeEmpty, parent));
            }
        }

        // ---- queries and xmlports

        Folded<QueryElements, A> QueryElements(QueryElements elements, C ctx) => F(elements, invoke(qr.fElements, ctx, QueryElement(elements.Item.Item1, ctx), elements.Item.Item2));

        /// <summary>
        /// A data item's nested elements are folded by recursion under the data item's context c,
        /// so query data item contexts nest like the element tree. The outer positions p go both to
        /// the variant combiner and to fElement.
        /// </summary>
        Folded<QueryElement, A> QueryElement(QueryElement element, C parent)
        {
            switch (element)
            {
                case Syntax.QueryElement._QueryElement x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.QueryElement(concrete, parent);
                        A r = concrete switch
                        {
                            AbstractQueryElement.QueryDataItem y => invoke(qr.fQueryDataItem, c, y.Item.Item1, y.Item.Item2, QueryElement(y.Item.Item3, c), Prop(y.Item.Item4, c), p),
                            AbstractQueryElement.QueryColumn y => invoke(qr.fQueryColumn, c, y.Item.Item1, OptId(y.Item.Item2, c), Prop(y.Item.Item3, c), p),
                            AbstractQueryElement.QueryFilter y => invoke(qr.fQueryFilter, c, y.Item.Item1, Id(y.Item.Item2, c), Prop(y.Item.Item3, c), p),
                            _ => zero,
                        };
                        return F(element, invoke(qr.fElement, c, F(concrete, r), p));
                    }
                case Syntax.QueryElement.QueryElementSequence x:
                    return F(element, invoke(qr.fElementSequence, parent, QueryElement(x.Item.Item1, parent), QueryElement(x.Item.Item2, parent)));
                default:
                    return F(element, invoke(qr.fElementEmpty, parent));
            }
        }

        /// <summary>
        /// Folds the node tree under ctx and passes the second part raw.
        /// </summary>
        Folded<XmlPortSchema, A> Schema(XmlPortSchema schema, C ctx) => F(schema, invoke(xp.fSchema, ctx, XmlNode(schema.Item.Item1, ctx), schema.Item.Item2));

        /// <summary>
        /// Same shape as QueryElement: child nodes of table, text and field elements fold under the
        /// parent node's context. Field elements and field attributes also fold their source
        /// expression, and attributes have no children to fold.
        /// </summary>
        Folded<XmlPortNode, A> XmlNode(XmlPortNode node, C parent)
        {
            switch (node)
            {
                case Syntax.XmlPortNode._XmlPortNode x:
                    {
                        var (concrete, p) = x.Item;
                        var c = b.XmlPortNode(concrete, parent);
                        A r = concrete switch
                        {
                            AbstractXmlPortNode.TableElement y => invoke(xp.fTableElement, c, y.Item.Item1, y.Item.Item2, XmlNode(y.Item.Item3, c), Prop(y.Item.Item4, c)),
                            AbstractXmlPortNode.TextElement y => invoke(xp.fTextElement, c, y.Item.Item1, XmlNode(y.Item.Item2, c), Prop(y.Item.Item3, c)),
                            AbstractXmlPortNode.FieldElement y => invoke(xp.fFieldElement, c, y.Name, Exp(y.SourceExpression, c), XmlNode(y.Children, c), Prop(y.Properties, c), y.SourcePosition),
                            AbstractXmlPortNode.TextAttribute y => invoke(xp.fTextAttribute, c, y.Item.Item1, Prop(y.Item.Item2, c)),
                            AbstractXmlPortNode.FieldAttribute y => invoke(xp.fFieldAttribute, c, y.Name, Exp(y.SourceExpression, c), Prop(y.Properties, c), y.SourcePosition),
                            _ => zero,
                        };
                        return F(node, invoke(xp.fNode, c, F(concrete, r), p));
                    }
                case Syntax.XmlPortNode.XmlPortNodeSequence x:
                    return F(node, invoke(xp.fNodeSequence, parent, XmlNode(x.Item.Item1, parent), XmlNode(x.Item.Item2, parent)));
                default:
                    return F(node, invoke(xp.fNodeEmpty, parent));
            }
        }

        // ---- enums and .NET

        Folded<EnumValue, A> EnumValues(EnumValue value, C parent)
        {
            // Each value builds its context from its name and folds its properties. Number and
            // name reach fEnumValue raw, and sequences reuse parent.
            switch (value)
            {
                case EnumValue._EnumValue x:
                    var (no, name, properties, p) = x.Item;
                    var c = b.EnumValue(name, parent);
                    return F(value, invoke(en.fEnumValue, c, no, name, Prop(properties, c), p));
                case EnumValue.EnumValueSequence x:
                    return F(value, invoke(en.fEnumValueSequence, parent, EnumValues(x.Item.Item1, parent), EnumValues(x.Item.Item2, parent)));
                default:
                    return F(value, invoke(en.fEnumValueEmpty, parent));
            }
        }

        /// <summary>
        /// An assembly's context comes from its first part, and its properties and type
        /// declarations are folded under it, so every .NET type's context has its assembly's
        /// context as parent.
        /// </summary>
        Folded<DotNetAssembly, A> Assemblies(DotNetAssembly assembly, C parent)
        {
            switch (assembly)
            {
                case DotNetAssembly._DotNetAssembly x:
                    {
                        var c = b.DotNetAssembly(x.Item1, parent);
                        return F(assembly, invoke(dn.fDotNetAssembly, c, x.Item1, Prop(x.Item2, c), DotNetTypes(x.Item3, c), x.Item4));
                    }
                case DotNetAssembly.DotNetAssemblySequence x:
                    return F(assembly, invoke(dn.fDotNetAssemblySequence, parent, Assemblies(x.Item1, parent), Assemblies(x.Item2, parent)));
                default:
                    return F(assembly, invoke(dn.fDotNetAssemblyEmpty, parent));
            }
        }

        /// <summary>
        /// The type context is built from the first, third and second parts in that order. Only
        /// properties are folded below it.
        /// </summary>
        Folded<DotNetTypeDeclaration, A> DotNetTypes(DotNetTypeDeclaration type, C parent)
        {
            switch (type)
            {
                case DotNetTypeDeclaration._DotNetTypeDeclaration x:
                    {
                        var c = b.DotNetType(x.Item1, x.Item3, x.Item2, parent);
                        return F(type, invoke(dn.fDotNetTypeDeclaration, c, x.Item1, x.Item2, x.Item3, Prop(x.Item4, c), x.Item5));
                    }
                case DotNetTypeDeclaration.DotNetTypeDeclarationSequence x:
                    return F(type, invoke(dn.fDotNetTypeDeclarationSequence, parent, DotNetTypes(x.Item1, parent), DotNetTypes(x.Item2, parent)));
                default:
                    return F(type, invoke(dn.fDotNetTypeDeclarationEmpty, parent));
            }
        }

        // ---- objects

        Folded<T, A> Body<T>(T body, A result) => F(body, result);

        /// <summary>
        /// The object's context c is built from parent first, and each body part is folded under c
        /// before the body combiner runs. Body then pairs the body result with the body tuple,
        /// which goes to the object-kind combiner with the raw header parts.
        /// </summary>
        internal Folded<AlObject, A> Object(AlObject o, C parent, FSharpList<SystemField> systemFields)
        {
            var c = b.Object(o, parent);
            A r;
            switch (o)
            {
                case AlObject.Codeunit x:
                    {
                        var body = x.Item4;
                        // The codeunit body is its properties plus members, so global variables,
                        // procedures and events all fold under the codeunit's context.
                        r = invoke(ob.fCodeunit, c, x.Item1, x.Item2, x.Item3, Body(body, invoke(ob.fCodeunitBody, c, Prop(body.Item1, c), Members(body.Item2, c))), x.Item5);
                        break;
                    }
                case AlObject.Interface x:
                    {
                        var body = x.Item3;
                        // An interface body folds procedures directly, without Members, so it has
                        // no variable sections or events.
                        r = invoke(ob.fInterface, c, x.Item1, x.Item2, Body(body, invoke(ob.fInterfaceBody, c, Prop(body.Item1, c), Procedures(body.Item2, c))), x.Item4);
                        break;
                    }
                case AlObject.Page x:
                    {
                        var body = x.Item3;
                        // PageBody folds the body, and Body pairs its result with the body tuple.
                        r = invoke(ob.fPage, c, x.Item1, x.Item2, Body(body, PageBody(body, c)), x.Item4);
                        break;
                    }
                case AlObject.PageExtension x:
                    {
                        var body = x.Item4;
                        // Each optional part is folded through Map, so absent layout, actions,
                        // views or analysis views reach fPageExtensionBody as None. Analysis view
                        // changes are wrapped by fPageExtensionAnalysisViews before the body sees
                        // them.
                        r = invoke(ob.fPageExtension, c, x.Item1, x.Item2, x.Item3, Body(body, invoke(ob.fPageExtensionBody, c, Prop(body.Item1, c), Map(body.Item2, l => ExtensionLayout(l, c)), Map(body.Item3, a => ExtensionActions(a, c)), Map(body.Item4, v => ExtensionViews(v, c)), Map(body.Item5, v => F(v, invoke(pg.fPageExtensionAnalysisViews, c, AnalysisViewChanges(v.Item, c)))), Members(body.Item6, c))), x.Item5);
                        break;
                    }
                case AlObject.PageCustomization x:
                    {
                        var body = x.Item3;
                        // A customization body has the same optional parts as a page extension but
                        // no members, so it carries no AL code.
                        r = invoke(ob.fPageCustomization, c, x.Item1, x.Item2, Body(body, invoke(ob.fPageCustomizationBody, c, Prop(body.Item1, c), Map(body.Item2, l => ExtensionLayout(l, c)), Map(body.Item3, a => ExtensionActions(a, c)), Map(body.Item4, v => ExtensionViews(v, c)), Map(body.Item5, v => F(v, invoke(pg.fPageExtensionAnalysisViews, c, AnalysisViewChanges(v.Item, c)))))), x.Item4);
                        break;
                    }
                case AlObject.Report x:
                    {
                        var body = x.Item3;
                        // Data set, request page, rendering and labels are optional and folded
                        // under c. The request page builds its own context, so the contexts of its
                        // members have it as parent.
                        r = invoke(ob.fReport, c, x.Item1, x.Item2, Body(body, invoke(ob.fReportBody, c, Prop(body.Item1, c), Map(body.Item2, d => DataSet(d, c)), Map(body.Item3, p => RequestPage(p, c)), Map(body.Item4, d => Rendering(d, c)), Map(body.Item5, l => Labels(l, c)), Members(body.Item6, c))), x.Item4);
                        break;
                    }
                case AlObject.ReportExtension x:
                    {
                        var body = x.Item4;
                        // Folds like a report, except that the data set part holds changes and the
                        // request page part holds an extension.
                        r = invoke(ob.fReportExtension, c, x.Item1, x.Item2, x.Item3, Body(body, invoke(ob.fReportExtensionBody, c, Prop(body.Item1, c), Map(body.Item2, d => DataSetChanges(d, c)), Map(body.Item3, p => RequestPageExtension(p, c)), Map(body.Item4, d => Rendering(d, c)), Map(body.Item5, l => Labels(l, c)), Members(body.Item6, c))), x.Item5);
                        break;
                    }
                case AlObject.Table x:
                    {
                        var body = x.Item3;
                        // Only the Table case reads systemFields. They come from the fold's
                        // caller, not from the table body, and are folded after the body because
                        // of left-to-right argument evaluation.
                        r = invoke(ob.fTable, c, x.Item1, x.Item2, Body(body, TableBody(body, c)), SystemFields(systemFields, c), x.Item4);
                        break;
                    }
                case AlObject.TableExtension x:
                    {
                        var body = x.Item4;
                        // A table extension shares TableBody with a table but gets no system
                        // fields.
                        r = invoke(ob.fTableExtension, c, x.Item1, x.Item2, x.Item3, Body(body, TableBody(body, c)), x.Item5);
                        break;
                    }
                case AlObject.Query x:
                    {
                        var body = x.Item3;
                        // Query elements and members both fold under c, elements first.
                        r = invoke(ob.fQuery, c, x.Item1, x.Item2, Body(body, invoke(ob.fQueryBody, c, Prop(body.Item1, c), QueryElements(body.Item2, c), Members(body.Item3, c))), x.Item4);
                        break;
                    }
                case AlObject.XmlPort x:
                    {
                        var body = x.Item3;
                        // The schema and request page are optional, and members hold the xmlport's
                        // code.
                        r = invoke(ob.fXmlPort, c, x.Item1, x.Item2, Body(body, invoke(ob.fXmlPortBody, c, Prop(body.Item1, c), Map(body.Item2, s => Schema(s, c)), Map(body.Item3, p => RequestPage(p, c)), Members(body.Item4, c))), x.Item4);
                        break;
                    }
                case AlObject.ControlAddIn x:
                    {
                        var body = x.Item2;
                        // A control add-in body folds procedures and events directly, with no
                        // variable sections.
                        r = invoke(ob.fControlAddIn, c, x.Item1, Body(body, invoke(ob.fControlAddInBody, c, Prop(body.Item1, c), Procedures(body.Item2, c), Events(body.Item3, c))), x.Item3);
                        break;
                    }
                case AlObject.Enum x:
                    {
                        var body = x.Item4;
                        r = invoke(ob.fEnum, c, x.Item1, x.Item2, x.Item3, Body(body, invoke(ob.fEnumBody, c, Prop(body.Item1, c), EnumValues(body.Item2, c))), x.Item5);
                        break;
                    }
                case AlObject.EnumExtension x:
                    {
                        var body = x.Item4;
                        // Enum extensions reuse fEnumBody, so their bodies fold exactly as an
                        // enum's and only the outer combiner differs.
                        r = invoke(ob.fEnumExtension, c, x.Item1, x.Item2, x.Item3, Body(body, invoke(ob.fEnumBody, c, Prop(body.Item1, c), EnumValues(body.Item2, c))), x.Item5);
                        break;
                    }
                // Profiles and the kinds below have no body tuple: their properties are folded
                // directly and passed with the raw parts.
                case AlObject.Profile x:
                    r = invoke(ob.fProfile, c, x.Item1, Prop(x.Item2, c), x.Item3);
                    break;
                case AlObject.ProfileExtension x:
                    r = invoke(ob.fProfileExtension, c, x.Item1, x.Item2, Prop(x.Item3, c), x.Item4);
                    break;
                case AlObject.PermissionSet x:
                    r = invoke(ob.fPermissionSet, c, x.Item1, x.Item2, Prop(x.Item3, c), x.Item4);
                    break;
                case AlObject.PermissionSetExtension x:
                    r = invoke(ob.fPermissionSetExtension, c, x.Item1, x.Item2, x.Item3, Prop(x.Item4, c), x.Item5);
                    break;
                case AlObject.Entitlement x:
                    r = invoke(ob.fEntitlement, c, x.Item1, Prop(x.Item2, c), x.Item3);
                    break;
                case AlObject.DotNet x:
                    {
                        var body = x.Item2;
                        r = invoke(ob.fDotNet, c, x.Item1, Body(body, invoke(ob.fDotNetBody, c, Prop(body.Item1, c), Assemblies(body.Item2, c))), x.Item3);
                        break;
                    }
                // An unknown object kind gives zero without a combiner call, although b.Object has
                // already run for it.
                default:
                    r = zero;
                    break;
            }
            return F(o, r);
        }

        /// <summary>
        /// Views and analysis views are each wrapped by their own combiner before the body sees
        /// them, and every optional part passes None when missing.
        /// </summary>
        A PageBody(Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, FSharpOption<PageViews>, FSharpOption<AnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body, C c) =>
            invoke(ob.fPageBody, c, Prop(body.Item1, c), Map(body.Item2, l => Layout(l, c)), Map(body.Item3, a => ActionAreas(a, c)),
                Map(body.Item4, v => F(v, invoke(pg.fPageViews, c, Views(v.Item, c)))),
                Map(body.Item5, v => F(v, invoke(pg.fAnalysisViews, c, AnalysisViews(v.Item, c)))),
                Members(body.Item6, c));

        /// <summary>
        /// Fields and keys are always present, while field groups are optional. All parts, then
        /// members, fold under c in that order.
        /// </summary>
        A TableBody(Tuple<Property, Fields, Keys, FSharpOption<FieldGroups>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> body, C c) =>
            invoke(ob.fTableBody, c, Prop(body.Item1, c), Fields(body.Item2, c), Keys(body.Item3, c), Map(body.Item4, g => FieldGroups(g, c)), Members(body.Item5, c));
    }
}
