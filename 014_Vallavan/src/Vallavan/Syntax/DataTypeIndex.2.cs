using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;

namespace Vallavan.Syntax;

public sealed partial class DataTypeIndex
{
    /// <summary>
    /// Sets up the lazy build and marks the static initialization complete (stage 8), which
    /// <see cref="Instance"/> and <see cref="EnsureInitialized"/> test.
    /// </summary>
    static DataTypeIndex()
    {
        instance = new Lazy<DataTypeIndex>(Build, LazyThreadSafetyMode.ExecutionAndPublication);
        Volatile.Write(ref initializationStage, 8);
    }

    /// <summary>
    /// Builds the tables from the known data types. No method or member metadata ships with the
    /// program, so the method and member tables start empty.
    /// </summary>
    private static DataTypeIndex Build()
    {
        ImmutableArray<DataType> dataTypes = DataType.ObjectDataTypes;
        return new DataTypeIndex
        {
            unqualifiedStaticMethods = FrozenDictionary.ToFrozenDictionary(
                new Dictionary<string, ImmutableArray<BuiltInFunctionDefinition>>(), StringComparer.OrdinalIgnoreCase),
            instanceMethods = FrozenDictionary.ToFrozenDictionary(
                new Dictionary<TypeId, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>>()),
            dataTypeStaticMethods = FrozenDictionary.ToFrozenDictionary(
                new Dictionary<string, FrozenDictionary<string, ImmutableArray<BuiltInFunctionDefinition>>>(), StringComparer.OrdinalIgnoreCase),
            dataTypeMembers = FrozenDictionary.ToFrozenDictionary(
                new Dictionary<string, FrozenDictionary<string, DataTypeMember>>(), StringComparer.OrdinalIgnoreCase),
            dataTypeByTypeId = dataTypes.DistinctBy(dt => dt.TypeId).ToFrozenDictionary(dt => dt.TypeId),
            dataTypeByName = dataTypes.ToFrozenDictionary(dt => dt.Name, StringComparer.OrdinalIgnoreCase),
        };
    }
}
