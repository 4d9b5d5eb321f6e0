namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.Collections;
using Microsoft.FSharp.Core;

public static partial class SymbolMcpData
{
    /// <summary>
    /// The rest of the Request ordering after queryRegex: a positive queryRegex comparison stands;
    /// on a tie the fields follow in declaration order, each through <paramref name="comp"/>.
    /// </summary>
    internal static int CompareFieldsAfterQueryWith(IComparer comp, Request @this, Request other, int result, Unit unitVar)
    {
        if (result != 0) return result;
        object[] mine = RequestFieldsAfterQuery(@this), theirs = RequestFieldsAfterQuery(other);
        for (int i = 0; i < mine.Length && result == 0; i++)
            result = LanguagePrimitives.GenericComparisonWithComparer(comp, mine[i], theirs[i]);
        return result;
    }

    /// <summary>The rest of the Request ordering, with the generic comparer.</summary>
    internal static int CompareFieldsAfterQuery(Request @this, Request other, int result, Unit unitVar) =>
        CompareFieldsAfterQueryWith(LanguagePrimitives.GenericComparer, @this, other, result, unitVar);

    /// <summary>Equality of the fields after queryRegex and kinds, through <paramref name="comp"/>.</summary>
    internal static bool FieldsAfterKindsEqualWith(Request @this, Request other, IEqualityComparer comp, Unit unitVar)
    {
        object[] mine = RequestFieldsAfterQuery(@this), theirs = RequestFieldsAfterQuery(other);
        for (int i = 1; i < mine.Length; i++)
            if (!LanguagePrimitives.GenericEqualityWithComparer(comp, mine[i], theirs[i])) return false;
        return true;
    }

    /// <summary>Equality of every Request field, with F# equivalence-relation semantics.</summary>
    internal static bool RequestEqualsER(Request @this, Request other, Unit unitVar) =>
        LanguagePrimitives.GenericEqualityER(@this.queryRegex, other.queryRegex)
        && LanguagePrimitives.GenericEqualityER(@this.kinds, other.kinds)
        && FieldsAfterKindsEqualWith(@this, other, LanguagePrimitives.GenericEqualityERComparer, unitVar);

    /// <summary>The Request fields after queryRegex, in declaration order (kinds first).</summary>
    static object[] RequestFieldsAfterQuery(Request r) =>
        new object[] { r.kinds, r.eventRole, r.namespaceName, r.moduleIds, r.moduleOrigins, r.objectsRegex, r.includeFilePaths, r.level, r.paging };
}
