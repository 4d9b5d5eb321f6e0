/*
 * Provides ordering, hashing and equality for the PackagePathSettingResolution union, plus the
 * static defaults and a settings-file loader used when resolving an AL package cache path. Each
 * structural helper switches on the left value's Tag, casts both arguments to that case and
 * compares the case's payload fields in turn, so callers must first make sure both values share a
 * case. Strings are always compared ordinally, while lists and PathRecursionDepth values go
 * through an IComparer or IEqualityComparer. The static constructor of PackageCachePathDefaults
 * creates trace sources, a default '.alpackages' setting and two manifest file names, and it also
 * seeds PackageCachePathSettingResolver's trace and instance counter. SettingsFileLoader is a
 * deferred function that reads one settings file and yields its package cache path setting, or
 * None when the file is absent or cannot be read.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::System.Threading;
using global::Microsoft.FSharp.Collections;
using global::Microsoft.FSharp.Core;
using global::Vallavan.FileSystem;
using global::Vallavan.Basis;
using global::Vallavan.Workspace;

namespace App.PackageCacheMessages
{
    /// <summary>
    /// No helper here checks the second argument's Tag, so passing a value of a different case
    /// makes its cast fail with InvalidCastException.
    /// </summary>
    static class PackagePathSettingOperations
    {
        /// <summary>
        /// Orders two values of the same case and returns a negative, zero or positive result in
        /// the manner of CompareTo, using F#'s GenericComparer for nested values; the unit argument
        /// carries no data.
        /// </summary>
        internal static int CompareResolutions(PackagePathSettingResolution @this, PackagePathSettingResolution obj, Unit unitVar)
        {
            switch (@this.Tag)
            {
                // Tag 0 lands here as PrismSpecial, which orders by its string first and looks at
                // the depth only on a tie; for example, "a" against "b" returns a negative ordinal
                // difference without reading either depth.
                default:
                    {
                        var source = (PackagePathSettingResolution.PrismSpecial)@this;
                        var target = (PackagePathSettingResolution.PrismSpecial)obj;
                        int order;
                        IComparer genericComparer;
                        // CompareOrdinal compares UTF-16 code units, so the order is
                        // case-sensitive and independent of culture, and a null string sorts
                        // before any non-null one.
                        order = global::System.String.CompareOrdinal(source.item1, target.item1);
                        if (order < 0)
                        {
                            return order;
                        }
                        else if (order > 0)
                        {
                            return order;
                        }
                        else
                        {
                            // This branch is reached only when the two strings are equal, so the
                            // depth comparison alone decides the result.
                            genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                            PathRecursionDepth sourceDepth = source.item2;
                            PathRecursionDepth targetDepth = target.item2;
                            return sourceDepth.CompareTo(targetDepth, genericComparer);
                        }
                    }

                // Cases 1 to 3 each carry a string list that is compared element by element; under
                // F# list comparison, a list that is a prefix of a longer one sorts first.
                case 1:
                    {
                        var source = (PackagePathSettingResolution.ModuleVSCodeSettings)@this;
                        var target = (PackagePathSettingResolution.ModuleVSCodeSettings)obj;
                        IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, genericComparer);
                    }

                case 2:
                    {
                        var source = (PackagePathSettingResolution.WorkspaceFile)@this;
                        var target = (PackagePathSettingResolution.WorkspaceFile)obj;
                        IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, genericComparer);
                    }

                case 3:
                    {
                        var source = (PackagePathSettingResolution.VSCodeUserSettings)@this;
                        var target = (PackagePathSettingResolution.VSCodeUserSettings)obj;
                        IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, genericComparer);
                    }

                case 4:
                    {
                        var source = (PackagePathSettingResolution.Default)@this;
                        var target = (PackagePathSettingResolution.Default)obj;
                        // The Default case holds a single string, so an ordinal comparison of it
                        // is the whole result.
                        return global::System.String.CompareOrdinal(source.item, target.item);
                    }
            }
        }
        /// <summary>
        /// Gives the same ordering as CompareResolutions, except that lists and depths use the
        /// caller's comparer, so a custom IComparer changes how payloads order while the strings
        /// stay ordinal.
        /// </summary>
        internal static int CompareResolutionsWith(IComparer comp, PackagePathSettingResolution @this, PackagePathSettingResolution objTemp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                default:
                    {
                        var source = (PackagePathSettingResolution.PrismSpecial)@this;
                        var target = (PackagePathSettingResolution.PrismSpecial)objTemp;
                        int order = global::System.String.CompareOrdinal(source.item1, target.item1);
                        if (order < 0)
                        {
                            return order;
                        }
                        else if (order > 0)
                        {
                            return order;
                        }
                        else
                        {
                            PathRecursionDepth sourceDepth = source.item2;
                            PathRecursionDepth targetDepth = target.item2;
                            return sourceDepth.CompareTo(targetDepth, comp);
                        }
                    }

                case 1:
                    {
                        var source = (PackagePathSettingResolution.ModuleVSCodeSettings)@this;
                        var target = (PackagePathSettingResolution.ModuleVSCodeSettings)objTemp;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, comp);
                    }

                case 2:
                    {
                        var source = (PackagePathSettingResolution.WorkspaceFile)@this;
                        var target = (PackagePathSettingResolution.WorkspaceFile)objTemp;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, comp);
                    }

                case 3:
                    {
                        var source = (PackagePathSettingResolution.VSCodeUserSettings)@this;
                        var target = (PackagePathSettingResolution.VSCodeUserSettings)objTemp;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.CompareTo(targetItems, comp);
                    }

                case 4:
                    {
                        var source = (PackagePathSettingResolution.Default)@this;
                        var target = (PackagePathSettingResolution.Default)objTemp;
                        return global::System.String.CompareOrdinal(source.item, target.item);
                    }
            }
        }
        /// <summary>
        /// Seeds the hash with the case's Tag, 0 to 4, so that equal payloads in different cases
        /// usually hash apart, then folds each field in as hash = -1640531527 + (fieldHash + (hash
        /// &lt;&lt; 6) + (hash &gt;&gt; 2)); the sums wrap on overflow in C#'s default unchecked
        /// context.
        /// </summary>
        internal static int GetResolutionHashCode(IEqualityComparer comp, PackagePathSettingResolution @this, Unit unitVar)
        {
            var hash = 0;
            switch (@this.Tag)
            {
                default:
                    {
                        var caseValue = (PackagePathSettingResolution.PrismSpecial)@this;
                        hash = 0;
                        {
                            // PrismSpecial folds in its depth first and its string second, the
                            // reverse of the order used for comparison; because hash starts at 0,
                            // this first step reduces to seed + depthHash.
                            var seed = -1640531527;
                            PathRecursionDepth depth = caseValue.item2;
                            hash = seed + (depth.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        }

                        {
                            var seed = -1640531527;
                            var str = caseValue.item1;
                            int itemHash;
                            // A null string contributes 0 rather than throwing, which agrees with
                            // String.Equals treating two nulls as equal.
                            if (str == null)
                            {
                                itemHash = 0;
                            }
                            else
                            {
                                // The string's own GetHashCode is used here rather than comp, so a
                                // custom comparer only affects the depth and list parts of the
                                // hash.
                                itemHash = (str).GetHashCode();
                            }

                            hash = seed + (itemHash + ((hash << 6) + (hash >> 2)));
                        }

                        return hash;
                    }

                case 1:
                    {
                        var caseValue = (PackagePathSettingResolution.ModuleVSCodeSettings)@this;
                        hash = 1;
                        // The list is hashed through comp, so the result is consistent with
                        // ResolutionsEqual when the same comparer is passed to both.
                        hash = -1640531527 + (caseValue.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }

                case 2:
                    {
                        var caseValue = (PackagePathSettingResolution.WorkspaceFile)@this;
                        hash = 2;
                        hash = -1640531527 + (caseValue.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }

                case 3:
                    {
                        var caseValue = (PackagePathSettingResolution.VSCodeUserSettings)@this;
                        hash = 3;
                        hash = -1640531527 + (caseValue.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }

                case 4:
                    {
                        var caseValue = (PackagePathSettingResolution.Default)@this;
                        // Worked example: starting from 4, (4 << 6) + (4 >> 2) is 256 + 1 = 257,
                        // so the result is -1640531527 + itemHash + 257.
                        hash = 4;
                        {
                            var seed = -1640531527;
                            var str = caseValue.item;
                            int itemHash;
                            if (str == null)
                            {
                                itemHash = 0;
                            }
                            else
                            {
                                itemHash = (str).GetHashCode();
                            }

                            hash = seed + (itemHash + ((hash << 6) + (hash >> 2)));
                        }

                        return hash;
                    }
            }
        }
        /// <summary>
        /// Tests two values of the same case for structural equality, using ordinal String.Equals
        /// for strings and comp for lists and depths; the unit argument carries no data.
        /// </summary>
        internal static global::System.Boolean ResolutionsEqual(PackagePathSettingResolution @this, PackagePathSettingResolution obj, IEqualityComparer comp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                default:
                    {
                        var source = (PackagePathSettingResolution.PrismSpecial)@this;
                        var target = (PackagePathSettingResolution.PrismSpecial)obj;
                        // The static String.Equals is ordinal and accepts nulls, so two null
                        // strings match, and a string mismatch returns false before the depths are
                        // compared.
                        if (global::System.String.Equals(source.item1, target.item1))
                        {
                            PathRecursionDepth sourceDepth = source.item2;
                            PathRecursionDepth targetDepth = target.item2;
                            return sourceDepth.Equals(targetDepth, comp);
                        }
                        else
                        {
                            return false;
                        }
                    }

                case 1:
                    {
                        var source = (PackagePathSettingResolution.ModuleVSCodeSettings)@this;
                        var target = (PackagePathSettingResolution.ModuleVSCodeSettings)obj;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        // F# list equality first requires equal lengths and then checks each pair
                        // of elements through comp.
                        return sourceItems.Equals(targetItems, comp);
                    }

                case 2:
                    {
                        var source = (PackagePathSettingResolution.WorkspaceFile)@this;
                        var target = (PackagePathSettingResolution.WorkspaceFile)obj;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.Equals(targetItems, comp);
                    }

                case 3:
                    {
                        var source = (PackagePathSettingResolution.VSCodeUserSettings)@this;
                        var target = (PackagePathSettingResolution.VSCodeUserSettings)obj;
                        FSharpList<global::System.String> sourceItems = source.item;
                        FSharpList<global::System.String> targetItems = target.item;
                        return sourceItems.Equals(targetItems, comp);
                    }

                case 4:
                    {
                        var source = (PackagePathSettingResolution.Default)@this;
                        var target = (PackagePathSettingResolution.Default)obj;
                        return global::System.String.Equals(source.item, target.item);
                    }
            }
        }
    }
}

namespace PackageCacheAsync
{
    /// <summary>
    /// Holds static state shared by the package cache path resolvers; it is filled in once by the
    /// static constructor before first use.
    /// </summary>
    static class PackageCachePathDefaults
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ATrace ResolverTrace;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ATrace MapperTrace;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly PackagePathSettingResolution DefaultPackagePathSetting;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FileName AppManifestFileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FileName NavxManifestFileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;
        /// <summary>
        /// Along with its own fields, this also sets PackageCachePathSettingResolver's static trace
        /// and writes 1 to that type's instance counter, so those values exist whenever this class
        /// has been initialised.
        /// </summary>
        static PackageCachePathDefaults()
        {
            {
                Trace<PackageCachePathSettingResolver> title = new Trace<PackageCachePathSettingResolver>(PrismActivitySources.activitySource);
                PackageCachePathSettingResolver.trace = title;
                // Volatile.Write stores the counter with release semantics, so the write is not
                // reordered after the earlier trace assignment.
                Volatile.Write(ref PackageCachePathSettingResolver.instanceCounter, 1);
            }

            ResolverTrace = Tracers.atrace("PackageCachePathResolvers");
            MapperTrace = Tracers.atrace("PackageCachePathMapper");
            // Builds the Default case, Tag 4 in the helpers above, carrying the folder name
            // '.alpackages'.
            DefaultPackagePathSetting = PackagePathSettingResolution.NewDefault(".alpackages");
            AppManifestFileName = FileName.NewFile(FilePath.New(new string[] { "app.json" }));
            FileName source = FileName.NewFile(FilePath.New(new string[] { "NavxManifest.xml" }));
            NavxManifestFileName = source;
        }
        /// <summary>
        /// An F# closure type that holds the resolver, the settings file path and its accessor, and
        /// defers reading the file until it is invoked with unit.
        /// </summary>
        [Serializable]
        internal sealed class SettingsFileLoader : FSharpFunc<Unit, FSharpOption<AlPackageCachePathSetting>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PackageCachePathSettingResolver @this;
            public FilePath settingsFilePath;
            public IFileAccessor settingsFileAccessor;
            /// <summary>
            /// Returns the deserialized packageCachePathSetting as is, so an existing file without
            /// that setting also yields null, which F# reads as None.
            /// </summary>
            public override FSharpOption<AlPackageCachePathSetting> Invoke(Unit unitVar)
            {
                FSharpOption<AlPackageCachePathSetting> result = null;
                try
                {
                    // Exists is checked before deserializing, so a missing file is an ordinary
                    // None rather than a logged failure.
                    if (settingsFileAccessor.Exists)
                    {
                        var settings = VsCodeSettingsSerializer.Deserialize(settingsFileAccessor);
                        result = settings.packageCachePathSetting;
                        return result;
                    }

                    return null;
                }
                catch (Exception e)
                {
                    // RuntimeWrappedException is how the runtime surfaces a thrown object that
                    // does not derive from Exception; its inner object is logged when it is an
                    // Exception, and the wrapper is logged otherwise.
                    var ex = e is RuntimeWrappedException wrapped && wrapped.WrappedException is Exception inner ? inner : e;
                    // The failure is logged with the resolver's name and the file's name, then
                    // swallowed, so an unreadable file yields None instead of propagating to the
                    // caller.
                    @this.options.resolverLog.Log(ex, "{resolver:l} failed trying to process {path}.", new object[] { @this.name, settingsFilePath.Name });
                    return null;
                }
            }
        }
    }
}
