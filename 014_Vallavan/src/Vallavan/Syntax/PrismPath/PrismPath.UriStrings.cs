using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Microsoft.FSharp.Collections;

namespace Vallavan.Syntax.PrismPath;

public readonly partial struct PrismPathStep
{
    /// <summary>
    /// Same kind and equal value (names compare ignoring case, as the value's hash does).
    /// </summary>
    public bool Equals(PrismPathStep other) =>
        kind == other.kind
        && (ReferenceEquals(StepValue, other.StepValue)
            || (StepValue is not null && ((IEquatable<PrismPathStepValue>)StepValue).Equals(other.StepValue)));

    /// <summary>
    /// "kind/value" as in a prism URI: the kind's URI name and the percent-encoded name or the
    /// index. The canonical form writes names in lower-case invariant, since names compare
    /// ignoring case.
    /// </summary>
    internal void AppendUri(StringBuilder sb, bool canonical)
    {
        sb.Append(Typex_PrismPathStepKind.GetName(kind));
        sb.Append('/');
        switch (StepValue)
        {
            case PrismPathStepValue.Name n:
                sb.Append(Uri.EscapeDataString(canonical ? n.name.ToLowerInvariant() : n.name));
                break;
            case PrismPathStepValue.Index i:
                sb.Append(i.index.ToString(CultureInfo.InvariantCulture));
                break;
        }
    }
}

public readonly partial struct PrismPath
{
    /// <summary>
    /// The prism URI of this path, <c>prism:kind/value(/kind/value)*</c>, which
    /// PrismPathModule.parseUriString reads back. The canonical form drops the implicit first
    /// overload step and writes names in lower case, so two equal paths give the same canonical
    /// string.
    /// </summary>
    public string ToUriString(bool canonical)
    {
        var path = canonical ? PrismPathModule.withoutFirstOverload(this) : this;
        var sb = new StringBuilder("prism:");
        bool first = true;
        for (var list = path.steps; list.TailOrNull is FSharpList<PrismPathStep> rest; list = rest)
        {
            if (!first) sb.Append('/');
            list.HeadOrDefault.AppendUri(sb, canonical);
            first = false;
        }
        return sb.ToString();
    }

    /// <summary>
    /// The steps for people: each as its kind and value (<c>codeunit "Sales-Post" / procedure "Run" / overload @2</c>).
    /// </summary>
    public string PrettyPrint()
    {
        var parts = new List<string>();
        for (var list = steps; list is not null && list.TailOrNull is FSharpList<PrismPathStep> rest; list = rest)
        {
            var step = list.HeadOrDefault;
            parts.Add(Typex_PrismPathStepKind.GetName(step.Kind) + " " + (step.Value?.DebuggerDisplay ?? "null"));
        }
        return string.Join(" / ", parts);
    }
}
