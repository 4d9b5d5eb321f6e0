using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    internal static partial class PackageCacheAgents
    {
        /// <summary>Maps one inner failure of an aggregate wipe error to its outcome, by the same rules as the whole error.</summary>
        [Serializable]
        internal sealed class WipeOutcomeMapper : FSharpFunc<Exception, Vallavan.Workspace.PackageWipeOutcome>
        {
            internal static readonly WipeOutcomeMapper Instance = new WipeOutcomeMapper();

            public override Vallavan.Workspace.PackageWipeOutcome Invoke(Exception error) => ClassifyWipeException(error);
        }

        /// <summary>Accepts the outcomes that say why the wipe was held back (pins here or elsewhere, an extraction), not a plain failure.</summary>
        [Serializable]
        internal sealed class FailureOutcomeFilter : FSharpFunc<Vallavan.Workspace.PackageWipeOutcome, bool>
        {
            internal static readonly FailureOutcomeFilter Instance = new FailureOutcomeFilter();

            public override bool Invoke(Vallavan.Workspace.PackageWipeOutcome outcome) => !outcome.IsFailed && !outcome.IsRemoved;
        }
    }
}
