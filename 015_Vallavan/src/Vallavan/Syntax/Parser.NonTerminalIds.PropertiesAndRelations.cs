/*
 * Exposes the Parser.nonTerminalId cases numbered 176 through 201, each through two members: a
 * static property that returns one stored instance, and an Is property that reports whether an
 * instance's Tag equals that case's number. Callers get a value from a static getter and later
 * classify it with the matching Is property. For that to work, the number in each getter's
 * CompilationMapping attribute must equal the number its Is property tests. The stored instances
 * are fields declared in other parts of this partial class. Every member here is hidden from
 * debugger variable windows and stepped over by the debugger.
 */
namespace Vallavan.Syntax {
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Reflection;
  using System;
  using System.Diagnostics;
  using System.Collections;
  using System.Runtime.CompilerServices;

  public static partial class Parser {
    public sealed partial class nonTerminalId : IEquatable<Parser.nonTerminalId>, IStructuralEquatable, IComparable<Parser.nonTerminalId>, IComparable, IStructuralComparable {
      /// <summary>
      /// True only when Tag is 176. The static getter for this case is declared in another part of
      /// the class, so the rule that the Is number matches the attribute number also holds across
      /// parts. An instance whose Tag is 177, such as one from NONTERM_ReferenceCommaListOrEmpty if
      /// its Tag matches its attribute, yields false here.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_ReferenceCommaList { get { return (this.Tag==176); } }
      /// <summary>
      /// Each read returns the same stored instance instead of building a new one. Repeated reads
      /// are therefore cheap, and two reads of this property give the same reference. The
      /// attribute's 177 lets F# reflection map this getter to union case 177, and
      /// IsNONTERM_ReferenceCommaListOrEmpty on the next line tests the same number.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_ReferenceCommaListOrEmpty { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 177)]get { return Parser.nonTerminalId._unique_NONTERM_ReferenceCommaListOrEmpty; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_ReferenceCommaListOrEmpty { get { return (this.Tag==177); } }
      /// <summary>
      /// Case numbers in these lines rise by one per case, from 176 to 201 without gaps. Nothing
      /// here ties an attribute number to its Is check, so changing one number means changing both
      /// by hand. Otherwise the Is property would answer for a different case.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_TypeDefinitions { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 178)]get { return Parser.nonTerminalId._unique_NONTERM_TypeDefinitions; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_TypeDefinitions { get { return (this.Tag==178); } }
      /// <summary>
      /// Worked pairing: this getter is marked 179 and IsNONTERM_Properties tests Tag==179. For an
      /// instance whose Tag is 179, IsNONTERM_Properties returns true, while IsNONTERM_PropertySeq,
      /// which tests 180, returns false. An instance has one Tag, so at most one Is property in
      /// this set is true for it.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_Properties { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 179)]get { return Parser.nonTerminalId._unique_NONTERM_Properties; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_Properties { get { return (this.Tag==179); } }
      /// <summary>
      /// Because the Is tests are mutually exclusive, a chain of them can stop at the first true
      /// one; the order of the checks changes only how many are evaluated, not the result.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_PropertySeq { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 180)]get { return Parser.nonTerminalId._unique_NONTERM_PropertySeq; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_PropertySeq { get { return (this.Tag==180); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_Property { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 181)]get { return Parser.nonTerminalId._unique_NONTERM_Property; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_Property { get { return (this.Tag==181); } }
      /// <summary>
      /// The Is properties read Tag on every call and keep no cached result. They give the right
      /// answer for any instance whose Tag reports its case number, whether or not it came from
      /// these getters.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_NonTypeProperty { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 182)]get { return Parser.nonTerminalId._unique_NONTERM_NonTypeProperty; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_NonTypeProperty { get { return (this.Tag==182); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_NonTypePropertySeq { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 183)]get { return Parser.nonTerminalId._unique_NONTERM_NonTypePropertySeq; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_NonTypePropertySeq { get { return (this.Tag==183); } }
      /// <summary>
      /// Single and sequence forms sit on adjacent numbers, 184 and 185 here and 182 and 183 above.
      /// Still, each Is test compares against one exact number, and nothing in these members
      /// depends on that adjacency.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_NonFileUploadActionProperty { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 184)]get { return Parser.nonTerminalId._unique_NONTERM_NonFileUploadActionProperty; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_NonFileUploadActionProperty { get { return (this.Tag==184); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_NonFileUploadActionPropertySeq { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 185)]get { return Parser.nonTerminalId._unique_NONTERM_NonFileUploadActionPropertySeq; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_NonFileUploadActionPropertySeq { get { return (this.Tag==185); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_NonTypeNonFileUploadActionProperty { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 186)]get { return Parser.nonTerminalId._unique_NONTERM_NonTypeNonFileUploadActionProperty; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_NonTypeNonFileUploadActionProperty { get { return (this.Tag==186); } }
      /// <summary>
      /// The CompilationMapping attribute is placed on the get accessor rather than on the
      /// property. DebuggerNonUserCode is applied to both, so stepping into a read of
      /// NONTERM_BooleanLiteral returns straight to the caller.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_BooleanLiteral { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 187)]get { return Parser.nonTerminalId._unique_NONTERM_BooleanLiteral; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_BooleanLiteral { get { return (this.Tag==187); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_OrderByExpressionCommaList { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 188)]get { return Parser.nonTerminalId._unique_NONTERM_OrderByExpressionCommaList; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_OrderByExpressionCommaList { get { return (this.Tag==188); } }
      /// <summary>
      /// The Is properties are instance members that read Tag, so calling one through a null
      /// reference throws NullReferenceException. Check for null first wherever a value may be
      /// absent.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_OrderByExpressionCommaListOrEmpty { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 189)]get { return Parser.nonTerminalId._unique_NONTERM_OrderByExpressionCommaListOrEmpty; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_OrderByExpressionCommaListOrEmpty { get { return (this.Tag==189); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_OrderByExpression { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 190)]get { return Parser.nonTerminalId._unique_NONTERM_OrderByExpression; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_OrderByExpression { get { return (this.Tag==190); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_ViewExpression { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 191)]get { return Parser.nonTerminalId._unique_NONTERM_ViewExpression; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_ViewExpression { get { return (this.Tag==191); } }
      /// <summary>
      /// NONTERM_Sorting at 192, NONTERM_OrderOpt at 193 and NONTERM_SortDirection at 194 follow
      /// the same getter-and-test pattern. The Tag each stored instance reports is set outside
      /// these lines, so the pairing depends on that value matching the attribute number.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_Sorting { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 192)]get { return Parser.nonTerminalId._unique_NONTERM_Sorting; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_Sorting { get { return (this.Tag==192); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_OrderOpt { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 193)]get { return Parser.nonTerminalId._unique_NONTERM_OrderOpt; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_OrderOpt { get { return (this.Tag==193); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_SortDirection { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 194)]get { return Parser.nonTerminalId._unique_NONTERM_SortDirection; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_SortDirection { get { return (this.Tag==194); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_DecimalPlaces { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 195)]get { return Parser.nonTerminalId._unique_NONTERM_DecimalPlaces; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_DecimalPlaces { get { return (this.Tag==195); } }
      /// <summary>
      /// IsNONTERM_LiteralPropertyValue (196) and IsNONTERM_LiteralPropertyValueCommaList (197) are
      /// separate cases. A value from one getter never satisfies the other's Is test, because each
      /// test compares against one number.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_LiteralPropertyValue { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 196)]get { return Parser.nonTerminalId._unique_NONTERM_LiteralPropertyValue; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_LiteralPropertyValue { get { return (this.Tag==196); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_LiteralPropertyValueCommaList { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 197)]get { return Parser.nonTerminalId._unique_NONTERM_LiteralPropertyValueCommaList; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_LiteralPropertyValueCommaList { get { return (this.Tag==197); } }
      /// <summary>
      /// NONTERM_Permissions at 198 and NONTERM_Permission at 199 differ by one letter in their
      /// names but are distinct cases. Use the Is property whose number matches the getter that
      /// produced the value.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_Permissions { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 198)]get { return Parser.nonTerminalId._unique_NONTERM_Permissions; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_Permissions { get { return (this.Tag==198); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_Permission { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 199)]get { return Parser.nonTerminalId._unique_NONTERM_Permission; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_Permission { get { return (this.Tag==199); } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_TableRelations { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 200)]get { return Parser.nonTerminalId._unique_NONTERM_TableRelations; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_TableRelations { get { return (this.Tag==200); } }
      /// <summary>
      /// NONTERM_TableRelation at 201 closes the range that begins with the test for 176. Its Is
      /// property, like every other here, returns false for every Tag except its own number.
      /// </summary>
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public static Parser.nonTerminalId NONTERM_TableRelation { [DebuggerNonUserCode][CompilationMapping(SourceConstructFlags.UnionCase, 201)]get { return Parser.nonTerminalId._unique_NONTERM_TableRelation; } }
      [DebuggerNonUserCode][DebuggerBrowsable(DebuggerBrowsableState.Never)]public bool IsNONTERM_TableRelation { get { return (this.Tag==201); } }
    }
  }
}
