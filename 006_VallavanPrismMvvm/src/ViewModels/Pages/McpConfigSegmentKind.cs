/*
 * Segment kinds that classify pieces of MCP config text, from whitespace to variables.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public enum McpConfigSegmentKind
{
    Whitespace,
    NewLine,
    Bracket,
    Punctuation,
    EnvelopeKey,
    ServerKey,
    PropertyName,
    StringValue,
    Variable
}
