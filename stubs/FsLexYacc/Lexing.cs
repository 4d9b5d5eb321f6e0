// Stand-in for the lexing half of the FsLexYacc runtime (FSharp.Text.Lexing: Position, LexBuffer),
// which no package registry serves. Only what part 015's lexer and parser call.
using Microsoft.FSharp.Core;

namespace FSharp.Text.Lexing
{
    /// <summary>A place in the source; pos_cnum is the absolute character offset.</summary>
    public readonly struct Position
    {
        public readonly int pos_cnum;

        public Position(int cnum)
        {
            pos_cnum = cnum;
        }
    }

    /// <summary>The store every lex buffer carries, whatever its character type.</summary>
    public abstract class LexBuffer
    {
        public IDictionary<string, object> BufferLocalStore { get; } = new Dictionary<string, object>();
    }

    /// <summary>
    /// A buffer over the whole input. The lexer marks a lexeme with StartLexeme / EndLexeme (or
    /// Advance); StartPos and EndPos are the lexeme's start and end offsets.
    /// </summary>
    public sealed class LexBuffer<T> : LexBuffer
    {
        private readonly T[] buffer;
        private int start;
        private int end;

        private LexBuffer(T[] input)
        {
            buffer = input;
        }

        public static LexBuffer<char> FromString(string text) => new LexBuffer<char>(text.ToCharArray());

        /// <summary>The whole input.</summary>
        public T[] Buffer => buffer;

        public Position StartPos => new Position(start);

        public Position EndPos => new Position(end);

        public int LexemeLength => end - start;

        public T LexemeChar(int i) => buffer[start + i];

        /// <summary>True once the lexeme end has reached the end of the input.</summary>
        public bool IsPastEndOfStream => end >= buffer.Length;

        /// <summary>Marks the lexeme as [start, end) of the input.</summary>
        public void SetLexeme(int startIndex, int endIndex)
        {
            start = startIndex;
            end = endIndex;
        }

        public static string LexemeString(LexBuffer<char> lexbuf) => new string(lexbuf.buffer, lexbuf.start, lexbuf.end - lexbuf.start);
    }
}
