using System.Text.Json.Serialization;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        public static partial class Serialization
        {
            /// <summary>
            /// An OData list of extensions, as the automation API's extensions URL returns it.
            /// </summary>
            public sealed class ODataBody
            {
                [JsonPropertyName("value")]
                public SerALExtension[] value { get; set; }
            }
        }
    }
}
