/*
 * Supplies the parser's rich error handler as an F# option and converts token tags to integers,
 * mapping out-of-range tags to zero.
 */
using FSharp.Text.Parsing;
using Microsoft.FSharp.Core;


namespace Vallavan.Syntax {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Parser {

    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpOption<FSharpFunc<ParseErrorContext<tok>, a>> parse_error_rich<tok, a>() {
            // Always returns Some, wrapping the shared handler instance.
            return FSharpOption<FSharpFunc<ParseErrorContext<tok>, a>>.Some(Parser.ParseErrorHandlers<tok, a>.Instance);
    }
    public static int tagOfToken(Parser.token t) { 
      int tag = t.Tag;
      // Tags 0 through 215 pass through unchanged; any other tag, such as 300, yields 0.
      if (tag >= 0 && tag <= 215) {
        return tag;
      }
      return 0;
    }
  }
}
