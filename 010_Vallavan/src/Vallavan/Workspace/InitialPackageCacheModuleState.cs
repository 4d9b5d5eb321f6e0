/*
 * Represents one entry of an initial package cache as a closed choice of two cases: Directory,
 * holding InitialPackageDirectoryOptions, or Package, holding InitialPackageOptions. Callers build
 * values through NewDirectory or NewPackage, then read shared properties (FileName, LocalPath,
 * FileProvider, Module, Logger) that dispatch on the case and pull the matching field from the
 * wrapped options. Equality and hashing are structural: they compare the case first and then
 * delegate to the wrapped options, with comparer-taking overloads for IStructuralEquatable.
 * ToString and the debugger display render the value through the F# printf formatter.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using Vallavan.FileSystem;
using Serilog;

namespace Vallavan.Workspace;

/// <summary>
/// Abstract base whose only shown subclasses are the nested Directory and Package; every property
/// below treats anything that is not Package as Directory.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class InitialPackageCacheModuleState : IEquatable<InitialPackageCacheModuleState>, IStructuralEquatable
{
    /// <summary>
    /// The constructor is internal, so code outside this assembly cannot add further cases;
    /// DynamicDependency keeps the listed fields, properties and nested types from being trimmed
    /// away.
    /// </summary>
    [DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(InitialPackageCacheModuleState))]
    [DebuggerNonUserCode]
    internal InitialPackageCacheModuleState()
    {
    }

    /// <summary>
    /// Factory for the Directory case; it wraps the options as given, with no validation or copying
    /// visible here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static InitialPackageCacheModuleState NewDirectory(InitialPackageDirectoryOptions item)
    {
        return new InitialPackageCacheModuleState.Directory(item);
    }

    /// <summary>
    /// Type test only, hidden from the debugger's member list; Tag gives the same distinction as a
    /// number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsDirectory
    {
        [DebuggerNonUserCode]
        get => this is InitialPackageCacheModuleState.Directory;
    }

    /// <summary>
    /// Factory for the Package case, mirroring NewDirectory.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static InitialPackageCacheModuleState NewPackage(InitialPackageOptions item)
    {
        return new InitialPackageCacheModuleState.Package(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public bool IsPackage
    {
        [DebuggerNonUserCode]
        get => this is InitialPackageCacheModuleState.Package;
    }

    /// <summary>
    /// 0 for Directory and 1 for Package, matching the case indices in the CompilationMapping
    /// attributes; Equals compares these numbers before casting.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    public int Tag
    {
        [DebuggerNonUserCode]
        get => this is InitialPackageCacheModuleState.Package ? 1 : 0;
    }

    /// <summary>
    /// Feeds the DebuggerDisplay attributes; the "%+0.8A" format prints the structure with a
    /// limited depth so large options stay readable in the debugger.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<InitialPackageCacheModuleState, string>, Unit, string, string,
            string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Same structured printing as the debugger display, using "%+A" with no depth limit.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<InitialPackageCacheModuleState, string>, Unit, string, string,
            InitialPackageCacheModuleState>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Case holding directory options; the debug view shows only Item, while the backing field is
    /// hidden.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(DirectoryDebugView))]
    public class Directory : InitialPackageCacheModuleState
    {
        /// <summary>
        /// Read-only after construction; the base class reads it directly for equality, hashing and
        /// the shared properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly InitialPackageDirectoryOptions item;

        [DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(InitialPackageCacheModuleState))]
        [DebuggerNonUserCode]
        internal Directory(InitialPackageDirectoryOptions item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public InitialPackageDirectoryOptions Item
        {
            [DebuggerNonUserCode]
            get => item;
        }
    }

    /// <summary>
    /// Case holding package options; same layout as Directory with InitialPackageOptions.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(PackageDebugView))]
    public class Package : InitialPackageCacheModuleState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly InitialPackageOptions item;

        [DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(InitialPackageCacheModuleState))]
        [DebuggerNonUserCode]
        internal Package(InitialPackageOptions item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public InitialPackageOptions Item
        {
            [DebuggerNonUserCode]
            get => item;
        }
    }

    /// <summary>
    /// Debugger type proxy that shows a Directory as its single Item.
    /// </summary>
    [SpecialName]
    internal class DirectoryDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal InitialPackageCacheModuleState.Directory _obj;

        [DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(InitialPackageCacheModuleState))]
        [DebuggerNonUserCode]
        public DirectoryDebugView(InitialPackageCacheModuleState.Directory obj)
        {
            _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public InitialPackageDirectoryOptions Item
        {
            [DebuggerNonUserCode]
            get => _obj.item;
        }
    }

    /// <summary>
    /// Debugger type proxy for Package, exposing Item like DirectoryDebugView.
    /// </summary>
    [SpecialName]
    internal class PackageDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal InitialPackageCacheModuleState.Package _obj;

        [DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(InitialPackageCacheModuleState))]
        [DebuggerNonUserCode]
        public PackageDebugView(InitialPackageCacheModuleState.Package obj)
        {
            _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public InitialPackageOptions Item
        {
            [DebuggerNonUserCode]
            get => _obj.item;
        }
    }

    /// <summary>
    /// Mixes the case number into the hash of the wrapped options, so a Directory and a Package
    /// with equal-hashing options still get different results.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            if (this is InitialPackageCacheModuleState.Directory)
            {
                InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
                num = 0;
                // With num = 0 both shifts are 0, so the result is -1640531527 + h, where h is the
                // options hash; the addition wraps on overflow in an unchecked context.
                num = -1640531527 + (directory.item.GetHashCode(comp) + (num << 6) + (num >> 2));
                return num;
            }

            InitialPackageCacheModuleState.Package package = (InitialPackageCacheModuleState.Package)(object)this;
            num = 1;
            // With num = 1, (1 << 6) is 64 and (1 >> 2) is 0, so the result is -1640531527 + h +
            // 64, i.e. 64 more than a Directory with the same options hash.
            num = -1640531527 + (package.item.GetHashCode(comp) + (num << 6) + (num >> 2));
            return num;
        }

        return 0;
    }

    /// <summary>
    /// Sealed so that subclasses cannot break consistency with the sealed Equals(object); it uses
    /// the F# generic equality comparer as the default.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Structural equality under a caller-supplied comparer: equal only when both sides are the
    /// same case and the wrapped options compare equal under comp.
    /// </summary>
    public bool Equals(InitialPackageCacheModuleState obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                // The tag check must come first because the casts below assume both sides are the
                // same case; mismatched cases return false.
                int num = this is InitialPackageCacheModuleState.Package ? 1 : 0;
                int num2 = obj is InitialPackageCacheModuleState.Package ? 1 : 0;
                if (num == num2)
                {
                    if (this is InitialPackageCacheModuleState.Directory)
                    {
                        InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
                        InitialPackageCacheModuleState.Directory directory2 = (InitialPackageCacheModuleState.Directory)(object)obj;
                        InitialPackageDirectoryOptions initialPackageDirectoryOptions = directory.item;
                        InitialPackageDirectoryOptions initialPackageDirectoryOptions2 = directory2.item;
                        return initialPackageDirectoryOptions.Equals(initialPackageDirectoryOptions2, comp);
                    }

                    InitialPackageCacheModuleState.Package package = (InitialPackageCacheModuleState.Package)(object)this;
                    InitialPackageCacheModuleState.Package package2 = (InitialPackageCacheModuleState.Package)(object)obj;
                    InitialPackageOptions initialPackageOptions = package.item;
                    InitialPackageOptions initialPackageOptions2 = package2.item;
                    return initialPackageOptions.Equals(initialPackageOptions2, comp);
                }

                return false;
            }

            return false;
        }

        // Reached only when this is null, giving true exactly when obj is also null.
        return (obj == null);
    }

    /// <summary>
    /// Non-InitialPackageCacheModuleState arguments, null included, return false without consulting
    /// the comparer.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is InitialPackageCacheModuleState initialPackageCacheModuleState)
        {
            return Equals(initialPackageCacheModuleState, comp);
        }

        return false;
    }

    /// <summary>
    /// Package yields a file name and Directory a directory name, both built from the options'
    /// subpath.
    /// </summary>
    public FileName FileName
    {
        get
        {
            if (this is InitialPackageCacheModuleState.Package package)
            {
                InitialPackageOptions initialPackageOptions = package.item;
                return FileName.NewFile(initialPackageOptions.subpath);
            }

            // Any value that is not Package is cast to Directory here and in the properties below,
            // so adding a third case would make these casts throw.
            InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
            InitialPackageDirectoryOptions initialPackageDirectoryOptions = directory.item;
            return FileName.NewDirectory(initialPackageDirectoryOptions.subpath);
        }
    }

    /// <summary>
    /// Both cases build the same shape: the segment "packages" followed by the string form of the
    /// subpath's LastName, so only the final name of the subpath reaches the local path.
    /// </summary>
    public FilePath LocalPath
    {
        get
        {
            if (this is InitialPackageCacheModuleState.Package package)
            {
                InitialPackageOptions initialPackageOptions = package.item;
                return FilePath.New(new[] { "packages" })
                    .Combine(new[] { initialPackageOptions.subpath.LastName.ToString() });
            }

            InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
            InitialPackageDirectoryOptions initialPackageDirectoryOptions = directory.item;
            return FilePath.New(new[] { "packages" })
                .Combine(new[] { initialPackageDirectoryOptions.subpath.LastName.ToString() });
        }
    }

    /// <summary>
    /// Returns the cacheProvider of whichever options the case holds; no fallback is applied if it
    /// is null.
    /// </summary>
    public IFileProvider FileProvider
    {
        get
        {
            if (this is InitialPackageCacheModuleState.Package package)
            {
                InitialPackageOptions initialPackageOptions = package.item;
                return initialPackageOptions.cacheProvider;
            }

            InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
            return directory.item.cacheProvider;
        }
    }

    /// <summary>
    /// Returns the module stored in the wrapped options, dispatching on the case like FileProvider.
    /// </summary>
    public Module Module
    {
        get
        {
            if (this is InitialPackageCacheModuleState.Package package)
            {
                InitialPackageOptions initialPackageOptions = package.item;
                return initialPackageOptions.module;
            }

            InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
            return directory.item.module;
        }
    }

    /// <summary>
    /// Returns the Serilog logger carried by the wrapped options for the current case.
    /// </summary>
    public ILogger Logger
    {
        get
        {
            if (this is InitialPackageCacheModuleState.Package package)
            {
                InitialPackageOptions initialPackageOptions = package.item;
                return initialPackageOptions.logger;
            }

            InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
            return directory.item.logger;
        }
    }

    /// <summary>
    /// Same case-then-options logic as the comparer overload, but it calls the options' own Equals
    /// instead of passing a comparer.
    /// </summary>
    public bool Equals(InitialPackageCacheModuleState obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = this is InitialPackageCacheModuleState.Package ? 1 : 0;
                int num2 = obj is InitialPackageCacheModuleState.Package ? 1 : 0;
                if (num == num2)
                {
                    if (this is InitialPackageCacheModuleState.Directory)
                    {
                        InitialPackageCacheModuleState.Directory directory = (InitialPackageCacheModuleState.Directory)(object)this;
                        InitialPackageCacheModuleState.Directory directory2 = (InitialPackageCacheModuleState.Directory)(object)obj;
                        return directory.item.Equals(directory2.item);
                    }

                    InitialPackageCacheModuleState.Package package = (InitialPackageCacheModuleState.Package)(object)this;
                    InitialPackageCacheModuleState.Package package2 = (InitialPackageCacheModuleState.Package)(object)obj;
                    return package.item.Equals(package2.item);
                }

                return false;
            }

            return false;
        }

        return (obj == null);
    }

    /// <summary>
    /// Sealed to stay consistent with the sealed GetHashCode; any other object type or null gives
    /// false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        if (obj is InitialPackageCacheModuleState initialPackageCacheModuleState)
        {
            return Equals(initialPackageCacheModuleState);
        }

        return false;
    }
}
