/*
 * Turns a get-or-add request into the package's cache directory path and hands the rest to
 * AddPackageDirectoryAsync. LoadPackageFromActivity delays this step, so the path is computed only
 * when the request's async runs, inside its try-with. The other fields are handed over unchanged,
 * with signatureOpt stored as signature.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace PackageCacheAsync;

internal static partial class PackageCacheAgentClosures
{
  /// <summary>
  /// Handles one get-or-add request: the package gets the cache folder packages/&lt;file name&gt;
  /// (its signature appended to the name), and AddPackageDirectoryAsync reuses the agent
  /// registered there or creates one.
  /// </summary>
  [Serializable]
  internal sealed class GetOrAddPackageStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Every field is copied into AddPackageDirectoryAsync; Invoke itself reads only signatureOpt
    /// and packageAccessor's path.
    /// </summary>
    public PackageCacheAgent @this;
    public FSharpOption<PackageSignature> signatureOpt;
    public Reply<IPackageCacheModuleAgent> reply;
    public IFileAccessor packageAccessor;
    public FSharpOption<Module> moduleDefinitionOpt;

    internal GetOrAddPackageStep(PackageCacheAgent @this, FSharpOption<PackageSignature> signatureOpt, Reply<IPackageCacheModuleAgent> reply, IFileAccessor packageAccessor, FSharpOption<Module> moduleDefinitionOpt)
    {
      this.@this = @this;
      this.signatureOpt = signatureOpt;
      this.reply = reply;
      this.packageAccessor = packageAccessor;
      this.moduleDefinitionOpt = moduleDefinitionOpt;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // Only the last name of the accessor path is kept: for example, a/b/x.pkg and c/x.pkg both
      // give packages/x.pkg, so without a signature they share one cache folder.
      FilePath folder = FilePath.New(new[] { "packages", packageAccessor.Path.LastName.ToString() });
      // signatureOpt is null when it is None, and then the folder is used as it is.
      FilePath pathToPackageDirectory = signatureOpt != null ? signatureOpt.Value.AppendToLastName(folder) : folder;
      // Delayed so that AddPackageDirectoryAsync does its lookup and its eager setup only when the
      // returned async runs.
      return DefaultAsyncBuilder.Delay<Unit>(new AddPackageDirectoryAsync
      {
        @this = @this,
        reply = reply,
        packageAccessor = packageAccessor,
        moduleDefinitionOpt = moduleDefinitionOpt,
        signature = signatureOpt,
        pathToPackageDirectory = pathToPackageDirectory,
      });
    }
  }
}
