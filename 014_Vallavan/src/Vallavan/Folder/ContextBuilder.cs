using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder.ContextBuilder;

/// <summary>
/// Gives the context of a node from the context of its parent. The fold asks for it at every node
/// that opens a context of its own (an object, a declaration, a property, a control, an
/// expression, ...) and hands the result to that node's combiner and to its children; list and
/// sequence nodes keep their parent's context. Every member keeps the parent's context unless a
/// builder overrides it.
/// </summary>
public interface ContextBuilder<C>
{
    C Object(AlObject node, C ctx) => ctx;
    C VariableDeclarations(VariableDeclarations node, C ctx) => ctx;
    C Variable(Identifier name, TypeDefinition type, VariableScope scope, C ctx) => ctx;
    C Parameter(ParameterEvaluation evaluation, Identifier name, TypeDefinition type, C ctx) => ctx;
    C Procedure(ProcedureDeclaration node, C ctx) => ctx;
    C Event(Identifier name, C ctx) => ctx;
    C Trigger(Trigger node, C ctx) => ctx;
    C TypeDefinition(TypeDefinition node, C ctx) => ctx;
    C Statement(Statement node, C ctx) => ctx;
    C Expression(Expression node, C ctx) => ctx;
    C Field(Tuple<int, Identifier, TypeDefinition> field, C ctx) => ctx;
    C SystemField(SystemField node, C ctx) => ctx;
    C FieldModification(Identifier name, C ctx) => ctx;
    C Key(Identifier name, FSharpList<Identifier> fields, C ctx) => ctx;
    C FieldGroup(Identifier name, FSharpList<Identifier> fields, C ctx) => ctx;
    C FieldGroupModification(Identifier name, FSharpList<Identifier> fields, C ctx) => ctx;
    C Property(Property node, C ctx) => ctx;
    C TableRelation(TableRelation node, C ctx) => ctx;
    C Condition(Condition node, C ctx) => ctx;
    C RequestPage(Identifier keyword, FSharpList<VariableDeclarations> variables, Property properties, C ctx) => ctx;
    C ReportDataItem(Identifier name, ObjectReference table, Property properties, C ctx) => ctx;
    C ReportColumn(Identifier name, C ctx) => ctx;
    C ReportLayout(Identifier name, C ctx) => ctx;
    C ReportLabel(Identifier name, C ctx) => ctx;
    C DataSetChange(ConcreteDataSetChange node, C ctx) => ctx;
    C QueryElement(AbstractQueryElement node, C ctx) => ctx;
    C XmlPortNode(AbstractXmlPortNode node, C ctx) => ctx;
    C PageControl(ConcretePageControl node, C ctx) => ctx;
    C PageControlArea(Identifier name, C ctx) => ctx;
    C ControlChange(ConcreteControlChange node, C ctx) => ctx;
    C PageAction(ConcretePageAction node, C ctx) => ctx;
    C PageActionArea(Identifier name, C ctx) => ctx;
    C ActionChange(ConcreteActionChange node, C ctx) => ctx;
    C PageView(Identifier name, C ctx) => ctx;
    C ViewChange(ConcreteViewChange node, C ctx) => ctx;
    C AnalysisView(Identifier name, C ctx) => ctx;
    C AnalysisViewChange(AnalysisViewChange node, C ctx) => ctx;
    C EnumValue(Identifier name, C ctx) => ctx;
    C OptionValue(OptionValue node, C ctx) => ctx;
    C DotNetAssembly(Identifier name, C ctx) => ctx;
    C DotNetType(Identifier name, FSharpOption<Identifier> alias, Expression reference, C ctx) => ctx;
}
