using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace App.NameResolution
{
    /// <summary>
    /// The static setup of the dump comparers (each comparer's static constructor touches
    /// ReservedState, which runs this type's setup first): the shared comparer instances and their
    /// ready flags, the Guid orderings the comparers use, and the indent scope of DumpWriter.
    /// </summary>
    internal static class DumpComparerRegistry
    {
        internal static int ReservedState;

        static DumpComparerRegistry()
        {
            NamespaceNameDumpComparer.instance = new Lazy<IComparer<NamespaceName>>(static () => new NamespaceNameDumpComparer());
            QualifiedObjectReferenceDumpComparer.instance = new Lazy<IComparer<QualifiedObjectReference>>(static () => new QualifiedObjectReferenceDumpComparer());
            QualifiableObjectReferenceDumpComparer.instance = new Lazy<IComparer<QualifiableObjectReference>>(static () => new QualifiableObjectReferenceDumpComparer());
            ModuleRefDumpComparer.instance = new Lazy<IComparer<ModuleRef>>(static () => new ModuleRefDumpComparer());
            System.Threading.Volatile.Write(ref NamespaceNameDumpComparer.NamespaceNameInitFlag, 1);
            System.Threading.Volatile.Write(ref QualifiedObjectReferenceDumpComparer.QualifiedObjectReferenceInitFlag, 1);
            System.Threading.Volatile.Write(ref QualifiableObjectReferenceDumpComparer.QualifiableObjectReferenceInitFlag, 1);
            System.Threading.Volatile.Write(ref ModuleRefDumpComparer.ModuleRefInitFlag, 1);
        }

        /// <summary>Guid order of the module tie-break in QualifiedObjectReferenceDumpComparer.</summary>
        internal sealed class GuidOrderFirst : OptimizedClosures.FSharpFunc<Guid, Guid, int>
        {
            internal static readonly GuidOrderFirst Instance = new GuidOrderFirst();

            public override int Invoke(Guid x, Guid y) => x.CompareTo(y);
        }

        /// <summary>Guid order of the module tie-break in QualifiableObjectReferenceDumpComparer.</summary>
        internal sealed class GuidOrderSecond : OptimizedClosures.FSharpFunc<Guid, Guid, int>
        {
            internal static readonly GuidOrderSecond Instance = new GuidOrderSecond();

            public override int Invoke(Guid x, Guid y) => x.CompareTo(y);
        }

        /// <summary>Guid order of two module ids in ModuleRefDumpComparer.</summary>
        internal sealed class GuidOrderThird : OptimizedClosures.FSharpFunc<Guid, Guid, int>
        {
            internal static readonly GuidOrderThird Instance = new GuidOrderThird();

            public override int Invoke(Guid x, Guid y) => x.CompareTo(y);
        }

        /// <summary>Takes back the indent level DumpWriter.scope added.</summary>
        internal sealed class DisposableIndentScope : IDisposable
        {
            internal readonly DumpWriter writer;

            internal DisposableIndentScope(DumpWriter writer) => this.writer = writer;

            public void Dispose() => writer.indent(-1);
        }
    }
}
