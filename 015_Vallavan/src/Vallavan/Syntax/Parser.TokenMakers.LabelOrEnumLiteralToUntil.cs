/*
 * Builds and tests the token union cases numbered 47 through 78, each of which carries one string.
 * Each case has a static New method that wraps the given string in the matching nested case class
 * and returns it as the base token type. Cases 47 through 77 also get an Is property that compares
 * the instance's Tag with the case number. The factory and its tester share that number: the
 * factory's CompilationMapping attribute records it, and the property tests Tag against it, so the
 * pair for T_WITH both use 68. None of these members keeps state, and they can be called in any
 * order.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    public partial class token : global::System.IEquatable<token>, global::System.Collections.IStructuralEquatable, global::System.IComparable<token>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// The UnionCase flag with index 47 marks this factory as the constructor of case 47. That
      /// index must stay equal to the number IsT_PROPERTYTYPE_LABELORENUMLITERAL compares Tag
      /// against, or the two would refer to different cases.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 47)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_LABELORENUMLITERAL
      (
        string item
      )
      {
        // The cast to string converts nothing because item is already a string, so whatever is
        // passed, null included, reaches the nested constructor as is. No check or lookup happens
        // first.
        return new token.T_PROPERTYTYPE_LABELORENUMLITERAL((string)item);
      }
      /// <summary>
      /// DebuggerBrowsable Never keeps this property out of debugger variable views, so inspecting
      /// a token does not list one Boolean for every case.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_LABELORENUMLITERAL
      {
        // DebuggerNonUserCode lets a debugger step over this getter as non-user code.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // Returns true only when Tag equals 47, the index on the matching factory. A token whose
          // Tag is any other value, such as 48, returns false, so at most one Is property is true
          // for a given Tag.
          return this.Tag == 47;
        }
      }
      /// <summary>
      /// The case indices in this file rise by one from 47 to 78, and each Is property repeats the
      /// index of the factory just above it. Renumbering one case means changing both places.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 48)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_LABEL
      (
        string item
      )
      {
        // Each call uses new, so two calls with equal strings return two distinct objects. Any
        // equality between them comes from the IEquatable and IStructuralEquatable members the
        // type declares, not from sharing one instance.
        return new token.T_PROPERTYTYPE_LABEL((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_LABEL
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 48. A token whose Tag is 47 returns false here even though the case
          // names share a prefix, because the test looks at the number and never at the name or
          // string.
          return this.Tag == 48;
        }
      }
      /// <summary>
      /// Index 49 pairs this factory with IsT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS below.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 49)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS
      (
        string item
      )
      {
        // The result is typed as the base token, so a caller holding it sees only the union type.
        // The Is properties and Tag are how this file lets the caller tell the case back.
        return new token.T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 49. It is a single integer comparison, so it costs the same for
          // every case.
          return this.Tag == 49;
        }
      }
      /// <summary>
      /// Index 50 is the value IsT_PROPERTYTYPE_INTEGEREXPRESSION checks.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 50)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_INTEGEREXPRESSION
      (
        string item
      )
      {
        // The payload is kept as a string without being parsed, so nothing in this factory reads
        // or converts the text as a number.
        return new token.T_PROPERTYTYPE_INTEGEREXPRESSION((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_INTEGEREXPRESSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // A token with Tag 50 gives true here but false from IsT_PROPERTYTYPE_INT32LITERAL,
          // which needs 51. This keeps two cases with similar names apart.
          return this.Tag == 50;
        }
      }
      /// <summary>
      /// Index 51 ties this factory to the Tag 51 test below.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 51)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_INT32LITERAL
      (
        string item
      )
      {
        // The string is passed straight to the T_PROPERTYTYPE_INT32LITERAL constructor. Nothing
        // here checks that it is a valid integer, so any string, even an empty one, is accepted at
        // this point.
        return new token.T_PROPERTYTYPE_INT32LITERAL((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_INT32LITERAL
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 51.
          return this.Tag == 51;
        }
      }
      /// <summary>
      /// Index 52 is the case number that IsT_PROPERTYTYPE_IMAGE checks.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 52)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_IMAGE
      (
        string item
      )
      {
        // Returns a new T_PROPERTYTYPE_IMAGE holding the given string, upcast to token.
        return new token.T_PROPERTYTYPE_IMAGE((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_IMAGE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 52. Tags 51 and 53 belong to the neighbouring cases and give
          // false.
          return this.Tag == 52;
        }
      }
      /// <summary>
      /// Index 53 links this factory to IsT_PROPERTYTYPE_FILTERS.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 53)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_FILTERS
      (
        string item
      )
      {
        // The string is stored unchanged, with no splitting or trimming here.
        return new token.T_PROPERTYTYPE_FILTERS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_FILTERS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 53.
          return this.Tag == 53;
        }
      }
      /// <summary>
      /// Index 54 belongs to the case T_PROPERTYTYPE_ENUMLITERAL. It is separate from case 47,
      /// T_PROPERTYTYPE_LABELORENUMLITERAL, even though the names overlap.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 54)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_ENUMLITERAL
      (
        string item
      )
      {
        // Builds the case 54 object. A caller that wants case 47 must call
        // NewT_PROPERTYTYPE_LABELORENUMLITERAL instead, because each factory makes exactly one
        // case.
        return new token.T_PROPERTYTYPE_ENUMLITERAL((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_ENUMLITERAL
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 54. A token whose Tag is 47 returns false here despite the
          // similar name.
          return this.Tag == 54;
        }
      }
      /// <summary>
      /// Index 55 pairs with the Tag 55 test in IsT_PROPERTYTYPE_DECIMALPLACES.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 55)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_DECIMALPLACES
      (
        string item
      )
      {
        // The string is wrapped as is and not parsed, so any range or format rule for it is
        // enforced elsewhere, if at all.
        return new token.T_PROPERTYTYPE_DECIMALPLACES((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_DECIMALPLACES
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 55.
          return this.Tag == 55;
        }
      }
      /// <summary>
      /// Index 56 identifies T_PROPERTYTYPE_DATAITEMLINK.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 56)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_DATAITEMLINK
      (
        string item
      )
      {
        // Returns a new T_PROPERTYTYPE_DATAITEMLINK holding the given string.
        return new token.T_PROPERTYTYPE_DATAITEMLINK((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_DATAITEMLINK
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 56.
          return this.Tag == 56;
        }
      }
      /// <summary>
      /// Index 57 is the first of six consecutive cases, 57 through 62, whose names start with
      /// T_PROPERTYTYPE_COMMASEPARATED. Each is a separate case with its own number.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 57)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDSTRINGS
      (
        string item
      )
      {
        // The whole comma-separated text is kept as one string, and nothing here splits it into
        // parts.
        return new token.T_PROPERTYTYPE_COMMASEPARATEDSTRINGS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDSTRINGS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 57. The other comma-separated cases, 58 to 62, each need their own
          // number and return false here.
          return this.Tag == 57;
        }
      }
      /// <summary>
      /// Index 58 belongs to T_PROPERTYTYPE_COMMASEPARATEDREFERENCES.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 58)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDREFERENCES
      (
        string item
      )
      {
        // Wraps the string in a new T_PROPERTYTYPE_COMMASEPARATEDREFERENCES without looking at its
        // contents.
        return new token.T_PROPERTYTYPE_COMMASEPARATEDREFERENCES((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDREFERENCES
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 58.
          return this.Tag == 58;
        }
      }
      /// <summary>
      /// Index 59 pairs this factory with IsT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 59)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL
      (
        string item
      )
      {
        return new token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 59.
          return this.Tag == 59;
        }
      }
      /// <summary>
      /// Index 60 is the case number IsT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST
      /// tests.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 60)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST
      (
        string item
      )
      {
        // The string passes through unchanged, and nothing here checks how it is structured.
        return new token.T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 60.
          return this.Tag == 60;
        }
      }
      /// <summary>
      /// Index 61 identifies T_PROPERTYTYPE_COMMASEPARATEDFIELDS.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 61)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDFIELDS
      (
        string item
      )
      {
        return new token.T_PROPERTYTYPE_COMMASEPARATEDFIELDS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDFIELDS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 61.
          return this.Tag == 61;
        }
      }
      /// <summary>
      /// Index 62 ends the run of comma-separated cases.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 62)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS
      (
        string item
      )
      {
        return new token.T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 62.
          return this.Tag == 62;
        }
      }
      /// <summary>
      /// Index 63 belongs to T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 63)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION
      (
        string item
      )
      {
        // The expression text is stored as a plain string and is not evaluated here.
        return new token.T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 63.
          return this.Tag == 63;
        }
      }
      /// <summary>
      /// Index 64 pairs with the Tag 64 test in IsT_PROPERTYTYPE_CALCFORMULA.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 64)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_CALCFORMULA
      (
        string item
      )
      {
        return new token.T_PROPERTYTYPE_CALCFORMULA((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_CALCFORMULA
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 64.
          return this.Tag == 64;
        }
      }
      /// <summary>
      /// Index 65 is the last case here whose name starts with T_PROPERTYTYPE. From 66 onward the
      /// names have the plain T_ prefix.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 65)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_PROPERTYTYPE_BOOLEAN
      (
        string item
      )
      {
        // Even this Boolean case carries a string rather than a bool, and the text is stored
        // without being parsed.
        return new token.T_PROPERTYTYPE_BOOLEAN((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_PROPERTYTYPE_BOOLEAN
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 65. The result says which case the token is, not what its Boolean
          // value is.
          return this.Tag == 65;
        }
      }
      /// <summary>
      /// Index 66 identifies T_XOR, the first of the plain T_ cases.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 66)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_XOR
      (
        string item
      )
      {
        // Like the property cases, T_XOR carries a string, so every case in this file has the same
        // single-string shape.
        return new token.T_XOR((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_XOR
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 66.
          return this.Tag == 66;
        }
      }
      /// <summary>
      /// Index 67 pairs this factory with IsT_XMLPORT.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 67)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_XMLPORT
      (
        string item
      )
      {
        return new token.T_XMLPORT((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_XMLPORT
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 67.
          return this.Tag == 67;
        }
      }
      /// <summary>
      /// Index 68 belongs to T_WITH.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 68)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_WITH
      (
        string item
      )
      {
        return new token.T_WITH((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_WITH
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 68.
          return this.Tag == 68;
        }
      }
      /// <summary>
      /// Index 69 identifies T_WHILE.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 69)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_WHILE
      (
        string item
      )
      {
        return new token.T_WHILE((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_WHILE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 69.
          return this.Tag == 69;
        }
      }
      /// <summary>
      /// Index 70 belongs to T_WHERE.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 70)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_WHERE
      (
        string item
      )
      {
        return new token.T_WHERE((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_WHERE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 70.
          return this.Tag == 70;
        }
      }
      /// <summary>
      /// Index 71 is T_VIEWS, kept apart from case 72, T_VIEW, by number and not by name.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 71)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_VIEWS
      (
        string item
      )
      {
        return new token.T_VIEWS((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_VIEWS
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 71. A T_VIEW token, Tag 72, returns false here.
          return this.Tag == 71;
        }
      }
      /// <summary>
      /// Index 72 identifies T_VIEW.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 72)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_VIEW
      (
        string item
      )
      {
        return new token.T_VIEW((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_VIEW
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 72.
          return this.Tag == 72;
        }
      }
      /// <summary>
      /// Index 73 belongs to T_VAR.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 73)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_VAR
      (
        string item
      )
      {
        return new token.T_VAR((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_VAR
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 73.
          return this.Tag == 73;
        }
      }
      /// <summary>
      /// Index 74 identifies T_VALUE.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 74)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_VALUE
      (
        string item
      )
      {
        return new token.T_VALUE((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_VALUE
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag is 74.
          return this.Tag == 74;
        }
      }
      /// <summary>
      /// Index 75 pairs with IsT_USING.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 75)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_USING
      (
        string item
      )
      {
        return new token.T_USING((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_USING
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 75.
          return this.Tag == 75;
        }
      }
      /// <summary>
      /// Index 76 identifies T_USERCONTROL.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 76)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_USERCONTROL
      (
        string item
      )
      {
        return new token.T_USERCONTROL((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_USERCONTROL
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only when Tag equals 76.
          return this.Tag == 76;
        }
      }
      /// <summary>
      /// Index 77 belongs to T_UPPERLIMIT.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 77)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_UPPERLIMIT
      (
        string item
      )
      {
        // The limit is stored as a string and is not converted to a number here.
        return new token.T_UPPERLIMIT((string)item);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsT_UPPERLIMIT
      {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
          // True only for Tag 77, the highest case tested in this file.
          return this.Tag == 77;
        }
      }
      /// <summary>
      /// Index 78 is the highest case number in this file.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 78)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static token NewT_UNTIL
      (
        string item
      )
      {
        // Returns a new T_UNTIL holding the given string. Like every factory here, it accepts any
        // string and does no lookup.
        return new token.T_UNTIL((string)item);
      }
    }
  }
}
