using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics;

/// <summary>
/// Name resolution over a node path: an identifier is looked up in the procedure or trigger that
/// holds it (parameters, local variables, the named return value), then in its object (global
/// variables, procedures and fields of the object and of its base and extensions, the fields of a
/// page's source table); a member access resolves its left side to a scope and looks the member up in
/// the object of that scope's type (an object not in the index is not found), a page's also among its
/// controls; a call's result is scoped by its procedure's return type. A call names the overload its
/// arguments fit. Rec and xRec are the record of the table (or the one a table extension extends), of
/// a codeunit's TableNo table or of the page's source table, CurrPage the page, CurrReport the report,
/// this (an xmlport's CurrXMLport too) the object, a data type name left of a dot (Codeunit.Run, NavApp.X) the data type.
/// A record's or query's method's field argument (the first of SetRange, each of CalcFields) is the
/// receiver's field, column or filter before the caller's names; its other arguments where the caller names none.
/// A relation, CalcFormula or part or action link names its table and that table's fields, a data item
/// link's field(...) the parent data item's, a query's (MechanicItem.Code) the earlier data item and its
/// table's field; a const(...) value, or a name in a filter(...), is one of the filtered field's enum.
/// A control or action change's names (modify(X), addafter(X)) are the base page's controls or actions.
/// A report or query data item's columns and triggers read its table's fields, a report extension's
/// add(X) anchor is the base report's data item (its columns read that data item's table's fields), an
/// xmlport's table element and a report's data item a record of its table; a query's columns and filters are its members.
/// Enum::Value is a value of the enum or of an extension of it that the module sees; Field::Value of an
/// option field one of its members.
/// Names found nowhere are built-in methods where the data type index lists them, unresolved otherwise.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class SemanticAnalysis
{
    public static DeclarationReference EvaluateIdentifier(NodePath nodePath, Identifier id, WorkspaceSymbolIndex index) =>
        EvaluateIdentifier(nodePath, id, FSharpList<Expression>.Empty, index);

    /// <summary>The dimensions index the value, not the name: the declaration found is the same.</summary>
    public static DeclarationReference EvaluateIdentifier(NodePath nodePath, Identifier id, FSharpList<Expression> dims, WorkspaceSymbolIndex index)
    {
        NodePath path = nodePath;
        bool isCall = false;
        NodePath.CallStep called = null;
        if (path is NodePath.CallStep call && Same(call.Item.Node.Function, id))
        {
            isCall = true;
            called = call;
            path = call.Item.Up;
        }
        if (path is NodePath.DotStep dot && Same(dot.Item.Node.Rhs, id))
        {
            FSharpOption<ScopeModule.Scope> scope = eyu(path, dot.Item.Node.Lhs, index);
            return scope != null ? ResolveMember(path, scope.Value, id, isCall || dot.Item.Node.IsCallSyntax, index, called)
                : DeclarationReference.NewErrorReference(UnresolvedReason.ScopeNotFound);
        }
        if (path is NodePath.ScopeStep sc && sc.Item.Node.Rhs is Expression.Identifier rhs && Same(rhs.Item, id))
            return ResolveScoped(path, sc.Item.Node.Lhs, id, index);
        if (path is NodePath.ScopeStep sl && sl.Item.Node.Lhs is Expression.Identifier lhs && Same(lhs.Item, id)
            && ResolveScopeType(path, sl.Item.Node, index) is { } scopeType)
            return scopeType;
        return ResolveUnqualified(path, id, isCall, index, called);
    }

    internal static DeclarationReference DeclarationOfIdentifier(NodePath nodePath, Identifier id, WorkspaceSymbolIndex index) => EvaluateIdentifier(nodePath, id, index);

    static bool Same(Identifier a, Identifier b) => ReferenceEquals(a, b) || (a != null && b != null && a.Equals(b));

    static bool NameIs(Identifier id, string name) => string.Equals(id.Name, name, StringComparison.OrdinalIgnoreCase);

    /// <summary>The data type a name names: an object data type or another the data type index lists (NavApp, ObjectType).</summary>
    static FSharpOption<DataType> DataTypeNamed(Identifier id) => DataTypeIndex.Instance.TryDataType(id.Name);

    // ---- unqualified names

    static DeclarationReference ResolveUnqualified(NodePath path, Identifier id, bool isCall, WorkspaceSymbolIndex index, NodePath.CallStep call = null)
    {
        // A property's option value (Subtype = Test) names nothing.
        if (path is NodePath.ExpressionPropertyStep { Item.Node: Property.LiteralOrEnumLiteralProperty })
            return DeclarationReference.NewNativeConstantReference(id);
        // A const(...) value, or a name in a filter(...) (A | B, <> A, A .. B), is a value of the filtered field's enum; an option's (or an unknown type's) names nothing.
        if (path is NodePath.ConditionStep cv && (cv.Item.Node.Expression is ConditionExpression.CONST { Item: Expression.Identifier value } ? Same(value.Item, id)
            : cv.Item.Node.Expression is ConditionExpression.FILTER && !Same(cv.Item.Node.Field, id)))
        {
            var filtered = Expression.NewIdentifier(cv.Item.Node.Field);
            return eyu(path, filtered, index) is { } f && ScopeModule.MatchTypedScope(f.Value) is { IsSome: true } typed
                && Extensions.TryGetObjectReferenceValue(typed.Item.Item1) is { IsSome: true, Item.Type: ObjectType.Enum }
                ? ResolveScoped(path, filtered, id, index) : DeclarationReference.NewNativeConstantReference(id);
        }
        if (TryRelatedName(path, id, index) is { } related)
            return related;
        // A control or action change's name (modify(X), addafter(X)) is the base page's control or action.
        if (path is NodePath.PageControlChangeStep or NodePath.PageActionChangeStep)
            return TryFindControl(path.ModuleId, path.ObjectSymbol, id, index, path is NodePath.PageActionChangeStep)?.Value
                ?? DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
        // A report extension's add(X) anchor is the base report's data item.
        if (path is NodePath.ReportAddColumnsStep add && Same(add.Item.Node.Anchor, id))
            return TryFindDataItem(path.ModuleId, path.ObjectSymbol, id, index)?.Value ?? DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
        // A field argument of a record's or query's method (Job.SetRange("Plate No.", ...)) is the receiver's before any name of the caller.
        if (!isCall && TryReceiverMember(path, id, index, true) is { } fieldArgument)
            return fieldArgument.Value;
        ObjectReference dataItemTable = null;
        for (NodePath p = path; p != null; p = p.TryUp.IsSome ? p.TryUp.Item : null)
        {
            switch (p)
            {
                case NodePath.ReportDataItemStep d:
                    dataItemTable ??= d.Item.Node.tableReference;
                    break;
                case NodePath.QueryDataItemStep q:
                    dataItemTable ??= q.Item.Node.tableReference;
                    break;
                case NodePath.ReportAddColumnsStep a when TryFindDataItem(p.ModuleId, p.ObjectSymbol, a.Item.Node.Anchor, index)?.Value.Localize is DeclarationReference.ReportDataItemDeclarationReference anchor:
                    dataItemTable ??= Extensions.TryGetObjectReferenceValue(anchor.item.Type).Item;
                    break;
                case NodePath.ProcedureStep ps when ps.Item.Node is ProcedureDeclaration._ProcedureDeclaration proc:
                {
                    var header = proc.item.Item1;
                    var local = FindLocal(header.Item4, proc.item.Item2?.Value.Item1, id);
                    if (local != null)
                        return local;
                    // The named return value (Result: Dictionary of [...]).
                    if (header.Item5?.Value is ReturnType.NamedReturn named && NameIs(named.Item.Item1, id.Name))
                        return DeclarationReference.NewReturnDeclarationReference(new TypedIdentifier(named.Item.Item1, named.Item.Item2), ReturnKind.Procedure);
                    break;
                }
                case NodePath.TriggerStep ts:
                {
                    Trigger trigger = ts.item.Node;
                    var local = FindLocal(trigger.Parameters, trigger.Body.Item1, id);
                    if (local != null)
                        return local;
                    break;
                }
            }
        }
        AlObject alObject = path.Object;
        foreach (var v in Extensions.GetVariableDeclarations(alObject))
        {
            if (v.Scope.Tag == VariableScope.Tags.Global && NameIs(v.Identifier, id.Name))
                return DeclarationReference.NewVariableDeclarationReference(new TypedIdentifier(v.Identifier, v.TypeDefinition), v.Scope);
        }
        // An xmlport's table element (fieldattribute(No; DeliveryOrder."No.")) or a report's data item (G.Price(PlantItem)) is a record of its table.
        if (TryFindDataSetRecord(path.ModuleId, path.ObjectSymbol, id, index) is { } dataSetRecord)
            return dataSetRecord.Value;
        var member = TryFindMember(path.ModuleId, path.ObjectSymbol, id, isCall, index, call);
        if (member != null)
            return member.Value;
        // A page or page extension reads the fields of its source table without a qualifier.
        var sourceTable = TrySourceTable(path.ObjectSymbol, index);
        if (sourceTable.IsSome)
        {
            member = TryFindMember(path.ModuleId, sourceTable.Item, id, isCall, index, call);
            if (member != null)
                return member.Value;
        }
        // A report or query data item's triggers and columns (a report extension's added columns: its anchor's) read the fields of its table without a qualifier.
        var dataItemSymbol = dataItemTable == null ? FSharpValueOption<int>.ValueNone : index.TryObjectSymbol(path.ObjectSymbol, dataItemTable);
        if (dataItemSymbol.IsSome)
        {
            member = TryFindMember(path.ModuleId, dataItemSymbol.Item, id, isCall, index, call);
            if (member != null)
                return member.Value;
        }
        // Rec and xRec are the record of the table itself (a table extension's: the extended table), of a codeunit's TableNo table or of the page's source table.
        var recTable = NameIs(id, "Rec") || NameIs(id, "xRec") ? TryRecTable(path.ObjectSymbol, index) : FSharpValueOption<int>.ValueNone;
        if (recTable.IsSome)
            return DeclarationReference.NewObjectReference(index.QualifiedObjectReference(recTable.Item));
        // The record's system fields without a qualifier (SystemId in a table's trigger).
        var record = dataItemSymbol.IsSome ? dataItemSymbol : TryRecTable(path.ObjectSymbol, index);
        if (record.IsSome && SystemField.TryParse(id.Name) is { IsSome: true } systemField)
            return DeclarationReference.NewSystemFieldDeclarationReference(systemField.Item).Globalize(index.QualifiedObjectReference(record.Item));
        // this is the object itself (G.Register(this)), an xmlport's CurrXMLport likewise.
        if (IsSelf(path, id, index))
            return DeclarationReference.NewObjectReference(index.QualifiedObjectReference(path.ObjectSymbol));
        // CurrPage is the page itself, or the page a page extension extends; CurrReport likewise the report.
        if (NameIs(id, "CurrPage") && index.TryBasisObjectSymbol(path.ObjectSymbol) is { IsSome: true } page && index.Type(page.Item) == ObjectType.Page)
            return DeclarationReference.NewPageDataReference(index.QualifiedObjectReference(page.Item));
        if (NameIs(id, "CurrReport") && index.TryBasisObjectSymbol(path.ObjectSymbol) is { IsSome: true } report && index.Type(report.Item) == ObjectType.Report)
            return DeclarationReference.NewReportTypeReference(index.QualifiedObjectReference(report.Item));
        if (path is NodePath.DotStep dot && dot.Item.Node.Lhs is Expression.Identifier lhs && Same(lhs.Item, id)
            && DataTypeNamed(id) is { } dataType)
            return DeclarationReference.NewDataTypeDeclarationReference(dataType.Value, FSharpValueOption<QualifiedName>.ValueNone);
        // Another argument of a record's or query's method that the caller does not name is the receiver's too.
        if (!isCall && TryReceiverMember(path, id, index, false) is { } argument)
            return argument.Value;
        // Names found nowhere are built-ins where the index lists them: the functions callable without
        // a qualifier, the methods of the object's own type (a table's Insert, a page's Update) and,
        // where a record is implicit (a page's source table, a report data item), the record's.
        var builtIns = DataTypeIndex.Instance;
        var basis = index.TryBasisObjectSymbol(path.ObjectSymbol);
        var ownType = ObjectTypeModule.TryTypeId(index.Type(basis.IsSome ? basis.Item : path.ObjectSymbol));
        return !builtIns.UnqualifiedStaticMethods(id.Name).IsEmpty
            || (ownType.IsSome && !builtIns.InstanceMethods(ownType.Item, id.Name).IsEmpty)
            || ((sourceTable.IsSome || dataItemTable != null) && !builtIns.InstanceMethods(ObjectTypeModule.TryTypeId(ObjectType.Table).Item, id.Name).IsEmpty)
            ? DeclarationReference.NewBuiltInFunctionDeclarationReference(id, null)
            : DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
    }

    /// <summary>A record method's arguments that name fields: the first of these methods', each of those.</summary>
    static readonly HashSet<string> FirstFieldArgument = new(StringComparer.OrdinalIgnoreCase)
        { "SetRange", "SetFilter", "TestField", "Validate", "ModifyAll", "FieldNo", "FieldCaption", "FieldError", "GetFilter", "GetRangeMin", "GetRangeMax",
          "CopyFilter", "SetAscending", "GetAscending", "FieldActive" };
    static readonly HashSet<string> FieldArguments = new(StringComparer.OrdinalIgnoreCase) { "SetCurrentKey", "CalcFields", "CalcSums", "SetAutoCalcFields", "SetLoadFields" };

    /// <summary>
    /// A name among the arguments of a record's method (Item.SetRange(Status, ...)): a field of that record;
    /// among those of a query's method (Q.SetRange(StatusFilter, ...)): a column or filter of that query.
    /// With fieldArgument, only an argument that names a field (FirstFieldArgument, FieldArguments).
    /// </summary>
    static FSharpOption<DeclarationReference> TryReceiverMember(NodePath path, Identifier id, WorkspaceSymbolIndex index, bool fieldArgument)
    {
        if (path is not NodePath.CallStep args || args.Item.Up is not NodePath.DotStep on || !Same(on.Item.Node.Rhs, args.Item.Node.Function)
            || (fieldArgument && !FieldArguments.Contains(args.Item.Node.Function.Name) && !(FirstFieldArgument.Contains(args.Item.Node.Function.Name)
                && Extensions.ToExpressionSequence(args.Item.Node.Arguments).EnumerateArguments().FirstOrDefault() is Expression.Identifier first && Same(first.Item, id)))
            || eyu(on, on.Item.Node.Lhs, index) is not { } receiver)
            return null;
        return receiver.Value.TryTableSymbol(index) is { IsSome: true } table && TryFindMember(path.ModuleId, table.Item, id, false, index) is { } field ? field
            : ScopeModule.MatchTypedScope(receiver.Value) is { IsSome: true } typed && Typex_AlSyntax.TryReferencedObjectSymbol(typed.Item.Item1, typed.Item.Item2, index) is { IsSome: true } query
            ? TryFindQueryElement(query.Item, id, index) : null;
    }

    /// <summary>this, and in an xmlport CurrXMLport: the object itself.</summary>
    static bool IsSelf(NodePath path, Identifier id, WorkspaceSymbolIndex index) =>
        NameIs(id, "this") || (NameIs(id, "CurrXMLport") && index.Type(path.ObjectSymbol) == ObjectType.XmlPort);

    /// <summary>The record Rec names: the table itself (a table extension's: the extended table), a codeunit's TableNo table, a page's source table.</summary>
    internal static FSharpValueOption<int> TryRecTable(int owner, WorkspaceSymbolIndex index) =>
        index.TryBasisObjectSymbol(owner) is { IsSome: true } table && index.IsTable(table.Item) ? table
        : index.Type(owner) == ObjectType.Codeunit && index.Object(owner).TryGetObjectReferenceProperty("TableNo") is { } tableNo ? index.TryObjectSymbol(owner, tableNo.Value)
        : TrySourceTable(owner, index);

    /// <summary>
    /// The overload a call takes, as an index into the overloads' parameter lists: the one with as many
    /// parameters as the call has arguments; where several have that count, the first whose parameter types
    /// the types of the arguments that have one (ArgumentType) fit: Text any Text and Code any Code whatever
    /// their length, a record a record of the same table (temporary or not, named or numbered: the caller's
    /// reference and the callee's each resolved in its object), any other the same type; failing that, the
    /// first they fit through AL's implicit conversions (Integer to Decimal or BigInteger, Code, Label or
    /// TextConst to Text, Text to Code); else, and without arguments, the first.
    /// </summary>
    public static int OverloadIndex(IReadOnlyList<ParameterDeclaration> overloads, Expression arguments, Func<Expression, FSharpOption<TypeDefinition>> declaredType,
        WorkspaceSymbolIndex index, int caller, int callee)
    {
        if (arguments == null || overloads.Count < 2)
            return 0;
        var args = arguments.EnumerateArguments().Select(a => ArgumentType(a, declaredType)).ToList();
        int first = -1;
        for (int pass = 0; pass < 2; pass++)
            for (int i = 0; i < overloads.Count; i++)
            {
                var parameters = Extensions.ParameterDeclarationMeta.OfParameters(overloads[i]).ToList();
                if (parameters.Count != args.Count)
                    continue;
                if (first < 0)
                    first = i;
                if (args.Select((type, j) => type == null || Fits(type.Value, parameters[j].TypeDefinition) || (pass == 1 && Converts(type.Value, parameters[j].TypeDefinition))).All(m => m))
                    return i;
            }
        return Math.Max(first, 0);

        static bool Converts(TypeDefinition argument, TypeDefinition parameter) =>
            (argument is TypeDefinition.TypeInteger && parameter is TypeDefinition.TypeDecimal or TypeDefinition.TypeBigInteger)
            || (argument is TypeDefinition.TypeCode or TypeDefinition.TypeLabel or TypeDefinition.TypeTextConst && parameter is TypeDefinition.TypeText)
            || (argument is TypeDefinition.TypeText && parameter is TypeDefinition.TypeCode);

        bool Fits(TypeDefinition argument, TypeDefinition parameter) =>
            (argument is TypeDefinition.TypeText && parameter is TypeDefinition.TypeText) || (argument is TypeDefinition.TypeCode && parameter is TypeDefinition.TypeCode)
            || (argument is TypeDefinition.TypeRecord or TypeDefinition.TypeTemporaryRecord && parameter is TypeDefinition.TypeRecord or TypeDefinition.TypeTemporaryRecord
                && index.TryObjectSymbol(caller, Extensions.TryGetObjectReferenceValue(argument).Item) is { IsSome: true } table
                && table.Equals(index.TryObjectSymbol(callee, Extensions.TryGetObjectReferenceValue(parameter).Item)))
            || string.Equals(Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(argument),
                Vallavan.Index.Typex_TypeDefinition.TypeDefinitionToString(parameter), StringComparison.OrdinalIgnoreCase);
    }

    static DeclarationReference FindLocal(ParameterDeclaration parameters, FSharpOption<VariableDeclarations> locals, Identifier id)
    {
        foreach (var p in Extensions.ParameterDeclarationMeta.OfParameters(parameters))
            if (NameIs(p.Identifier, id.Name))
                return DeclarationReference.NewParameterDeclarationReference(new TypedIdentifier(p.Identifier, p.TypeDefinition), p.ParameterEvaluation);
        if (locals != null)
            foreach (var v in Variables(locals.Value.Item.Item2))
                if (NameIs(v.item.Item2, id.Name))
                    return DeclarationReference.NewVariableDeclarationReference(new TypedIdentifier(v.item.Item2, v.item.Item3), VariableScope.Local);
        return null;
    }

    static IEnumerable<VariableDeclaration._VariableDeclaration> Variables(VariableDeclaration declarations)
    {
        var stack = new Stack<VariableDeclaration>();
        stack.Push(declarations);
        while (stack.Count > 0)
        {
            switch (stack.Pop())
            {
                case VariableDeclaration.VariableDeclarationSequence s:
                    stack.Push(s.item.Item2);
                    stack.Push(s.item.Item1);
                    break;
                case VariableDeclaration._VariableDeclaration v:
                    yield return v;
                    break;
            }
        }
    }

    static FSharpValueOption<int> TrySourceTable(int objectSymbol, WorkspaceSymbolIndex index)
    {
        ObjectType type = index.Type(objectSymbol);
        if (type != ObjectType.Page && type != ObjectType.PageExtension)
            return FSharpValueOption<int>.ValueNone;
        var basis = index.TryBasisObjectSymbol(objectSymbol);
        var page = basis.IsSome ? basis.Item : objectSymbol;
        var table = index.Object(page).TryGetObjectReferenceProperty("SourceTable");
        return table == null ? FSharpValueOption<int>.ValueNone : index.TryObjectSymbol(page, table.Value);
    }

    /// <summary>
    /// A procedure or field declared in the object, its base or one of its extensions that the
    /// module can see, wrapped with the object that declares it; of a procedure's overloads the one
    /// the call takes (a name without parentheses takes the one a call without arguments takes).
    /// </summary>
    static FSharpOption<DeclarationReference> TryFindMember(Guid moduleId, int objectSymbol, Identifier id, bool isCall, WorkspaceSymbolIndex index, NodePath.CallStep call = null) =>
        SearchMembers(moduleId, objectSymbol, index, node =>
        {
            var procedures = node.GetProcedures(id.Name);
            if (!procedures.IsDefaultOrEmpty)
                return FSharpOption<DeclarationReference>.Some(DeclarationReference.NewProcedureDeclarationReference(procedures[OverloadIndex(procedures.Select(p => p.Header.Item4).ToList(),
                    call == null ? Expression.ExpressionEmpty : Extensions.ToExpressionSequence(call.Item.Node.Arguments), a => DeclaredType(call, a, index),
                    index, call?.ObjectSymbol ?? objectSymbol, node.Symbol)].Header).Globalize(node.QualifiedNameReference));
            if (!isCall)
            {
                var field = node.TryGetField(id.Name);
                if (field != null)
                    return FSharpOption<DeclarationReference>.Some(DeclarationReference.NewFieldDeclarationReference(field.Value.NativeId).Globalize(node.QualifiedNameReference));
            }
            return null;
        });

    /// <summary>
    /// The first of what find gives on the object's base (the object itself where it extends nothing or its base does not
    /// resolve), then on the base's extensions the module can see: where a member is looked up (for the code graph too).
    /// </summary>
    internal static FSharpOption<T> SearchMembers<T>(Guid moduleId, int objectSymbol, WorkspaceSymbolIndex index, Func<ObjectSymbolIndexNode, FSharpOption<T>> find) =>
        index.SearchWith(moduleId, index.TryBasisObjectSymbol(objectSymbol) is { IsSome: true } basis ? basis.Item : objectSymbol, FSharpFunc<ObjectSymbolIndexNode, FSharpOption<T>>.FromConverter(node => find(node)));

    /// <summary>
    /// The type of a call's argument, by which an overload is chosen: a literal's (text, integer, decimal, boolean, date,
    /// time, datetime); a comparison's, and/or/xor's, not's and in's, a Boolean; an array element's, the array's element type;
    /// an arithmetic expression's, a number (Div and Mod an Integer, + with a text a Text, of Integers an Integer or BigInteger
    /// but by /, else a Decimal; of dates and times, and with an untyped operand, none); else the type declaredType gives
    /// (a name's, a field's, a call's return type), failing which Format's Text.
    /// </summary>
    static FSharpOption<TypeDefinition> ArgumentType(Expression argument, Func<Expression, FSharpOption<TypeDefinition>> declaredType)
    {
        var at = ImmutableArray<Position>.Empty;
        var type = argument switch
        {
            Expression.String => TypeDefinition.NewTypeText(null, at),
            Expression.Integer => TypeDefinition.NewTypeInteger(at),
            Expression.BigInt => TypeDefinition.NewTypeBigInteger(at),
            Expression.Real => TypeDefinition.NewTypeDecimal(at),
            Expression.True or Expression.False or Expression.In or Expression.UnaryOp { Item.Item1: UnaryOperator.Not } or Expression.BinaryOp { Item.Item2: BinaryOperator.And or BinaryOperator.Or
                or BinaryOperator.Xor or BinaryOperator.Equal or BinaryOperator.NotEqual or BinaryOperator.LessThan or BinaryOperator.LessThanOrEqual or BinaryOperator.GreaterThan
                or BinaryOperator.GreaterThanOrEqual } => TypeDefinition.NewTypeBoolean(at),
            Expression.Date => TypeDefinition.NewTypeDate(at),
            Expression.Time => TypeDefinition.NewTypeTime(at),
            Expression.DateTime => TypeDefinition.NewTypeDateTime(at),
            Expression.BracketedExpression b => ArgumentType(b.Item.Item1, declaredType)?.Value,
            Expression.ArrayRef a => (ArgumentType(a.Item.Item1, declaredType)?.Value as TypeDefinition.TypeArray)?.Item2,
            Expression.UnaryOp { Item.Item1: UnaryOperator.Minus or UnaryOperator.Plus } u => ArgumentType(u.Item.Item2, declaredType)?.Value,
            Expression.BinaryOp { Item.Item2: BinaryOperator.Add or BinaryOperator.Subtract or BinaryOperator.Multiply or BinaryOperator.Divide or BinaryOperator.Div or BinaryOperator.Modulo } b =>
                (b.Item.Item2, ArgumentType(b.Item.Item1, declaredType)?.Value, ArgumentType(b.Item.Item3, declaredType)?.Value) switch
                {
                    (BinaryOperator.Div or BinaryOperator.Modulo, _, _) => TypeDefinition.NewTypeInteger(at),
                    (BinaryOperator.Add, TypeDefinition.TypeText or TypeDefinition.TypeCode or TypeDefinition.TypeLabel or TypeDefinition.TypeTextConst, _)
                        or (BinaryOperator.Add, _, TypeDefinition.TypeText or TypeDefinition.TypeCode or TypeDefinition.TypeLabel or TypeDefinition.TypeTextConst) => TypeDefinition.NewTypeText(null, at),
                    (not BinaryOperator.Divide, TypeDefinition.TypeInteger, TypeDefinition.TypeInteger) => TypeDefinition.NewTypeInteger(at),
                    (not BinaryOperator.Divide, TypeDefinition.TypeInteger or TypeDefinition.TypeBigInteger, TypeDefinition.TypeInteger or TypeDefinition.TypeBigInteger) => TypeDefinition.NewTypeBigInteger(at),
                    (_, TypeDefinition.TypeDate or TypeDefinition.TypeTime or TypeDefinition.TypeDateTime, _) or (_, null, _) or (_, _, null) => null,
                    _ => TypeDefinition.NewTypeDecimal(at),
                },
            _ => declaredType(argument)?.Value ?? (argument is Expression.Call c && NameIs(c.Item.Item1, "Format") ? TypeDefinition.NewTypeText(null, at) : null),
        };
        return type == null ? null : FSharpOption<TypeDefinition>.Some(type);
    }

    /// <summary>
    /// The declared type of a call's argument that names a variable, parameter or field, a member of a
    /// record or object (Rec."No."), or calls a procedure (its return type, of the overload the call takes); none for any other.
    /// </summary>
    static FSharpOption<TypeDefinition> DeclaredType(NodePath path, Expression argument, WorkspaceSymbolIndex index) => argument switch
    {
        Expression.Identifier name => TypeOf(EvaluateIdentifier(path, name.Item, index)),
        Expression.Call c => TypeOf(EvaluateIdentifier(path.AddExpressionContext(c), c.Item.Item1, index)),
        Expression.BinaryOp b when b.Item.Item2 == BinaryOperator.Dot => DeclaredType(path.AddExpressionContext(b), b.Item.Item3, index),
        _ => null,
    };

    /// <summary>
    /// The return type of the overload of the object's procedure (looked up as SearchMembers does) that a call with the
    /// arguments takes, its arguments typed by declaredType, with the object declaring it (for the code graph).
    /// </summary>
    internal static FSharpOption<(TypeDefinition Type, int Declarer)> CallResult(Guid moduleId, int owner, Identifier name, Expression arguments,
        Func<Expression, FSharpOption<TypeDefinition>> declaredType, WorkspaceSymbolIndex index, int caller) =>
        SearchMembers(moduleId, owner, index, o => o.GetProcedures(name.Name) is { IsEmpty: false } procedures
            && procedures[OverloadIndex(procedures.Select(p => p.Header.Item4).ToList(), arguments, declaredType, index, caller, o.Symbol)].Header.Item5 is { } result
            ? FSharpOption<(TypeDefinition, int)>.Some((Extensions.ReturnTypeDefinition(result.Value), o.Symbol)) : null);

    /// <summary>The declared type of a field of the table, as an argument naming it has it (for the code graph).</summary>
    internal static FSharpOption<TypeDefinition> FieldType(Guid moduleId, int table, Identifier field, WorkspaceSymbolIndex index) =>
        TypeOf(TryFindMember(moduleId, table, field, false, index)?.Value);

    static FSharpOption<TypeDefinition> TypeOf(DeclarationReference declaration) => declaration?.Localize switch
    {
        DeclarationReference.VariableDeclarationReference v => FSharpOption<TypeDefinition>.Some(v.item1.Type),
        DeclarationReference.ParameterDeclarationReference p => FSharpOption<TypeDefinition>.Some(p.item1.Type),
        DeclarationReference.FieldDeclarationReference f => FSharpOption<TypeDefinition>.Some(f.item.Type),
        DeclarationReference.ProcedureDeclarationReference procedure when procedure.item.Item5 != null => FSharpOption<TypeDefinition>.Some(Extensions.ReturnTypeDefinition(procedure.item.Item5.Value)),
        _ => null,
    };

    /// <summary>A control (or an action) of the page, its base or one of its extensions that the module can see.</summary>
    static FSharpOption<DeclarationReference> TryFindControl(Guid moduleId, int objectSymbol, Identifier id, WorkspaceSymbolIndex index, bool action = false)
    {
        var basis = index.TryBasisObjectSymbol(objectSymbol);
        return index.SearchWith(moduleId, basis.IsSome ? basis.Item : objectSymbol, FSharpFunc<ObjectSymbolIndexNode, FSharpOption<DeclarationReference>>.FromConverter(node =>
            !action && node.TryGetPageControl(id.Name) is { } control
                ? FSharpOption<DeclarationReference>.Some(control.Value.ToPageControlDeclarationReference(node.Symbol, index).Globalize(node.QualifiedNameReference))
                : action && node.TryGetPageAction(id.Name) is { } pageAction
                ? FSharpOption<DeclarationReference>.Some(pageAction.Value.ToPageActionDeclarationReference().Globalize(node.QualifiedNameReference))
                : null));
    }

    /// <summary>The page a part control of the page (of its base or an extension its module sees) shows: CurrPage.Lines.Page.</summary>
    internal static FSharpValueOption<int> TryPartPage(int page, Identifier control, WorkspaceSymbolIndex index) =>
        TryFindControl(index.ModuleId(page), page, control, index)?.Value.Localize is DeclarationReference.PageControlDeclarationReference { item.Content: { } part }
            && index.TryContextFreeObjectSymbol(part.Value) is { IsSome: true } partPage && index.Type(partPage.Item) == ObjectType.Page
            ? partPage : FSharpValueOption<int>.ValueNone;

    /// <summary>A data item of the report (a report extension's: of its base report) or of one of its extensions that the module can see.</summary>
    static FSharpOption<DeclarationReference> TryFindDataItem(Guid moduleId, int objectSymbol, Identifier id, WorkspaceSymbolIndex index)
    {
        var basis = index.TryBasisObjectSymbol(objectSymbol);
        return index.SearchWith(moduleId, basis.IsSome ? basis.Item : objectSymbol, FSharpFunc<ObjectSymbolIndexNode, FSharpOption<DeclarationReference>>.FromConverter(node =>
            node.TryGetReportDataItem(id.Name) is { } dataItem
                ? FSharpOption<DeclarationReference>.Some(dataItem.Value.ToReportDataItemDeclarationReference(node.Symbol, index).Globalize(node.QualifiedNameReference))
                : null));
    }

    /// <summary>An xmlport's table element, or a data item of a report (a report extension's: of its base report or an extension the module sees): a record of its table.</summary>
    static FSharpOption<DeclarationReference> TryFindDataSetRecord(Guid moduleId, int objectSymbol, Identifier id, WorkspaceSymbolIndex index) =>
        index.Object(objectSymbol).TryGetXmlPortTableElement(id.Name) is { } tableElement
            ? FSharpOption<DeclarationReference>.Some(tableElement.Value.ToXmlPortTableElementDeclarationReference(objectSymbol, index).Globalize(index.QualifiedObjectReference(objectSymbol)))
            : index.Type(objectSymbol) is ObjectType.Report or ObjectType.ReportExtension ? TryFindDataItem(moduleId, objectSymbol, id, index) : null;

    /// <summary>The records an object's code names by its xmlport table elements or report data items (for the code graph), each as TryFindDataSetRecord finds it.</summary>
    internal static IEnumerable<TypedIdentifier> DataSetRecords(int objectSymbol, WorkspaceSymbolIndex index)
    {
        var (moduleId, basis) = (index.ModuleId(objectSymbol), index.TryBasisObjectSymbol(objectSymbol));
        var names = index.Type(objectSymbol) is ObjectType.Report or ObjectType.ReportExtension
            ? index.SearchNodeBlock(moduleId, basis.IsSome ? basis.Item : objectSymbol).SelectMany(n => index.Object(n).GetReportDataItems().Select(d => d.Identifier))
            : index.Object(objectSymbol).Data.XmlPortTableElementMap.Values.Select(e => e.Identifier);
        foreach (var name in names)
            switch (TryFindDataSetRecord(moduleId, objectSymbol, name, index)?.Value.Localize)
            {
                case DeclarationReference.XmlPortTableElementDeclarationReference element: yield return element.item; break;
                case DeclarationReference.ReportDataItemDeclarationReference dataItem: yield return dataItem.item; break;
            }
    }

    /// <summary>A column or filter of the query.</summary>
    static FSharpOption<DeclarationReference> TryFindQueryElement(int querySymbol, Identifier id, WorkspaceSymbolIndex index)
    {
        var node = index.Object(querySymbol);
        return node.TryGetQueryColumn(id.Name) is { } column
            ? FSharpOption<DeclarationReference>.Some(column.Value.ToQueryColumnDeclarationReference(querySymbol).Globalize(node.QualifiedNameReference))
            : node.TryGetQueryFilter(id.Name) is { } filter
            ? FSharpOption<DeclarationReference>.Some(filter.Value.ToQueryFilterDeclarationReference().Globalize(node.QualifiedNameReference))
            : null;
    }

    /// <summary>A value of the enum or of one of its extensions that the module can see, wrapped with the object that declares it.</summary>
    static FSharpOption<DeclarationReference> TryFindEnumValue(Guid moduleId, int enumSymbol, Identifier id, WorkspaceSymbolIndex index) =>
        index.SearchWith(moduleId, enumSymbol, FSharpFunc<ObjectSymbolIndexNode, FSharpOption<DeclarationReference>>.FromConverter(node =>
            node.TryGetEnumValue(id.Name) is { } value
                ? FSharpOption<DeclarationReference>.Some(DeclarationReference.NewEnumValueDeclarationReference(value.Value.Identifier).Globalize(node.QualifiedNameReference))
                : null));

    // ---- qualified names

    static DeclarationReference ResolveMember(NodePath path, ScopeModule.Scope scope, Identifier id, bool isCall, WorkspaceSymbolIndex index, NodePath.CallStep call = null)
    {
        var builtIns = DataTypeIndex.Instance;
        var typed = ScopeModule.MatchTypedScope(scope);
        if (typed.IsSome)
        {
            var objectRef = Extensions.TryGetObjectReferenceValue(typed.Item.Item1);
            if (objectRef.IsSome)
            {
                var symbol = index.TryObjectSymbol(typed.Item.Item2, objectRef.Item);
                if (symbol.IsNone)
                    return DeclarationReference.NewErrorReference(UnresolvedReason.NewObjectNotFoundInIndex(objectRef.Item));
                var member = TryFindMember(path.ModuleId, symbol.Item, id, isCall, index, call) ?? (isCall ? null : TryFindControl(path.ModuleId, symbol.Item, id, index));
                if (member != null)
                    return member.Value;
                // A query's columns and filters are its members (Q.TotalAmount).
                if (!isCall && TryFindQueryElement(symbol.Item, id, index) is { } queryElement)
                    return queryElement.Value;
                // Every table has the system fields (SystemId, SystemModifiedAt...).
                if (objectRef.Item.Type == ObjectType.Table && SystemField.TryParse(id.Name) is { IsSome: true } systemField)
                    return DeclarationReference.NewSystemFieldDeclarationReference(systemField.Item).Globalize(index.QualifiedObjectReference(symbol.Item));
                // Members not declared by the object are its data type's methods or properties where
                // the index lists them (Insert, Run, ReadIsolation...); a test page's members keep the built-in answer.
                var typeId = ObjectTypeModule.TryTypeId(objectRef.Item.Type);
                if (typeId.IsSome && typed.Item.Item1 is not (TypeDefinition.TypeTestPage or TypeDefinition.TypeTestRequestPage)
                    && builtIns.InstanceMethods(typeId.Item, id.Name).IsEmpty && builtIns.TryDataTypeMember(builtIns.TryDataType(typeId.Item).Value, id.Name) == null)
                    return DeclarationReference.NewErrorReference(UnresolvedReason.NewNotResolvableInObject(objectRef.Item));
            }
        }
        // A data type's members are its static methods where the index lists them (Database.Commit).
        var dataType = ScopeModule.MatchDataTypeScope(scope);
        if (dataType.IsSome && builtIns.DataTypeStaticMethods(dataType.Item.Item1, id.Name).IsEmpty)
            return DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
        // Members of values of the other types are the type's own methods (Text's, JsonObject's...).
        return DeclarationReference.NewBuiltInFunctionDeclarationReference(id, FSharpOption<ScopeModule.Scope>.Some(scope));
    }

    /// <summary>Type::Name: an object named through its data type, or a value of an enum (named, Enum::Named, or the type of a field).</summary>
    static DeclarationReference ResolveScoped(NodePath path, Expression lhs, Identifier id, WorkspaceSymbolIndex index)
    {
        if (lhs is Expression.BinaryOp { Item.Item2: BinaryOperator.Scope, Item.Item1: Expression.Identifier keyword, Item.Item3: Expression.Identifier named } && NameIs(keyword.Item, "Enum"))
            lhs = named;
        if (lhs is Expression.Identifier typeName)
        {
            var dataType = DataTypeNamed(typeName.Item);
            if (dataType != null)
            {
                var oref = dataType.Value.TryGetObjectNameReference(new QualifiedName(ImmutableArray.Create(id)));
                if (oref.IsSome)
                {
                    var symbol = index.TryObjectSymbol(path.ObjectSymbol, oref.Item);
                    return symbol.IsSome
                        ? DeclarationReference.NewObjectReference(index.QualifiedObjectReference(symbol.Item))
                        : DeclarationReference.NewErrorReference(UnresolvedReason.NewObjectNotFoundInIndex(oref.Item));
                }
                // A value of a system option type (ObjectType::Codeunit, IsolationLevel::ReadCommitted).
                if (DataTypeIndex.Instance.TryDataTypeMember(dataType.Value, id.Name) != null)
                    return DeclarationReference.NewNativeConstantReference(id);
            }
            var enumSymbol = index.TryObjectSymbol(path.ObjectSymbol, new ObjectReference(ObjectType.Enum, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(typeName.Item)))));
            if (enumSymbol.IsSome)
            {
                var value = TryFindEnumValue(path.ModuleId, enumSymbol.Item, id, index);
                if (value != null)
                    return value.Value;
            }
        }
        // A value of the enum a field or variable is typed with (Item.Status::Open, Status::Open); one of its option's members names nothing.
        if (eyu(path, lhs, index) is { } scope && ScopeModule.MatchTypedScope(scope.Value) is { IsSome: true } typed)
        {
            if (Extensions.TryGetObjectReferenceValue(typed.Item.Item1) is { IsSome: true, Item.Type: ObjectType.Enum } enumRef
                && index.TryObjectSymbol(typed.Item.Item2, enumRef.Item) is { IsSome: true } enumType
                && TryFindEnumValue(path.ModuleId, enumType.Item, id, index) is { } enumValue)
                return enumValue.Value;
            if (typed.Item.Item1 is TypeDefinition.TypeOption option && option.item1.Any(member => member != null && NameIs(member.Value, id.Name)))
                return DeclarationReference.NewNativeConstantReference(id);
        }
        return DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
    }

    /// <summary>
    /// The type left of Type::Name: the object the step names through its data type, the enum of
    /// the value, or else the data type itself (its object missing, or an option type); null when the left is none.
    /// </summary>
    static DeclarationReference ResolveScopeType(NodePath path, ScopeExpression step, WorkspaceSymbolIndex index)
    {
        var typeName = ((Expression.Identifier)step.Lhs).Item;
        var dataType = DataTypeNamed(typeName);
        if (step.Rhs is Expression.Identifier name && dataType != null && dataType.Value.ObjectType.IsSome
            && ResolveScoped(path, step.Lhs, name.Item, index) is DeclarationReference.ObjectReference named)
            return named;
        var enumSymbol = index.TryObjectSymbol(path.ObjectSymbol, new ObjectReference(ObjectType.Enum, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(typeName)))));
        return enumSymbol.IsSome ? DeclarationReference.NewObjectReference(index.QualifiedObjectReference(enumSymbol.Item))
            : dataType != null ? DeclarationReference.NewDataTypeDeclarationReference(dataType.Value, FSharpValueOption<QualifiedName>.ValueNone)
            : null;
    }

    // ---- scopes

    /// <summary>The scope an expression opens for a member access on it, if it has one.</summary>
    internal static FSharpOption<ScopeModule.Scope> eyu(NodePath nodePath, Expression expression, WorkspaceSymbolIndex index)
    {
        switch (expression)
        {
            case Expression.BracketedExpression b:
                return eyu(nodePath, b.Item.Item1, index);
            case Expression.ArrayRef a:
                return eyu(nodePath, a.Item.Item1, index);
            // A call's result (ToJson(Order).WriteTo): a procedure's return type.
            case Expression.Call c:
            {
                var callPath = nodePath.AddExpressionContext(c);
                return ScopeOf(callPath, EvaluateIdentifier(callPath, c.Item.Item1, index), index);
            }
            case Expression.Identifier i:
            {
                var name = i.Item;
                if (IsSelf(nodePath, name, index))
                    return Typed(nodePath.TryTypeDefinition(nodePath.ObjectSymbol, index), nodePath.ObjectSymbol, null, index);
                var declaration = EvaluateIdentifier(nodePath, name, index);
                var scope = ScopeOf(nodePath, declaration, index);
                if (scope != null)
                    return scope;
                if (NameIs(name, "Rec") || NameIs(name, "xRec"))
                {
                    int owner = nodePath.ObjectSymbol;
                    var table = TryRecTable(owner, index);
                    if (table.IsSome)
                        return Typed(nodePath.TryTypeDefinition(index.TryBasisObjectSymbol(table.Item) is { IsSome: true } b ? b.Item : table.Item, index), owner, null, index);
                }
                var dataType = DataTypeNamed(name);
                return dataType == null ? null : FSharpOption<ScopeModule.Scope>.Some(ScopeModule.Scope.CreateDataType(dataType.Value, FSharpValueOption<QualifiedName>.ValueNone));
            }
            // An object named through its data type (Enum::"Plant Kind".FromInteger): the data type's static methods.
            case Expression.BinaryOp op when op.Item.Item2 == BinaryOperator.Scope && op.Item.Item1 is Expression.Identifier typeName
                && op.Item.Item3 is Expression.Identifier objectName && DataTypeNamed(typeName.Item) is { } objectDataType:
                return FSharpOption<ScopeModule.Scope>.Some(ScopeModule.Scope.CreateDataType(objectDataType.Value, FSharpValueOption<QualifiedName>.NewValueSome(new QualifiedName(ImmutableArray.Create(objectName.Item)))));
            case Expression.BinaryOp op when op.Item.Item2 == BinaryOperator.Dot:
            {
                var left = eyu(nodePath, op.Item.Item1, index);
                Identifier member = op.Item.Item3 switch
                {
                    Expression.Identifier id => id.Item,
                    Expression.Call call => call.Item.Item1,
                    _ => null,
                };
                if (left == null || member == null)
                    return null;
                return ScopeOf(nodePath, ResolveMember(nodePath, left.Value, member, op.Item.Item3 is Expression.Call, index,
                    op.Item.Item3 is Expression.Call ? (NodePath.CallStep)nodePath.AddExpressionContext(op.Item.Item3) : null), index);
            }
            default:
                return null;
        }
    }

    static FSharpOption<ScopeModule.Scope> Typed(FSharpOption<TypeDefinition> td, int referrer, FSharpOption<ScopeModule.ScopeMetadata> metadata, WorkspaceSymbolIndex index) =>
        td == null ? null : FSharpOption<ScopeModule.Scope>.Some(ScopeModule.Scope.CreateTyped(td.Value, referrer, metadata, index));

    /// <summary>The typed scope of a variable, parameter, field, return value, procedure's result or page (var parameters say so in the metadata); a page control's own scope.</summary>
    static FSharpOption<ScopeModule.Scope> ScopeOf(NodePath nodePath, DeclarationReference declaration, WorkspaceSymbolIndex index)
    {
        int referrer = nodePath.ObjectSymbol;
        if (declaration is DeclarationReference.ExternalReference external)
        {
            var symbol = index.TryContextFreeObjectSymbol(external.item1);
            if (symbol.IsSome)
                referrer = symbol.Item;
        }
        switch (declaration.Localize)
        {
            case DeclarationReference.VariableDeclarationReference v:
                return Typed(FSharpOption<TypeDefinition>.Some(v.item1.Type), referrer, null, index);
            case DeclarationReference.ParameterDeclarationReference p:
                return Typed(FSharpOption<TypeDefinition>.Some(p.item1.Type), referrer,
                    FSharpOption<ScopeModule.ScopeMetadata>.Some(new ScopeModule.ScopeMetadata(p.item2.Tag == ParameterEvaluation.Tags.ByReference)), index);
            case DeclarationReference.ReturnDeclarationReference r:
                return Typed(FSharpOption<TypeDefinition>.Some(r.item1.Type), referrer, null, index);
            case DeclarationReference.ProcedureDeclarationReference procedure when procedure.item.Item5 != null:
                return Typed(FSharpOption<TypeDefinition>.Some(Extensions.ReturnTypeDefinition(procedure.item.Item5.Value)), referrer, null, index);
            case DeclarationReference.FieldDeclarationReference f:
                return Typed(FSharpOption<TypeDefinition>.Some(f.item.Type), referrer, null, index);
            case DeclarationReference.XmlPortTableElementDeclarationReference element:
                return Typed(FSharpOption<TypeDefinition>.Some(element.item.Type), referrer, null, index);
            case DeclarationReference.ReportDataItemDeclarationReference dataItem:
                return Typed(FSharpOption<TypeDefinition>.Some(dataItem.item.Type), referrer, null, index);
            case DeclarationReference.QueryDataItemDeclarationReference queryDataItem:
                return Typed(FSharpOption<TypeDefinition>.Some(queryDataItem.item.Type), referrer, null, index);
            case DeclarationReference.PageDataReference page:
                return Typed(nodePath.TryTypeDefinition(page.item, index), referrer, null, index);
            case DeclarationReference.ReportTypeReference report:
                return Typed(nodePath.TryTypeDefinition(report.item, index), referrer, null, index);
            case DeclarationReference.PageControlDeclarationReference control:
                return FSharpOption<ScopeModule.Scope>.Some(ScopeModule.Scope.CreateControl(control.item.Identifier, control.item.Content));
            // A part control's Page is the part's page (CurrPage.Lines.Page.Refresh(): a control of this object's page); the result of another built-in
            // (Format(X).Split(','), Txt.Trim().ToUpper()) a value of no known type, whose members are built-ins.
            case DeclarationReference.BuiltInFunctionDeclarationReference builtIn:
                return NameIs(builtIn.item1, "Page") && builtIn.item2 != null && ScopeModule.MatchControlScope(builtIn.item2.Value) is { IsSome: true } part
                    && TryPartPage(nodePath.ObjectSymbol, part.Item.Item1, index) is { IsSome: true } partPage
                    ? Typed(nodePath.TryTypeDefinition(partPage.Item, index), partPage.Item, null, index)
                    : FSharpOption<ScopeModule.Scope>.Some(ScopeModule.Scope.CreateTyped((FSharpOption<TypeDefinition>)null, referrer, null, index));
            default:
                return null;
        }
    }

    // ---- keys, sort properties, relations

    /// <summary>The key of the table whose fields are the given ones, with the object declaring it.</summary>
    internal static DeclarationReference eyt(NodePath nodePath, int tableSymbol, FSharpList<Identifier> fields, WorkspaceSymbolIndex index)
    {
        var found = index.Search(nodePath.ModuleId, tableSymbol, Vallavan.Index.ObjectIndexSearch.NewKeySearch(fields));
        if (found != null && found.Value is ObjectIndexSearchResult<SymbolContext>.KeyIndex key)
            return DeclarationReference.NewKeyDeclarationReference(key.Item1.Identifier).Globalize(index.QualifiedObjectReference(tableSymbol));
        return DeclarationReference.NewErrorReference(UnresolvedReason.NewNoKeyMatchesFields(index.ObjectReference(tableSymbol), fields));
    }

    /// <summary>
    /// The table a view property sorts: a data item's table for DataItemTableView, a page part's
    /// source table for SubPageView, the run page's for RunPageView, the object's own (source) table otherwise.
    /// </summary>
    internal static FSharpOption<int> ViewPropertyTable(NodePath nodePath, string propertyName, WorkspaceSymbolIndex index)
    {
        FSharpValueOption<int> table = FSharpValueOption<int>.ValueNone;
        for (NodePath p = nodePath; p != null && table.IsNone; p = p.TryUp.IsSome ? p.TryUp.Item : null)
        {
            if (p is NodePath.ReportDataItemStep d && string.Equals(propertyName, "DataItemTableView", StringComparison.OrdinalIgnoreCase))
                table = index.TryObjectSymbol(nodePath.ObjectSymbol, d.Item.Node.tableReference);
            else if ((string.Equals(propertyName, "SubPageView", StringComparison.OrdinalIgnoreCase) || string.Equals(propertyName, "RunPageView", StringComparison.OrdinalIgnoreCase))
                && TryLinkedPageTable(p, index) is { } linked)
            {
                table = linked;
                break;
            }
        }
        if (table.IsNone)
            table = index.IsTable(nodePath.ObjectSymbol) ? FSharpValueOption<int>.NewValueSome(nodePath.ObjectSymbol) : TrySourceTable(nodePath.ObjectSymbol, index);
        return table.IsSome ? FSharpOption<int>.Some(table.Item) : null;
    }

    /// <summary>
    /// The source table of the page a part or an action names (its links and views filter that page's
    /// fields): none when the page is not found; null when the step is neither.
    /// </summary>
    static FSharpValueOption<int>? TryLinkedPageTable(NodePath step, WorkspaceSymbolIndex index)
    {
        var linked = step is NodePath.PageControlStep c ? c.Item.Node.SubObjectReference : step is NodePath.PageActionStep a ? a.Item.Node.RunObjectReference : null;
        if (linked == null)
            return null;
        var page = index.TryObjectSymbol(step.ObjectSymbol, linked.Value);
        return page.IsSome ? TrySourceTable(page.Item, index) : FSharpValueOption<int>.ValueNone;
    }

    /// <summary>The table a relation names (the first part of Table.Field), seen from the object.</summary>
    internal static DeclarationReference eya(NodePath nodePath, int objectSymbol, QualifiedName relatedTableField, WorkspaceSymbolIndex index)
    {
        var ids = relatedTableField.Identifiers;
        if (ids.IsDefaultOrEmpty)
            return DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
        var table = index.TryObjectSymbol(objectSymbol, new ObjectReference(ObjectType.Table, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(ids[0])))));
        return table.IsSome
            ? DeclarationReference.NewObjectReference(index.QualifiedObjectReference(table.Item))
            : DeclarationReference.NewErrorReference(UnresolvedReason.NewRelationTableNotFoundInIndex(relatedTableField));
    }

    /// <summary>
    /// A name a table relation, a CalcFormula or a page part's or action's link or view writes: the table it names,
    /// or a field of that table (the related field, the field a where condition filters; a data item link's
    /// field(...) the parent data item's); null for the others (field(...) and a relation's if conditions
    /// name the object's own fields, a data item link's filtered field the data item's).
    /// </summary>
    static DeclarationReference TryRelatedName(NodePath path, Identifier id, WorkspaceSymbolIndex index)
    {
        Condition condition = null;
        if (path is NodePath.ConditionStep cs)
        {
            if (cs.Item.Node.Expression is ConditionExpression.FIELD fv && Same(fv.Item1, id) && cs.Item.Up is NodePath.LinkPropertyStep { Item.Up: NodePath.ReportDataItemStep own })
                return ResolveUnqualified(own.Item.Up, id, false, index);
            // A query's data item link names an earlier data item and a field of its table (MechanicItem.Code): a record and its field.
            if (cs.Item.Node.Expression is ConditionExpression.DataItemField linked && (Same(linked.Item1, id) || Same(linked.Item2, id))
                && index.Object(path.ObjectSymbol).TryGetQueryDataItem(linked.Item1.Name) is { } dataItem)
            {
                var record = dataItem.Value.ToQueryDataItemDeclarationReference(path, index).Globalize(index.QualifiedObjectReference(path.ObjectSymbol));
                return Same(linked.Item1, id) ? record : ResolveMember(path, ScopeOf(path, record, index).Value, id, false, index);
            }
            if (!Same(cs.Item.Node.Field, id))
                return null;
            (condition, path) = (cs.Item.Node, cs.Item.Up);
        }
        FSharpValueOption<int> table;
        switch (path)
        {
            case NodePath.TableRelationStep tr when condition == null || tr.Item.Node.Filters.Contains(condition):
                var relationTable = eya(path, path.ObjectSymbol, tr.Item.Node.RelatedTableField, index);
                if (condition == null && Same(tr.Item.Node.RelatedTableField.Identifiers[0], id))
                    return relationTable;
                table = relationTable.TryObjectSymbol(index);
                break;
            case NodePath.CalcFormulaPropertyStep cf:
                var tableRef = new ObjectReference(ObjectType.Table, Reference.NewNameReference(cf.Item.Node.Formula.Table));
                table = index.TryObjectSymbol(path.ObjectSymbol, tableRef);
                if (condition == null && cf.Item.Node.Formula.Table.Identifiers.Any(t => Same(t, id)))
                    return table.IsSome ? DeclarationReference.NewObjectReference(index.QualifiedObjectReference(table.Item))
                        : DeclarationReference.NewErrorReference(UnresolvedReason.NewObjectNotFoundInIndex(tableRef));
                break;
            case NodePath.LinkPropertyStep or NodePath.ViewPropertyStep when (condition != null || path is NodePath.ViewPropertyStep)
                && TryLinkedPageTable(path.TryUp.IsSome ? path.TryUp.Item : null, index) is { } linked:
                table = linked;
                break;
            default:
                return null;
        }
        if (table.IsNone)
            return DeclarationReference.NewErrorReference(UnresolvedReason.IdentifierNotFound);
        var field = TryFindMember(path.ModuleId, table.Item, id, false, index);
        return field != null ? field.Value : DeclarationReference.NewErrorReference(UnresolvedReason.NewFieldNotFoundInIndex(index.ObjectReference(table.Item), id.Name));
    }

    /// <summary>A relation's table and, when it names one, the related field in it.</summary>
    internal static FSharpValueOption<RelationAnalysis> exm(DeclarationReference table, QualifiedName relatedTableField, WorkspaceSymbolIndex index)
    {
        var symbol = table.TryObjectSymbol(index);
        if (symbol.IsNone)
            return FSharpValueOption<RelationAnalysis>.ValueNone;
        var ids = relatedTableField.Identifiers;
        FSharpOption<Identifier> field = null;
        if (ids.Length > 1)
        {
            var name = ids[ids.Length - 1].Name;
            var found = index.SearchFields(symbol.Item, null).FirstOrDefault(f => string.Equals(f.Identifier.Name, name, StringComparison.OrdinalIgnoreCase));
            if (found != null)
                field = FSharpOption<Identifier>.Some(found.Identifier);
        }
        return FSharpValueOption<RelationAnalysis>.NewValueSome(new RelationAnalysis(ids[0], symbol.Item, field));
    }

    /// <summary>What a table relation names: the table identifier as written, its symbol, the field.</summary>
    internal sealed class RelationAnalysis
    {
        internal readonly Identifier fcx;
        internal readonly int fcy;
        internal readonly FSharpOption<Identifier> fcz;
        internal RelationAnalysis(Identifier table, int tableSymbol, FSharpOption<Identifier> field) { fcx = table; fcy = tableSymbol; fcz = field; }
    }

    /// <summary>A field named in a key or field group: a field of the table being declared.</summary>
    public static DeclarationReference keyPropertyDeclarationReference(NodePath ctx, Identifier id, WorkspaceSymbolIndex symbols)
    {
        var member = TryFindMember(ctx.ModuleId, ctx.ObjectSymbol, id, false, symbols);
        return member != null && member.Value.Localize is DeclarationReference.FieldDeclarationReference
            ? member.Value
            : DeclarationReference.NewErrorReference(UnresolvedReason.NewFieldNotFoundInIndex(ctx.Object.NameReference, id.Name));
    }

    /// <summary>A name without any context: only a static (global) method can be named so.</summary>
    public static FSharpOption<DeclarationReference> tryFindDeclaration(Identifier name) =>
        string.IsNullOrEmpty(name.Name) ? null : FSharpOption<DeclarationReference>.Some(DeclarationReference.NewBuiltInFunctionDeclarationReference(name, null));

    // ---- links

    /// <summary>
    /// The link to a usage at the node path, seen from outside the source object: the procedure,
    /// trigger, field, property or variable holding it, with the used name inside it.
    /// </summary>
    public static Link resolveExternalReference(NodePath nodePath, QualifiedObjectReference sourceObjectRef, WorkspaceSymbolIndex index, FSharpOption<Identifier> usage, FSharpOption<CodeUsageFlags> flags, FSharpOption<string> source) =>
        (LocalLink(nodePath, usage, flags == null ? CodeUsageFlags.None : flags.Value) ?? Link.NewCodeLineLink(usage == null ? 0 : usage.Value.Position.Line))
            .Globalize(sourceObjectRef, FSharpOption<ImmutableArray<DeclarationReference>>.Some(nodePath.DeclarationReferences(index)), source, null);

    internal static Link eyb(NodePath nodePath, QualifiedObjectReference sourceObjectRef, WorkspaceSymbolIndex index, FSharpOption<Identifier> usage, FSharpOption<CodeUsageFlags> flags, FSharpOption<string> source) =>
        resolveExternalReference(nodePath, sourceObjectRef, index, usage, flags, source);

    static Link LocalLink(NodePath nodePath, FSharpOption<Identifier> usage, CodeUsageFlags flags)
    {
        var inner = usage == null ? FSharpValueOption<Identifier>.ValueNone : FSharpValueOption<Identifier>.NewValueSome(usage.Value);
        for (NodePath p = nodePath; p != null; p = p.TryUp.IsSome ? p.TryUp.Item : null)
        {
            switch (p)
            {
                case NodePath.ProcedureStep ps when ps.Item.Node is ProcedureDeclaration._ProcedureDeclaration proc:
                    return Link.NewProcedureLink(proc.item.Item1.Item3, inner, flags);
                case NodePath.TriggerStep ts:
                    return Link.NewTriggerLink(ts.item.Node.Identifier, inner, flags);
                case NodePath.VariableStep vs:
                    return Link.NewVariableLink(vs.Item.Node.TypedIdentifier.Identifier);
                case NodePath.FieldStep fs:
                    return Link.NewFieldLink(fs.Item.Node.Item2);
                case NodePath.PropertyStep prop when Extensions.PropertyName(prop.Item.Node) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
                case NodePath.RootPropertyStep prop when Extensions.PropertyName(prop.Item.Node) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
                case NodePath.LinkPropertyStep prop when Extensions.PropertyName(prop.Item.Node) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
                case NodePath.ViewPropertyStep prop when Extensions.PropertyName(prop.Item.Node) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
                case NodePath.FieldListPropertyStep prop when Extensions.PropertyName(prop.Item.Node) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
                case NodePath.CalcFormulaPropertyStep prop when Extensions.PropertyName(prop.Item.Node.Property) is { IsSome: true } name:
                    return Link.NewPropertyLink(name.Item, inner);
            }
        }
        // A usage outside any declaration is placed by its line.
        return null;
    }
}
