/*
 * Provides, for the parser's tokenId kinds numbered 25 through 48, a static property that returns
 * the value held in a matching static _unique_ field and an instance Is property that tests
 * whether a value's Tag equals that number. Each kind therefore appears as a pair that must agree
 * on one integer: the number in the CompilationMapping attribute on the static getter and the
 * constant compared against Tag. Callers obtain a kind through the static property and later
 * classify it through the Is property, and the two halves stay consistent only while those numbers
 * match. The debugger attributes hide every member from variable windows and make the debugger
 * step over them.
 */
namespace Vallavan.Syntax {
  public static partial class Parser {
    public sealed partial class tokenId : global::System.IEquatable<global::Vallavan.Syntax.Parser.tokenId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Syntax.Parser.tokenId>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// DebuggerNonUserCode makes a debugger treat the member as non-user code, and
      /// DebuggerBrowsable with Never keeps it out of watch and locals windows. Every member below
      /// carries the same pair of attributes.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_ASSIGN {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 25)]
        get {
          // No new object is built here. The getter returns the static field, so repeated reads
          // yield the same reference as long as that field is not reassigned.
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_ASSIGN;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ASSIGN {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only when Tag is exactly 25. Any value for which IsTOKEN_T_NOTEQUAL is
          // true has Tag 26, so this property returns false for it.
          return this.Tag == 25;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_NOTEQUAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 26)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_NOTEQUAL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_NOTEQUAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Each Is property compares against a different constant, so at most one of them in this
          // part can be true for a given value. A value whose Tag lies outside 25 to 48 makes all
          // of them false.
          return this.Tag == 26;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_LE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 27)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_LE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_LE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Tag 27 is the only value that makes this true. A value for which IsTOKEN_T_GE is true
          // has Tag 28 and yields false here.
          return this.Tag == 27;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_GE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 28)]
        get {
          // The value comes straight from the static field with no branching, so this getter has
          // no side effects and may be read any number of times.
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_GE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_GE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Only the integer Tag is compared, not the reference. An instance with Tag 28 therefore
          // passes even if it is a different object from the one TOKEN_T_GE returns.
          return this.Tag == 28;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_DOT {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 29)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_DOT;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_DOT {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This returns true for Tag 29 and false for Tag 30. A value that IsTOKEN_T_DOTDOT
          // accepts is never also accepted here.
          return this.Tag == 29;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_DOTDOT {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 30)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_DOTDOT;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_DOTDOT {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is a single integer equality test. For a tokenId with Tag 30 it returns true, and
          // for every other Tag, including 29, it returns false.
          return this.Tag == 30;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_TEXTEXPRESSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 31)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_TEXTEXPRESSION;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_TEXTEXPRESSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 31. Any value accepted by one of the other PROPERTYTYPE Is
          // properties has a different Tag and yields false here.
          return this.Tag == 31;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_TABLEVIEW {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 32)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_TABLEVIEW;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_TABLEVIEW {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // The comparison uses 32 and nothing else. A tokenId with Tag 33, which
          // IsTOKEN_T_PROPERTYTYPE_TABLERELATION accepts, gives false here.
          return this.Tag == 32;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_TABLERELATION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 33)]
        get {
          // The getter returns the static field as is, so every reader of
          // TOKEN_T_PROPERTYTYPE_TABLERELATION shares that one stored value.
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_TABLERELATION;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_TABLERELATION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 33, the number carried by the attribute on
          // TOKEN_T_PROPERTYTYPE_TABLERELATION.
          return this.Tag == 33;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_TABLEFILTER {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 34)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_TABLEFILTER;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_TABLEFILTER {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 34. For example, a value with Tag 35 is rejected here and
          // accepted by IsTOKEN_T_PROPERTYTYPE_STYLEEXPRESSION.
          return this.Tag == 34;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_STYLEEXPRESSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 35)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_STYLEEXPRESSION;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_STYLEEXPRESSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is a plain Tag test against 35 that reads no other state of the instance.
          return this.Tag == 35;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_STRINGLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 36)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_STRINGLITERAL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_STRINGLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This returns true only for Tag 36 and false for the neighbouring 35 and 37.
          return this.Tag == 36;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_REFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 37)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_REFERENCE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_REFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Only Tag 37 passes. A value for which IsTOKEN_T_PROPERTYTYPE_MEMBERREFERENCE or
          // IsTOKEN_T_PROPERTYTYPE_OBJECTREFERENCE is true has Tag 44 or 42 and is rejected.
          return this.Tag == 37;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_PERMISSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 38)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_PERMISSION;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_PERMISSION {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 38. The test reads Tag alone, so it gives the same answer
          // for any instance carrying that number.
          return this.Tag == 38;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_PAGEFIELDREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 39)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_PAGEFIELDREFERENCE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_PAGEFIELDREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 39 and false for every other value, including those with Tag
          // 37, 42 or 44.
          return this.Tag == 39;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_ORDERBY {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 40)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_ORDERBY;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_ORDERBY {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Only Tag 40 makes this true. A tokenId with Tag 41 is left to
          // IsTOKEN_T_PROPERTYTYPE_OPTIONVALUES.
          return this.Tag == 40;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_OPTIONVALUES {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 41)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_OPTIONVALUES;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_OPTIONVALUES {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 41, with no other condition checked.
          return this.Tag == 41;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_OBJECTREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 42)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_OBJECTREFERENCE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_OBJECTREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 42. Values for which IsTOKEN_T_PROPERTYTYPE_REFERENCE or
          // IsTOKEN_T_PROPERTYTYPE_MEMBERREFERENCE is true carry 37 or 44 and are rejected.
          return this.Tag == 42;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_MULTILANGUAGE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 43)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_MULTILANGUAGE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_MULTILANGUAGE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 43. A value outside the range 25 to 48 is rejected here, as
          // it is by every Is property in this part.
          return this.Tag == 43;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_MEMBERREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 44)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_MEMBERREFERENCE;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_MEMBERREFERENCE {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 44, which distinguishes it from the separate kinds numbered
          // 37 and 42.
          return this.Tag == 44;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_LITERALORENUMLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 45)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_LITERALORENUMLITERAL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_LITERALORENUMLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 45. A value for which IsTOKEN_T_PROPERTYTYPE_LITERAL is true
          // has Tag 46 and yields false here, even though both names contain LITERAL.
          return this.Tag == 45;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_LITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 46)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_LITERAL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_LITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // Only Tag 46 passes. A value with Tag 45 is not counted as a match, because the test
          // checks a single number and does not look at names.
          return this.Tag == 46;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_LABELORENUMLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 47)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_LABELORENUMLITERAL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_LABELORENUMLITERAL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 47. A tokenId with Tag 48 is rejected here and accepted by
          // IsTOKEN_T_PROPERTYTYPE_LABEL.
          return this.Tag == 47;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROPERTYTYPE_LABEL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 48)]
        get {
          return global::Vallavan.Syntax.Parser.tokenId._unique_TOKEN_T_PROPERTYTYPE_LABEL;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_PROPERTYTYPE_LABEL {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          // This is true only for Tag 48. Taken together, the Is properties in this part cover
          // each number from 25 to 48 exactly once.
          return this.Tag == 48;
        }
      }
    }
  }
}
