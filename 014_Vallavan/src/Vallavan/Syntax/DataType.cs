using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A built-in AL data type. The object data types (Page, Codeunit, Report ...) carry the object
/// type whose objects they name, so <c>Page::"Customer List"</c> or <c>Page.Run(21)</c> turn into
/// object references.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DataType
{
    internal readonly string name;
    internal readonly TypeId typeId;
    internal readonly FSharpValueOption<ObjectType> objectType;

    public DataType(string name, TypeId typeId, FSharpValueOption<ObjectType> objectType)
    {
        this.name = name;
        this.typeId = typeId;
        this.objectType = objectType;
    }

    public string Name => name;

    public TypeId TypeId => typeId;

    public FSharpValueOption<ObjectType> ObjectType => objectType;

    public FSharpValueOption<ObjectReference> TryGetObjectNameReference(QualifiedName objectName) =>
        objectType.IsSome
            ? FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(objectType.Value, Reference.NewNameReference(objectName)))
            : FSharpValueOption<ObjectReference>.ValueNone;

    public FSharpValueOption<ObjectReference> TryGetObjectIdReference(int objectId) =>
        objectType.IsSome
            ? FSharpValueOption<ObjectReference>.NewValueSome(new ObjectReference(objectType.Value, Reference.NewIdReference(objectId)))
            : FSharpValueOption<ObjectReference>.ValueNone;

    public override string ToString() => name;

    private static DataType Of(string name, Syntax.ObjectType objectType) =>
        new DataType(name, new TypeId(name), FSharpValueOption<Syntax.ObjectType>.NewValueSome(objectType));

    /// <summary>
    /// The data types that name AL objects: the scope names before <c>::</c> (Database for tables)
    /// and the types whose static methods take an object id or name.
    /// </summary>
    public static readonly ImmutableArray<DataType> ObjectDataTypes = ImmutableArray.Create(
        Of("Database", Syntax.ObjectType.Table),
        Of("Record", Syntax.ObjectType.Table),
        Of("Page", Syntax.ObjectType.Page),
        Of("Report", Syntax.ObjectType.Report),
        Of("Codeunit", Syntax.ObjectType.Codeunit),
        Of("XmlPort", Syntax.ObjectType.XmlPort),
        Of("Query", Syntax.ObjectType.Query),
        Of("Enum", Syntax.ObjectType.Enum),
        Of("Interface", Syntax.ObjectType.Interface));
}

/// <summary>A member (field-like property) of a built-in data type.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class DataTypeMember
{
    internal readonly string name;
    internal readonly TypeId typeId;

    public DataTypeMember(string name, TypeId typeId)
    {
        this.name = name;
        this.typeId = typeId;
    }

    public string Name => name;

    public TypeId TypeId => typeId;
}

/// <summary>A callable's name as the declaring side gives it.</summary>
public interface IDeclaredCallableInfo
{
    string FunctionName { get; }
}

/// <summary>A built-in method of a data type (or an unqualified built-in function).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class BuiltInFunctionDefinition : IDeclaredCallableInfo
{
    internal readonly string name;
    internal readonly TypeId typeId;

    public BuiltInFunctionDefinition(string name, TypeId typeId)
    {
        this.name = name;
        this.typeId = typeId;
    }

    public string Name => name;

    public TypeId TypeId => typeId;

    string IDeclaredCallableInfo.FunctionName => name;
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class BuiltInFunction
{
    /// <summary>
    /// The object data type an identifier names (<c>Page</c> in <c>Page::X</c> or <c>Page.Run</c>),
    /// matched without case; none for any other name.
    /// </summary>
    public static FSharpOption<DataType> TryObjectDataType(Identifier identifier)
    {
        foreach (DataType dt in DataType.ObjectDataTypes)
        {
            if (string.Equals(dt.name, identifier.Name, StringComparison.OrdinalIgnoreCase))
            {
                return FSharpOption<DataType>.Some(dt);
            }
        }
        return null;
    }
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class ObjectTypeModule
{
    /// <summary>The data type whose instances are objects of the given type (Table: Record).</summary>
    public static FSharpValueOption<TypeId> TryTypeId(ObjectType objectType)
    {
        foreach (DataType dt in DataType.ObjectDataTypes)
        {
            if (dt.objectType.IsSome && dt.objectType.Value == objectType && dt.name != "Database")
            {
                return FSharpValueOption<TypeId>.NewValueSome(dt.typeId);
            }
        }
        return FSharpValueOption<TypeId>.ValueNone;
    }
}
