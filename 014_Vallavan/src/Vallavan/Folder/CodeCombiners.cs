/*
 * An immutable F# record of curried callbacks that defines one fold over the declaration syntax:
 * variables, parameters, procedures, events, types, option values and annotations. A fold takes
 * one of these records, calls the callback matching each node, and passes the context C first.
 * Children the fold recurses into arrive as Folded values, while leaf parts such as identifiers,
 * scopes, raw type nodes and position arrays arrive unchanged. Sequence nodes are shaped as pairs,
 * and empty sequences have their own callbacks, so a callback set must cover both to handle every
 * list. A C# caller invokes a callback by chaining Invoke once per argument or through
 * FSharpFunc.InvokeFast.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for variable, parameter, procedure, event, type and annotation declarations. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class CodeCombiners<C, A>
{
    /// <summary>
    /// Result for an empty variable declaration sequence; it receives only the context, so it acts
    /// as the base value of that list.
    /// </summary>
    public FSharpFunc<C, A> fVariableDeclarationEmpty { get; }
    /// <summary>
    /// Gets the two folded parts of a variable declaration sequence node; each part carries its
    /// declaration together with its VariableScope.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Tuple<VariableDeclaration, VariableScope>, A>, FSharpFunc<Folded<Tuple<VariableDeclaration, VariableScope>, A>, A>>> fVariableDeclarationSequence { get; }
    /// <summary>
    /// Annotations come folded as one list, the name comes raw, the declared type comes folded, and
    /// the scope and positions are passed through unfolded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<VariableScope, FSharpFunc<ImmutableArray<Position>, A>>>>>> fVariableDeclaration { get; }
    /// <summary>
    /// The access modifier is an option, with None when the declaration group has none; the single
    /// declaration it wraps arrives folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<FSharpOption<VariableAccessModifier>, FSharpFunc<Folded<VariableDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fVariableDeclarations { get; }
    /// <summary>
    /// List in cons form: the folded first declaration group and the folded list of the remaining
    /// groups.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<VariableDeclarations, A>, FSharpFunc<Folded<FSharpList<VariableDeclarations>, A>, A>>> fVariableDeclarationsList { get; }
    /// <summary>
    /// Base value for an empty parameter declaration sequence; only the context is given.
    /// </summary>
    public FSharpFunc<C, A> fParameterDeclarationEmpty { get; }
    /// <summary>
    /// Combines two folded parameter declarations and, unlike the variable sequence, also receives
    /// the positions of the sequence node.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fParameterDeclarationSequence { get; }
    /// <summary>
    /// The parameter evaluation and the name are raw leaves; only the parameter's type is folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<ParameterEvaluation, FSharpFunc<Identifier, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fParameterDeclaration { get; }
    /// <summary>
    /// The local variable declarations are optional, with None when the body declares none, while
    /// the statement is always folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<FSharpOption<Folded<VariableDeclarations, A>>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fProcedureBody { get; }
    /// <summary>
    /// The return type's name is optional and its type is folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<FSharpOption<Identifier>, FSharpFunc<Folded<TypeDefinition, A>, A>>> fReturnType { get; }
    /// <summary>
    /// The return type is folded as a whole option, so the callback sees one result even when the
    /// option is None; the scope and name stay raw.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<ProcedureScope, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<FSharpOption<ReturnType>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fProcedureHeader { get; }
    /// <summary>
    /// Base value for an empty procedure sequence.
    /// </summary>
    public FSharpFunc<C, A> fProcedureDeclarationEmpty { get; }
    /// <summary>
    /// Joins the two folded parts of a procedure declaration sequence.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, A>>> fProcedureDeclarationSequence { get; }
    /// <summary>
    /// Receives the raw declaration itself, the folded header tuple, and the body as an option of a
    /// folded tuple, so a declaration without a body gives None and no body result.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<ProcedureDeclaration, FSharpFunc<Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, A>, FSharpFunc<FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, A>>, FSharpFunc<ImmutableArray<Position>, A>>>>> fProcedureDeclaration { get; }
    /// <summary>
    /// Annotations and the parameter declaration are folded, and the event name stays raw.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEventHeader { get; }
    /// <summary>
    /// Base value for an empty event sequence.
    /// </summary>
    public FSharpFunc<C, A> fEventDeclarationEmpty { get; }
    /// <summary>
    /// Joins the two folded parts of an event declaration sequence.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<EventDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, A>>> fEventDeclarationSequence { get; }
    /// <summary>
    /// Gets only one argument after the context: the whole header tuple, folded, which includes the
    /// positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, A>, A>> fEventDeclaration { get; }
    /// <summary>
    /// Top-level combiner: the folded variable declaration groups, procedures and events of a code
    /// unit, plus its positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<VariableDeclarations>, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fCode { get; }
    /// <summary>
    /// Gets the raw type node and its folded qualified name.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeDotNet { get; }
    /// <summary>
    /// Gets the raw type node and the folded list of optional identifiers that make up its option
    /// values.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeOption { get; }
    /// <summary>
    /// Leaf callback: the option value arrives unfolded, so any result must be computed from it
    /// directly.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<OptionValue, A>> fOptionValue { get; }
    /// <summary>
    /// List in cons form over optional identifiers: the folded first item and the folded rest.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, A>>> fOptionValues { get; }
    /// <summary>
    /// The list of integers is passed unfolded, and only the element type is folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<FSharpList<int>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTypeArray { get; }
    /// <summary>
    /// Gets the raw type node and two folded type children, in the order of the signature.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTypeDictionary { get; }
    /// <summary>
    /// Gets the raw type node and one folded element type.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeList { get; }
    /// <summary>
    /// Leaf callback for the remaining type forms: only the raw type node is given, with no folded
    /// child.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<TypeDefinition, A>> fTypeDefault { get; }
    /// <summary>
    /// The annotation name is raw and its argument expression is folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnnotation { get; }
    /// <summary>
    /// List in cons form: the folded first annotation and the folded remaining list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Annotation, A>, FSharpFunc<Folded<FSharpList<Annotation>, A>, A>>> fAnnotations { get; }

    /// <summary>
    /// Stores every callback unchanged and checks none of them, so a null callback fails only when
    /// it is invoked.
    /// </summary>
    public CodeCombiners(
        FSharpFunc<C, A> fVariableDeclarationEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Tuple<VariableDeclaration, VariableScope>, A>, FSharpFunc<Folded<Tuple<VariableDeclaration, VariableScope>, A>, A>>> fVariableDeclarationSequence,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<VariableScope, FSharpFunc<ImmutableArray<Position>, A>>>>>> fVariableDeclaration,
        FSharpFunc<C, FSharpFunc<FSharpOption<VariableAccessModifier>, FSharpFunc<Folded<VariableDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fVariableDeclarations,
        FSharpFunc<C, FSharpFunc<Folded<VariableDeclarations, A>, FSharpFunc<Folded<FSharpList<VariableDeclarations>, A>, A>>> fVariableDeclarationsList,
        FSharpFunc<C, A> fParameterDeclarationEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fParameterDeclarationSequence,
        FSharpFunc<C, FSharpFunc<ParameterEvaluation, FSharpFunc<Identifier, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fParameterDeclaration,
        FSharpFunc<C, FSharpFunc<FSharpOption<Folded<VariableDeclarations, A>>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fProcedureBody,
        FSharpFunc<C, FSharpFunc<FSharpOption<Identifier>, FSharpFunc<Folded<TypeDefinition, A>, A>>> fReturnType,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<ProcedureScope, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<Folded<FSharpOption<ReturnType>, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fProcedureHeader,
        FSharpFunc<C, A> fProcedureDeclarationEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, A>>> fProcedureDeclarationSequence,
        FSharpFunc<C, FSharpFunc<ProcedureDeclaration, FSharpFunc<Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, A>, FSharpFunc<FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, A>>, FSharpFunc<ImmutableArray<Position>, A>>>>> fProcedureDeclaration,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Annotation>, A>, FSharpFunc<Identifier, FSharpFunc<Folded<ParameterDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fEventHeader,
        FSharpFunc<C, A> fEventDeclarationEmpty,
        FSharpFunc<C, FSharpFunc<Folded<EventDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, A>>> fEventDeclarationSequence,
        FSharpFunc<C, FSharpFunc<Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, A>, A>> fEventDeclaration,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<VariableDeclarations>, A>, FSharpFunc<Folded<ProcedureDeclaration, A>, FSharpFunc<Folded<EventDeclaration, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fCode,
        FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<QualifiedName, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeDotNet,
        FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeOption,
        FSharpFunc<C, FSharpFunc<OptionValue, A>> fOptionValue,
        FSharpFunc<C, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<FSharpOption<Identifier>>, A>, A>>> fOptionValues,
        FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<FSharpList<int>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTypeArray,
        FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fTypeDictionary,
        FSharpFunc<C, FSharpFunc<TypeDefinition, FSharpFunc<Folded<TypeDefinition, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fTypeList,
        FSharpFunc<C, FSharpFunc<TypeDefinition, A>> fTypeDefault,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnnotation,
        FSharpFunc<C, FSharpFunc<Folded<Annotation, A>, FSharpFunc<Folded<FSharpList<Annotation>, A>, A>>> fAnnotations)
    {
        // The parameters are in the same order as the properties, and a positional caller must
        // keep that order.
        this.fVariableDeclarationEmpty = fVariableDeclarationEmpty;
        this.fVariableDeclarationSequence = fVariableDeclarationSequence;
        this.fVariableDeclaration = fVariableDeclaration;
        this.fVariableDeclarations = fVariableDeclarations;
        this.fVariableDeclarationsList = fVariableDeclarationsList;
        this.fParameterDeclarationEmpty = fParameterDeclarationEmpty;
        this.fParameterDeclarationSequence = fParameterDeclarationSequence;
        this.fParameterDeclaration = fParameterDeclaration;
        this.fProcedureBody = fProcedureBody;
        this.fReturnType = fReturnType;
        this.fProcedureHeader = fProcedureHeader;
        this.fProcedureDeclarationEmpty = fProcedureDeclarationEmpty;
        this.fProcedureDeclarationSequence = fProcedureDeclarationSequence;
        this.fProcedureDeclaration = fProcedureDeclaration;
        this.fEventHeader = fEventHeader;
        this.fEventDeclarationEmpty = fEventDeclarationEmpty;
        this.fEventDeclarationSequence = fEventDeclarationSequence;
        this.fEventDeclaration = fEventDeclaration;
        this.fCode = fCode;
        this.fTypeDotNet = fTypeDotNet;
        this.fTypeOption = fTypeOption;
        this.fOptionValue = fOptionValue;
        this.fOptionValues = fOptionValues;
        this.fTypeArray = fTypeArray;
        this.fTypeDictionary = fTypeDictionary;
        this.fTypeList = fTypeList;
        this.fTypeDefault = fTypeDefault;
        this.fAnnotation = fAnnotation;
        this.fAnnotations = fAnnotations;
    }
}
