using System;

namespace Vallavan.Workspace;

/// <summary>
/// What kind of resource a class is (a shared cache, a record, an API object, a thing that must be
/// disposed...): a marker that the index and graph classes carry as <c>[Resource(ResourceOptions.X)]</c>.
/// </summary>
[Flags]
public enum ResourceOptions
{
    None = 0,
    Telemetry = 1,
    NeedsDisposal = 2,
    Api = 4,
    Record = 8,
    Cache = 16,
    Shared = 32,
    Atomic = 64
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
public sealed class ResourceAttribute : Attribute
{
    public ResourceAttribute(ResourceOptions options) { Options = options; }

    public ResourceOptions Options { get; }
}
