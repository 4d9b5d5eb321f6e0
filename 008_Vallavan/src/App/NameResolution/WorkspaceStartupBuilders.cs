/*
 * Builds the asynchronous steps that turn a workspace source into a workspace startup context,
 * along three routes: regular, artificial and adaptive. Each route starts with a Start class that
 * checks the static-initialization flag, opens a trace activity and hands the rest of the work to
 * a Body class under `use`, so the activity is disposed when the computation ends. Every later
 * class is a function object holding the values one step needs: it either binds an earlier async
 * result into the next step or returns a finished value to the continuation. The regular route
 * loads files, then gets a package cache path setting resolver, then builds the package
 * augmentation and the agent options. The artificial route mounts the files under a folder and
 * adds a generated manifest first. The adaptive route probes for module files to choose between
 * the other two.
 */
namespace App.NameResolution
{
  using System;
  using System.Diagnostics;
  using System.Threading;
  using App.Comparison;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Serilog;
  using Vallavan.FileSystem;
  using Vallavan.Workspace;
  using ObjectEvent = Microsoft.FSharp.Control.FSharpEvent<System.Tuple<Vallavan.Syntax.AlObject, Vallavan.Workspace.AlObjectInfo, System.Guid>>;
  using ParseInput = System.Tuple<Vallavan.Workspace.SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<Vallavan.Syntax.PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.CompilerDirective>>;
  using StartupContext = Vallavan.Index.Symbol.WorkspaceStartupContext;

  /// <summary>
  /// Container for the step objects. Its static constructor has to run before any Start step's
  /// Invoke passes its initialization check.
  /// </summary>
  internal static class WorkspaceStartupBuilders
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int StartupFlags;

    /// <summary>
    /// Sets up the shared tracer and then publishes the "initialized" state. Every Start step reads
    /// that state before it uses the tracer.
    /// </summary>
    static WorkspaceStartupBuilders()
    {
      // The tracer is assigned before the state is raised to 1. A thread that sees state 1
      // therefore also sees a tracer that is already set.
      Vallavan.Index.WorkspaceStartup.trace = Vallavan.Basis.Tracers.atrace("WorkspaceStartup");
      // Volatile.Write makes the new state visible to other threads. It pairs with the
      // Volatile.Read checks in CreateAsyncStart, CreateArtificialStart and CreateAdaptiveStart.
      Volatile.Write(ref Vallavan.Index.WorkspaceStartup.StartupState, 1);
    }

    /// <summary>
    /// Entry step of the regular route. It is invoked with unit and yields the async that produces
    /// the startup context. The option fields use null for None, and later steps turn them into
    /// defaults.
    /// </summary>
    [Serializable]
    internal sealed class CreateAsyncStart : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<bool> memoryCacheFiles;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateAsyncStart(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.memoryCacheFiles = memoryCacheFiles;
        this.loading = loading;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// Runs each time the regular startup async is created. It guards initialization, starts a
      /// "CreateAsync" activity and scopes the whole remaining pipeline to that activity.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        // A state below 1 means the static constructor has not finished publishing the tracer.
        // FailStaticInit then raises the F# static-initialization error instead of letting the
        // next line read an unset tracer.
        if (Volatile.Read(ref Vallavan.Index.WorkspaceStartup.StartupState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        // The activity's lifetime covers the full startup: Using disposes it when the inner async
        // completes, fails or is cancelled.
        var activity = Vallavan.Index.WorkspaceStartup.trace.Info("CreateAsync");
        // All ten inputs are passed on unchanged. Defaults are applied in CreateAsyncBody, not
        // here.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, StartupContext>(activity, new CreateAsyncBody(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats));
      }
    }

    /// <summary>
    /// Body of the regular route. It fixes the defaults for formats and loading, starts building
    /// the file provider, and chains the next step onto that provider.
    /// </summary>
    [Serializable]
    internal sealed class CreateAsyncBody : FSharpFunc<Activity, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<bool> memoryCacheFiles;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateAsyncBody(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.memoryCacheFiles = memoryCacheFiles;
        this.loading = loading;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// The activity argument is not used here. It is only held open by the Using in
      /// CreateAsyncStart.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Activity activity)
      {
        // A missing format option falls back to ModuleFormats.Index. This resolved value, not the
        // option, is what every later step of the regular route receives.
        var formats = acceptedModuleFormats != null ? acceptedModuleFormats.Value : ModuleFormats.Index;
        // A missing loading option falls back to Synchronous. The provider call on the next line
        // always gets Some of this value, never None.
        var loadingValue = loading != null ? loading.Value : Synchronicity.Synchronous;
        // This only builds the async that creates the file provider. Nothing is loaded until
        // CreateBindStep binds it.
        var fileProviderAsync = sourceRef.CreateFileProviderAsync(logger, FSharpOption<Synchronicity>.Some(loadingValue), memoryCacheFiles, null);
        // The memoryCacheFiles option is used only here, so the later steps do not carry it.
        return AsyncPrimitives.MakeAsync<StartupContext>(new CreateBindStep(sourceRef, packageCache, logger, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, formats, loadingValue, fileProviderAsync));
      }
    }

    /// <summary>
    /// Runs once the file provider exists. It decides where the package cache path setting resolver
    /// comes from, then defers context creation until that resolver is ready.
    /// </summary>
    [Serializable]
    internal sealed class CreateResolverStep : FSharpFunc<IFileProvider, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      internal CreateResolverStep(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, ModuleFormats acceptedModuleFormats, Synchronicity loading)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
      }

