/*
 * Builds an F# asynchronous computation that produces a workspace startup context, deferring all
 * of the work until that computation is run.
 */
namespace App.Comparison;

internal static class WorkspaceStartup2
{
	internal static Microsoft.FSharp.Control.FSharpAsync<Vallavan.Index.Symbol.WorkspaceStartupContext> CreateStartupContextAsync(Vallavan.Workspace.WorkspaceSourceRef sourceRef, Vallavan.Workspace.IPackageCacheAgent packageCache, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.FSharpEvent<System.Tuple<Vallavan.Syntax.AlObject, Vallavan.Workspace.AlObjectInfo, System.Guid>>> onObject, Serilog.ILogger logger, Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.Synchronicity> loading, Microsoft.FSharp.Core.FSharpOption<bool> isResolvingModulesUsingPackageCache, Vallavan.FileSystem.IFileProvider fileProvider)
	{
		// Delay keeps the arguments in a function object and calls it only when the returned async
		// is started, so no work happens here, and each start calls it again with the same
		// captured arguments.
		return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Vallavan.Index.Symbol.WorkspaceStartupContext>>)new global::App.NameResolution.WorkspaceStartupBuilders.CreateArtificialDeferred(sourceRef, packageCache, onObject, logger, loading, isResolvingModulesUsingPackageCache, fileProvider));
	}
}
