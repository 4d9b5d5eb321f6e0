/*
 * Defines three workspace types. QueueInfo is an immutable pair of input and output counts with
 * value equality, hashing and ordering by input count, then output count.
 * CompilationUnitParseRequest is an immutable bundle naming a file, its provider, a module id,
 * preprocessor symbols and a callback for the parsed result. PackageCachePinScope collects
 * package-cache handles under a lock and disposes them all at once when the scope itself is
 * disposed. After that, any further handle passed to Add is disposed immediately instead of being
 * kept.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Concurrent;
using global::System.Collections.Generic;
using global::System.Collections.Immutable;
using global::System.Data;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.IO;
using global::System.Linq;
using global::System.Runtime.CompilerServices;
using global::System.Security.Cryptography;
using global::System.Text;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::Microsoft.FSharp.Collections;
using global::Microsoft.FSharp.Control;
using global::Microsoft.FSharp.Core;
using global::FSharp.Control;
using global::Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class QueueInfo : global::System.IEquatable<QueueInfo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<QueueInfo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int inputCountValue;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int InputCount
        {
            [DebuggerNonUserCode]
            get
            {
                return this.inputCountValue;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int outputCountValue;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int OutputCount
        {
            [DebuggerNonUserCode]
            get
            {
                return this.outputCountValue;
            }
        }

        /// <summary>
        /// Stores both counts as given, with no range check, so zero and negative values are
        /// accepted.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(QueueInfo))]
        public QueueInfo(int inputCount, int outputCount)
        {
            this.inputCountValue = inputCount;
            this.outputCountValue = outputCount;
        }
        /// <summary>
        /// Uses %+A structured formatting, so the text shows field names alongside their values.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueueInfo, string>>(new PrintfFormat<FSharpFunc<QueueInfo, string>, Unit, string, string, QueueInfo>("%+A")).Invoke(this);

        /// <summary>
        /// The comp argument is ignored and only the two integer fields are mixed in. Each step
        /// shifts the running hash left 6 and right 2 before adding a field, so the fields are
        /// order-sensitive: (1,2) and (2,1) generally hash differently.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // Because hash starts at 0, this first step reduces to the constant plus outputCount.
            hash = -1640531527 + (this.outputCountValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (this.inputCountValue + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Returns true at once when both references are the same object. Otherwise it compares
        /// both counts; comp plays no part.
        /// </summary>
        public bool Equals(QueueInfo obj, global::System.Collections.IEqualityComparer comp) => (object)this == (object)obj || (object)obj != null && this.inputCountValue == obj.inputCountValue
                && this.outputCountValue == obj.outputCountValue;

        /// <summary>
        /// A null or non-QueueInfo argument yields false rather than throwing.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            var obj2 = this;
            var obj3 = obj as QueueInfo;
            return (object)obj3 != null && obj2.Equals(obj3, comp);
        }

        public bool Equals(QueueInfo obj)
            => (object)obj != null && this.inputCountValue == obj.inputCountValue
                && this.outputCountValue == obj.outputCountValue;

        public override bool Equals(object obj)
        {
            var obj2 = obj as QueueInfo;
            return (object)obj2 != null && this.Equals(obj2);
        }

        /// <summary>
        /// Orders by inputCount first and uses outputCount only to break ties; a null argument
        /// sorts below every instance. Example: (2,5) against (2,7) has equal inputs, so the result
        /// comes from 5.CompareTo(7), which is -1.
        /// </summary>
        public int CompareTo(QueueInfo obj)
        {
            if ((object)obj == null)
            {
                return 1;
            }
            int result = this.inputCountValue.CompareTo(obj.inputCountValue);
            if (result != 0)
            {
                return result;
            }
            return this.outputCountValue.CompareTo(obj.outputCountValue);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type. A null argument
        /// casts to null and so returns 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((QueueInfo)obj);

        /// <summary>
        /// The comparer argument is ignored, so this behaves exactly like the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
            => this.CompareTo((QueueInfo)obj);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class CompilationUnitParseRequest
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IFileProvider fileProviderValue;
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IFileProvider FileProvider
        {
            [DebuggerNonUserCode]
            get
            {
                return this.fileProviderValue;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FilePath filePathValue;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FilePath FilePath
        {
            [DebuggerNonUserCode]
            get
            {
                return this.filePathValue;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Guid moduleIdValue;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Guid ModuleId
        {
            [DebuggerNonUserCode]
            get
            {
                return this.moduleIdValue;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpSet<global::Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbolsValue;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpSet<global::Vallavan.Syntax.PreprocessorSymbol> PreprocessorSymbols
        {
            [DebuggerNonUserCode]
            get
            {
                return this.preprocessorSymbolsValue;
            }
        }

        /// <summary>
        /// Callback invoked with the ParsedCompilationUnitFile for this request. It returns Unit,
        /// so results reach the caller only through its side effects.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<ParsedCompilationUnitFile, Unit> handlerValue;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpFunc<ParsedCompilationUnitFile, Unit> Handler
        {
            [DebuggerNonUserCode]
            get
            {
                return this.handlerValue;
            }
        }

        /// <summary>
        /// Stores all five values as given, with no null checks on the provider, path, symbols or
        /// handler.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitParseRequest))]
        public CompilationUnitParseRequest(IFileProvider fileProvider, FilePath filePath, Guid moduleId, FSharpSet<global::Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols, FSharpFunc<ParsedCompilationUnitFile, Unit> handler)
        {
            this.fileProviderValue = fileProvider;
            this.filePathValue = filePath;
            this.moduleIdValue = moduleId;
            this.preprocessorSymbolsValue = preprocessorSymbols;
            this.handlerValue = handler;
        }
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CompilationUnitParseRequest, string>>(new PrintfFormat<FSharpFunc<CompilationUnitParseRequest, string>, Unit, string, string, CompilationUnitParseRequest>("%+A")).Invoke(this);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Sealed]
    public sealed partial class PackageCachePinScope : global::System.IAsyncDisposable, IPackageCachePinScope
    {
        /// <summary>
        /// Used only to warn when the drain in DisposeAsync exceeds its time limit.
        /// </summary>
        internal Serilog.ILogger logger;
        /// <summary>
        /// Handles owned by this scope until disposal. Every read or write happens while holding
        /// gate.
        /// </summary>
        internal global::System.Collections.Generic.List<IPackageCachePackageHandle> pins;
        internal Lock gate;
        /// <summary>
        /// Holds 0 while the scope is live and 1 after disposal begins. DisposeAsync sets it with
        /// Interlocked.Exchange; Add reads it under gate.
        /// </summary>
        internal int disposed;

        /// <summary>
        /// Reads the count under gate, so it never observes the list mid-update from Add or the
        /// snapshot in DisposeAsync.
        /// </summary>
        int global::Vallavan.Workspace.IPackageCachePinScope.Count
        {
            get
            {
                int count;
                Lock.Scope scope = this.gate.EnterScope();
                try
                {
                    count = this.pins.Count;
                }
                finally
                {
                    scope.Dispose();
                }
                return count;
            }
        }

        /// <summary>
        /// The check and the insert happen inside one gate scope, and DisposeAsync takes its
        /// snapshot under the same gate. So a handle either lands in the list the drain will
        /// dispose, or it sees disposed set and is disposed here.
        /// </summary>
        void global::Vallavan.Workspace.IPackageCachePinScope.Add(IPackageCachePackageHandle handle)
        {
            Lock obj = this.gate;
            bool found;
            Lock.Scope scope = obj.EnterScope();
            try
            {
                if (this.disposed == 1)
                {
                    found = true;
                }
                else
                {
                    
                    this.pins.Add(handle);
                    found = false;
                }
            }
            finally
            {
                scope.Dispose();
            }
            // The handle is disposed outside the lock so that its async disposal never runs while
            // gate is held.
            if (found)
            {
               // Disposal runs on the thread pool, and Add returns without waiting for it to
               // finish.
               _ = Task.Run(async delegate { await handle.DisposeAsync(); });
            }
        }
        System.Threading.Tasks.ValueTask global::System.IAsyncDisposable.DisposeAsync()
        {
            return DisposeAsync();
            async System.Threading.Tasks.ValueTask DisposeAsync()
            {
                // Exchange makes only the first caller perform the drain; later or concurrent
                // calls return immediately.
                if (global::System.Threading.Interlocked.Exchange(ref disposed, 1) == 1)
                {
                    return;
                }
                List<IPackageCachePackageHandle> allPins;
                lock (gate)
                {
                    // Copies and clears the list under gate, so handles are disposed outside the
                    // lock and no Add can slip in between copy and clear.
                    allPins = [.. pins];
                    pins.Clear();
                }
                // With nothing pinned, there is no drain to wait for and no warning to log.
                if (allPins.Count == 0)
                {
                    return;
                }

                // Select is lazy. WhenAll enumerates it once, which starts every handle's
                // DisposeAsync concurrently.
                var shutdowns = allPins.Select(static pin => pin.DisposeAsync().AsTask());
                var whenAll = System.Threading.Tasks.Task.WhenAll(shutdowns);
                // Races the combined disposal against a 5000 ms delay. WhenAny only reports which
                // task finished first, so a faulted whenAll also counts as completed here.
                var completed = await System.Threading.Tasks.Task.WhenAny(
                    whenAll,
                    System.Threading.Tasks.Task.Delay(millisecondsDelay: 5000)
                );
                if (completed == whenAll)
                {
                    return;
                }
                // On timeout, the method logs the snapshot's pin count and returns. The pending
                // disposals keep running but are no longer awaited.
                logger.Warning<int>("PackageCachePinScope DisposeAsync drain had not completed after 5s; assuming no successful zygote recovery protection. Pin count: {PinCount}", allPins.Count);
            }
        }
    }
}
