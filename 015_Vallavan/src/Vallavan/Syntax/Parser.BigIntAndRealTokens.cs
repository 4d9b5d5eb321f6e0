/*
 * Defines three payload-carrying cases of the parser's token type and a row of small wrapper
 * classes for property-type token cases. T_BIGINT and T_REAL keep their literal as a string, while
 * IntToken keeps an int already converted by its caller, so no parsing, range checking or rounding
 * happens here. Each case has one internal constructor that passes its case number (213, 214 or
 * 215) to the token base constructor and fills a single readonly field, which a get-only Item
 * property returns. Each wrapper keeps one case object in _obj and reads that object's internal
 * item field whenever Item is read, so the wrappers share no state and hold nothing else of their
 * own.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.ALParser.Common;
namespace Vallavan.Syntax
{
#pragma warning disable 219
    public static partial class Parser
    {
      public partial class token : System.IComparable, IStructuralEquatable, System.IComparable<token>, System.IEquatable<token>, IStructuralComparable
      {
        /// <summary>
        /// Case 213 keeps the big integer literal as its source text, so a value far beyond long,
        /// such as 123456789012345678901234567890, keeps every digit. The debugger shows it through
        /// BigIntDebugView, with a one-line summary from __DebugDisplay in which nq drops the
        /// quotes around that string.
        /// </summary>
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(BigIntDebugView))]
        [Serializable]
        public class T_BIGINT : token
        {
           /// <summary>
           /// Marks the public and non-public fields and properties of token as needed whenever
           /// this constructor is kept, so trimming does not remove them even if nothing names them
           /// in code.
           /// </summary>
           [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
           [DebuggerNonUserCode]
           internal T_BIGINT(string item) : base(213) { this.item = item; }
           /// <summary>
           /// Hidden from debugger variable windows so the value appears only once, through Item.
           /// </summary>
           [DebuggerBrowsable(DebuggerBrowsableState.Never)]
           internal readonly string item;
           /// <summary>
           /// F# mapping data declares Item as field 0 of case 213, the same number handed to the
           /// base constructor. The two numbers identify one case and must change together.
           /// </summary>
           [CompilationMapping(SourceConstructFlags.Field, 213, 0)] [DebuggerNonUserCode]public string Item{[DebuggerNonUserCode] get{
           return this.item;}}
        }
        /// <summary>
        /// Case 214 holds a plain int, so whoever builds it has already turned the text into a
        /// number. Any overflow or format error has to be dealt with before this constructor is
        /// reached.
        /// </summary>
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(IntDebugView))]
        [Serializable]
        public class IntToken : token
        {
           /// <summary>
           /// Same trimming rule as for T_BIGINT: keeping this constructor keeps the listed members
           /// of token.
           /// </summary>
           [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
           [DebuggerNonUserCode]
           internal IntToken(int item) : base(214) { this.item = item; }
           /// <summary>
           /// The single constructor always assigns this field, so a 0 read from Item means a
           /// literal 0 was given, never an unset value.
           /// </summary>
           [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
           internal readonly int item;
           /// <summary>
           /// Field 0 of case 214. For example, new IntToken(42) passes 214 to token, and Item then
           /// returns 42, unchanged for the life of the object.
           /// </summary>
           [CompilationMapping(SourceConstructFlags.Field, 214, 0)] [DebuggerNonUserCode]public int Item{[DebuggerNonUserCode] get{
           return this.item;}}
        }
        /// <summary>
        /// Case 215 keeps a real literal as text in the same way as T_BIGINT. A string such as 3.14
        /// is stored as written, and the choice of numeric type and rounding is left to whoever
        /// reads Item.
        /// </summary>
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(RealDebugView))]
        [Serializable]
        public class T_REAL : token
        {
           /// <summary>
           /// The flags cover fields and properties, public and not; methods of token are not among
           /// the members this attribute keeps.
           /// </summary>
           [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
           [DebuggerNonUserCode]
           internal T_REAL(string item) : base(215) { this.item = item; }
           /// <summary>
           /// Readonly and set once in the constructor, so a T_REAL's text cannot change after
           /// creation.
           /// </summary>
           [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
           internal readonly string item;
           /// <summary>
           /// Field 0 of case 215. As with 213 and 214 above, the case number appears twice, in the
           /// base call and in this mapping, and both places must agree.
           /// </summary>
           [CompilationMapping(SourceConstructFlags.Field, 215, 0)] [DebuggerNonUserCode]public string Item{[DebuggerNonUserCode] get{
           return this.item;}}
        }
    /// <summary>
    /// Wraps a T_PROPERTYTYPE_TEXTEXPRESSION with the shape a debugger type proxy needs: a public
    /// constructor taking the shown object, plus public members to display. Here that is only Item,
    /// since _obj is hidden.
    /// </summary>
    [SpecialName]
    internal class TextExpressionProxy {
      /// <summary>
      /// Not readonly and not checked for null; a wrapper built with null throws
      /// NullReferenceException when Item is read.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_TEXTEXPRESSION _obj;
      /// <summary>
      /// The trimming dependency names token rather than the wrapped case type, and the same
      /// attribute sits on every wrapper constructor below.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public TextExpressionProxy(T_PROPERTYTYPE_TEXTEXPRESSION obj) {_obj = obj;}
      /// <summary>
      /// Marks Item as field 0 of case 31. The wrappers that follow use 32 through 49 in order, one
      /// number each.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 31, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      // The debugger steps over this getter instead of into it.
      [DebuggerNonUserCodeAttribute]
      get {
        // Reads the internal item field straight from the wrapped object, which its internal
        // access level allows from this separate nested class.
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Same wrapper pattern for T_PROPERTYTYPE_TABLEVIEW; only the wrapped type and the case number
    /// differ from TextExpressionProxy.
    /// </summary>
    [SpecialName]
    internal class TableViewProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_TABLEVIEW _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public TableViewProxy(T_PROPERTYTYPE_TABLEVIEW obj) {_obj = obj;}
      /// <summary>
      /// Case 32, one above TextExpressionProxy's 31.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 32, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wraps a T_PROPERTYTYPE_TABLERELATION and exposes its string item unchanged; the getter adds
    /// no formatting or trimming of its own.
    /// </summary>
    [SpecialName]
    internal class TableRelationProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_TABLERELATION _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public TableRelationProxy(T_PROPERTYTYPE_TABLERELATION obj) {_obj = obj;}
      /// <summary>
      /// Field 0 of case 33. Item has no setter, so through this wrapper the case can be read but
      /// not changed.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 33, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_TABLEFILTER, mapped to case 34 below.
    /// </summary>
    [SpecialName]
    internal class TableFilterProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_TABLEFILTER _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public TableFilterProxy(T_PROPERTYTYPE_TABLEFILTER obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 34, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_STYLEEXPRESSION, case 35. Like the others it is an internal
    /// class, so its public constructor is usable only where internal members are visible.
    /// </summary>
    [SpecialName]
    internal class StyleExpressionProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_STYLEEXPRESSION _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public StyleExpressionProxy(T_PROPERTYTYPE_STYLEEXPRESSION obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 35, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_STRINGLITERAL, case 36. Item returns the stored text exactly as
    /// the field holds it.
    /// </summary>
    [SpecialName]
    internal class StringLiteralProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_STRINGLITERAL _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public StringLiteralProxy(T_PROPERTYTYPE_STRINGLITERAL obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_REFERENCE, case 37.
    /// </summary>
    [SpecialName]
    internal class ReferenceProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_REFERENCE _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public ReferenceProxy(T_PROPERTYTYPE_REFERENCE obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_PERMISSION, case 38.
    /// </summary>
    [SpecialName]
    internal class PermissionProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_PERMISSION _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public PermissionProxy(T_PROPERTYTYPE_PERMISSION obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 38, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_PAGEFIELDREFERENCE, case 39.
    /// </summary>
    [SpecialName]
    internal class PageFieldReferenceProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_PAGEFIELDREFERENCE _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public PageFieldReferenceProxy(T_PROPERTYTYPE_PAGEFIELDREFERENCE obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 39, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_ORDERBY, case 40.
    /// </summary>
    [SpecialName]
    internal class OrderByProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_ORDERBY _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public OrderByProxy(T_PROPERTYTYPE_ORDERBY obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 40, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_OPTIONVALUES, case 41. The value comes back as one string, not
    /// split into separate options.
    /// </summary>
    [SpecialName]
    internal class OptionValuesProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_OPTIONVALUES _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public OptionValuesProxy(T_PROPERTYTYPE_OPTIONVALUES obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 41, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_OBJECTREFERENCE, case 42.
    /// </summary>
    [SpecialName]
    internal class ObjectReferenceProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_OBJECTREFERENCE _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public ObjectReferenceProxy(T_PROPERTYTYPE_OBJECTREFERENCE obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 42, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_MULTILANGUAGE, case 43; a single string is returned, whatever
    /// that text contains.
    /// </summary>
    [SpecialName]
    internal class MultiLanguageProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_MULTILANGUAGE _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public MultiLanguageProxy(T_PROPERTYTYPE_MULTILANGUAGE obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 43, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_MEMBERREFERENCE, case 44.
    /// </summary>
    [SpecialName]
    internal class MemberReferenceProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_MEMBERREFERENCE _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public MemberReferenceProxy(T_PROPERTYTYPE_MEMBERREFERENCE obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 44, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_LITERALORENUMLITERAL, case 45.
    /// </summary>
    [SpecialName]
    internal class LiteralOrEnumLiteralProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_LITERALORENUMLITERAL _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public LiteralOrEnumLiteralProxy(T_PROPERTYTYPE_LITERALORENUMLITERAL obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 45, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_LITERAL, case 46. Its name differs from LiteralOrEnumLiteralProxy
    /// by one word, but the constructor parameter types differ, so passing the wrong case object
    /// fails at compile time.
    /// </summary>
    [SpecialName]
    internal class LiteralProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_LITERAL _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public LiteralProxy(T_PROPERTYTYPE_LITERAL obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 46, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Wrapper for T_PROPERTYTYPE_LABELORENUMLITERAL, case 47.
    /// </summary>
    [SpecialName]
    internal class LabelOrEnumLiteralProxy {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_LABELORENUMLITERAL _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public LabelOrEnumLiteralProxy(T_PROPERTYTYPE_LABELORENUMLITERAL obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 47, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Despite the Token suffix, LabelToken is a wrapper like the proxies above, not a token case:
    /// it does not derive from token, and it wraps T_PROPERTYTYPE_LABEL, case 48.
    /// </summary>
    [SpecialName]
    internal class LabelToken {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_LABEL _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public LabelToken(T_PROPERTYTYPE_LABEL obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 48, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    /// <summary>
    /// Also a wrapper despite its suffix, for T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS, case 49, the
    /// last number in the run that started at 31.
    /// </summary>
    [SpecialName]
    internal class InterfaceImplementationsToken {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS _obj;
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public InterfaceImplementationsToken(T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS obj) {_obj = obj;}
      [CompilationMapping(SourceConstructFlags.Field, 49, 0)]
      [DebuggerNonUserCodeAttribute]
      public string Item{
      [DebuggerNonUserCodeAttribute]
      get {
        return _obj.item;
      }
    }
    }
    [SpecialName]
    internal partial class IntegerExpressionCase {
      /// <summary>
      /// IntegerExpressionCase stores its T_PROPERTYTYPE_INTEGEREXPRESSION in a hidden _obj like
      /// the wrappers above, but declares no Item and no mapping number here.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)] internal T_PROPERTYTYPE_INTEGEREXPRESSION _obj;
      /// <summary>
      /// The constructor only stores the reference; as in the other wrappers, null is accepted
      /// without a check.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
      [DebuggerNonUserCode]public IntegerExpressionCase(T_PROPERTYTYPE_INTEGEREXPRESSION obj) {_obj = obj;}
    }
      }
    }
}
