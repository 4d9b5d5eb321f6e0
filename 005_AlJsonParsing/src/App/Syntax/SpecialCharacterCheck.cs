using System;
using Microsoft.FSharp.Core;

namespace SymbolParsing
{
    internal static partial class ParserClosures
    {
        /// <summary>
        /// Whether a character of a Code property value keeps the value from being read as a quoted
        /// AL literal (a single quote inside it); such values are kept as plain text.
        /// </summary>
        [Serializable]
        internal sealed class SpecialCharacterCheck : FSharpFunc<char, bool>
        {
            internal static readonly SpecialCharacterCheck Instance = new SpecialCharacterCheck();

            public override bool Invoke(char c) => c == '\'';
        }
    }
}
