/*
 * Defines part of the Parser's token kind type. For each keyword case from TOKEN_T_DATASET down to
 * TOKEN_T_ADDLAST, a static property returns the object held in a matching _unique_ field. A
 * paired IsX property reports whether an instance's Tag equals that case's number. The
 * CompilationMapping attribute on each static property marks it as an F# union case with an index,
 * and that index equals the number the paired IsX property tests, so the two must change together.
 * The cases here use the numbers 174 to 199 in one unbroken run, and the declared equality and
 * ordering interfaces make tokenId values comparable.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using System.Collections;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    public sealed partial class tokenId : IEquatable<tokenId>, IStructuralEquatable, IComparable<tokenId>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// IsTOKEN_T_DESCENDING tests Tag against 174. That is one below the 175 used by
      /// TOKEN_T_DATASET, so the numbers in this file rise by one per case as the keyword names run
      /// down the alphabet.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_DESCENDING { [DebuggerNonUserCode] get { return this.Tag == 174; } }
      /// <summary>
      /// Both debugger attributes hide these members from variable windows and make the debugger
      /// step over them, without changing behaviour. The getter returns the stored
      /// _unique_TOKEN_T_DATASET object rather than building one, so every read yields whatever
      /// that field holds.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_DATASET { [CompilationMapping(SourceConstructFlags.UnionCase, 175)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_DATASET; } }
      /// <summary>
      /// True only when Tag is exactly 175, so an instance of any other case gives false. Calling
      /// it through a null reference throws, since it reads Tag through this.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_DATASET { [DebuggerNonUserCode] get { return this.Tag == 175; } }
      /// <summary>
      /// The attribute's second argument, 176, is the union case index that FSharp.Core reflection
      /// sees for this property, and it must equal the number IsTOKEN_T_DATAITEM checks.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_DATAITEM { [CompilationMapping(SourceConstructFlags.UnionCase, 176)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_DATAITEM; } }
      /// <summary>
      /// As a worked case, TOKEN_T_DATAITEM.IsTOKEN_T_DATAITEM compares 176 with 176 and yields
      /// true, while TOKEN_T_DATASET.IsTOKEN_T_DATAITEM compares 175 with 176 and yields false.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_DATAITEM { [DebuggerNonUserCode] get { return this.Tag == 176; } }
      /// <summary>
      /// Index 177; editing it alone would leave the attribute out of step with the 177 that
      /// IsTOKEN_T_CUSTOMIZES checks.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CUSTOMIZES { [CompilationMapping(SourceConstructFlags.UnionCase, 177)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CUSTOMIZES; } }
      /// <summary>
      /// Tag test against 177, the same number carried by the CompilationMapping on
      /// TOKEN_T_CUSTOMIZES.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CUSTOMIZES { [DebuggerNonUserCode] get { return this.Tag == 177; } }
      /// <summary>
      /// Returns the _unique_TOKEN_T_CUSTOMACTION field's object, and reading it does nothing else.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CUSTOMACTION { [CompilationMapping(SourceConstructFlags.UnionCase, 178)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CUSTOMACTION; } }
      /// <summary>
      /// 178 sits between CUSTOMIZES at 177 and CUEGROUP at 179. Inserting a case here would shift
      /// every later number, so each attribute and Is check after it would need the same shift.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CUSTOMACTION { [DebuggerNonUserCode] get { return this.Tag == 178; } }
      /// <summary>
      /// Marks this property as the union case with index 179.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CUEGROUP { [CompilationMapping(SourceConstructFlags.UnionCase, 179)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CUEGROUP; } }
      /// <summary>
      /// Compares Tag with 179 and reads no other state of the instance.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CUEGROUP { [DebuggerNonUserCode] get { return this.Tag == 179; } }
      /// <summary>
      /// TOKEN_T_COUNT carries index 180, one past CUEGROUP.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_COUNT { [CompilationMapping(SourceConstructFlags.UnionCase, 180)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_COUNT; } }
      /// <summary>
      /// True for Tag 180 only; for example, TOKEN_T_CONTROLADDIN with 181 gives false here.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_COUNT { [DebuggerNonUserCode] get { return this.Tag == 180; } }
      /// <summary>
      /// Returns _unique_TOKEN_T_CONTROLADDIN under index 181.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CONTROLADDIN { [CompilationMapping(SourceConstructFlags.UnionCase, 181)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CONTROLADDIN; } }
      /// <summary>
      /// Checks 181, matching the attribute on TOKEN_T_CONTROLADDIN.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CONTROLADDIN { [DebuggerNonUserCode] get { return this.Tag == 181; } }
      /// <summary>
      /// TOKEN_T_CONST uses index 182.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CONST { [CompilationMapping(SourceConstructFlags.UnionCase, 182)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CONST; } }
      /// <summary>
      /// True for Tag 182; TOKEN_T_COLUMN, whose number is 183, gives false.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CONST { [DebuggerNonUserCode] get { return this.Tag == 182; } }
      /// <summary>
      /// Index 183 for TOKEN_T_COLUMN.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_COLUMN { [CompilationMapping(SourceConstructFlags.UnionCase, 183)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_COLUMN; } }
      /// <summary>
      /// Tag must equal 183 for a true result.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_COLUMN { [DebuggerNonUserCode] get { return this.Tag == 183; } }
      /// <summary>
      /// TOKEN_T_CODEUNIT carries index 184.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CODEUNIT { [CompilationMapping(SourceConstructFlags.UnionCase, 184)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CODEUNIT; } }
      /// <summary>
      /// Checks 184, matching TOKEN_T_CODEUNIT's attribute.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CODEUNIT { [DebuggerNonUserCode] get { return this.Tag == 184; } }
      /// <summary>
      /// TOKEN_T_CHARTPART uses index 185.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CHARTPART { [CompilationMapping(SourceConstructFlags.UnionCase, 185)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CHARTPART; } }
      /// <summary>
      /// True only for Tag 185.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CHARTPART { [DebuggerNonUserCode] get { return this.Tag == 185; } }
      /// <summary>
      /// Index 186 for TOKEN_T_CASE.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_CASE { [CompilationMapping(SourceConstructFlags.UnionCase, 186)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_CASE; } }
      /// <summary>
      /// Tag test against 186.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_CASE { [DebuggerNonUserCode] get { return this.Tag == 186; } }
      /// <summary>
      /// TOKEN_T_BREAK uses index 187.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_BREAK { [CompilationMapping(SourceConstructFlags.UnionCase, 187)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_BREAK; } }
      /// <summary>
      /// True only for Tag 187.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_BREAK { [DebuggerNonUserCode] get { return this.Tag == 187; } }
      /// <summary>
      /// Index 188 for TOKEN_T_BEGIN.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_BEGIN { [CompilationMapping(SourceConstructFlags.UnionCase, 188)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_BEGIN; } }
      /// <summary>
      /// Checks 188, matching TOKEN_T_BEGIN's attribute.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_BEGIN { [DebuggerNonUserCode] get { return this.Tag == 188; } }
      /// <summary>
      /// TOKEN_T_AVERAGE carries index 189.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_AVERAGE { [CompilationMapping(SourceConstructFlags.UnionCase, 189)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_AVERAGE; } }
      /// <summary>
      /// True only for Tag 189.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_AVERAGE { [DebuggerNonUserCode] get { return this.Tag == 189; } }
      /// <summary>
      /// Index 190 for TOKEN_T_ASSERTERROR.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ASSERTERROR { [CompilationMapping(SourceConstructFlags.UnionCase, 190)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ASSERTERROR; } }
      /// <summary>
      /// Tag test against 190.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ASSERTERROR { [DebuggerNonUserCode] get { return this.Tag == 190; } }
      /// <summary>
      /// TOKEN_T_ASSEMBLY uses index 191.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ASSEMBLY { [CompilationMapping(SourceConstructFlags.UnionCase, 191)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ASSEMBLY; } }
      /// <summary>
      /// True only for Tag 191.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ASSEMBLY { [DebuggerNonUserCode] get { return this.Tag == 191; } }
      /// <summary>
      /// Index 192 for TOKEN_T_ASCENDING, the partner in name of DESCENDING at 174.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ASCENDING { [CompilationMapping(SourceConstructFlags.UnionCase, 192)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ASCENDING; } }
      /// <summary>
      /// Checks 192, so a DESCENDING instance with Tag 174 gives false.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ASCENDING { [DebuggerNonUserCode] get { return this.Tag == 192; } }
      /// <summary>
      /// TOKEN_T_AS uses index 193. Though its name sorts before ASCENDING, it follows it in this
      /// run because ASCENDING is the longer word.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_AS { [CompilationMapping(SourceConstructFlags.UnionCase, 193)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_AS; } }
      /// <summary>
      /// True only for Tag 193.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_AS { [DebuggerNonUserCode] get { return this.Tag == 193; } }
      /// <summary>
      /// Index 194 for TOKEN_T_ARRAY.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ARRAY { [CompilationMapping(SourceConstructFlags.UnionCase, 194)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ARRAY; } }
      /// <summary>
      /// Tag test against 194.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ARRAY { [DebuggerNonUserCode] get { return this.Tag == 194; } }
      /// <summary>
      /// TOKEN_T_AREA uses index 195.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_AREA { [CompilationMapping(SourceConstructFlags.UnionCase, 195)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_AREA; } }
      /// <summary>
      /// True only for Tag 195.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_AREA { [DebuggerNonUserCode] get { return this.Tag == 195; } }
      /// <summary>
      /// Index 196 for TOKEN_T_AND.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_AND { [CompilationMapping(SourceConstructFlags.UnionCase, 196)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_AND; } }
      /// <summary>
      /// Checks 196, matching TOKEN_T_AND's attribute.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_AND { [DebuggerNonUserCode] get { return this.Tag == 196; } }
      /// <summary>
      /// TOKEN_T_ANALYSISVIEWS uses index 197, one below the singular ANALYSISVIEW at 198.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ANALYSISVIEWS { [CompilationMapping(SourceConstructFlags.UnionCase, 197)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ANALYSISVIEWS; } }
      /// <summary>
      /// True only for Tag 197, so an ANALYSISVIEW instance with 198 gives false.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ANALYSISVIEWS { [DebuggerNonUserCode] get { return this.Tag == 197; } }
      /// <summary>
      /// Index 198 for TOKEN_T_ANALYSISVIEW.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ANALYSISVIEW { [CompilationMapping(SourceConstructFlags.UnionCase, 198)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ANALYSISVIEW; } }
      /// <summary>
      /// Tag test against 198.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ANALYSISVIEW { [DebuggerNonUserCode] get { return this.Tag == 198; } }
      /// <summary>
      /// TOKEN_T_ADDLAST carries index 199, the highest number used in this run.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static tokenId TOKEN_T_ADDLAST { [CompilationMapping(SourceConstructFlags.UnionCase, 199)] [DebuggerNonUserCode]get { return tokenId._unique_TOKEN_T_ADDLAST; } }
      /// <summary>
      /// True only for Tag 199; every other case tested here uses a lower number, from 174 up to
      /// 198.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsTOKEN_T_ADDLAST { [DebuggerNonUserCode] get { return this.Tag == 199; } }
    }
  }
}
