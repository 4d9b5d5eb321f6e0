/*
 * Exposes a run of the parser's tokenId union cases, numbered 98 through 123, each as a static
 * property that returns a stored tokenId instance instead of building a new one. Beside each case
 * sits an instance property IsTOKEN_..., which answers whether a given tokenId is that case by
 * comparing its integer Tag with the case's number. Each number appears twice per case: once in
 * the CompilationMappingAttribute on the static getter, and once as the literal in the matching Is
 * test. The two must agree. The debugger attributes change only how tools show and step through
 * these members, not what they return.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    public sealed partial class tokenId : global::System.IEquatable<global::Vallavan.Syntax.Parser.tokenId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Syntax.Parser.tokenId>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Static accessor for case 98. Each call reads _unique_TOKEN_T_SORTING, so callers that get
      /// the case here share the stored object rather than each allocating a tokenId.
      /// DebuggerBrowsable Never keeps the property out of debugger variable windows.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_SORTING
      {
        // The UnionCase flag with 98 tells F# reflection and F# code that this getter stands for a
        // union case, and gives its sequence number. It is the same 98 that IsTOKEN_T_SORTING
        // compares Tag against.
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 98)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_SORTING;
        }
      }

      /// <summary>
      /// Instance test for case 98: true exactly when Tag equals 98. For example, a tokenId whose
      /// Tag is 99 gives false here and true in IsTOKEN_T_SEPARATOR. The getter reads this, so
      /// calling it through a null reference throws NullReferenceException.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_SORTING
      {
        // DebuggerNonUserCode on the accessor lets a debugger with Just My Code enabled step over
        // this getter rather than into it.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 98;
        }
      }

      /// <summary>
      /// Case 99 is one past TOKEN_T_SORTING. The case numbers in this run rise by one per case
      /// while the names run in descending alphabetical order, from SORTING down to NOT.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_SEPARATOR
      {
        // Keep 99 here equal to the literal in IsTOKEN_T_SEPARATOR. If the two drifted apart, the
        // Is test would check for a different case than the one this getter is mapped to.
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 99)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_SEPARATOR;
        }
      }

      /// <summary>
      /// True only when Tag is 99. Each Is test in this run compares against a different literal,
      /// so a single Tag value can make at most one of them true.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_SEPARATOR
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 99;
        }
      }

      /// <summary>
      /// Case 100 returns the value held in _unique_TOKEN_T_SCHEMA. The getter has no branch or
      /// null check, so it passes on whatever that field holds.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_SCHEMA
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 100)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_SCHEMA;
        }
      }

      /// <summary>
      /// Tag == 100 decides the result. With a Tag of 101 this returns false and
      /// IsTOKEN_T_REQUESTPAGE returns true.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_SCHEMA
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 100;
        }
      }

      /// <summary>
      /// Case 101. The accessor takes no input, so every caller gets the same stored value and no
      /// per-use data can be attached through it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_REQUESTPAGE
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 101)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_REQUESTPAGE;
        }
      }

      /// <summary>
      /// Checks Tag against 101 only. It says nothing about the neighbouring REPORTEXTENSION and
      /// REPORT cases.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_REQUESTPAGE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 101;
        }
      }

      /// <summary>
      /// Case 102 sits directly before TOKEN_T_REPORT at 103. The two names share a prefix, but
      /// they are distinct cases with distinct numbers and distinct stored fields.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_REPORTEXTENSION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 102)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_REPORTEXTENSION;
        }
      }

      /// <summary>
      /// True for Tag 102 and false for 103, so a REPORT token is not taken for REPORTEXTENSION
      /// even though one name contains the other.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_REPORTEXTENSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 102;
        }
      }

      /// <summary>
      /// Case 103. The number in this attribute must stay unique among all the cases, because the
      /// Is tests tell cases apart by number alone.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_REPORT
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 103)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_REPORT;
        }
      }

      /// <summary>
      /// Tag 103 gives true. The check reads Tag once and does no comparison of the case name as
      /// text.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_REPORT
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 103;
        }
      }

      /// <summary>
      /// Case 104 and case 105 (TOKEN_T_REPEAT) are another prefix pair. Their order follows the
      /// descending name order, so the longer name REPEATER gets the smaller number.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_REPEATER
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 104)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_REPEATER;
        }
      }

      /// <summary>
      /// Worked check: a tokenId with Tag 104 gives true here and false in IsTOKEN_T_REPEAT, which
      /// needs 105.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_REPEATER
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 104;
        }
      }

      /// <summary>
      /// Case 105 is read from _unique_TOKEN_T_REPEAT. Each case in this run reads a field named
      /// _unique_ followed by the case name.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_REPEAT
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 105)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_REPEAT;
        }
      }

      /// <summary>
      /// Returns Tag == 105. Renaming the case would leave this literal as it is, because the test
      /// depends on the number, not the name.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_REPEAT
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 105;
        }
      }

      /// <summary>
      /// Case 106. The attribute argument here and the literal in IsTOKEN_T_RENDERING are the only
      /// two places in this run where 106 appears.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_RENDERING
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 106)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_RENDERING;
        }
      }

      /// <summary>
      /// Checks Tag against 106. The property has only a getter, so no caller can change which case
      /// a tokenId is through it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_RENDERING
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 106;
        }
      }

      /// <summary>
      /// Case 107. The getter only reads a field, so it allocates nothing and has no side effect,
      /// and repeated calls each cost one field read.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_RECORD
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 107)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_RECORD;
        }
      }

      /// <summary>
      /// A Tag of 107 gives true. Any other Tag, including the adjacent 106 and 108, gives false.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_RECORD
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 107;
        }
      }

      /// <summary>
      /// Case 108. DebuggerNonUserCode on both the property and its getter marks the whole member
      /// as non-user code for the debugger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_QUERY
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 108)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_QUERY;
        }
      }

      /// <summary>
      /// Tag 108 check. The result is a plain bool worked out on each read and not cached.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_QUERY
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 108;
        }
      }

      /// <summary>
      /// Case 109. The static property is public, so code outside Parser can reach this case as
      /// Parser.tokenId.TOKEN_T_PROTECTED.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROTECTED
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 109)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PROTECTED;
        }
      }

      /// <summary>
      /// Tag 109 gives true. As an instance member it is reached on an existing value, as
      /// token.IsTOKEN_T_PROTECTED, unlike the static case accessor above it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PROTECTED
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 109;
        }
      }

      /// <summary>
      /// Case 110 comes before TOKEN_T_PROFILE at 111, again numbering the EXTENSION form of a name
      /// one before its base name, as with REPORTEXTENSION and REPORT.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROFILEEXTENSION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 110)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PROFILEEXTENSION;
        }
      }

      /// <summary>
      /// Tag 110 check. A PROFILE token with Tag 111 fails it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PROFILEEXTENSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 110;
        }
      }

      /// <summary>
      /// Case 111. The getter's type is tokenId, the enclosing type itself, so the case value can
      /// be passed anywhere a tokenId is expected.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROFILE
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 111)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PROFILE;
        }
      }

      /// <summary>
      /// Returns Tag == 111 and nothing else. It looks at no other data the value may hold.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PROFILE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 111;
        }
      }

      /// <summary>
      /// Case 112, the number the mapping attribute gives this getter and the one its Is test
      /// matches.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PROCEDURE
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 112)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PROCEDURE;
        }
      }

      /// <summary>
      /// Tag 112 gives true. For Tag 113, the PERMISSIONSETEXTENSION case, it gives false.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PROCEDURE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 112;
        }
      }

      /// <summary>
      /// Case 113 and case 114 form the third EXTENSION pair in this run, with the extension form
      /// numbered first.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PERMISSIONSETEXTENSION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 113)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PERMISSIONSETEXTENSION;
        }
      }

      /// <summary>
      /// Matches only Tag 113, so it stays false for a plain PERMISSIONSET token with Tag 114.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PERMISSIONSETEXTENSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 113;
        }
      }

      /// <summary>
      /// Case 114. It reads _unique_TOKEN_T_PERMISSIONSET and not the EXTENSION field just above,
      /// so the pair resolves to separate stored values.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PERMISSIONSET
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 114)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PERMISSIONSET;
        }
      }

      /// <summary>
      /// Tag 114 check. It is the last of the three PERMISSIONSET-related numbers, 113 and 114,
      /// tested in this run.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PERMISSIONSET
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 114;
        }
      }

      /// <summary>
      /// Case 115. Like every case getter here, it has no parameters and no setter, so the case set
      /// is fixed by these declarations.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PART
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 115)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PART;
        }
      }

      /// <summary>
      /// True when Tag is 115. A PAGE token, at 118, does not match, even though PART and PAGE
      /// share the leading letters.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PART
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 115;
        }
      }

      /// <summary>
      /// Case 116 opens the three PAGE-prefixed cases, numbered 116, 117 and 118 in descending name
      /// order: PAGEEXTENSION, PAGECUSTOMIZATION, PAGE.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PAGEEXTENSION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 116)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PAGEEXTENSION;
        }
      }

      /// <summary>
      /// Tag 116 check. For a PAGECUSTOMIZATION token with Tag 117 it returns false.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PAGEEXTENSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 116;
        }
      }

      /// <summary>
      /// Case 117 sits between PAGEEXTENSION and PAGE, so its number is one above the first and one
      /// below the second.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PAGECUSTOMIZATION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 117)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PAGECUSTOMIZATION;
        }
      }

      /// <summary>
      /// Matches Tag 117 only. Worked example: Tags 116, 117 and 118 give false, true and false
      /// here.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PAGECUSTOMIZATION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 117;
        }
      }

      /// <summary>
      /// Case 118 is the base PAGE name, numbered after both of its longer PAGE-prefixed relatives.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_PAGE
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 118)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_PAGE;
        }
      }

      /// <summary>
      /// True for Tag 118. Comparing one integer keeps this test independent of how the
      /// PAGE-prefixed names overlap.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_PAGE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 118;
        }
      }

      /// <summary>
      /// Case 119 comes before TOKEN_T_OR at 120, since ORDER sorts after OR in descending order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_ORDER
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 119)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_ORDER;
        }
      }

      /// <summary>
      /// Tag 119 check. An OR token with Tag 120 fails it, so ORDER and OR stay separate despite
      /// the shared prefix.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_ORDER
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 119;
        }
      }

      /// <summary>
      /// Case 120. Its number, one above ORDER, is also the literal that IsTOKEN_T_OR tests.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_OR
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 120)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_OR;
        }
      }

      /// <summary>
      /// Returns Tag == 120. Worked example: Tag 119 gives false here and true in IsTOKEN_T_ORDER.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_OR
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 120;
        }
      }

      /// <summary>
      /// Case 121 returns the value stored in _unique_TOKEN_T_OPTION and does no other work.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_OPTION
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 121)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_OPTION;
        }
      }

      /// <summary>
      /// Tag 121 check. The adjacent OF case, at 122, gives false.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_OPTION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 121;
        }
      }

      /// <summary>
      /// Case 122 is the next to last number in this run and is read from _unique_TOKEN_T_OF.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_OF
      {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 122)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return _unique_TOKEN_T_OF;
        }
      }

      /// <summary>
      /// True only for Tag 122. The literal must move together with the attribute number on
      /// TOKEN_T_OF if that number ever changes.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool IsTOKEN_T_OF
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          return this.Tag == 122;
        }
      }

      /// <summary>
      /// Case 123, the highest number in this run and the last name in its descending order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static global::Vallavan.Syntax.Parser.tokenId TOKEN_T_NOT
      {
        // The UnionCase mapping gives this getter sequence number 123, one above TOKEN_T_OF,
        // continuing the step of one from 98 at TOKEN_T_SORTING.
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 123)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // Returns the stored instance for case 123 unchanged, in the same way as every other
          // case getter above.
          return _unique_TOKEN_T_NOT;
        }
      }
    }
  }
}
