using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.Formatting {
    /// <summary>
    /// Immutable set of brushes and the font for showing code and JSON; every value is fixed at
    /// construction.
    /// </summary>
    public sealed class FormatResources(
        Brush accentBrush,
        Brush mutedBrush,
        Brush varNameBrush,
        Brush stringBrush,
        Brush jsonKeyBrush,
        Brush jsonStringBrush,
        Brush jsonNumberBrush,
        Brush jsonKeywordBrush,
        Brush jsonBracketBrush,
        Brush jsonPunctuationBrush,
        IReadOnlyList<Brush> jsonBracketPairBrushes,
        FontFamily codeFontFamily
        ) {
        /// <summary>
        /// Values are held as passed; nothing here checks them for null.
        /// </summary>
        public Brush AccentBrush { get; } = accentBrush;
        public Brush MutedBrush { get; } = mutedBrush;
        public Brush VarNameBrush { get; } = varNameBrush;
        public Brush StringBrush { get; } = stringBrush;

        /// <summary>
        /// JSON object keys
        /// </summary>
        public Brush JsonKeyBrush { get; } = jsonKeyBrush;

        /// <summary>
        /// JSON values of type <see langword="string"/>.
        /// </summary>
        public Brush JsonStringBrush { get; } = jsonStringBrush;

        /// <summary>
        /// JSON values of type <see langword="number"/>.
        /// </summary>
        public Brush JsonNumberBrush { get; } = jsonNumberBrush;

        /// <summary>
        /// JSON values of type <see langword="true"/>, <see langword="false"/>, or <see langword="null"/>.
        /// </summary>
        public Brush JsonKeywordBrush { get; } = jsonKeywordBrush;

        /// <summary>
        /// Brush for <c>{ }</c> and <c>[ ]</c>.
        /// </summary>
        public Brush JsonBracketBrush { get; } = jsonBracketBrush;

        /// <summary>
        /// <c>: </c> and <c>,</c>
        /// </summary>
        public Brush JsonPunctuationBrush { get; } = jsonPunctuationBrush;
        /// <summary>
        /// Brushes for bracket pairs; no nesting rule is applied here, and the list is held as
        /// given with no check on its length.
        /// </summary>
        public IReadOnlyList<Brush> JsonBracketPairBrushes { get; } = jsonBracketPairBrushes;
        /// <summary>
        /// Font for code and JSON text.
        /// </summary>
        public FontFamily CodeFontFamily { get; } = codeFontFamily;
    }
}
