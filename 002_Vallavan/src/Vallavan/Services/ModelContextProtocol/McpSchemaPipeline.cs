/*
 * Chooses how a tool's JSON schema is rewritten from an optional signature that holds two optional
 * types. A known second type selects McpSchemaTransform.transformOutputWithType, and every other
 * case falls back to McpSchemaTransform.transform.
 */
using System.Text.Json;

namespace Vallavan.Services.ModelContextProtocol
{

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class McpSchemaPipeline
    {

        internal static global::System.Text.Json.JsonElement TransformWithSignature(global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::System.Type>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Type>>> signature, global::System.Text.Json.JsonElement schema)
        {
            System.Text.Json.JsonElement result;
            // An F# None option is represented as null, so this test separates None from Some.
            if (signature != null)
            {
                global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::System.Type>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Type>>> knownSignature;
                knownSignature = signature;
                // Only the second type is checked here. A signature that carries just a first type
                // takes the plain transform path.
                if (knownSignature.Value.Item2 != null)
                {
                    global::System.Type outputType;
                    outputType = knownSignature.Value.Item2.Value;
                    result = global::Vallavan.Services.ModelContextProtocol.McpSchemaTransform.transformOutputWithType(outputType, schema);
                }
                else
                    result = global::Vallavan.Services.ModelContextProtocol.McpSchemaTransform.transform(schema);
            }
            else
                result = global::Vallavan.Services.ModelContextProtocol.McpSchemaTransform.transform(schema);
            return result;
        }
    }
}
