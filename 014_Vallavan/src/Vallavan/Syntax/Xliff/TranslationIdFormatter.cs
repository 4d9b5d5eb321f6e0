using System;
using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

[CompilationMapping(SourceConstructFlags.Module)]
public static class TranslationIdFormatter
{
    /// <summary>Joins the nodes as an id, each as "Kind hash" or, unhashed, "Kind canonical name".</summary>
    public static string sourcesToString(ReadOnlySpan<TranslationNodeSourceId> nodes, bool hashed)
    {
        var sb = new StringBuilder();
        foreach (TranslationNodeSourceId node in nodes)
        {
            if (sb.Length > 0) sb.Append(" - ");
            sb.Append(hashed ? node.TranslationKey : node.DebugTranslationKey);
        }
        return sb.ToString();
    }
}
