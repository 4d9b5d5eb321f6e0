/*
 * Holds the outcome of a workspace resolution as an immutable F# record with five values: the
 * status of each required module keyed by ModuleRef, ordinary and critical module errors, numbered
 * resolution steps, and a per-file-path boolean map. The constructor sets all five once, and
 * read-only properties expose them. Equality and hashing compare the values field by field, so two
 * results built from equal collections are equal and hash the same. The overloads that take a
 * comparer serve IStructuralEquatable, while the plain overloads use F# generic equality.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace
{
    /// <summary>
    /// The mapping attributes mark this as an F# record, and the Field indices 0 to 4 on the
    /// properties give its field order, which matches the constructor's parameter order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class ResolutionResult : IEquatable<ResolutionResult>, IStructuralEquatable
    {
        /// <summary>
        /// The fields are hidden from the debugger so that it shows the public properties instead,
        /// and nothing in this type assigns them after construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<ModuleRef, RequiredModuleStatus> RequiredModuleMap;
        /// <summary>
        /// This is a second internal name for the same required-module map; it reads the field each
        /// time and makes no copy.
        /// </summary>
        internal FSharpMap<ModuleRef, RequiredModuleStatus> requiredModuleStatuses => RequiredModuleMap;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<ModuleError> ModuleErrorList;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<CriticalModuleError> CriticalErrorList;

        /// <summary>
        /// Steps are keyed by an int, and as an F# map they enumerate in ascending key order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpMap<int, WorkspaceResolutionStep> CausalChainSteps;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal System.Collections.Immutable.ImmutableDictionary<Vallavan.FileSystem.FilePath, bool> DiscoveryFlags;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpMap<ModuleRef, RequiredModuleStatus> RequiredModules
        {
            [DebuggerNonUserCode]
            get
            {
                return this.RequiredModuleMap;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<ModuleError> ModuleErrors
        {
            [DebuggerNonUserCode]
            get
            {
                return this.ModuleErrorList;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<CriticalModuleError> CriticalModuleErrors
        {
            [DebuggerNonUserCode]
            get
            {
                return this.CriticalErrorList;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpMap<int, WorkspaceResolutionStep> CausalChain
        {
            [DebuggerNonUserCode]
            get
            {
                return this.CausalChainSteps;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public System.Collections.Immutable.ImmutableDictionary<Vallavan.FileSystem.FilePath, bool> DiscoveryUsageMap
        {
            [DebuggerNonUserCode]
            get
            {
                return this.DiscoveryFlags;
            }
        }

        /// <summary>
        /// DynamicDependency keeps every field and property of this type through trimming, so
        /// reflection-based code such as the %+A formatting in ToString can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields, typeof(ResolutionResult))]
        public ResolutionResult(FSharpMap<ModuleRef, RequiredModuleStatus> requiredModules, FSharpList<ModuleError> moduleErrors, FSharpList<CriticalModuleError> criticalModuleErrors, FSharpMap<int, WorkspaceResolutionStep> causalChain, System.Collections.Immutable.ImmutableDictionary<Vallavan.FileSystem.FilePath, bool> discoveryUsageMap)
        {
            // Arguments are stored as given, with no null check, so a null error list makes
            // GetHashCode and the comparer form of Equals throw when they call that list's
            // methods.
            this.RequiredModuleMap = requiredModules;
            this.ModuleErrorList = moduleErrors;
            this.CriticalErrorList = criticalModuleErrors;
            this.CausalChainSteps = causalChain;
            this.DiscoveryFlags = discoveryUsageMap;
        }

        public override string ToString()
        {
            // The text comes from F# structured %+A formatting of the record rather than the
            // default type-name output.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ResolutionResult, string>>(new PrintfFormat<FSharpFunc<ResolutionResult, string>, Unit, string, string, ResolutionResult>("%+A")).Invoke(this);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                // Field hashes are combined in reverse field order, starting from the discovery
                // map. Each step adds the next field hash to a fixed constant and to num shifted
                // left 6 plus num shifted right 2. For example, if num is 64 after a step, 4096 +
                // 16 = 4112 is added to the next field hash.
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.DiscoveryFlags) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.CausalChainSteps) + ((num << 6) + (num >> 2)));
                // The two lists hash through their own comparer-aware GetHashCode, while the maps
                // go through the generic F# hash helper.
                num = -1640531527 + (this.CriticalErrorList.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.ModuleErrorList.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.RequiredModuleMap) + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // This delegates to the comparer overload with the F# generic equality comparer, so
            // the plain and structural hashes agree for the same contents.
            IEqualityComparer equalityComparer = LanguagePrimitives.GenericEqualityComparer;
            return this.GetHashCode(equalityComparer);
        }

        public bool Equals(ResolutionResult obj, IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }
            if (obj == null)
            {
                return false;
            }
            // Fields are compared in declaration order, and the first mismatch returns false, so
            // the discovery map is checked only when all earlier fields are equal.
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.RequiredModuleMap, obj.RequiredModuleMap))
            {
                return false;
            }
            FSharpList<ModuleError> fSharpList = this.ModuleErrorList;
            FSharpList<ModuleError> other = obj.ModuleErrorList;
            // The cast to object selects the Equals(object, IEqualityComparer) overload, which
            // compares elements with comp.
            if (!fSharpList.Equals((object)other, comp))
            {
                return false;
            }
            FSharpList<CriticalModuleError> fSharpList2 = this.CriticalErrorList;
            FSharpList<CriticalModuleError> other2 = obj.CriticalErrorList;
            if (!fSharpList2.Equals((object)other2, comp))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.CausalChainSteps, obj.CausalChainSteps))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.DiscoveryFlags, obj.DiscoveryFlags);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Null, or an object of any other type, is unequal rather than an error.
            if (!(obj is ResolutionResult resolutionResult))
            {
                return false;
            }
            return this.Equals(resolutionResult, comp);
        }

        public bool Equals(ResolutionResult obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            if (obj == null)
            {
                return false;
            }
            // This uses F# equivalence-relation equality on each field, in the same order as the
            // comparer overload, without taking a comparer.
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.RequiredModuleMap, obj.RequiredModuleMap))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ModuleErrorList, obj.ModuleErrorList))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.CriticalErrorList, obj.CriticalErrorList))
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.CausalChainSteps, obj.CausalChainSteps))
            {
                return false;
            }
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.DiscoveryFlags, obj.DiscoveryFlags);
        }

        public sealed override bool Equals(object obj)
        {
            // Anything that is not a ResolutionResult, including null, yields false before the
            // typed Equals runs.
            if (!(obj is ResolutionResult obj2))
            {
                return false;
            }
            return this.Equals(obj2);
        }
    }
}
