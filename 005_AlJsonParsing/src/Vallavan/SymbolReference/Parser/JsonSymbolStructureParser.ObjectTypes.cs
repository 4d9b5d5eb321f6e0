using System.Collections.Generic;

namespace Vallavan.SymbolReference.Parser;

public static partial class JsonSymbolStructureParser
{
    /// <summary>The keys under which a symbol reference document lists its objects, one per object type.</summary>
    internal static IEnumerable<string> objectTypes => Typex_Json_Al.ObjectTypeKeys;
}
