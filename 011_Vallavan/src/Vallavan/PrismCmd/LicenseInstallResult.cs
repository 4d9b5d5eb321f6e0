using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// The outcome of `license install`: the status lines to print, the rejection message for
    /// stderr (None when the key was accepted) and the exit code.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LicenseInstallResult
    {
        public LicenseInstallResult(FSharpList<string> lines, FSharpOption<string> rejectionMessage, PrismCmdExit exit)
        {
            Lines = lines;
            RejectionMessage = rejectionMessage;
            Exit = exit;
        }

        public FSharpList<string> Lines { get; }

        public FSharpOption<string> RejectionMessage { get; }

        public PrismCmdExit Exit { get; }
    }
}
