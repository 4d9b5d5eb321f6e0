using System;

namespace Vallavan.Basis
{
    public sealed partial class Typex_ReadOnlySpanOfChar
    {
        /// <summary>
        /// The line holding position, from its start (<see cref="LineStartAt"/>) up to, not
        /// including, the next line break.
        /// </summary>
        public static ReadOnlySpan<char> LineAt(ReadOnlySpan<char> span, int position)
        {
            int start = LineStartAt(span, position);
            var rest = span.Slice(start);
            int end = rest.IndexOfAny('\r', '\n');
            return end == -1 ? rest : rest.Slice(0, end);
        }
    }
}
