namespace Vallavan.Basis {
    using System.Runtime.CompilerServices;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Text.Json.Serialization;

    /// <summary>
    /// JSON Utilities
    /// </summary>
    public class JsonUtil {
        /// <summary>
        /// Assertion that the reader is on the correct token type.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="tokenType"></param>
        public static void AssertTokenType(ref Utf8JsonReader reader, JsonTokenType tokenType) {
            // The exception message names only the expected type, not the actual one.
            if (reader.TokenType != tokenType) {
                throw new JsonParseException(
                    ref reader,
                    $"Expected token of type '{tokenType}'");
            }
        }

        /// <summary>
        /// Read because we are totally expecting a token to exist.
        /// </summary>
        /// <param name="reader"></param>
        public static void ReadRequire(ref Utf8JsonReader reader) {
            // Read returns false at the end of the input, or when a partial buffer runs out before
            // a whole token arrives. Both cases throw here.
            if (!reader.Read()) {
                throw new JsonParseException(
                    ref reader,
                    $"Nothing to read");
            }
        }
    }
}
