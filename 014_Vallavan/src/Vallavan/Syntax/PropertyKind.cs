/*
 * Names each kind of value an AL property can take. The members carry no explicit values, so they
 * number from zero in declaration order: BLOB is 0 and Text is 22. Reordering or inserting members
 * changes those numbers.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The kind of value an AL property takes.
/// </summary>
public enum PropertyKind
{
    BLOB,
    Boolean,
    CalcFormula,
    Code,
    DateFormula,
    Decimal,
    Enum,
    EnumLiteral,
    FieldList,
    Guid,
    Integer,
    Interface,
    KeyList,
    LabelOrString,
    ObjectId,
    Option,
    PermissionSetCollection,
    Permissions,
    RecordID,
    ReferenceToObject,
    RunObject,
    TableRelation,
    Text,
}
