/*
 * Deserializes a JSON stream asynchronously into an immutable array of property metadata contexts,
 * using the default System.Text.Json options.
 */
using System.IO;
using System.Threading.Tasks;
using System.Collections.Immutable;
using System.Text.Json;

namespace Vallavan.Syntax;

public static class AlPropertyMetadataJsonParser
{
    public static Task<ImmutableArray<AlPropertyMetadataContext>> ParseAsync(Stream stream) =>
		JsonSerializer.DeserializeAsync<ImmutableArray<AlPropertyMetadataContext>>(stream).AsTask();
}
