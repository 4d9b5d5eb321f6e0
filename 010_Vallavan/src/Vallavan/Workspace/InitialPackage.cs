/*
 * Two option types bundle the settings for an initial package: one holds a cache provider,
 * subpath, module and logger, and the other adds a package accessor and an optional package
 * signature. Neither type does work itself; each stores its constructor arguments in internal
 * fields, exposes them through getters, and gives value equality and hashing over every field so
 * instances can be compared or used as keys. Equality has two paths, a plain one and one driven by
 * a caller-supplied IEqualityComparer for structural comparison, and both check fields in
 * declaration order and stop at the first mismatch.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Serilog;

namespace Vallavan.Workspace
{
    [Serializable]
    public sealed class InitialPackageDirectoryOptions
      : IEquatable<InitialPackageDirectoryOptions>
      , IStructuralEquatable
    {
        /// <summary>
        /// The fields are internal, so code in the same assembly can still write them despite the
        /// read-only properties; changing one after an instance is stored as a hash key changes its
        /// hash.
        /// </summary>
        internal IFileProvider cacheProvider;
        internal FilePath subpath;
        internal Module module;
        internal ILogger logger;

        public IFileProvider CacheProvider { get { return cacheProvider; } }
        public FilePath Subpath { get { return subpath; } }
        public Module Module { get { return module; } }
        public ILogger Logger { get { return logger; } }
  
        /// <summary>
        /// Arguments are stored as given, with no validation.
        /// </summary>
        public InitialPackageDirectoryOptions(
            IFileProvider cacheProvider,
            FilePath subpath,
            Module module,
            ILogger logger)
        {
            this.cacheProvider = cacheProvider;
            this.subpath = subpath;
            this.module = module;
            this.logger = logger;
        }

        /// <summary>
        /// Doubled braces print literal braces, and each field appears through its own ToString,
        /// e.g. "InitialPackageDirectoryOptions { CacheProvider = ..., Subpath = ..., Module = ...,
        /// Logger = ... }".
        /// </summary>
        public override string ToString() {
            return $"InitialPackageDirectoryOptions {{ CacheProvider = {this.CacheProvider}, Subpath = {this.Subpath}, Module = {this.Module}, Logger = {this.Logger} }}";
        }
        /// <summary>
        /// Fields are folded in reverse declaration order (Logger first, CacheProvider last), each
        /// step computing num = constant + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)).
        /// Starting from num 0 with a Logger hash of 5, step one gives -1640531527 + 5 =
        /// -1640531522, which the next step then shifts and mixes. Sums can overflow and wrap, and
        /// &gt;&gt; on a negative int keeps the sign.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null)
                return 0;
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ILogger>(comp, Logger) + (num << 6) + (num >> 2));
            num = -1640531527 + (Module.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (Subpath.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IFileProvider>(comp, CacheProvider) + (num << 6) + (num >> 2));
            return num;
        }
        /// <summary>
        /// Delegates to the comparer overload with the F# generic equality comparer, so both hash
        /// paths agree for that comparer.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// CacheProvider and Logger go through the F# generic comparer helpers, while Subpath (via
        /// its object-taking overload) and Module are asked directly with the same comparer.
        /// </summary>
        public bool Equals(InitialPackageDirectoryOptions obj, IEqualityComparer comp) {
            if (this == null) return obj == null;
            if (obj == null) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IFileProvider>(comp, CacheProvider, obj.CacheProvider)) return false;
            
            FilePath local1 = Subpath;
            FilePath local2 = obj.Subpath;
            if (!local1.Equals((object)local2, comp)) return false;
            Module local3 = Module;
            Module local4 = obj.Module;
            if (!local3.Equals(local4, comp)) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ILogger>(comp, Logger, obj.Logger);
        }
        /// <summary>
        /// Returns false for null or any other type, because the type pattern fails on both.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            return !(obj is InitialPackageDirectoryOptions other) ? false : Equals(other, comp);
        }
        /// <summary>
        /// The comparer-free path uses the F# ER equality helpers and each field's own Equals,
        /// checking the same fields in the same order as the comparer overload.
        /// </summary>
        public bool Equals(InitialPackageDirectoryOptions obj) {

            if (this == null) return obj == null;
            if (obj == null) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IFileProvider>(CacheProvider, obj.CacheProvider)) return false;
            FilePath local1 = Subpath;
            if (!local1.Equals(obj.Subpath)) return false;
            Module local2 = Module;
            if (!local2.Equals(obj.Module)) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ILogger>(Logger, obj.Logger);
        }
        public sealed override bool Equals(object obj) {
            return !(obj is InitialPackageDirectoryOptions other) ? false : Equals(other);
        }
    }

    /// <summary>
    /// Same shape as the directory options, plus a package accessor and an F# option signature that
    /// may be absent.
    /// </summary>
    [Serializable]
    public sealed class InitialPackageOptions : IEquatable<InitialPackageOptions>, IStructuralEquatable
  {
    /// <summary>
    /// Internal like the other type's fields, so the same caution holds about changing them while
    /// an instance serves as a key.
    /// </summary>
    internal IFileProvider cacheProvider;
    internal IFileAccessor packageAccessor;
    internal FilePath subpath;
    internal Module module;
    internal FSharpOption<PackageSignature> signature;
    internal ILogger logger;

    public IFileProvider CacheProvider { get { return cacheProvider; } }
    public IFileAccessor PackageAccessor { get { return packageAccessor; } }
    public FilePath Subpath { get { return subpath; } }
    public Module Module { get { return module; } }
    public FSharpOption<PackageSignature> Signature { get { return signature; } }
    public ILogger Logger { get { return logger; } }

    public InitialPackageOptions(
        IFileProvider cacheProvider,
        IFileAccessor packageAccessor,
        FilePath subpath,
        Module module,
        FSharpOption<PackageSignature> signature,
        ILogger logger)
    {
      this.cacheProvider = cacheProvider;
      this.packageAccessor = packageAccessor;
      this.subpath = subpath;
      this.module = module;
      this.signature = signature;
      this.logger = logger;
    }

        /// <summary>
        /// Formats all six fields the same way as the directory options, with Signature printed
        /// through the option's own ToString.
        /// </summary>
        public override string ToString() {
            return $"InitialPackageOptions {{ CacheProvider = {this.CacheProvider}, PackageAccessor = {this.PackageAccessor}, Subpath = {this.Subpath}, Module = {this.Module}, Signature = {this.Signature}, Logger = {this.Logger} }}";
        }
        /// <summary>
        /// The same mixing step runs over six fields in the order Logger, Signature, Module,
        /// Subpath, PackageAccessor, CacheProvider, so each field's hash passes through all later
        /// steps.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this == null)
                return 0;
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ILogger>(comp, Logger) + (num << 6) + (num >> 2));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<PackageSignature>>(comp, Signature) + (num << 6) + (num >> 2));
            num = -1640531527 + (Module.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (Subpath.GetHashCode(comp) + (num << 6) + (num >> 2));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IFileAccessor>(comp, PackageAccessor) + (num << 6) + (num >> 2));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IFileProvider>(comp, CacheProvider) + (num << 6) + (num >> 2));
            return num;
        }
        /// <summary>
        /// Uses the F# generic equality comparer, matching the comparer overload's result for that
        /// comparer.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// The order is CacheProvider, PackageAccessor, Subpath, Module, Signature, then Logger,
        /// and the first unequal field ends the check with false.
        /// </summary>
        public bool Equals(InitialPackageOptions obj, IEqualityComparer comp) {
            if (this == null) return obj == null;
            if (obj == null) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IFileProvider>(comp, CacheProvider, obj.CacheProvider)) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IFileAccessor>(comp, PackageAccessor, obj.PackageAccessor)) return false;
            FilePath local1 = Subpath;
            FilePath local2 = obj.Subpath;
            if (!local1.Equals((object)local2, comp)) return false;
            Module local3 = Module;
            Module local4 = obj.Module;
            if (!local3.Equals(local4, comp)) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<PackageSignature>>(comp, Signature, obj.Signature)) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ILogger>(comp, Logger, obj.Logger);
        }
        public bool Equals(object obj, IEqualityComparer comp) {
            return !(obj is InitialPackageOptions other) ? false : Equals(other, comp);
        }
        /// <summary>
        /// Same field order as the comparer overload, but with ER equality helpers and each field's
        /// own Equals.
        /// </summary>
        public bool Equals(InitialPackageOptions obj) {

            if (this == null) return obj == null;
            if (obj == null) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IFileProvider>(CacheProvider, obj.CacheProvider)) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IFileAccessor>(PackageAccessor, obj.PackageAccessor)) return false;
            FilePath local1 = Subpath;
            if (!local1.Equals(obj.Subpath)) return false;
            Module local2 = Module;
            if (!local2.Equals(obj.Module)) return false;
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<PackageSignature>>(Signature, obj.Signature)) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ILogger>(Logger, obj.Logger);
        }
        /// <summary>
        /// Anything that is not an InitialPackageOptions, null included, compares unequal.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return !(obj is InitialPackageOptions other) ? false : Equals(other);
        }
    }
}
