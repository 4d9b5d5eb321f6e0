/*
 * Byte-backed enum that classifies spans of source text: trivia, punctuation and operators,
 * literals, names, variables by scope, and record operations.
 */
using System;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// Values are explicit and not contiguous: 3, 5 to 9, 16 and 26 are unassigned, and the byte
    /// base caps any value at 255.
    /// </summary>
    [Serializable]
    public enum CodeKind : byte
    {
        Default = 0,
        Comment = 1,
        Whitespace = 2,
        SyntaxError = 4,
        Keyword = 10,
        AssignOperator = 11,
        DotOperator = 12,
        SymbolOperator = 13,
        TextOperator = 14,
        Bracket = 15,
        Semicolon = 17,
        Colon = 18,
        Comma = 19,
        TextLiteral = 20,
        NumericLiteral = 21,
        DateTimeLiteral = 22,
        BooleanLiteral = 23,
        EnumLiteral = 24,
        This = 25,
        ObjectReference = 27,
        TransferFields = 28,
        SetCurrentKey = 29,
        NamespaceName = 30,
        DataType = 31,
        BuiltInInstanceMethod = 32,
        BuiltInStaticMethod = 33,
        RecordRead = 34,
        RecordInsert = 35,
        RecordModify = 36,
        RecordDelete = 37,
        Commit = 38,
        Unresolved = 39,
        /// <summary>
        /// From 40 to 47, each variable scope has its plain kind at an even value and its temporary
        /// variant one higher.
        /// </summary>
        GlobalVariable = 40,
        GlobalVariableTemporary = 41,
        LocalVariable = 42,
        LocalVariableTemporary = 43,
        Parameter = 44,
        ParameterTemporary = 45,
        ReturnVariable = 46,
        ReturnVariableTemporary = 47,
        SystemDefinedVariable = 48,
        Procedure = 49,
        Field = 50,
        Member = 51,
    }
}