      /// <summary>
      /// The file provider is captured by every later step of the regular route. Package
      /// augmentation and the final agent options all build on this same provider.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(IFileProvider fileProvider)
      {
        logger.Debug("Creating package cache settings resolver");

        FSharpAsync<IPackageCachePathSettingResolver> getSettingResolver;
        // A resolver supplied by the caller is used as is, through a step that succeeds
        // immediately. Without one, ResolveSettingFromSource derives a resolver from the source,
        // delayed so the work starts only when the async is bound.
        if (settingResolver != null)
          getSettingResolver = AsyncPrimitives.MakeAsync<IPackageCachePathSettingResolver>(new ConstantResolverWrapper(settingResolver.Value));
        else getSettingResolver = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IPackageCachePathSettingResolver>(new ResolveSettingFromSource(sourceRef, logger, fileProvider));

        // Binding happens in ResolveSettingResolverBind. Its result goes to
        // CreateAugmentedStartupContext together with the captured file provider.
        return AsyncPrimitives.MakeAsync<StartupContext>(new ResolveSettingResolverBind(sourceRef, packageCache, logger, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, acceptedModuleFormats, loading, fileProvider, getSettingResolver));
      }
    }

    /// <summary>
    /// Bind step that waits for the file provider async and passes the provider on to
    /// CreateResolverStep. The resolved formats and loading values travel with it.
    /// </summary>
    [Serializable]
    internal sealed class CreateBindStep : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      public FSharpAsync<IFileProvider> computation;

      internal CreateBindStep(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, ModuleFormats acceptedModuleFormats, Synchronicity loading, FSharpAsync<IFileProvider> computation)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
        this.computation = computation;
      }

      /// <summary>
      /// The result continues in ctxt, so cancellation and errors from building the provider flow
      /// to the caller of the startup async.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncPrimitives.Bind<StartupContext, IFileProvider>(ctxt, computation, new CreateResolverStep(sourceRef, packageCache, logger, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats, loading));
      }
    }

    /// <summary>
    /// Wraps a resolver that is already available as an async that succeeds at once with it.
    /// </summary>
    [Serializable]
    internal sealed class ConstantResolverWrapper : FSharpFunc<AsyncActivation<IPackageCachePathSettingResolver>, AsyncReturn>
    {
      public IPackageCachePathSettingResolver settingResolver;

      internal ConstantResolverWrapper(IPackageCachePathSettingResolver settingResolver)
      {
        this.settingResolver = settingResolver;
      }

      public override AsyncReturn Invoke(AsyncActivation<IPackageCachePathSettingResolver> ctxt)
      {
        return AsyncActivation<IPackageCachePathSettingResolver>.Success(ctxt, settingResolver);
      }
    }

    /// <summary>
    /// Continuation after a workspace definition file has been parsed. It turns the parsed
    /// definition into the optional package cache path setting.
    /// </summary>
    [Serializable]
    internal sealed class ParseDefinitionSettingStep : FSharpFunc<FSharpOption<WorkspaceDefinition>, FSharpAsync<FSharpOption<AlPackageCachePathSetting>>>
    {
      public FilePath path;

      internal ParseDefinitionSettingStep(FilePath path)
      {
        this.path = path;
      }

      public override FSharpAsync<FSharpOption<AlPackageCachePathSetting>> Invoke(FSharpOption<WorkspaceDefinition> workspaceDefinition)
      {
        // A Some result yields the definition's PackageCachePaths value as the optional setting,
        // which can itself be None.
        if (workspaceDefinition != null)
        {
          var packageCachePaths = workspaceDefinition.Value.PackageCachePaths;
          return AsyncPrimitives.MakeAsync<FSharpOption<AlPackageCachePathSetting>>(new ReturnSettingValue(packageCachePaths));
        }
        // When parsing yields None, the printf-style failure throws with a message that includes
        // the file's name. A definition file that cannot be parsed therefore ends the startup with
        // that error rather than producing no setting.
        var failed = PrintfModule.PrintFormatToStringThenFail<FSharpFunc<string, FSharpOption<AlPackageCachePathSetting>>, FSharpOption<AlPackageCachePathSetting>>(new PrintfFormat<FSharpFunc<string, FSharpOption<AlPackageCachePathSetting>>, Unit, string, FSharpOption<AlPackageCachePathSetting>, string>("Failed to parse workspace definition: %s")).Invoke(path.Name);
        return AsyncPrimitives.MakeAsync<FSharpOption<AlPackageCachePathSetting>>(new ReturnParsedSettingValue(failed));
      }
    }

    /// <summary>
    /// Bind step that runs the definition-parsing async and feeds its result to
    /// ParseDefinitionSettingStep. It keeps the path only so that step can name the file in its
    /// error.
    /// </summary>
    [Serializable]
    internal sealed class ParseDefinitionBindStep : FSharpFunc<AsyncActivation<FSharpOption<AlPackageCachePathSetting>>, AsyncReturn>
    {
      public FilePath path;

      public FSharpAsync<FSharpOption<WorkspaceDefinition>> computation;

      internal ParseDefinitionBindStep(FilePath path, FSharpAsync<FSharpOption<WorkspaceDefinition>> computation)
      {
        this.path = path;
        this.computation = computation;
      }

      /// <summary>
      /// Success and failure of the parse both continue through ctxt, so the resolver chain sees
      /// either a setting or the exception.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AlPackageCachePathSetting>> ctxt)
      {
        return AsyncPrimitives.Bind<FSharpOption<AlPackageCachePathSetting>, FSharpOption<WorkspaceDefinition>>(ctxt, computation, new ParseDefinitionSettingStep(path));
      }
    }

    /// <summary>
    /// Delayed start for reading a workspace definition file. Because it sits inside Delay, the
    /// file is parsed each time the async runs, not when the async is built.
    /// </summary>
    [Serializable]
    internal sealed class ParseDefinitionDelay : FSharpFunc<Unit, FSharpAsync<FSharpOption<AlPackageCachePathSetting>>>
    {
      public FilePath path;

      internal ParseDefinitionDelay(FilePath path)
      {
        this.path = path;
      }

      /// <summary>
      /// Creating the parser's async here, inside the delayed function, keeps the file access out
      /// of the moment the pipeline is assembled.
      /// </summary>
      public override FSharpAsync<FSharpOption<AlPackageCachePathSetting>> Invoke(Unit unitVar)
      {
        var definitionAsync = WorkspaceDefinitionParser.ParseWorkspaceDefinitionAsync(path);
        return AsyncPrimitives.MakeAsync<FSharpOption<AlPackageCachePathSetting>>(new ParseDefinitionBindStep(path, definitionAsync));
      }
    }

    /// <summary>
    /// Returns a setting taken from a parsed definition as an async that succeeds immediately.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSettingValue : FSharpFunc<AsyncActivation<FSharpOption<AlPackageCachePathSetting>>, AsyncReturn>
    {
      public FSharpOption<AlPackageCachePathSetting> value;

      internal ReturnSettingValue(FSharpOption<AlPackageCachePathSetting> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AlPackageCachePathSetting>> ctxt)
      {
        return AsyncActivation<FSharpOption<AlPackageCachePathSetting>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Same immediate-success wrapper as ReturnSettingValue, used for the value that follows the
    /// parse-failure branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnParsedSettingValue : FSharpFunc<AsyncActivation<FSharpOption<AlPackageCachePathSetting>>, AsyncReturn>
    {
      public FSharpOption<AlPackageCachePathSetting> value;

      internal ReturnParsedSettingValue(FSharpOption<AlPackageCachePathSetting> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AlPackageCachePathSetting>> ctxt)
      {
        return AsyncActivation<FSharpOption<AlPackageCachePathSetting>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Immediate-success wrapper used when the source is not a workspace file.
    /// ResolveSettingFromSource always builds it with None.
    /// </summary>
    [Serializable]
    internal sealed class ReturnNoneSetting : FSharpFunc<AsyncActivation<FSharpOption<AlPackageCachePathSetting>>, AsyncReturn>
    {
      public FSharpOption<AlPackageCachePathSetting> value;

      internal ReturnNoneSetting(FSharpOption<AlPackageCachePathSetting> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AlPackageCachePathSetting>> ctxt)
      {
        return AsyncActivation<FSharpOption<AlPackageCachePathSetting>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Builds the package cache path setting resolver from the file provider and the optional
    /// setting taken from the workspace definition. None means no workspace-level setting was
    /// found.
    /// </summary>
    [Serializable]
    internal sealed class CreateResolverFromDefinition : FSharpFunc<FSharpOption<AlPackageCachePathSetting>, FSharpAsync<IPackageCachePathSettingResolver>>
    {
      public ILogger logger;

      public IFileProvider fileProvider;

      internal CreateResolverFromDefinition(ILogger logger, IFileProvider fileProvider)
      {
        this.logger = logger;
        this.fileProvider = fileProvider;
      }

      public override FSharpAsync<IPackageCachePathSettingResolver> Invoke(FSharpOption<AlPackageCachePathSetting> workspaceDefinitionSettingOpt)
      {
        // The third option is passed as None. The only inputs are the provider, the optional
        // definition setting and the logger.
        var options = new ALPackageCachePathSettingResolverOptions(fileProvider, workspaceDefinitionSettingOpt, null, logger);
        // The resolver is created synchronously. The async below only hands it on to the next
        // step.
        var settingResolver = PackageCachePathSettingResolver.New(options);
        return AsyncPrimitives.MakeAsync<IPackageCachePathSettingResolver>(new ReturnResolver(settingResolver));
      }
    }

    /// <summary>
    /// Bind step that waits for the optional setting and then creates the resolver from it through
    /// CreateResolverFromDefinition.
    /// </summary>
    [Serializable]
    internal sealed class ResolveSettingBind : FSharpFunc<AsyncActivation<IPackageCachePathSettingResolver>, AsyncReturn>
    {
      public ILogger logger;

      public IFileProvider fileProvider;

      public FSharpAsync<FSharpOption<AlPackageCachePathSetting>> computation;

      internal ResolveSettingBind(ILogger logger, IFileProvider fileProvider, FSharpAsync<FSharpOption<AlPackageCachePathSetting>> computation)
      {
        this.logger = logger;
        this.fileProvider = fileProvider;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<IPackageCachePathSettingResolver> ctxt)
      {
        return AsyncPrimitives.Bind<IPackageCachePathSettingResolver, FSharpOption<AlPackageCachePathSetting>>(ctxt, computation, new CreateResolverFromDefinition(logger, fileProvider));
      }
    }

    /// <summary>
    /// Chooses how to obtain the optional setting from the workspace source. Only a workspace file
    /// source has a definition to read.
    /// </summary>
    [Serializable]
    internal sealed class ResolveSettingFromSource : FSharpFunc<Unit, FSharpAsync<IPackageCachePathSettingResolver>>
    {
      public WorkspaceSourceRef sourceRef;

      public ILogger logger;

      public IFileProvider fileProvider;

      internal ResolveSettingFromSource(WorkspaceSourceRef sourceRef, ILogger logger, IFileProvider fileProvider)
      {
        this.sourceRef = sourceRef;
        this.logger = logger;
        this.fileProvider = fileProvider;
      }

      public override FSharpAsync<IPackageCachePathSettingResolver> Invoke(Unit unitVar)
      {
        FSharpAsync<FSharpOption<AlPackageCachePathSetting>> value;
        // For a WorkspaceFile source, Item1 is the definition file's path. It is parsed lazily,
        // and a parse failure throws, as described in ParseDefinitionSettingStep.
        if (sourceRef is WorkspaceSourceRef.WorkspaceFile workspaceFile)
        {
          var path = workspaceFile.Item1;
          value = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<AlPackageCachePathSetting>>(new ParseDefinitionDelay(path));
        }
        else
        {
          // Folder and other non-file sources yield None, so the resolver is built without a
          // definition setting.
          FSharpOption<AlPackageCachePathSetting> workspaceDefinitionSettingOpt = null;
          value = AsyncPrimitives.MakeAsync<FSharpOption<AlPackageCachePathSetting>>(new ReturnNoneSetting(workspaceDefinitionSettingOpt));
        }

        // Both branches meet here. The optional setting becomes a resolver in
        // CreateResolverFromDefinition.
        return AsyncPrimitives.MakeAsync<IPackageCachePathSettingResolver>(new ResolveSettingBind(logger, fileProvider, value));
      }
    }

    /// <summary>
    /// Returns a resolver that is already built as an async that succeeds immediately.
    /// </summary>
    [Serializable]
    internal sealed class ReturnResolver : FSharpFunc<AsyncActivation<IPackageCachePathSettingResolver>, AsyncReturn>
    {
      public IPackageCachePathSettingResolver value;

      internal ReturnResolver(IPackageCachePathSettingResolver value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<IPackageCachePathSettingResolver> ctxt)
      {
        return AsyncActivation<IPackageCachePathSettingResolver>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Last real step of the regular route. It turns the resolver and file provider into package
    /// augmentation, fills in the remaining defaults and builds the startup context.
    /// </summary>
    [Serializable]
    internal sealed class CreateAugmentedStartupContext : FSharpFunc<IPackageCachePathSettingResolver, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      public IFileProvider fileProvider;

      internal CreateAugmentedStartupContext(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, ModuleFormats acceptedModuleFormats, Synchronicity loading, IFileProvider fileProvider)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
        this.fileProvider = fileProvider;
      }

      /// <summary>
      /// The order matters: the workspace-level setting and the augmentation both come from the
      /// same resolver, and the augmented provider must exist before the agent options that use it.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(IPackageCachePathSettingResolver settingResolver)
      {
        logger.Debug("Creating workspace augmentation for packages");
        // This resolution is stored in the options as Some, so the agent receives the
        // workspace-level setting that was in force at startup.
        var workspaceSetting = settingResolver.ResolveWorkspaceLevelSetting();
        // The augmentation uses the original provider and the resolved formats and loading. It may
        // or may not add a file provider of its own.
        var augmentation = PackageCachePathResolvers.CreateWorkspaceAugmentation(settingResolver, fileProvider, acceptedModuleFormats, loading, logger);
        // When the augmentation has a provider, it is combined after the workspace provider.
        // Otherwise the workspace provider is used alone.
        var augmentedFileProvider = augmentation.FileProvider != null
          ? fileProvider.Combine(augmentation.FileProvider.Value)
          : fileProvider;
        logger.Debug("Creating pipeline startup agent");
        // A missing depth option defaults to Transitive.
        var depth = packageResolutionDepth != null ? packageResolutionDepth.Value : PackageResolutionDepth.Transitive;
        // A missing option counts as false, so modules are resolved through the package cache only
        // when the caller passed Some true.
        var resolvingModules = isResolvingModulesUsingPackageCache != null && isResolvingModulesUsingPackageCache.Value;
        // The two null arguments pass None for their options. The path resolver comes from the
        // augmentation, and parsing goes through ParsedUnitParser with the same logger.
        var options = new Vallavan.Index.WorkspaceStartupAgentOptions(augmentedFileProvider, sourceRef, depth, resolvingModules, augmentation.PackageCachePathResolver, FSharpOption<PackagePathSettingResolution>.Some(workspaceSetting), packageCache, acceptedModuleFormats, onObject, null, loading, new ParsedUnitParser(logger), logger);
        // Creating the context does no asynchronous work. The context is returned through an async
        // that completes immediately.
        var context = new StartupContext(options);
        return AsyncPrimitives.MakeAsync<StartupContext>(new ReturnStartupContext(context));
      }
    }

    /// <summary>
    /// Bind step that waits for the setting resolver, whether supplied or derived, and passes it to
    /// CreateAugmentedStartupContext.
    /// </summary>
    [Serializable]
    internal sealed class ResolveSettingResolverBind : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      public IFileProvider fileProvider;

      public FSharpAsync<IPackageCachePathSettingResolver> computation;

      internal ResolveSettingResolverBind(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, ModuleFormats acceptedModuleFormats, Synchronicity loading, IFileProvider fileProvider, FSharpAsync<IPackageCachePathSettingResolver> computation)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
        this.fileProvider = fileProvider;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncPrimitives.Bind<StartupContext, IPackageCachePathSettingResolver>(ctxt, computation, new CreateAugmentedStartupContext(sourceRef, packageCache, logger, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, acceptedModuleFormats, loading, fileProvider));
      }
    }

    /// <summary>
    /// Parser callback for the regular agent options. It unpacks the source file, the preprocessor
    /// symbols and the compiler directives and hands them to the default compilation-unit parser.
    /// </summary>
    [Serializable]
    internal sealed class ParsedUnitParser : FSharpFunc<ParseInput, ParsedCompilationUnitFile>
    {
      public ILogger logger;

      internal ParsedUnitParser(ILogger logger)
      {
        this.logger = logger;
      }

      /// <summary>
      /// The tuple order is source file, symbol set, directive list, matching the ParseInput alias.
      /// </summary>
      public override ParsedCompilationUnitFile Invoke(ParseInput tupledArg)
      {
        var sourceFile = tupledArg.Item1;
        var symbols = tupledArg.Item2;
        var directives = tupledArg.Item3;
        return CompilationUnitParsers.defaultParser(logger, sourceFile, symbols, directives);
      }
    }

    /// <summary>
    /// Returns the finished regular startup context as an async that succeeds immediately.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStartupContext : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public StartupContext value;

      internal ReturnStartupContext(StartupContext value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncActivation<StartupContext>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Entry step of the artificial route. Unlike the regular route, the caller supplies the file
    /// provider, and there are no options for depth, memory caching or a setting resolver.
    /// </summary>
    [Serializable]
    internal sealed class CreateArtificialStart : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public IFileProvider fileProvider;

      public ILogger logger;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateArtificialStart(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, IFileProvider fileProvider, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.fileProvider = fileProvider;
        this.logger = logger;
        this.loading = loading;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// Runs the same initialization guard as the regular route and scopes the work to a
      /// "CreateArtificialAsync" activity.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        // FailStaticInit is raised if the static constructor has not yet published the tracer.
        if (Volatile.Read(ref Vallavan.Index.WorkspaceStartup.StartupState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        // The activity stays open until the artificial startup async finishes, because Using
        // disposes it at completion.
        var activity = Vallavan.Index.WorkspaceStartup.trace.Info("CreateArtificialAsync");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, StartupContext>(activity, new CreateArtificialBody(sourceRef, packageCache, fileProvider, logger, loading, onObject, isResolvingModulesUsingPackageCache, acceptedModuleFormats));
      }
    }

    /// <summary>
    /// Body of the artificial route. It fixes the defaults, creates a constant setting resolver and
    /// starts generating an in-memory manifest from the given files.
    /// </summary>
    [Serializable]
    internal sealed class CreateArtificialBody : FSharpFunc<Activity, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public IFileProvider fileProvider;

      public ILogger logger;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateArtificialBody(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, IFileProvider fileProvider, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.fileProvider = fileProvider;
        this.logger = logger;
        this.loading = loading;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// The activity is held only for its lifetime, and this method does not read it.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Activity activity)
      {
        logger.Debug("Creating package cache settings resolver");
        // Formats default to Index and loading to Synchronous, the same as in the regular route.
        var formats = acceptedModuleFormats != null ? acceptedModuleFormats.Value : ModuleFormats.Index;
        var loadingValue = loading != null ? loading.Value : Synchronicity.Synchronous;
        // The resolver is constant and built from a fixed resolution, so no workspace definition
        // is read on this route.
        var settingResolver = ConstantPackageCachePathSettingResolver.New(PackagePathSettingResolution.NewPrismSpecial("", PathRecursionDepth.Bottom));
        logger.Debug("Creating artificial in-memory app.json package file with dependencies on latest versions of found packages");
        // The manifest is built from the caller's provider and the source type. It is awaited in
        // CreateArtificialBindFiles before augmentation begins.
        var appJsonAsync = ArtificialModuleAugmentation.CreateAppJsonFileWithDepencenciesAsync(fileProvider, sourceRef.Type, logger);
        // The settingResolver built above travels with the step so that augmentation can use it
        // once the manifest is ready.
        return AsyncPrimitives.MakeAsync<StartupContext>(new CreateArtificialBindFiles(sourceRef, packageCache, fileProvider, logger, onObject, isResolvingModulesUsingPackageCache, formats, loadingValue, settingResolver, appJsonAsync));
      }
    }

    /// <summary>
    /// Runs once the generated manifest provider exists. It builds the combined file view, adds
    /// package augmentation and creates the artificial startup context.
    /// </summary>
    [Serializable]
    internal sealed class CreateArtificialAugmentation : FSharpFunc<IFileProvider, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public IFileProvider fileProvider;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      public IPackageCachePathSettingResolver settingResolver;

      internal CreateArtificialAugmentation(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, IFileProvider fileProvider, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, ModuleFormats acceptedModuleFormats, Synchronicity loading, IPackageCachePathSettingResolver settingResolver)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.fileProvider = fileProvider;
        this.logger = logger;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
        this.settingResolver = settingResolver;
      }

      /// <summary>
      /// The appJsonAugmentation argument is the provider holding the generated manifest, produced
      /// by CreateAppJsonFileWithDepencenciesAsync.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(IFileProvider appJsonAugmentation)
      {
        // The generated manifest is combined first. This way the package augmentation on the next
        // step can see it as a workspace file. The files are mounted under the manifest's
        // "workspace" folder, so they (the packages among them) are the generated module's.
        var combinedFileProvider = Typex_IFileProviderExtensions_2.MountAt(fileProvider, FilePath.New("workspace")).Combine(appJsonAugmentation);
        logger.Debug("Creating workspace augmentation for packages");
        // Augmentation sees the combined view, mounted files plus manifest, not the caller's
        // provider alone.
        var augmentation = PackageCachePathResolvers.CreateWorkspaceAugmentation(settingResolver, combinedFileProvider, acceptedModuleFormats, loading, logger);
        // Any provider from the augmentation is layered after the combined view. Without one, the
        // combined view is used unchanged.
        var augmentedFileProvider = augmentation.FileProvider != null
          ? combinedFileProvider.Combine(augmentation.FileProvider.Value)
          : combinedFileProvider;
        logger.Debug("Creating pipeline startup agent for artificial workspace");
        // A missing option counts as false, the same as in the regular route.
        var resolvingModules = isResolvingModulesUsingPackageCache != null && isResolvingModulesUsingPackageCache.Value;
        // Depth is always Transitive here. The workspace-level setting argument is null, meaning
        // None, unlike the regular route, which passes Some. Parsing goes through
        // ArtificialUnitParser.
        var options = new Vallavan.Index.WorkspaceStartupAgentOptions(augmentedFileProvider, sourceRef, PackageResolutionDepth.Transitive, resolvingModules, augmentation.PackageCachePathResolver, null, packageCache, acceptedModuleFormats, onObject, null, loading, new ArtificialUnitParser(logger), logger);
        var context = new StartupContext(options);
        return AsyncPrimitives.MakeAsync<StartupContext>(new ReturnArtificialContext(context));
      }
    }

    /// <summary>
    /// Bind step that waits for the generated manifest provider and passes it to
    /// CreateArtificialAugmentation together with the constant resolver.
    /// </summary>
    [Serializable]
    internal sealed class CreateArtificialBindFiles : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public IFileProvider fileProvider;

      public ILogger logger;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public ModuleFormats acceptedModuleFormats;

      public Synchronicity loading;

      public IPackageCachePathSettingResolver settingResolver;

      public FSharpAsync<IFileProvider> computation;

      internal CreateArtificialBindFiles(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, IFileProvider fileProvider, ILogger logger, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, ModuleFormats acceptedModuleFormats, Synchronicity loading, IPackageCachePathSettingResolver settingResolver, FSharpAsync<IFileProvider> computation)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.fileProvider = fileProvider;
        this.logger = logger;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.loading = loading;
        this.settingResolver = settingResolver;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncPrimitives.Bind<StartupContext, IFileProvider>(ctxt, computation, new CreateArtificialAugmentation(sourceRef, packageCache, fileProvider, logger, onObject, isResolvingModulesUsingPackageCache, acceptedModuleFormats, loading, settingResolver));
      }
    }

    /// <summary>
    /// Parser callback for the artificial agent options. It does the same work as ParsedUnitParser:
    /// it unpacks the tuple and calls the default compilation-unit parser.
    /// </summary>
    [Serializable]
    internal sealed class ArtificialUnitParser : FSharpFunc<ParseInput, ParsedCompilationUnitFile>
    {
      public ILogger logger;

      internal ArtificialUnitParser(ILogger logger)
      {
        this.logger = logger;
      }

      public override ParsedCompilationUnitFile Invoke(ParseInput tupledArg)
      {
        var sourceFile = tupledArg.Item1;
        var symbols = tupledArg.Item2;
        var directives = tupledArg.Item3;
        return CompilationUnitParsers.defaultParser(logger, sourceFile, symbols, directives);
      }
    }

    /// <summary>
    /// Returns the finished artificial startup context as an async that succeeds immediately.
    /// </summary>
    [Serializable]
    internal sealed class ReturnArtificialContext : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public StartupContext value;

      internal ReturnArtificialContext(StartupContext value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncActivation<StartupContext>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Entry step of the adaptive route. It takes the same inputs as the regular route and later
    /// decides between the regular and artificial startups.
    /// </summary>
    [Serializable]
    internal sealed class CreateAdaptiveStart : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<bool> memoryCacheFiles;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateAdaptiveStart(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.memoryCacheFiles = memoryCacheFiles;
        this.loading = loading;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// Runs the shared initialization guard and scopes the work to a "CreateAdaptiveAsync"
      /// activity, which is disposed when the chosen startup finishes.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        if (Volatile.Read(ref Vallavan.Index.WorkspaceStartup.StartupState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        // If the regular route is chosen, its own "CreateAsync" activity opens inside this one.
        var activity = Vallavan.Index.WorkspaceStartup.trace.Info("CreateAdaptiveAsync");
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, StartupContext>(activity, new CreateAdaptiveBody(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats));
      }
    }

    /// <summary>
    /// Body of the adaptive route. A workspace file source always takes the regular route. Any
    /// other source is probed for module files first.
    /// </summary>
    [Serializable]
    internal sealed class CreateAdaptiveBody : FSharpFunc<Activity, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<bool> memoryCacheFiles;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateAdaptiveBody(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.memoryCacheFiles = memoryCacheFiles;
        this.loading = loading;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// The activity is not read here. Using in CreateAdaptiveStart keeps it alive.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Activity activity)
      {
        // The regular startup is wrapped in Delay, so nothing of it runs unless this async or the
        // probe step actually returns and runs it.
        var regularAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<StartupContext>(new CreateAdaptiveDelay(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats));
        // A workspace file source skips the probe and its file provider entirely.
        if (sourceRef is WorkspaceSourceRef.WorkspaceFile)
          return regularAsync;
        // Unlike the regular body, this passes the raw loading and memory caching options, without
        // defaults, to the provider used for probing.
        var fileProviderAsync = sourceRef.CreateFileProviderAsync(logger, loading, memoryCacheFiles, null);
        // BindModuleProbe waits for the probing provider and hands it to ProbeModuleFiles, along
        // with the delayed regular startup to fall back on.
        return AsyncPrimitives.MakeAsync<StartupContext>(new BindModuleProbe(sourceRef, packageCache, logger, loading, onObject, isResolvingModulesUsingPackageCache, acceptedModuleFormats, regularAsync, fileProviderAsync));
      }
    }

    /// <summary>
    /// Deferred call into the regular startup with every original option. When this runs, the
    /// regular route applies its own defaults and builds its own file provider.
    /// </summary>
    [Serializable]
    internal sealed class CreateAdaptiveDelay : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<bool> memoryCacheFiles;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<PackageResolutionDepth> packageResolutionDepth;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<IPackageCachePathSettingResolver> settingResolver;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      internal CreateAdaptiveDelay(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<bool> memoryCacheFiles, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<PackageResolutionDepth> packageResolutionDepth, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<IPackageCachePathSettingResolver> settingResolver, FSharpOption<ModuleFormats> acceptedModuleFormats)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.memoryCacheFiles = memoryCacheFiles;
        this.loading = loading;
        this.onObject = onObject;
        this.packageResolutionDepth = packageResolutionDepth;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.settingResolver = settingResolver;
        this.acceptedModuleFormats = acceptedModuleFormats;
      }

      /// <summary>
      /// This call creates a fresh regular pipeline, including its own activity and initialization
      /// check.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        return Vallavan.Index.WorkspaceStartup.CreateAsync(sourceRef, packageCache, logger, memoryCacheFiles, loading, onObject, packageResolutionDepth, isResolvingModulesUsingPackageCache, settingResolver, acceptedModuleFormats);
      }
    }

    /// <summary>
    /// Deferred call into the artificial startup with a given file provider. Accepted formats are
    /// passed as None, so the artificial route's Index default applies.
    /// </summary>
    [Serializable]
    internal sealed class CreateArtificialDeferred : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public FSharpOption<ObjectEvent> onObject;

      public ILogger logger;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public IFileProvider fileProvider;

      internal CreateArtificialDeferred(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, FSharpOption<ObjectEvent> onObject, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<bool> isResolvingModulesUsingPackageCache, IFileProvider fileProvider)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.onObject = onObject;
        this.logger = logger;
        this.loading = loading;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.fileProvider = fileProvider;
      }

      /// <summary>
      /// The arguments are reordered to match CreateArtificialAsync, which takes the file provider
      /// third and the logger fourth.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        return Vallavan.Index.WorkspaceStartup.CreateArtificialAsync(sourceRef, packageCache, fileProvider, logger, loading, onObject, isResolvingModulesUsingPackageCache, null);
      }
    }

    /// <summary>
    /// Decides the adaptive route from the probing provider. If any module files are found, it
    /// releases the provider and runs the regular startup. If none are found, it starts the
    /// workspace from that same provider.
    /// </summary>
    [Serializable]
    internal sealed class ProbeModuleFiles : FSharpFunc<IFileProvider, FSharpAsync<StartupContext>>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      public FSharpAsync<StartupContext> regularAsync;

      internal ProbeModuleFiles(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, FSharpAsync<StartupContext> regularAsync)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.loading = loading;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.regularAsync = regularAsync;
      }

      /// <summary>
      /// The probing provider is either released, in the branch with module files, or handed on, in
      /// the branch without them. Neither branch keeps it after this step.
      /// </summary>
      public override FSharpAsync<StartupContext> Invoke(IFileProvider fileProvider)
      {
        // Formats default to Index, so with no option only Index-format modules count in the
        // probe.
        var formats = acceptedModuleFormats != null ? acceptedModuleFormats.Value : ModuleFormats.Index;
        // The search pattern depends on the accepted formats, so a different format choice can
        // change which route is taken.
        var pattern = WorkspaceFilePatterns.GetModulePattern(formats);
        // The search starts at the provider's root with depth Bottom. The whole result is
        // materialized into a list so it can be counted.
        var moduleFiles = SeqModule.ToList(fileProvider.GetFilesRecursive(FilePath.Empty, PathRecursionDepth.Bottom, pattern));
        // A single matching file is enough to choose the regular route, because the list length
        // only has to be above zero.
        if (moduleFiles.Length > 0)
        {
          FSharpAsync<Unit> onListApplicationModules;
          // Only a provider that is an IFileProviderOwner is disposed. Any other provider is left
          // alone, and the step is an empty unit computation.
          if (fileProvider is IFileProviderOwner owner)
          {
            // DisposeAsync is wrapped as an F# async and is not awaited here. It runs first when
            // SequenceUnitThen binds it.
            var disposeAsync = FSharpAsync.AwaitTask(((IAsyncDisposable)owner).DisposeAsync().AsTask());
            onListApplicationModules = AsyncPrimitives.MakeAsync<Unit>(new AwaitDisposeStep(disposeAsync));
          }
          else onListApplicationModules = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

          // The regular startup is delayed behind the disposal and builds its own provider once it
          // runs.
          var onListApplicationModulesAndResume = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<StartupContext>(new ReturnRegularStartup(regularAsync));
          // The disposal completes before the regular startup begins, so the probing provider is
          // released before the regular route opens its own.
          return AsyncPrimitives.MakeAsync<StartupContext>(new SequenceUnitThen(onListApplicationModules, new ReturnRegularAsync(onListApplicationModulesAndResume)));
        }
        // With no module files, the startup continues through CreateStartupContextAsync with the
        // probing provider, which is passed on rather than disposed.
        return WorkspaceStartup2.CreateStartupContextAsync(sourceRef, packageCache, onObject, logger, loading, isResolvingModulesUsingPackageCache, fileProvider);
      }
    }

    /// <summary>
    /// Bind step that waits for the probing file provider and gives it to ProbeModuleFiles.
    /// </summary>
    [Serializable]
    internal sealed class BindModuleProbe : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public WorkspaceSourceRef sourceRef;

      public IPackageCacheAgent packageCache;

      public ILogger logger;

      public FSharpOption<Synchronicity> loading;

      public FSharpOption<ObjectEvent> onObject;

      public FSharpOption<bool> isResolvingModulesUsingPackageCache;

      public FSharpOption<ModuleFormats> acceptedModuleFormats;

      public FSharpAsync<StartupContext> regularAsync;

      public FSharpAsync<IFileProvider> computation;

      internal BindModuleProbe(WorkspaceSourceRef sourceRef, IPackageCacheAgent packageCache, ILogger logger, FSharpOption<Synchronicity> loading, FSharpOption<ObjectEvent> onObject, FSharpOption<bool> isResolvingModulesUsingPackageCache, FSharpOption<ModuleFormats> acceptedModuleFormats, FSharpAsync<StartupContext> regularAsync, FSharpAsync<IFileProvider> computation)
      {
        this.sourceRef = sourceRef;
        this.packageCache = packageCache;
        this.logger = logger;
        this.loading = loading;
        this.onObject = onObject;
        this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
        this.acceptedModuleFormats = acceptedModuleFormats;
        this.regularAsync = regularAsync;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncPrimitives.Bind<StartupContext, IFileProvider>(ctxt, computation, new ProbeModuleFiles(sourceRef, packageCache, logger, loading, onObject, isResolvingModulesUsingPackageCache, acceptedModuleFormats, regularAsync));
      }
    }

    /// <summary>
    /// Turns a ready async into a unit continuation, so it can follow another unit computation in
    /// SequenceUnitThen.
    /// </summary>
    [Serializable]
    internal sealed class ReturnRegularAsync : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public FSharpAsync<StartupContext> computation2;

      internal ReturnRegularAsync(FSharpAsync<StartupContext> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Runs a unit computation and then the startup async returned by part2, both in the same
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitThen : FSharpFunc<AsyncActivation<StartupContext>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation1;

      public FSharpFunc<Unit, FSharpAsync<StartupContext>> part2;

      internal SequenceUnitThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<StartupContext>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      /// <summary>
      /// Failure in the first computation skips part2 and goes straight to ctxt's error path.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<StartupContext> ctxt)
      {
        return AsyncPrimitives.Bind<StartupContext, Unit>(ctxt, computation1, part2);
      }
    }

    /// <summary>
    /// Shared activation that completes at once with unit. The single static instance is reused for
    /// every call.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      /// <summary>
      /// The instance holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly CompletedUnitActivation CompletedActivation = new CompletedUnitActivation();

      internal CompletedUnitActivation()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Null is how the F# unit value is represented, so this is a plain successful unit result.
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns an async that has already completed.
    /// The single static instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class UnitNoOpFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly UnitNoOpFunc NoOpUnitFunc = new UnitNoOpFunc();

      internal UnitNoOpFunc()
      {
      }

      /// <summary>
      /// The async wraps the shared CompletedUnitActivation and so finishes immediately with unit.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitActivation.CompletedActivation);
      }
    }

    /// <summary>
    /// Runs the wrapped disposal async and then finishes with unit through the shared no-op
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AwaitDisposeStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;

      internal AwaitDisposeStep(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        // Binding through UnitNoOpFunc keeps the step's result unit while still waiting for the
        // disposal to finish or fail.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitNoOpFunc.NoOpUnitFunc);
      }
    }

    /// <summary>
    /// Returns the delayed regular startup when invoked. Used with Delay in ProbeModuleFiles so
    /// that the regular route begins only after disposal.
    /// </summary>
    [Serializable]
    internal sealed class ReturnRegularStartup : FSharpFunc<Unit, FSharpAsync<StartupContext>>
    {
      public FSharpAsync<StartupContext> regularAsync;

      internal ReturnRegularStartup(FSharpAsync<StartupContext> regularAsync)
      {
        this.regularAsync = regularAsync;
      }

      public override FSharpAsync<StartupContext> Invoke(Unit unitVar)
      {
        return regularAsync;
      }
    }
  }
}
