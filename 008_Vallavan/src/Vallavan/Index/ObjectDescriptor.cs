using System;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Index;

/// <summary>
/// What identifies an indexed object outside the index: its symbol, the id of the module that
/// declares it, its object type, and its name and number where it has them.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ObjectDescriptor
{
    internal readonly int symbol;
    internal readonly Guid id;
    internal readonly ObjectType type;
    internal readonly FSharpValueOption<string> name;
    internal readonly FSharpValueOption<int> objectId;

    public ObjectDescriptor(int symbol, Guid id, ObjectType type, FSharpValueOption<string> name, FSharpValueOption<int> objectId)
    {
        this.symbol = symbol;
        this.id = id;
        this.type = type;
        this.name = name;
        this.objectId = objectId;
    }

    /// <summary>The descriptor of an object node (see <see cref="ObjectSymbolIndexNode.Descriptor"/>).</summary>
    public ObjectDescriptor(ObjectSymbolIndexNode node)
    {
        ObjectDescriptor d = node.Descriptor;
        (symbol, id, type, name, objectId) = (d.symbol, d.id, d.type, d.name, d.objectId);
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Symbol => symbol;

    /// <summary>The id of the module that declares the object.</summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Guid Id => id;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ObjectType Type => type;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpValueOption<string> Name => name;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpValueOption<int> ObjectId => objectId;
}
