/*
 * Answers lookups of built-in functions, data types and their members from a set of frozen
 * dictionaries, keyed by data type name, by TypeId or by bare function name. When a key is
 * missing, a lookup returns an empty ImmutableArray or a null FSharpOption (F# None), so callers
 * need no exception handling for unknown names. One shared index is reached through Instance or
 * EnsureInitialized. Both read initializationStage before forcing a Lazy value.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Index of data type members and operations.
/// Built once on first access and cached.
/// </summary>
[global::System.Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class DataTypeIndex
{
    /// <summary>
    /// Function overloads callable by bare name, grouped under that name so one name maps to all
    /// its overloads.
    /// </summary>
    internal FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>> unqualifiedStaticMethods;

    /// <summary>
    /// For each TypeId, the instance methods of that type, grouped by method name so a name maps to
    /// all its overloads.
    /// </summary>
    internal FrozenDictionary<TypeId, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>> instanceMethods;

    /// <summary>
    /// Same two-level shape as instanceMethods, but keyed first by data type name and holding
    /// static methods.
    /// </summary>
    internal FrozenDictionary<string, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>> dataTypeStaticMethods;

    /// <summary>
    /// Members per data type name, then per member name; HasMembers and TryDataTypeMember both
    /// reach this through a type name rather than a TypeId.
    /// </summary>
    internal FrozenDictionary<string, FrozenDictionary<string, DataTypeMember>> dataTypeMembers;

    internal FrozenDictionary<TypeId, DataType> dataTypeByTypeId;

    internal FrozenDictionary<string, DataType> dataTypeByName;

    public ImmutableArray<BuiltInFunctionDefinition> DataTypeStaticMethods(DataType dt, string name)
    {
        // Two-step lookup, type name then method name; failing either step yields Empty rather
        // than throwing.
        if (!dataTypeStaticMethods.TryGetValue(dt.name, out FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>> methodsByName))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        if (!methodsByName.TryGetValue(name, out ImmutableArray<BuiltInFunctionDefinition> methods))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        return methods;
    }

    public ImmutableArray<BuiltInFunctionDefinition> UnqualifiedStaticMethods(string name)
    {
        if (!unqualifiedStaticMethods.TryGetValue(name, out ImmutableArray<BuiltInFunctionDefinition> methods))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        return methods;
    }

    public ImmutableArray<BuiltInFunctionDefinition> InstanceMethods(TypeId typeId, string name)
    {
        if (!instanceMethods.TryGetValue(typeId, out FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>> methodsByName))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        if (!methodsByName.TryGetValue(name, out ImmutableArray<BuiltInFunctionDefinition> methods))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        return methods;
    }

    /// <summary>
    /// Checks only that the TypeId has an entry, not that the entry holds any methods.
    /// </summary>
    public bool HasInstanceMethods(TypeId typeId)
    {
        return instanceMethods.ContainsKey(typeId);
    }

    public FrozenDictionary<TypeId, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>> AllInstanceMethods => instanceMethods;

    public FrozenDictionary<string, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>> AllStaticMethods => dataTypeStaticMethods;

    /// <summary>
    /// Returns instance methods for a runtime object type. When <paramref name="includeAllOverloads"/> is false,
    /// only the first overload per method name is returned.
    /// </summary>
    public ImmutableArray<BuiltInFunctionDefinition> ObjectInstanceMethods(ObjectType objectType, bool includeAllOverloads)
    {
        FSharpValueOption<TypeId> typeId = ObjectTypeModule.TryTypeId(objectType);
        // Object types without a TypeId cannot have instance methods here, so they return Empty
        // early.
        if (typeId.IsNone)
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        if (!instanceMethods.TryGetValue(typeId.Value, out FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>> methodsByName))
        {
            return ImmutableArray<BuiltInFunctionDefinition>.Empty;
        }
        // Flattens every overload list of the type into one sequence.
        IEnumerable<BuiltInFunctionDefinition> enumerable = methodsByName.Values.SelectMany((ImmutableArray<BuiltInFunctionDefinition> o) => o);
        if (includeAllOverloads)
        {
            return ImmutableArray.CreateRange(enumerable);
        }
        // Keeps the first definition met for each FunctionName. For example, two overloads of one
        // function plus one of another give three results with all overloads and two without. The
        // cast throws if a definition does not implement IDeclaredCallableInfo.
        return ImmutableArray.CreateRange(Enumerable.DistinctBy(enumerable, delegate(BuiltInFunctionDefinition b)
        {
            IDeclaredCallableInfo item = (IDeclaredCallableInfo)b;
            return item.FunctionName;
        }));
    }

    public FSharpOption<DataType> TryDataType(string name)
    {
        if (dataTypeByName.TryGetValue(name, out DataType value))
        {
            return FSharpOption<DataType>.Some(value);
        }
        // A null FSharpOption is F# None.
        return null;
    }

    public FSharpOption<DataType> TryDataType(TypeId typeId)
    {
        if (dataTypeByTypeId.TryGetValue(typeId, out DataType value))
        {
            return FSharpOption<DataType>.Some(value);
        }
        return null;
    }

    public FSharpOption<DataTypeMember> TryDataTypeMember(DataType dt, string memberName)
    {
        // The type must be indexed by name before its members are searched, so a DataType whose
        // name is absent gives None even if dataTypeMembers has an entry for it.
        if (!dataTypeByName.TryGetValue(dt.name, out DataType _))
        {
            return null;
        }
        if (!dataTypeMembers.TryGetValue(dt.name, out FrozenDictionary<string, DataTypeMember> members))
        {
            return null;
        }
        if (((IReadOnlyDictionary<string, DataTypeMember>)members).TryGetValue(memberName, out DataTypeMember member))
        {
            return FSharpOption<DataTypeMember>.Some(member);
        }
        return null;
    }

    public bool HasMembers(TypeId typeId)
    {
        // Members are keyed by type name, so the TypeId is reduced to its name first.
        string typeName = TypeIdModule.typeName(typeId);
        return dataTypeMembers.ContainsKey(typeName);
    }

    public static DataTypeIndex Instance
    {
        get
        {
            // Volatile.Read gives each thread the latest stage value; below 8 the getter fails
            // through FailStaticInit instead of touching instance.
            if (Volatile.Read(ref initializationStage) < 8)
            {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            }
            return instance.Value;
        }
    }

    public static void EnsureInitialized()
    {
        if (Volatile.Read(ref initializationStage) < 8)
        {
            LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
        // Forces the Lazy so later Instance reads return the built index; the value itself is
        // discarded.
        _ = instance.Value;
    }

    /// <summary>
    /// Holds the single shared index, created on first access to Value.
    /// </summary>
    internal static Lazy<DataTypeIndex> instance;

    internal static int initializationStage;
}
