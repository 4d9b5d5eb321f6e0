/*
 * Wraps a function that yields a ProductVersionStatus when invoked; each read of NotChecked builds
 * a new wrapper around the shared unchecked-status function instance.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using Microsoft.FSharp.Core;
using Vallavan.License;
using Telemetry;

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class McpUpdateCheckSource
{
    internal FSharpFunc<Unit, ProductVersionStatus> read;

    public McpUpdateCheckSource(FSharpFunc<Unit, ProductVersionStatus> read) => this.read = read;

    public static McpUpdateCheckSource NotChecked =>
        new McpUpdateCheckSource(UncheckedStatusFactory.UncheckedStatusFunc.Instance);
}
