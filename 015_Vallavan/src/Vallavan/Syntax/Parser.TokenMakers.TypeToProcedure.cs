/*
 * Builds keyword tokens and tests which keyword a token is, for the tags 78 through 112. Each
 * static New method wraps the given text in that keyword's case object and returns it as the base
 * token type. Its paired Is property answers whether a token's Tag equals that same number.
 * Callers build tokens through the factories and later branch on the Is properties, so the two
 * sides agree only while each factory's CompilationMapping number matches the number its test
 * compares. FSharp.Core supplies that attribute: with the UnionCase flag it marks each factory as
 * the constructor of the union case at the given index. As the tags climb, the keyword names
 * descend alphabetically, and a longer form such as an EXTENSION variant comes before its bare
 * keyword.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

public static partial class Parser {
  public partial class token : global::System.IEquatable<Parser.token>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Parser.token>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Hidden from the debugger's variable view, so a watch on a token does not list one
    /// true-or-false entry per keyword.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_UNTIL
    {
      // The getter carries its own DebuggerNonUserCode mark, so stepping through a tag test does
      // not stop inside it.
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Tag 78 belongs to T_UNTIL; each keyword owns one tag, so no two Is properties in this
        // type may compare against the same number.
        return this.Tag == 78;
      }
    }

    /// <summary>
    /// The number in CompilationMapping must match the Tag value the paired Is property tests (79
    /// here, checked as Tag == 79 below); renumbering one side without the other makes the factory
    /// build a token its own test rejects.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 79)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TYPE(string item)
    {
      // The text passed in is kept on the token as given; nothing here checks it, so null, empty
      // or mixed-case text passes through unchanged.
      return new Parser.token.T_TYPE(item);
    }

    /// <summary>
    /// A T_TRUE token, tagged 80, fails this test even though the two keywords sit side by side.
    /// The compare is exact equality, not a range.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TYPE
    {
      // Stepping over this getter means a debugger session moving through the grammar's keyword
      // checks does not land on this single compare.
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // A T_TYPE token always reports true here, because its factory above is the one tagged 79.
        return this.Tag == 79;
      }
    }

    /// <summary>
    /// Tags run one after another in this file, from 78 for T_UNTIL to 112 for T_PROCEDURE, with
    /// each factory paired to the test that follows it.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 80)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TRUE(string item)
    {
      // Tag 80 here is the same number the IsT_TRUE test below compares against.
      return new Parser.token.T_TRUE(item);
    }

    /// <summary>
    /// IsT_TRUE gives the same answer for any text the token holds. Two T_TRUE tokens built from
    /// different strings both report true, because only the tag takes part.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TRUE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Testing the tag is a single integer compare, so the grammar can ask which keyword a
        // token is without a type check or a cast.
        return this.Tag == 80;
      }
    }

    /// <summary>
    /// NewT_TRIGGER stores the given text in a T_TRIGGER object and returns it as the base token,
    /// which the attribute ties to union case 81.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 81)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TRIGGER(string item)
    {
      // No cache is used here. Each call allocates a new object, so two tokens built from the same
      // text are separate instances.
      return new Parser.token.T_TRIGGER(item);
    }

    /// <summary>
    /// With NewT_TRIGGER the tag is 81, so this gives true. A T_TO token at 82 gives 82 == 81,
    /// which is false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TRIGGER
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 81;
      }
    }

    /// <summary>
    /// T_TO takes tag 82, right between T_TRIGGER at 81 and T_THEN at 83; inserting a keyword here
    /// means moving every tag after it.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 82)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TO(string item)
    {
      // This factory builds a ToToken, a class name that does not follow the T_ naming the other
      // factories use. Identify the result through IsT_TO or tag 82, not by its class name.
      return new Parser.token.ToToken(item);
    }

    /// <summary>
    /// IsT_TO is the test to pair with NewT_TO, since the object that factory returns is the
    /// ToToken class.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TO
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // Compares only the tag, never the text, so a T_TO token answers true whatever text it
        // holds.
        return this.Tag == 82;
      }
    }

    /// <summary>
    /// NewT_THEN is case 83, one above T_TO. It has the same one-argument shape as every factory
    /// here, so moving a keyword to another number changes its tag but not how callers write the
    /// call.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 83)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_THEN(string item)
    {
      return new Parser.token.T_THEN(item);
    }

    /// <summary>
    /// IsT_THEN lets the grammar pick the THEN branch with one integer compare. A token from any
    /// other factory in this file gives false, because every factory owns a distinct number.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_THEN
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 83;
      }
    }

    /// <summary>
    /// Keywords that share a prefix still get their own tags: T_TEXTELEMENT is 84, T_TEXTCONST 85
    /// and T_TEXTATTRIBUTE 86.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 84)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TEXTELEMENT(string item)
    {
      // Returns a T_TEXTELEMENT wrapping the text. The longest TEXT name gets the lowest of the
      // three TEXT tags, 84, following the descending name order.
      return new Parser.token.T_TEXTELEMENT(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TEXTELEMENT
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        // A T_TEXTCONST token reaching this line gives 85 == 84, which is false. So each TEXT
        // keyword must be asked for by its own property.
        return this.Tag == 84;
      }
    }

    /// <summary>
    /// NewT_TEXTCONST is case 85 and builds a T_TEXTCONST around the given text.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 85)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TEXTCONST(string item)
    {
      return new Parser.token.T_TEXTCONST(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TEXTCONST
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 85;
      }
    }

    /// <summary>
    /// NewT_TEXTATTRIBUTE closes the TEXT group at 86. The next tag, 87, starts the TEST names, so
    /// the three TEXT kinds occupy exactly 84 to 86.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 86)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TEXTATTRIBUTE(string item)
    {
      return new Parser.token.T_TEXTATTRIBUTE(item);
    }

    /// <summary>
    /// Code that wants any of the three TEXT keywords has to combine IsT_TEXTELEMENT, IsT_TEXTCONST
    /// and this property. No single test here covers the group.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TEXTATTRIBUTE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 86;
      }
    }

    /// <summary>
    /// T_TESTREQUESTPAGE (87) and T_REQUESTPAGE (101) are separate kinds; a test for one is false
    /// for the other.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 87)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TESTREQUESTPAGE(string item)
    {
      // Builds the T_TESTREQUESTPAGE case at 87. The shorter T_TESTPAGE follows at 88, in keeping
      // with the longer-name-first order.
      return new Parser.token.T_TESTREQUESTPAGE(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TESTREQUESTPAGE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 87;
      }
    }

    /// <summary>
    /// NewT_TESTPAGE is case 88. A test page token is neither a T_TESTREQUESTPAGE nor a
    /// T_REQUESTPAGE, since its tag matches neither 87 nor 101.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 88)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TESTPAGE(string item)
    {
      return new Parser.token.T_TESTPAGE(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TESTPAGE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 88;
      }
    }

    /// <summary>
    /// NewT_TEMPORARY is case 89, the last name before the TABLE group that starts at 90.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 89)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TEMPORARY(string item)
    {
      return new Parser.token.T_TEMPORARY(item);
    }

    /// <summary>
    /// IsT_TEMPORARY is one equality against 89. Tokens of every other case, whatever number they
    /// carry, fall through to false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TEMPORARY
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 89;
      }
    }

    /// <summary>
    /// T_TABLEEXTENSION at 90, T_TABLEELEMENT at 91, T_TABLEDATA at 92 and T_TABLE at 93 are four
    /// kinds, and none of their tests matches another's token.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 90)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TABLEEXTENSION(string item)
    {
      // Wraps the text in a T_TABLEEXTENSION. As the longest TABLE name, it holds the lowest of
      // that group's tags, 90.
      return new Parser.token.T_TABLEEXTENSION(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TABLEEXTENSION
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 90;
      }
    }

    /// <summary>
    /// For example, NewT_TABLEELEMENT yields a token whose IsT_TABLEELEMENT is true because 91 ==
    /// 91. Its IsT_TABLE is false because 91 differs from 93.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 91)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TABLEELEMENT(string item)
    {
      return new Parser.token.T_TABLEELEMENT(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TABLEELEMENT
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 91;
      }
    }

    /// <summary>
    /// NewT_TABLEDATA is case 92 and builds a T_TABLEDATA around the given text.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 92)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TABLEDATA(string item)
    {
      return new Parser.token.T_TABLEDATA(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TABLEDATA
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 92;
      }
    }

    /// <summary>
    /// NewT_TABLE, the bare keyword of its group, comes last at 93, because the shortest name sorts
    /// lowest in the descending order used here.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 93)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_TABLE(string item)
    {
      return new Parser.token.T_TABLE(item);
    }

    /// <summary>
    /// IsT_TABLE tests only for 93. Code that wants any TABLE-family keyword must check the tags 90
    /// to 93 itself.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_TABLE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 93;
      }
    }

    /// <summary>
    /// T_SYSTEMPART (94), T_SYSTEMACTION (95) and T_SYSTEM (96) are told apart by tag alone.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 94)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SYSTEMPART(string item)
    {
      // NewT_SYSTEMPART is case 94, the first of the SYSTEM group, and builds a T_SYSTEMPART
      // around the text.
      return new Parser.token.T_SYSTEMPART(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SYSTEMPART
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 94;
      }
    }

    /// <summary>
    /// NewT_SYSTEMACTION is case 95. Its test below is false for a T_SYSTEM token, which is tagged
    /// 96.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 95)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SYSTEMACTION(string item)
    {
      return new Parser.token.T_SYSTEMACTION(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SYSTEMACTION
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 95;
      }
    }

    /// <summary>
    /// NewT_SYSTEM closes the SYSTEM group at 96, so here too the bare word comes after its longer
    /// forms.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 96)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SYSTEM(string item)
    {
      return new Parser.token.T_SYSTEM(item);
    }

    /// <summary>
    /// IsT_SYSTEM compares against 96 only. Tokens from NewT_SYSTEMPART or NewT_SYSTEMACTION are
    /// false here, even though their names start with the same word.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SYSTEM
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 96;
      }
    }

    /// <summary>
    /// NewT_SUM is case 97. No other name in this file starts with SUM, so no neighbouring case
    /// shares its prefix.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 97)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SUM(string item)
    {
      return new Parser.token.T_SUM(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SUM
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 97;
      }
    }

    /// <summary>
    /// NewT_SORTING is case 98 and builds a T_SORTING around the given text.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 98)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SORTING(string item)
    {
      return new Parser.token.T_SORTING(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SORTING
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 98;
      }
    }

    /// <summary>
    /// NewT_SEPARATOR is case 99, the last two-digit tag. The numbering carries straight on to 100
    /// for T_SCHEMA with no gap.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 99)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SEPARATOR(string item)
    {
      return new Parser.token.T_SEPARATOR(item);
    }

    /// <summary>
    /// IsT_SEPARATOR holds for 99 alone. A T_SORTING at 98 or a T_SCHEMA at 100 gives false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SEPARATOR
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 99;
      }
    }

    /// <summary>
    /// Tag 100 is an ordinary keyword number like the rest.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 100)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_SCHEMA(string item)
    {
      return new Parser.token.T_SCHEMA(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_SCHEMA
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 100;
      }
    }

    /// <summary>
    /// NewT_REQUESTPAGE is case 101. It shares only a suffix with T_TESTREQUESTPAGE, and the
    /// descending name order places the two kinds 14 tags apart.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 101)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_REQUESTPAGE(string item)
    {
      return new Parser.token.T_REQUESTPAGE(item);
    }

    /// <summary>
    /// A token tested here answers true only if it came from NewT_REQUESTPAGE. A test request page
    /// token at 87 answers false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_REQUESTPAGE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 101;
      }
    }

    /// <summary>
    /// T_REPORTEXTENSION is 102 and T_REPORT is 103; a report extension token never passes
    /// IsT_REPORT.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 102)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_REPORTEXTENSION(string item)
    {
      // Builds a T_REPORTEXTENSION. As with TABLE and PROFILE, the extension form takes the lower
      // tag and the bare keyword takes the next one.
      return new Parser.token.T_REPORTEXTENSION(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_REPORTEXTENSION
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 102;
      }
    }

    /// <summary>
    /// NewT_REPORT is case 103. It is followed by T_REPEATER at 104, since REPORT sorts after
    /// REPEATER in the descending order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 103)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_REPORT(string item)
    {
      return new Parser.token.T_REPORT(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_REPORT
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 103;
      }
    }

    /// <summary>
    /// NewT_REPEATER is case 104, one below T_REPEAT, because the longer name comes first as in the
    /// TABLE and SYSTEM groups.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 104)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_REPEATER(string item)
    {
      return new Parser.token.T_REPEATER(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_REPEATER
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 104;
      }
    }

    /// <summary>
    /// T_REPEATER (104) and T_REPEAT (105) differ only by tag.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 105)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_REPEAT(string item)
    {
      // For example, a token from here gives 105 == 105 for IsT_REPEAT, and 105 == 104, which is
      // false, for IsT_REPEATER.
      return new Parser.token.T_REPEAT(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_REPEAT
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 105;
      }
    }

    /// <summary>
    /// NewT_RENDERING is case 106 and builds a T_RENDERING around the text.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 106)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_RENDERING(string item)
    {
      return new Parser.token.T_RENDERING(item);
    }

    /// <summary>
    /// IsT_RENDERING is true for tag 106 and false for the neighbouring T_REPEAT at 105 and
    /// T_RECORD at 107.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_RENDERING
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 106;
      }
    }

    /// <summary>
    /// NewT_RECORD is case 107 and builds a T_RECORD around the text.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 107)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_RECORD(string item)
    {
      return new Parser.token.T_RECORD(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_RECORD
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 107;
      }
    }

    /// <summary>
    /// NewT_QUERY is case 108. It is the only Q name here and comes after RECORD in the descending
    /// order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 108)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_QUERY(string item)
    {
      return new Parser.token.T_QUERY(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_QUERY
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 108;
      }
    }

    /// <summary>
    /// NewT_PROTECTED is case 109, the first of the PRO names that run up to T_PROCEDURE at 112.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 109)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_PROTECTED(string item)
    {
      return new Parser.token.T_PROTECTED(item);
    }

    /// <summary>
    /// IsT_PROTECTED checks for 109. A T_PROFILE or T_PROCEDURE token fails it, since the PRO names
    /// share a prefix but not a tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_PROTECTED
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 109;
      }
    }

    /// <summary>
    /// T_PROFILEEXTENSION is 110 and T_PROFILE is 111, following the same pairing as the table and
    /// report entries.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 110)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_PROFILEEXTENSION(string item)
    {
      // Builds a T_PROFILEEXTENSION at case 110. Like the other extension forms, it takes the tag
      // just below its bare keyword.
      return new Parser.token.T_PROFILEEXTENSION(item);
    }

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_PROFILEEXTENSION
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 110;
      }
    }

    /// <summary>
    /// NewT_PROFILE is case 111, one above its extension and one below T_PROCEDURE.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 111)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_PROFILE(string item)
    {
      return new Parser.token.T_PROFILE(item);
    }

    /// <summary>
    /// IsT_PROFILE checks 111 only, so a T_PROFILEEXTENSION at 110 and a T_PROCEDURE at 112 both
    /// give false.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool IsT_PROFILE
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.Tag == 111;
      }
    }

    /// <summary>
    /// T_PROCEDURE carries tag 112, the highest number in this file; its Is test is not part of
    /// this file.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 112)]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static Parser.token NewT_PROCEDURE(string item)
    {
      // Like every factory here, it returns the base token type, so callers see one type and tell
      // the keywords apart through Tag or the Is properties.
      return new Parser.token.T_PROCEDURE(item);
    }
  }
}
