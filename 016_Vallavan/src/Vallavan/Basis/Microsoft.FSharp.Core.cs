/*
 * FSharpCore exposes the FSharp.Core assembly, its informational version attribute and the version
 * string. Each property forwards to a field of FSharpCoreMetadata. Reading any of them first runs
 * that class's static constructor, which fills the fields once. The same constructor also creates
 * and publishes the BoxingStructEqualityUtils.Notifier event, so that event exists as soon as any
 * FSharpCore property has been read.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Reflection;

#pragma warning disable 1591

namespace Vallavan.Basis
{
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class FSharpCore
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        internal static Assembly assembly => AgentRuntime.FSharpCoreMetadata.CoreAssembly;

        [CompilationMapping(SourceConstructFlags.Value)]
        public static string informationalVersion=> AgentRuntime.FSharpCoreMetadata.InformationalVersion;

        [CompilationMapping(SourceConstructFlags.Value)]
        internal static AssemblyInformationalVersionAttribute InformationalVersionAttribute => AgentRuntime.FSharpCoreMetadata.InformationalVersionAttribute;
    }
}

namespace AgentRuntime
{
    internal static class FSharpCoreMetadata
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Assembly CoreAssembly;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly string InformationalVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AssemblyInformationalVersionAttribute InformationalVersionAttribute;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitStage;

        static FSharpCoreMetadata()
        {
            // Later steps read these fields back through FSharpCore while this constructor is
            // still running. CoreAssembly must therefore be assigned before the attribute lookup
            // that reads FSharpCore.assembly. Likewise, the attribute must be stored before the
            // check that reads FSharpCore.InformationalVersionAttribute; otherwise those reads
            // would see null.
            CoreAssembly = typeof(Unit).Assembly;
            InformationalVersionAttribute = Vallavan.Basis.FSharpCore.assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            string informationalVersion;
            if (Vallavan.Basis.FSharpCore.InformationalVersionAttribute is AssemblyInformationalVersionAttribute attribute)
            {
                string version = attribute.InformationalVersion;
                informationalVersion = version;
            }
            else
            {
                // When FSharp.Core carries no informational version attribute, the version string
                // stays null.
                informationalVersion = null;
            }
            InformationalVersion = informationalVersion;
            // The notifier's event is created here and its Publish view is stored, so both exist
            // once the metadata is initialised.
            Vallavan.Basis.BoxingStructEqualityUtils.Notifier.ev = new FSharpEvent<string>();
            Vallavan.Basis.BoxingStructEqualityUtils.Notifier.publishedEvent = Vallavan.Basis.BoxingStructEqualityUtils.Notifier.ev.Publish;
        }
    }
}
