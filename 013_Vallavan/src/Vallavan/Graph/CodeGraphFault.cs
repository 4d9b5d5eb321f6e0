/*
 * Throws an InvalidOperationException while a reference is translated to the code graph when its
 * target has tag 1 and its last identifier matches objectName, ignoring case.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System;

namespace Vallavan.Graph;

static class CodeGraphFault
{
    // for troubleshooting
    internal static FSharpOption<String> objectName { get; } = null;

    internal static void raiseFor(ObjectReference reference)
    {
        // While objectName is null, raiseFor returns without inspecting the reference.
        if (objectName is not null) {
            var target = reference.Reference;
            if (target.Tag == 1 && String.Equals(target.qname.Identifiers[^1].Name ?? String.Empty, objectName.Value ?? String.Empty, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"Translating {reference.Type} {reference.Reference.DebuggerDisplay} to the code graph failed.");
        }
    }
}
