using System;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Vallavan.Prism.Reporting
{
    /// <summary>
    /// The code graph a report needs before it can run (ReportKind.RequiresGraph): a specialized
    /// graph service at the given detail.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class GraphKind
    {
        internal GraphKind()
        {
        }

        public int Tag => 0;

        public static GraphKind NewSpecializedGraphService(CodeGraphDetail item) => new SpecializedGraphService(item);

        public bool IsSpecializedGraphService => Tag == 0;

        [Serializable]
        public sealed class SpecializedGraphService : GraphKind
        {
            internal readonly CodeGraphDetail item;

            internal SpecializedGraphService(CodeGraphDetail item) => this.item = item;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public CodeGraphDetail Item => item;
        }
    }
}
