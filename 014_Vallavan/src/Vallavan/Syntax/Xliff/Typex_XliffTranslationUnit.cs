using Microsoft.FSharp.Core;

namespace Vallavan.Syntax.Xliff;

[CompilationMapping(SourceConstructFlags.Module)]
public static class Typex_XliffTranslationUnit
{
    /// <summary>
    /// The developer's note on the unit (the note from "Developer", the comment written beside the
    /// translatable text in the source); None when the unit has none.
    /// </summary>
    public static FSharpValueOption<string> Note(this XliffTranslationUnit unit)
    {
        foreach (var note in unit.Notes)
        {
            if (note.From.IsSome && note.From.Value == "Developer" && !string.IsNullOrEmpty(note.Text))
                return FSharpValueOption<string>.NewValueSome(note.Text);
        }
        return FSharpValueOption<string>.ValueNone;
    }
}
