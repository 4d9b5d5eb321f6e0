/*
 * Reads JSON from a Utf8JsonReader into a tree of elements, each carrying its place in the text as
 * inclusive UTF-16 start and stop indexes. readElement recurses through objects and arrays. Every
 * element, name and scalar asks one shared CharIndexer to turn byte offsets into character
 * indexes. The indexer only walks forward, so offsets must be asked in document order, and the
 * recursion does ask them in that order.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Text.Json;

namespace Vallavan.Basis
{
    internal static partial class PositionedJson
    {
        internal sealed partial class RecyclableManagerFactory
        {
            /// <summary>
            /// Each call makes a new manager.
            /// </summary>
            public override Microsoft.IO.RecyclableMemoryStreamManager Invoke(Microsoft.FSharp.Core.Unit unitVar) => new Microsoft.IO.RecyclableMemoryStreamManager();
        }

        /// <summary>
        /// Turns byte offsets of the UTF-8 text into character (UTF-16) indexes; offsets must be
        /// asked in increasing order.
        /// </summary>
        internal ref struct CharIndexer
        {
            private readonly ReadOnlySpan<byte> text;
            private int byteOffset;
            private int charIndex;

            internal CharIndexer(ReadOnlySpan<byte> text)
            {
                this.text = text;
                byteOffset = 0;
                charIndex = 0;
            }

            internal int At(long offset)
            {
                // An offset at or below the bytes already walked returns the current index
                // unchanged.
                for (; byteOffset < offset; byteOffset++)
                {
                    byte b = text[byteOffset];
                    // A lead byte starts a character; four-byte sequences take two UTF-16 units.
                    if ((b & 0xC0) != 0x80) charIndex += b >= 0xF0 ? 2 : 1;
                }
                return charIndex;
            }
        }

        /// <summary>The position of the current token's text: a string without its quotes.</summary>
        private static JsonPosition tokenPosition(ref Utf8JsonReader reader, ref CharIndexer positions)
        {
            bool quoted = reader.TokenType is JsonTokenType.String or JsonTokenType.PropertyName;
            // Skips the opening quote of strings and property names, so the position covers only
            // the raw, still-escaped contents.
            long start = reader.TokenStartIndex + (quoted ? 1 : 0);
            long length = reader.HasValueSequence ? reader.ValueSequence.Length : reader.ValueSpan.Length;
            int startIndex = positions.At(start);
            // The stop is inclusive: it is the index just past the token, less one. In ASCII text,
            // a string "ab" with its quote at byte 10 spans 11 to 12.
            int stopIndex = positions.At(start + length) - 1;
            return new JsonPosition(startIndex, stopIndex);
        }

        /// <summary>Reads the element at the reader's current token, leaving the reader on its last token.</summary>
        internal static JsonPositionedElement readElement(ref Utf8JsonReader reader, ref CharIndexer positions)
        {
            switch (reader.TokenType)
            {
                case JsonTokenType.StartObject:
                {
                    int start = positions.At(reader.TokenStartIndex);
                    var properties = ImmutableArray.CreateBuilder<JsonPositionedProperty>();
                    while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
                    {
                        var name = new JsonPositionedName(reader.GetString(), tokenPosition(ref reader, ref positions));
                        // Moves from the name onto its value. The recursive call leaves the reader
                        // on that value's last token, so the loop's next Read reaches the next
                        // name or the closing brace.
                        reader.Read();
                        properties.Add(new JsonPositionedProperty(name, readElement(ref reader, ref positions)));
                    }
                    // The loop ends on the first token that isn't a property name, normally
                    // EndObject. The object's span runs from its opening brace to that token.
                    return new JsonPositionedElement.Object(properties.ToImmutable(), new JsonPosition(start, positions.At(reader.TokenStartIndex)));
                }
                case JsonTokenType.StartArray:
                {
                    int start = positions.At(reader.TokenStartIndex);
                    var items = ImmutableArray.CreateBuilder<JsonPositionedElement>();
                    while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                    {
                        items.Add(readElement(ref reader, ref positions));
                    }
                    return new JsonPositionedElement.Array(items.ToImmutable(), new JsonPosition(start, positions.At(reader.TokenStartIndex)));
                }
                case JsonTokenType.String:
                    return new JsonPositionedElement.String(new JsonPositionedValue<string>(reader.GetString(), tokenPosition(ref reader, ref positions)));
                case JsonTokenType.Number:
                {
                    var position = tokenPosition(ref reader, ref positions);
                    // A number that doesn't fit an int, such as 1.5 or 3000000000, keeps its text
                    // unparsed.
                    return reader.TryGetInt32(out int value)
                        ? new JsonPositionedElement.Int(new JsonPositionedValue<int>(value, position))
                        : new JsonPositionedElement.Number(new JsonPositionedValue<string>(System.Text.Encoding.UTF8.GetString(reader.ValueSpan), position));
                }
                case JsonTokenType.True:
                case JsonTokenType.False:
                    return new JsonPositionedElement.Bool(new JsonPositionedValue<bool>(reader.GetBoolean(), tokenPosition(ref reader, ref positions)));
                case JsonTokenType.Null:
                    return new JsonPositionedElement.Null(tokenPosition(ref reader, ref positions));
                default:
                    // A token that cannot start a value, such as an end marker where a value is
                    // expected, stops reading with a JsonException that names the token and its
                    // byte offset.
                    throw new JsonException(string.Format(CultureInfo.InvariantCulture, "Unexpected JSON token {0} at byte {1}.", reader.TokenType, reader.TokenStartIndex));
            }
        }
    }
}
