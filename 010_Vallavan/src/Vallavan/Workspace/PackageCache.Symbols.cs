using System;
using System.Text.Json;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    internal sealed partial class SymbolObjectWriter
    {
        /// <summary>
        /// Writes one object's symbols to its own file under the global scope, named after the
        /// object when the name is a valid file name (numbered on repeats) and after the progress
        /// index otherwise; structures other than objects are skipped.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(SymbolStructure symbol)
        {
            if (symbol is not SymbolStructure.Object objectSymbol)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            SymbolReferenceObject symObj = objectSymbol.Item;
            string name = symObj.Element.ValueKind == JsonValueKind.Object
                && symObj.Element.TryGetProperty("Name", out JsonElement nameElement)
                && nameElement.ValueKind == JsonValueKind.String
                    ? nameElement.GetString()
                    : null;
            string fileName = name != null && IsValidSymbolName(name)
                ? MakeUniqueSymbolFileName(usedNames, symObj.ObjectType.ToString(), name)
                : BuildSymbolFileName(progressIndex, null);
            FilePath objectPath = globalScope.Combine(new[] { fileName });
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ObjectFileWriter(localFileProvider, progress, jsonWriterOptions, progressIndex, symObj, objectPath));
        }
    }

    /// <summary>
    /// Writes one object as a symbol reference document of its own: the object under its type's
    /// key, inside its namespace when it has one, so the symbol parser reads it back as it reads
    /// SymbolReference.json.
    /// </summary>
    internal static void writeSymbolReferenceObject(Utf8JsonWriter writer, SymbolReferenceObject symObj)
    {
        string typeKey = null;
        foreach (string candidate in JsonSymbolStructureParser.ObjectTypeNames)
        {
            if (Typex_Json_Al.ParseObjectType(candidate.AsSpan()).Value.Equals(symObj.ObjectType))
            {
                typeKey = candidate;
                break;
            }
        }
        writer.WriteStartObject();
        if (symObj.Namespace.IsValueSome)
        {
            writer.WriteStartArray("Namespaces");
            writer.WriteStartObject();
            writer.WriteString("Name", symObj.Namespace.Item.ToString());
        }
        writer.WriteStartArray(typeKey ?? symObj.ObjectType.ToString());
        symObj.Element.WriteTo(writer);
        writer.WriteEndArray();
        if (symObj.Namespace.IsValueSome)
        {
            writer.WriteEndObject();
            writer.WriteEndArray();
        }
        writer.WriteEndObject();
    }
}
