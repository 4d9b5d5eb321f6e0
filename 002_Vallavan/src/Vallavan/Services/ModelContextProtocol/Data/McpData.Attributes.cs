namespace Vallavan.Services.ModelContextProtocol.Data
{
    public static partial class McpData
    {
        /// <summary>
        /// Marks a field that carries a Prism Path URI; the tool schemas describe such fields as
        /// Prism Paths (McpSchemaTransform).
        /// </summary>
        [global::System.Serializable]
        [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Parameter)]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public sealed class PrismPathUriAttribute : global::System.Attribute
        {
        }

        /// <summary>
        /// The least number of items a list field takes; the tool schemas state it as minItems
        /// (McpSchemaTransform).
        /// </summary>
        [global::System.Serializable]
        [global::System.AttributeUsage(global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Parameter)]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public sealed class MinItemsAttribute : global::System.Attribute
        {
            internal int count;

            public MinItemsAttribute(int count)
            {
                this.count = count;
            }
        }
    }
}
