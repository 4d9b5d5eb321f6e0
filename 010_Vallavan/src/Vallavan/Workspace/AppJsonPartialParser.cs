/*
 * Builds workspace model values (ID ranges, module visibility and dependency entries, resource
 * exposure flags, build and commit info, targets and preprocessor symbols) from individual JSON
 * elements of an app manifest. Each parser takes the same `env` dictionary and hands it to the
 * `Typex_JsonEnv` readers or to `AppPropertyHelpers.evaluateString` along with the element. Most
 * fields are optional and become 0, null or None when absent. The nested classes are function
 * objects and a lazy filtering sequence that `parsePreprocessorSymbols` chains into a
 * map-filter-map pipeline ending in an F# set.
 */
namespace Vallavan.Workspace {
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class AppJsonPartialParser
    {
        /// <summary>
        /// Converts [(int)from (Int32); (int)to (Int32)] to IdRange
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static IdRange parseIdRange(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            // Each bound is read independently, and a missing or unreadable one becomes 0, so
            // `{"from": 50000}` yields IdRange(50000, 0) and an empty object yields IdRange(0, 0).
            System.Text.Json.JsonElement _arg2 = elem;
            // The key is picked by testing the case itself: `From.IsTo` is false, so this reads
            // "from", while the next lookup tests `To.IsTo`, which is true, and reads "to".
            Microsoft.FSharp.Core.FSharpValueOption<int> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetInt32(_arg2, IdRangeAppProperty.From.IsTo ? "to" : "from", env);
            int from = _pipe1.IsSome ? _pipe1.Value : 0;
            System.Text.Json.JsonElement _arg1 = elem;
            Microsoft.FSharp.Core.FSharpValueOption<int> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetInt32(_arg1, IdRangeAppProperty.To.IsTo ? "to" : "from", env);
            int to = _pipe2.IsSome ? _pipe2.Value : 0;
            return new IdRange(from, to);
        }
        
        /// <summary>
        /// Converts {(appId? (Guid); id (Guid)} to ModuleVisibility
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static ModuleVisibility parseModuleVisible(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            // The id is looked up twice, first under the literal key "appId" and then under the
            // key that `internalsVisibleToPropertyName` gives for `Id`; when both are present the
            // "appId" value wins.
            System.Text.Json.JsonElement _arg3 = elem;
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetGuid(_arg3, InternalsVisibleToAppProperty.Id.IsId ? "appId" : null, env);
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetGuid(elem, Vallavan.Workspace.AppJsonPropertyNames.internalsVisibleToPropertyName(InternalsVisibleToAppProperty.Id), env);
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe5 = _pipe1.IsSome ? _pipe1 : _pipe2;
            // Exception will be thrown if _pipe5 is None
            System.Guid id = _pipe5.Value;
            // Name and publisher are optional here and become null when absent, unlike in
            // `parseModuleDependency`.
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe4 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.internalsVisibleToPropertyName(InternalsVisibleToAppProperty.Name), env);
            string name = _pipe4.IsSome ? _pipe4.Value : null;
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe3 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.internalsVisibleToPropertyName(InternalsVisibleToAppProperty.Publisher), env);
            string publisher = _pipe3.IsSome ? _pipe3.Value : null;
            return new ModuleVisibility(id, name, publisher);
        }
        
        /// <summary>
        /// Reads one dependency entry using the same two-key id rule as `parseModuleVisible`.
        /// Version, minVersion and compatibilityId are optional and fall back to null.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static ModuleDependency parseModuleDependency(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            System.Text.Json.JsonElement _arg3 = elem;
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetGuid(_arg3, DependencyAppProperty.Id.IsId ? "appId" : null, env);
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetGuid(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.Id), env);
            Microsoft.FSharp.Core.FSharpValueOption<System.Guid> _pipe5 = _pipe1.IsSome ? _pipe1 : _pipe2;
            // Exception will be thrown if _pipe5 is None
            System.Guid id = _pipe5.Value;
            // Name and publisher go through `GetString` instead of `TryGetString`, so this method
            // has no null fallback for them.
            string name = Vallavan.Workspace.Typex_JsonEnv.GetString(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.Name), env);
            string publisher = Vallavan.Workspace.Typex_JsonEnv.GetString(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.Publisher), env);
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe3 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.Version), env);
            string version = _pipe3.IsSome ? _pipe3.Value : null;
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe4 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.MinVersion), env);
            string minVersion = _pipe4.IsSome ? _pipe4.Value : null;
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe6 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.dependencyPropertyName(DependencyAppProperty.CompatibilityId), env);
            string compatibilityId = _pipe6.IsSome ? _pipe6.Value : null;
            // The seventh constructor argument is always null; nothing read from the element feeds
            // it.
            return new ModuleDependency(id, name, publisher, version, minVersion, compatibilityId, null);
        }
        
        /// <summary>
        /// Each of the three flags is converted from a value option to an `FSharpOption`, where
        /// null means None, so an absent flag stays distinguishable from an explicit false.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static ResourceExposurePolicy parseResourceExposurePolicy(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            Microsoft.FSharp.Core.FSharpValueOption<bool> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetBoolean(elem, Vallavan.Workspace.AppJsonPropertyNames.resourceExposurePolicyPropertyName(ResourceExposurePolicyAppProperty.AllowDebugging), env);
            Microsoft.FSharp.Core.FSharpOption<bool> allowDebugging = _pipe1.IsSome ? Microsoft.FSharp.Core.FSharpOption<bool>.Some(_pipe1.Value) : null;
            Microsoft.FSharp.Core.FSharpValueOption<bool> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetBoolean(elem, Vallavan.Workspace.AppJsonPropertyNames.resourceExposurePolicyPropertyName(ResourceExposurePolicyAppProperty.AllowDownloadingSource), env);
            Microsoft.FSharp.Core.FSharpOption<bool> allowDownloadingSource = _pipe2.IsSome ? Microsoft.FSharp.Core.FSharpOption<bool>.Some(_pipe2.Value) : null;
            Microsoft.FSharp.Core.FSharpValueOption<bool> _pipe3 = Vallavan.Workspace.Typex_JsonEnv.TryGetBoolean(elem, Vallavan.Workspace.AppJsonPropertyNames.resourceExposurePolicyPropertyName(ResourceExposurePolicyAppProperty.IncludeSourceInSymbolFile), env);
            Microsoft.FSharp.Core.FSharpOption<bool> includeSourceInSymbolFile = _pipe3.IsSome ? Microsoft.FSharp.Core.FSharpOption<bool>.Some(_pipe3.Value) : null;
            return new ResourceExposurePolicy(allowDebugging, allowDownloadingSource, includeSourceInSymbolFile);
        }
        
        /// <summary>
        /// Only the builder and URL are read from the element; the last two `ModuleBuild` arguments
        /// are always passed as null.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static ModuleBuild parseBuild(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.buildPropertyName(BuildAppProperty.By), env);
            Microsoft.FSharp.Core.FSharpOption<string> by = _pipe1.IsSome ? Microsoft.FSharp.Core.FSharpOption<string>.Some(_pipe1.Value) : null;
            Microsoft.FSharp.Core.FSharpValueOption<System.Uri> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetUri(elem, Vallavan.Workspace.AppJsonPropertyNames.buildPropertyName(BuildAppProperty.Url), env);
            Microsoft.FSharp.Core.FSharpOption<System.Uri> url = _pipe2.IsSome ? Microsoft.FSharp.Core.FSharpOption<System.Uri>.Some(_pipe2.Value) : null;
            return new ModuleBuild(by, url, null, null);
        }
        
        /// <summary>
        /// The key strings come from testing each case against `IsRepositoryUrl` and `IsCommit`, so
        /// `RepositoryUrl` reads "repositoryUrl" and `Commit` reads "commit". Either part may be
        /// None on its own.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static ModuleCommit parseCommit(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            System.Text.Json.JsonElement _arg1 = elem;
            System.Text.Json.JsonElement _arg2 = elem;
            Microsoft.FSharp.Core.FSharpValueOption<System.Uri> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetUri(_arg2, SourceAppProperty.RepositoryUrl.IsRepositoryUrl ? "repositoryUrl" : SourceAppProperty.RepositoryUrl.IsCommit ? "commit" : "source", env);
            Microsoft.FSharp.Core.FSharpOption<System.Uri> url = _pipe1.IsSome ? Microsoft.FSharp.Core.FSharpOption<System.Uri>.Some(_pipe1.Value) : null;
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe2 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(_arg1, SourceAppProperty.Commit.IsRepositoryUrl ? "repositoryUrl" : SourceAppProperty.Commit.IsCommit ? "commit" : "source", env);
            Microsoft.FSharp.Core.FSharpOption<string> commit = _pipe2.IsSome ? Microsoft.FSharp.Core.FSharpOption<string>.Some(_pipe2.Value) : null;
            return new ModuleCommit(url, commit);
        }
        
        /// <summary>
        /// Returns Some in every case, so callers get None only from `parseTarget` when the
        /// property is missing.
        /// </summary>
        public static Microsoft.FSharp.Core.FSharpOption<ModuleTarget> parseTargetString(string targetString)
        {
            ModuleTarget target;
            // A string that is a key of `ModuleTargets.moduleTargets` maps to the predefined
            // target stored under it.
            Microsoft.FSharp.Core.FSharpOption<ModuleTarget> _pipe1 = ((System.Collections.Generic.IDictionary<string, ModuleTarget>)Vallavan.Workspace.ModuleTargets.moduleTargets).TryGetValue(targetString, out target)
                ? Microsoft.FSharp.Core.FSharpOption<ModuleTarget>.Some(target)
                : null;
            // Any string not in the table is kept verbatim as `ModuleTarget.Other(targetString)`
            // instead of being rejected.
            Microsoft.FSharp.Core.FSharpOption<ModuleTarget> _pipe2 = _pipe1 == null
                ? Microsoft.FSharp.Core.FSharpOption<ModuleTarget>.Some(ModuleTarget.NewOther(targetString))
                : Microsoft.FSharp.Core.FSharpOption<ModuleTarget>.Some(_pipe1.Value);
            return _pipe2;
        }
        
        /// <summary>
        /// Yields None only when the target property is absent. Any string present goes through
        /// `parseTargetString` and so always yields Some.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static Microsoft.FSharp.Core.FSharpOption<ModuleTarget> parseTarget(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement elem)
        {
            Microsoft.FSharp.Core.FSharpValueOption<string> _pipe1 = Vallavan.Workspace.Typex_JsonEnv.TryGetString(elem, Vallavan.Workspace.AppJsonPropertyNames.appPropertyName(AppProperty.Target), env);
            Microsoft.FSharp.Core.FSharpOption<ModuleTarget> _pipe3 = _pipe1.IsSome ? Vallavan.Workspace.AppJsonPartialParser.parseTargetString(_pipe1.Value) : null;
            return _pipe3;
        }
        
        /// <summary>
        /// Converts both string and [string] to Set(PreprocessorSymbol)
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static Microsoft.FSharp.Collections.FSharpSet<Vallavan.Syntax.PreprocessorSymbol> parsePreprocessorSymbols(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env, System.Text.Json.JsonElement element)
        {
            // For an array, each element is read as a string and the non-strings are dropped. Each
            // remaining string is evaluated against `env` and wrapped as a symbol name.
            if (element.ValueKind == System.Text.Json.JsonValueKind.Array)
            {
                // `TryGetStringValue` gives None for elements that are not strings (numbers,
                // objects, nulls), and the next step filters those out.
                System.Collections.Generic.IEnumerable<Microsoft.FSharp.Core.FSharpValueOption<string>> _arg1 = Vallavan.Basis.Json.Typex_Json.MapArray<Microsoft.FSharp.Core.FSharpValueOption<string>>(element, (Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonElement, Microsoft.FSharp.Core.FSharpValueOption<string>>) Vallavan.Workspace.AppJsonPartialParser.JsonStringReaderFunc.Instance);
                // The sequence keeps only the Some values in order, so `["A", 1, "B"]` produces
                // "A" then "B".
                System.Collections.Generic.IEnumerable<string> _pipe1 = new AppJsonPartialParser.SomeStringSequence(_arg1, null, 0, null);
                System.Collections.Generic.IEnumerable<string> _pipe2 = Microsoft.FSharp.Collections.SeqModule.Map<string, string>(new AppJsonPartialParser.EnvironmentStringEvaluator(env), _pipe1);
                System.Collections.Generic.IEnumerable<Vallavan.Syntax.PreprocessorSymbol> _pipe3 = Microsoft.FSharp.Collections.SeqModule.Map<string, Vallavan.Syntax.PreprocessorSymbol>(Vallavan.Workspace.AppJsonPartialParser.PreprocessorSymbolFactory.Instance, _pipe2);
                // The pipeline is lazy until this constructor enumerates it. Symbols that are
                // equal after evaluation collapse into one set entry.
                return new Microsoft.FSharp.Collections.FSharpSet<Vallavan.Syntax.PreprocessorSymbol>(_pipe3);
            }
            // A non-array element counts only if it is itself a string. Any other kind, such as a
            // number or object, gives the empty set.
            Microsoft.FSharp.Core.FSharpValueOption<string> _single = Vallavan.Basis.Json.Typex_Json.TryGetStringValue(element);
            // Unlike the array branch, the single string is evaluated against `env` inline before
            // being wrapped, so `"DEBUG"` becomes a one-element set.
            return _single.IsSome
                ? Microsoft.FSharp.Collections.SetModule.Singleton<Vallavan.Syntax.PreprocessorSymbol>(Vallavan.Syntax.PreprocessorSymbol.NewName(AppPropertyHelpers.evaluateString(env, _single.Value)))
                : Microsoft.FSharp.Collections.SetModule.Empty<Vallavan.Syntax.PreprocessorSymbol>();
        }
        
        /// <summary>
        /// Stateless, so the one shared `Instance` is reused for every array element and every
        /// call.
        /// </summary>
        [System.Serializable]
        internal sealed class JsonStringReaderFunc : Microsoft.FSharp.Core.FSharpFunc<System.Text.Json.JsonElement, Microsoft.FSharp.Core.FSharpValueOption<string>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal JsonStringReaderFunc()
            {
            }
            
            public override Microsoft.FSharp.Core.FSharpValueOption<string> Invoke(System.Text.Json.JsonElement _arg1) => Vallavan.Basis.Json.Typex_Json.TryGetStringValue(_arg1);
            
            internal static readonly AppJsonPartialParser.JsonStringReaderFunc Instance = new AppJsonPartialParser.JsonStringReaderFunc();
        }
        
        /// <summary>
        /// Lazy sequence over `arg` that yields each Some value's contents and skips every None.
        /// For `[Some "A"; None; Some "B"]` it yields "A", then "B", then ends.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SomeStringSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<string>
        {
            /// <summary>
            /// The source sequence. It is read again from the start each time `GetFreshEnumerator`
            /// creates a new instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::Microsoft.FSharp.Core.FSharpValueOption<string>> arg;
        
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::Microsoft.FSharp.Core.FSharpValueOption<string>> @enum;
        
            /// <summary>
            /// 0 means not started, 1 means the source enumerator has been opened, 2 means a value
            /// was just yielded, and 3 means finished with the enumerator disposed.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int StateCode;
        
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string current;
        
            public SomeStringSequence(global::System.Collections.Generic.IEnumerable<global::Microsoft.FSharp.Core.FSharpValueOption<string>> arg, global::System.Collections.Generic.IEnumerator<global::Microsoft.FSharp.Core.FSharpValueOption<string>> @enum, int stateCode, string current)
            {
                this.arg = arg;
                this.@enum = @enum;
                this.StateCode = stateCode;
                this.current = current;
            }
        
            public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<string> next)
            {
                int state = this.StateCode;
                // Once finished, further calls keep reporting the end (0) and clear `current`.
                if (state == 3)
                {
                    this.current = null;
                    return 0;
                }
                // An entry in state 1 skips the loop and goes straight to the finishing steps.
                // State 2 falls into the loop and continues the same enumerator.
                if (state != 1)
                {
                    if (state != 2)
                    {
                        // Only the first call, in state 0, opens the source enumerator; state 2
                        // reuses it so no items are replayed.
                        this.@enum = this.arg.GetEnumerator();
                        this.StateCode = 1;
                    }
                    while (this.@enum.MoveNext())
                    {
                        global::Microsoft.FSharp.Core.FSharpValueOption<string> item = this.@enum.Current;
                        if (item.IsSome)
                        {
                            // Returning 1 with `current` set hands back one value. The next call
                            // resumes the while loop after this item.
                            this.StateCode = 2;
                            this.current = item.Value;
                            return 1;
                        }
                    }
                }
                // When the source runs out, the enumerator is disposed and dropped so a later
                // `Close` has nothing left to release.
                this.StateCode = 3;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
        
            /// <summary>
            /// Drives the sequence to state 3, disposing the source enumerator if it was ever
            /// opened. An exception from disposal is held and rethrown after the loop.
            /// </summary>
            public override void Close()
            {
                global::System.Exception ex = null;
                while (this.StateCode != 3)
                {
                    try
                    {
                        if (this.StateCode != 0)
                        {
                            // The state is set to 3 before `Dispose` runs, so if disposal throws,
                            // the catch records it and the while loop still ends instead of
                            // retrying.
                            this.StateCode = 3;
                            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                        }
                        
                        this.StateCode = 3;
                        this.current = null;
                    }
                    catch (global::System.Exception caught)
                    {
                        // A `RuntimeWrappedException` is unwrapped so the rethrown object is the
                        // originally thrown value.
                        ex = caught is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : caught;
                    }
                }
                
                if (ex != null)
                {
                    throw ex;
                }
            }
        
            /// <summary>
            /// True only in states 1 and 2, the states where a source enumerator may still be open
            /// and need closing.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.StateCode)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }
        
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override string LastGenerated => this.current;
        
            /// <summary>
            /// Each new enumeration starts a separate instance in state 0 over the same `arg`, so
            /// two enumerations never share position or enumerator.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            public override global::System.Collections.Generic.IEnumerator<string> GetFreshEnumerator() => new global::Vallavan.Workspace.AppJsonPartialParser.SomeStringSequence(
                this.arg, null, 0, null);
        }
        
        /// <summary>
        /// Holds the `env` dictionary so that each array string in `parsePreprocessorSymbols` is
        /// evaluated against the same environment as the rest of the parse.
        /// </summary>
        [System.Serializable]
        internal sealed class EnvironmentStringEvaluator : Microsoft.FSharp.Core.FSharpFunc<string, string>
        {
            public System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env;
            [System.Diagnostics.DebuggerNonUserCode]
            internal EnvironmentStringEvaluator(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> env)
            {
                this.env = env;
            }
            
            public override string Invoke(string str) => Vallavan.Workspace.AppPropertyHelpers.evaluateString(this.env, str);
        }
        
        /// <summary>
        /// Wraps an already evaluated string as a `PreprocessorSymbol` name with no further
        /// processing. Being stateless, it is shared through `Instance`.
        /// </summary>
        [System.Serializable]
        internal sealed class PreprocessorSymbolFactory : Microsoft.FSharp.Core.FSharpFunc<string, Vallavan.Syntax.PreprocessorSymbol>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal PreprocessorSymbolFactory()
            {
            }
            
            public override Vallavan.Syntax.PreprocessorSymbol Invoke(string Item) => Vallavan.Syntax.PreprocessorSymbol.NewName(Item);
            
            internal static readonly AppJsonPartialParser.PreprocessorSymbolFactory Instance = new AppJsonPartialParser.PreprocessorSymbolFactory();
        }
    }
}
