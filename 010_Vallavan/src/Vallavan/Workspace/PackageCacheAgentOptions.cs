using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What the package cache agent works with: the cache's files (its "packages" folder), per-module
/// predicates keyed by module id, the factory of the agent that extracts one package, and the log.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PackageCacheAgentOptions
{
    internal readonly IFileProvider fileSystem;
    internal readonly FSharpMap<Guid, FSharpFunc<Module, bool>> modulePredicates;
    internal readonly FSharpFunc<InitialPackageCacheModuleState, IPackageCacheModuleAgent> createModuleAgent;
    internal readonly Serilog.ILogger logger;

    public PackageCacheAgentOptions(IFileProvider fileSystem, FSharpMap<Guid, FSharpFunc<Module, bool>> modulePredicates, FSharpFunc<InitialPackageCacheModuleState, IPackageCacheModuleAgent> createModuleAgent, Serilog.ILogger logger)
    {
        this.fileSystem = fileSystem;
        this.modulePredicates = modulePredicates;
        this.createModuleAgent = createModuleAgent;
        this.logger = logger;
    }

    public IFileProvider FileSystem => fileSystem;

    public FSharpMap<Guid, FSharpFunc<Module, bool>> ModulePredicates => modulePredicates;

    public FSharpFunc<InitialPackageCacheModuleState, IPackageCacheModuleAgent> AgentFactory => createModuleAgent;

    public Serilog.ILogger Logger => logger;

    /// <summary>The cache's files, under the names the agent's steps read them by.</summary>
    internal IFileProvider cacheFiles => fileSystem;

    internal IFileProvider fileAccessor => fileSystem;

    internal IFileProvider cacheRoot => fileSystem;

    /// <summary>The log, under the short name the pin steps read it by.</summary>
    internal Serilog.ILogger agentLogger => logger;
}
