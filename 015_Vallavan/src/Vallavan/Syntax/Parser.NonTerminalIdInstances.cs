/*
 * Builds the fixed set of Parser.nonTerminalId values as 245 internal static readonly instances.
 * Each instance is created once by passing a distinct integer tag, from 0 through 244, to the
 * type's constructor. Each field name is the _unique_NONTERM_ prefix followed by a grammar-symbol
 * name, and each field is hidden from debugger variable views. The runtime creates the fields in
 * the order they are written when the type is first initialized, and nothing can reassign them
 * afterwards, so a given field yields the same instance on every read. The type is sealed and
 * lists generic and non-generic equality and ordering interfaces, including the structural ones.
 */
namespace Vallavan.Syntax {
  using Microsoft.FSharp.Core;
  using System;
  using Microsoft.FSharp.Collections;
  using System.Diagnostics;
  
  
  public static partial class Parser {
    public sealed partial class nonTerminalId : global::System.IEquatable<Parser.nonTerminalId>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Parser.nonTerminalId>, global::System.IComparable, global::System.Collections.IStructuralComparable {
      /// <summary>
      /// This field has the lowest tag, 0, and its initializer is the first in the list. C# runs
      /// the static field initializers of one source file from top to bottom, so this object exists
      /// before any other here. If any constructor call in the list threw, type initialization
      /// would fail, and later reads of nonTerminalId statics would raise
      /// TypeInitializationException.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM__startstart = new Parser.nonTerminalId(0);
      /// <summary>
      /// DebuggerBrowsableState.Never, repeated above each field, keeps the field out of debugger
      /// variable and watch expansions. It changes nothing about access, initialization or the
      /// stored value, so removing it affects only what a debugger shows. Tag 1 follows 0 with no
      /// gap.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CompilationUnit = new Parser.nonTerminalId(1);
      /// <summary>
      /// The attribute is written with global:: and its full namespace, so it binds to the
      /// System.Diagnostics type even if Vallavan.Syntax or Parser declared a type with the same
      /// short name.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NamespaceDeclaration = new Parser.nonTerminalId(2);
      /// <summary>
      /// internal lets any type in this assembly read the field, while code in other assemblies
      /// cannot. readonly stops reassignment once type initialization ends, but it fixes only the
      /// reference, not the state of the object the reference points to.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_UsingDirective = new Parser.nonTerminalId(3);
      /// <summary>
      /// Each tag is one more than the tag of the field above, starting at 0, so a field's tag
      /// equals its zero-based position in this list. For example, UsingDirectives is the fifth
      /// field and gets 4.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_UsingDirectives = new Parser.nonTerminalId(4);
      /// <summary>
      /// Checking the position rule: AlObjects is the sixth field and takes 5, while the singular
      /// AlObject sits much further down at 28. Ids with related names are therefore not
      /// necessarily adjacent in tag order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AlObjects = new Parser.nonTerminalId(5);
      /// <summary>
      /// TableHeader opens a run of 22 tags, from 6 to 27. Twenty of those names end in Header; the
      /// two exceptions are ImplementsOpt at 10 and ExtendsInterfacesOpt at 11.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TableHeader = new Parser.nonTerminalId(6);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TableExtensionHeader = new Parser.nonTerminalId(7);
      /// <summary>
      /// The runtime runs the type initializer once per application domain, no later than the first
      /// read of a static field of nonTerminalId. This instance and the rest are therefore created
      /// a single time, however many threads touch the type.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CodeunitHeader = new Parser.nonTerminalId(8);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_InterfaceHeader = new Parser.nonTerminalId(9);
      /// <summary>
      /// ImplementsOpt and the id after it fall inside the 6 to 27 run. Selecting header ids by
      /// that numeric range would pick up these two as well, whereas matching on the fields
      /// themselves does not depend on how the tags are laid out.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ImplementsOpt = new Parser.nonTerminalId(10);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ExtendsInterfacesOpt = new Parser.nonTerminalId(11);
      /// <summary>
      /// PageHeader at 12 is followed by PageExtensionHeader at 13 and PageCustomizationHeader at
      /// 14. These three consecutive tags line up with PageBody, PageExtensionBody and
      /// PageCustomizationBody at 45, 46 and 47, an offset of 33 in each case.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageHeader = new Parser.nonTerminalId(12);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionHeader = new Parser.nonTerminalId(13);
      /// <summary>
      /// Reading this field twice yields the same object reference, because it is assigned once
      /// during type initialization. A reference comparison between two reads of one field is
      /// therefore true, however the type's Equals is written.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageCustomizationHeader = new Parser.nonTerminalId(14);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportHeader = new Parser.nonTerminalId(15);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportExtensionHeader = new Parser.nonTerminalId(16);
      /// <summary>
      /// nonTerminalId is sealed, so no subclass object can be stored in these fields. Each value
      /// held here is exactly of this type.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QueryHeader = new Parser.nonTerminalId(17);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_XmlPortHeader = new Parser.nonTerminalId(18);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EnumHeader = new Parser.nonTerminalId(19);
      /// <summary>
      /// The type is nested in the static class Parser, which is why each initializer names it
      /// Parser.nonTerminalId. Inside the nested type the short name would also resolve; the
      /// qualifier only makes the target explicit.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EnumExtensionHeader = new Parser.nonTerminalId(20);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProfileHeader = new Parser.nonTerminalId(21);
      /// <summary>
      /// ProfileExtensionHeader at 22 matches by name ProfileExtensionBody at 62, which is 40
      /// higher, whereas the Page group above differs by 33. The gap between a header id and its
      /// like-named body id is not constant.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProfileExtensionHeader = new Parser.nonTerminalId(22);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PermissionSetHeader = new Parser.nonTerminalId(23);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PermissionSetExtensionHeader = new Parser.nonTerminalId(24);
      /// <summary>
      /// Each initializer passes nothing but its tag, so the integer is the only construction-time
      /// difference between this instance and the other 244. Two fields given the same integer
      /// would be built from identical arguments.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EntitlementHeader = new Parser.nonTerminalId(25);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ControlAddInHeader = new Parser.nonTerminalId(26);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetHeader = new Parser.nonTerminalId(27);
      /// <summary>
      /// AlObject takes 28, 23 above the plural AlObjects at 5. The header run lies between them,
      /// so the singular is placed after the headers rather than next to the plural.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AlObject = new Parser.nonTerminalId(28);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ObjectReference = new Parser.nonTerminalId(29);
      /// <summary>
      /// Fields at 30, FieldsSeq at 31 and Field at 32 take three consecutive tags in that order:
      /// plural first, then the Seq form, then the singular. KeysOpt, KeySeq and Key at 33 to 35
      /// repeat that layout with an Opt name in front.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Fields = new Parser.nonTerminalId(30);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FieldsSeq = new Parser.nonTerminalId(31);
      /// <summary>
      /// To insert a new field right after Field and keep the run gapless, it would get 33 and each
      /// later tag would rise by one, moving _start from 244 to 245. Appending with tag 245 after
      /// _start leaves every existing number untouched.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Field = new Parser.nonTerminalId(32);
      /// <summary>
      /// The type lists both IComparable&lt;Parser.nonTerminalId&gt; and the non-generic
      /// IComparable. These instances can therefore be ordered through generic comparers and
      /// through APIs such as Array.Sort that fall back to IComparable. How two ids compare is
      /// decided by the members implementing those interfaces, not by anything in this list.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_KeysOpt = new Parser.nonTerminalId(33);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_KeySeq = new Parser.nonTerminalId(34);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Key = new Parser.nonTerminalId(35);
      /// <summary>
      /// AnyIdentifierCommaList sits at 36, while AnyIdentifier itself is near the end at 242, 206
      /// tags later. A name's base form and its list form can be far apart in the numbering.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnyIdentifierCommaList = new Parser.nonTerminalId(36);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FieldGroupsOpt = new Parser.nonTerminalId(37);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FieldGroups = new Parser.nonTerminalId(38);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FieldGroupSeq = new Parser.nonTerminalId(39);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FieldGroup = new Parser.nonTerminalId(40);
      /// <summary>
      /// IStructuralEquatable and IStructuralComparable take a caller-supplied IEqualityComparer or
      /// IComparer. Because of them, these ids can be compared inside structural containers such as
      /// tuples or arrays under a given comparer.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptFieldGroupId = new Parser.nonTerminalId(41);
      /// <summary>
      /// CodeunitBody opens a run of 26 tags, from 42 to 67, in which 18 names end in Body. The
      /// other eight are interleaved, for example QueryElements at 51 right after QueryBody at 50,
      /// and EnumValueSeq at 59 right after EnumBody at 58.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CodeunitBody = new Parser.nonTerminalId(42);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_InterfaceBody = new Parser.nonTerminalId(43);
      /// <summary>
      /// TableBody at 44 is 38 above TableHeader at 6, while ReportBody at 48 is 33 above
      /// ReportHeader at 15. No fixed offset maps a header tag to a body tag, so any pairing has to
      /// be made field by field, not by arithmetic.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TableBody = new Parser.nonTerminalId(44);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageBody = new Parser.nonTerminalId(45);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionBody = new Parser.nonTerminalId(46);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageCustomizationBody = new Parser.nonTerminalId(47);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportBody = new Parser.nonTerminalId(48);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportExtensionBody = new Parser.nonTerminalId(49);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QueryBody = new Parser.nonTerminalId(50);
      /// <summary>
      /// QueryElements, QueryElement and AbstractQueryElement take 51, 52 and 53, so the Abstract
      /// form directly follows the singular. AbstractXmlPortNode at 57 likewise follows XmlPortNode
      /// at 56.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QueryElements = new Parser.nonTerminalId(51);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QueryElement = new Parser.nonTerminalId(52);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AbstractQueryElement = new Parser.nonTerminalId(53);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_XmlPortBody = new Parser.nonTerminalId(54);
      /// <summary>
      /// XmlPortSchemaOpt at 55 is one of many ids whose names end in Opt. The suffix is only part
      /// of the name; its tag is assigned by position like any other.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_XmlPortSchemaOpt = new Parser.nonTerminalId(55);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_XmlPortNode = new Parser.nonTerminalId(56);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AbstractXmlPortNode = new Parser.nonTerminalId(57);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EnumBody = new Parser.nonTerminalId(58);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EnumValueSeq = new Parser.nonTerminalId(59);
      /// <summary>
      /// EnumValueSeq at 59 precedes EnumValue at 60. The same Seq-then-singular order appears for
      /// KeySeq and Key at 34 and 35, and for FieldGroupSeq and FieldGroup at 39 and 40.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EnumValue = new Parser.nonTerminalId(60);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProfileBody = new Parser.nonTerminalId(61);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProfileExtensionBody = new Parser.nonTerminalId(62);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PermissionSetBody = new Parser.nonTerminalId(63);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PermissionSetExtensionBody = new Parser.nonTerminalId(64);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EntitlementBody = new Parser.nonTerminalId(65);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ControlAddInBody = new Parser.nonTerminalId(66);
      /// <summary>
      /// DotNetBody closes the body run at 67. Six more DotNet-prefixed ids follow at 68 to 73,
      /// from DotNetAssemblySeq to DotNetTypeAliasOpt, so that family continues just outside the
      /// run.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetBody = new Parser.nonTerminalId(67);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetAssemblySeq = new Parser.nonTerminalId(68);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetAssembly = new Parser.nonTerminalId(69);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetTypeDeclarationSeq = new Parser.nonTerminalId(70);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetTypeDeclaration = new Parser.nonTerminalId(71);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetIdentifier = new Parser.nonTerminalId(72);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotNetTypeAliasOpt = new Parser.nonTerminalId(73);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DataSetOpt = new Parser.nonTerminalId(74);
      /// <summary>
      /// ReportDataItemsSeq at 75 comes before ReportDataItems at 76 and ReportDataItem at 77. That
      /// Seq, plural, singular order differs from the plural, Seq, singular order of Fields at 30
      /// to 32, because tag order follows field order and not a naming rule.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportDataItemsSeq = new Parser.nonTerminalId(75);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportDataItems = new Parser.nonTerminalId(76);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportDataItem = new Parser.nonTerminalId(77);
      /// <summary>
      /// ReportColumn takes 78, but ReportColumns comes 15 later at 93, after the DataSetChange
      /// ids. As with AlObject and AlObjects, the plural is placed independently of the singular.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportColumn = new Parser.nonTerminalId(78);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportDataItemElementSeq = new Parser.nonTerminalId(79);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportDataItemElement = new Parser.nonTerminalId(80);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportElement = new Parser.nonTerminalId(81);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_RequestPageOpt = new Parser.nonTerminalId(82);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_RenderingOpt = new Parser.nonTerminalId(83);
      /// <summary>
      /// ReportLayoutSeq and ReportLayout at 84 and 85, like ReportLabelSeq and ReportLabel at 87
      /// and 88, each sit behind a single Opt id: RenderingOpt at 83 and LabelsOpt at 86.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportLayoutSeq = new Parser.nonTerminalId(84);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportLayout = new Parser.nonTerminalId(85);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LabelsOpt = new Parser.nonTerminalId(86);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportLabelSeq = new Parser.nonTerminalId(87);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportLabel = new Parser.nonTerminalId(88);
      /// <summary>
      /// DataSetChangesOpt at 89 is followed by DataSetChangeSeq, DataSetChange and
      /// ConcreteDataSetChange at 90 to 92. That Seq, base, Concrete triple recurs for
      /// ControlChange at 96 to 98, ActionChange at 100 to 102, PageControl at 106 to 108,
      /// PageAction at 113 to 115 and ViewChange at 123 to 125.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DataSetChangesOpt = new Parser.nonTerminalId(89);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DataSetChangeSeq = new Parser.nonTerminalId(90);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DataSetChange = new Parser.nonTerminalId(91);
      /// <summary>
      /// In each such triple the Concrete id is the base tag plus one and the Seq id is the base
      /// tag minus one. For PageControl at 107, that gives 107 - 1 = 106 for PageControlSeq and 107
      /// + 1 = 108 for ConcretePageControl.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcreteDataSetChange = new Parser.nonTerminalId(92);
      /// <summary>
      /// ReportColumns at 93 lies between the DataSetChange triple ending at 92 and
      /// RequestPageExtensionOpt at 94. It is neither adjacent to ReportColumn at 78 nor grouped
      /// with the triple.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReportColumns = new Parser.nonTerminalId(93);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_RequestPageExtensionOpt = new Parser.nonTerminalId(94);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionLayoutOpt = new Parser.nonTerminalId(95);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ControlChangeSeq = new Parser.nonTerminalId(96);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ControlChange = new Parser.nonTerminalId(97);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcreteControlChange = new Parser.nonTerminalId(98);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionActionsOpt = new Parser.nonTerminalId(99);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ActionChangeSeq = new Parser.nonTerminalId(100);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ActionChange = new Parser.nonTerminalId(101);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcreteActionChange = new Parser.nonTerminalId(102);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageLayoutOpt = new Parser.nonTerminalId(103);
      /// <summary>
      /// PageControlAreaSeq and PageControlArea at 104 and 105 come just before the PageControl
      /// triple. PageLayoutOpt at 103 is therefore three tags away from PageControlSeq at 106.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageControlAreaSeq = new Parser.nonTerminalId(104);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageControlArea = new Parser.nonTerminalId(105);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageControlSeq = new Parser.nonTerminalId(106);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageControl = new Parser.nonTerminalId(107);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcretePageControl = new Parser.nonTerminalId(108);
      /// <summary>
      /// PageGroupActions at 109 falls between ConcretePageControl at 108 and PageActionsOpt at
      /// 110. It ends the control ids just before the action ids begin.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageGroupActions = new Parser.nonTerminalId(109);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageActionsOpt = new Parser.nonTerminalId(110);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageActionAreaSeq = new Parser.nonTerminalId(111);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageActionArea = new Parser.nonTerminalId(112);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageActionSeq = new Parser.nonTerminalId(113);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageAction = new Parser.nonTerminalId(114);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcretePageAction = new Parser.nonTerminalId(115);
      /// <summary>
      /// PageViewsOpt at 116 is followed by PageViewList at 117 and PageView at 118. Here the
      /// collection name ends in List rather than Seq. AnalysisViewsOpt, AnalysisViewList and
      /// AnalysisView at 119 to 121 copy that three-tag layout.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageViewsOpt = new Parser.nonTerminalId(116);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageViewList = new Parser.nonTerminalId(117);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageView = new Parser.nonTerminalId(118);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnalysisViewsOpt = new Parser.nonTerminalId(119);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnalysisViewList = new Parser.nonTerminalId(120);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnalysisView = new Parser.nonTerminalId(121);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionViewsOpt = new Parser.nonTerminalId(122);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ViewChangeSeq = new Parser.nonTerminalId(123);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ViewChange = new Parser.nonTerminalId(124);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConcreteViewChange = new Parser.nonTerminalId(125);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PageExtensionAnalysisViewsOpt = new Parser.nonTerminalId(126);
      /// <summary>
      /// AnalysisViewChangeList at 127 and AnalysisViewChange at 128 form a pair without a Concrete
      /// id, unlike ViewChange at 124, which is followed by ConcreteViewChange at 125.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnalysisViewChangeList = new Parser.nonTerminalId(127);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnalysisViewChange = new Parser.nonTerminalId(128);
      /// <summary>
      /// Code at 129 is followed by Members at 130 and Member at 131: plural then singular, with no
      /// Seq id between them, unlike MemberVariableDeclSeq at 134.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Code = new Parser.nonTerminalId(129);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Members = new Parser.nonTerminalId(130);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Member = new Parser.nonTerminalId(131);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DeclarationIdentifierCommaList = new Parser.nonTerminalId(132);
      /// <summary>
      /// The three MemberVariable ids at 133 to 135 mirror the LocalVariable ids at 152 to 154,
      /// exactly 19 tags later. LocalVariableDeclarationsOpt at 151 is an extra Opt id in front of
      /// the local group.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_MemberVariableDeclarations = new Parser.nonTerminalId(133);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_MemberVariableDeclSeq = new Parser.nonTerminalId(134);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_MemberVariableDecl = new Parser.nonTerminalId(135);
      /// <summary>
      /// Procedure is at 136 and ProcedureHeader at 138, with SemicolonOpt at 137 between them.
      /// Adjacent tags therefore do not imply related names.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Procedure = new Parser.nonTerminalId(136);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_SemicolonOpt = new Parser.nonTerminalId(137);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProcedureHeader = new Parser.nonTerminalId(138);
      /// <summary>
      /// Event at 139 and EventHeader at 140 are adjacent, while Procedure and ProcedureHeader are
      /// two apart. Like-named pairs keep no fixed spacing.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Event = new Parser.nonTerminalId(139);
      /// <summary>
      /// Annotations through ComplexAnnotation fill five tags, 141 to 145. A new annotation id
      /// appended at the end of the list instead of here would leave these five numbers unchanged.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_EventHeader = new Parser.nonTerminalId(140);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Annotations = new Parser.nonTerminalId(141);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Annotation = new Parser.nonTerminalId(142);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnnotationLBrack = new Parser.nonTerminalId(143);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_SimpleAnnotation = new Parser.nonTerminalId(144);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ComplexAnnotation = new Parser.nonTerminalId(145);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProcedureScope = new Parser.nonTerminalId(146);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Triggers = new Parser.nonTerminalId(147);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Trigger = new Parser.nonTerminalId(148);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProcedureBody = new Parser.nonTerminalId(149);
      /// <summary>
      /// ProcedureBodyOpt at 150 comes after ProcedureBody at 149. ImplementsOpt at 10 has no
      /// matching id without the suffix, so an Opt name does not imply a base id exists.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ProcedureBodyOpt = new Parser.nonTerminalId(150);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LocalVariableDeclarationsOpt = new Parser.nonTerminalId(151);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LocalVariableDeclarations = new Parser.nonTerminalId(152);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LocalVariableDeclSeq = new Parser.nonTerminalId(153);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LocalVariableDecl = new Parser.nonTerminalId(154);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ParameterDeclSeq = new Parser.nonTerminalId(155);
      /// <summary>
      /// ParameterEvaluationDeclarationIdentifierCommaList at 156 sits between ParameterDeclSeq at
      /// 155 and ParameterDecl at 157, splitting that Seq and singular pair. ParameterEvaluation
      /// follows at 158.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ParameterEvaluationDeclarationIdentifierCommaList = new Parser.nonTerminalId(156);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ParameterDecl = new Parser.nonTerminalId(157);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ParameterEvaluation = new Parser.nonTerminalId(158);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReturnTypeOpt = new Parser.nonTerminalId(159);
      /// <summary>
      /// TypeDefinition takes 160 and TypeDefinitions takes 178, 18 tags apart, with the plural
      /// after the singular.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TypeDefinition = new Parser.nonTerminalId(160);
      /// <summary>
      /// TemporaryOrNothing at 161 and IfConditionOrNothing at 203 share the OrNothing suffix.
      /// ReferenceCommaListOrEmpty at 177 and OrderByExpressionCommaListOrEmpty at 189 use OrEmpty
      /// instead, so searching by one suffix misses the other.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TemporaryOrNothing = new Parser.nonTerminalId(161);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_StringCommaList = new Parser.nonTerminalId(162);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PropertyCommaSepList = new Parser.nonTerminalId(163);
      /// <summary>
      /// The four Optional ids at 164 to 167 alternate a single name with its CommaList form:
      /// TypeValue at 164 and 165, then PropertyValue at 166 and 167. OptionTypeValueIdentifier
      /// itself is at 243, 79 tags after its Optional form.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptionalOptionTypeValueIdentifier = new Parser.nonTerminalId(164);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptionalOptionTypeValueIdentifierCommaList = new Parser.nonTerminalId(165);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptionalOptionPropertyValueIdentifier = new Parser.nonTerminalId(166);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptionalOptionPropertyValueIdentifierCommaList = new Parser.nonTerminalId(167);
      /// <summary>
      /// AnyIdentifierEqualsStringCommaList at 168 precedes AnyIdentifierEqualsString at 169, list
      /// form first. QualifiedNameEqualsQualifiedNameCommaList and QualifiedNameEqualsQualifiedName
      /// at 170 and 171 repeat that order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnyIdentifierEqualsStringCommaList = new Parser.nonTerminalId(168);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnyIdentifierEqualsString = new Parser.nonTerminalId(169);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QualifiedNameEqualsQualifiedNameCommaList = new Parser.nonTerminalId(170);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QualifiedNameEqualsQualifiedName = new Parser.nonTerminalId(171);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_IntCommaList = new Parser.nonTerminalId(172);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FiltersPropertyValue = new Parser.nonTerminalId(173);
      /// <summary>
      /// QualifiedName at 174 comes after both ids whose names embed it, at 170 and 171, so
      /// declaration order does not follow how the names nest.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_QualifiedName = new Parser.nonTerminalId(174);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Reference = new Parser.nonTerminalId(175);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReferenceCommaList = new Parser.nonTerminalId(176);
      /// <summary>
      /// Reference, ReferenceCommaList and ReferenceCommaListOrEmpty take 175, 176 and 177, each
      /// name adding a suffix to the one before. OrderByExpressionCommaList and its OrEmpty form at
      /// 188 and 189 reverse that order, placing OrderByExpression after them at 190.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ReferenceCommaListOrEmpty = new Parser.nonTerminalId(177);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TypeDefinitions = new Parser.nonTerminalId(178);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Properties = new Parser.nonTerminalId(179);
      /// <summary>
      /// Properties, PropertySeq and Property at 179 to 181 follow the plural, Seq, singular order
      /// already seen for Fields at 30 to 32.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PropertySeq = new Parser.nonTerminalId(180);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Property = new Parser.nonTerminalId(181);
      /// <summary>
      /// From 182 to 186 a singular precedes its Seq form, NonTypeProperty and then
      /// NonTypePropertySeq. This is the reverse of PropertySeq and Property at 180 and 181 just
      /// above.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NonTypeProperty = new Parser.nonTerminalId(182);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NonTypePropertySeq = new Parser.nonTerminalId(183);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NonFileUploadActionProperty = new Parser.nonTerminalId(184);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NonFileUploadActionPropertySeq = new Parser.nonTerminalId(185);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NonTypeNonFileUploadActionProperty = new Parser.nonTerminalId(186);
      /// <summary>
      /// BooleanLiteral at 187 and BooleanPropertyIdentifier at 239 share a prefix but are 52 tags
      /// apart.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_BooleanLiteral = new Parser.nonTerminalId(187);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OrderByExpressionCommaList = new Parser.nonTerminalId(188);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OrderByExpressionCommaListOrEmpty = new Parser.nonTerminalId(189);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OrderByExpression = new Parser.nonTerminalId(190);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ViewExpression = new Parser.nonTerminalId(191);
      /// <summary>
      /// Sorting, OrderOpt and SortDirection take 192, 193 and 194, three consecutive tags with no
      /// Seq or list form among them.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Sorting = new Parser.nonTerminalId(192);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OrderOpt = new Parser.nonTerminalId(193);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_SortDirection = new Parser.nonTerminalId(194);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DecimalPlaces = new Parser.nonTerminalId(195);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LiteralPropertyValue = new Parser.nonTerminalId(196);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LiteralPropertyValueCommaList = new Parser.nonTerminalId(197);
      /// <summary>
      /// Permissions at 198 and Permission at 199 form a plural and singular pair with no Seq id.
      /// PermissionIdentifier sits separately at 238.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Permissions = new Parser.nonTerminalId(198);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Permission = new Parser.nonTerminalId(199);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TableRelations = new Parser.nonTerminalId(200);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TableRelation = new Parser.nonTerminalId(201);
      /// <summary>
      /// IfCondition at 202 is followed directly by IfConditionOrNothing at 203, whereas
      /// TemporaryOrNothing at 161 has no id with the bare name Temporary.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_IfCondition = new Parser.nonTerminalId(202);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_IfConditionOrNothing = new Parser.nonTerminalId(203);
      /// <summary>
      /// Conditions, ConditionCommaList, Condition and ConditionExpression run from 204 to 207. The
      /// plural comes first and the expression form last.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Conditions = new Parser.nonTerminalId(204);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConditionCommaList = new Parser.nonTerminalId(205);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Condition = new Parser.nonTerminalId(206);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ConditionExpression = new Parser.nonTerminalId(207);
      /// <summary>
      /// FilterExpression at 208 is separated from Filters at 214 by five operator and value ids,
      /// and FiltersPropertyValue sits much earlier at 173.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_FilterExpression = new Parser.nonTerminalId(208);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ScopeDotExpression = new Parser.nonTerminalId(209);
      /// <summary>
      /// UnaryFilterOperator, CompositeBinaryFilterOperator and SimpleBinaryFilterOperator take 211
      /// to 213, three consecutive tags between AtomicFilterValue at 210 and Filters at 214.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AtomicFilterValue = new Parser.nonTerminalId(210);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_UnaryFilterOperator = new Parser.nonTerminalId(211);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CompositeBinaryFilterOperator = new Parser.nonTerminalId(212);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_SimpleBinaryFilterOperator = new Parser.nonTerminalId(213);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Filters = new Parser.nonTerminalId(214);
      /// <summary>
      /// CalcFormula at 215 and CalcMethod at 217 are split by Negated at 216, and
      /// DotAnyIdentifierOpt at 218 closes this group.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CalcFormula = new Parser.nonTerminalId(215);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Negated = new Parser.nonTerminalId(216);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CalcMethod = new Parser.nonTerminalId(217);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DotAnyIdentifierOpt = new Parser.nonTerminalId(218);
      /// <summary>
      /// Block, Statements and Statement take 219 to 221, plural before singular with no Seq id.
      /// ForDirection, Case, CaseSeq and CaseElse follow at 222 to 225.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Block = new Parser.nonTerminalId(219);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Statements = new Parser.nonTerminalId(220);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Statement = new Parser.nonTerminalId(221);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ForDirection = new Parser.nonTerminalId(222);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Case = new Parser.nonTerminalId(223);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CaseSeq = new Parser.nonTerminalId(224);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CaseElse = new Parser.nonTerminalId(225);
      /// <summary>
      /// AssignOp at 226 lies between CaseElse at 225 and Exp at 227.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AssignOp = new Parser.nonTerminalId(226);
      /// <summary>
      /// Exp at 227 starts eight Exp-suffixed ids that end with NaryExp at 234. The unary, binary
      /// and ternary forms sit in that order at 231, 232 and 233.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_Exp = new Parser.nonTerminalId(227);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AtomicExp = new Parser.nonTerminalId(228);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnyAtomicExp = new Parser.nonTerminalId(229);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_LiteralExp = new Parser.nonTerminalId(230);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_UnaryExp = new Parser.nonTerminalId(231);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_BinaryExp = new Parser.nonTerminalId(232);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_TernaryExp = new Parser.nonTerminalId(233);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_NaryExp = new Parser.nonTerminalId(234);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ExpSeqOpt = new Parser.nonTerminalId(235);
      /// <summary>
      /// ExpSeqOpt at 235 precedes ExpSeq at 236, with the Opt form first. ProcedureBody and
      /// ProcedureBodyOpt at 149 and 150 use the opposite order.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_ExpSeq = new Parser.nonTerminalId(236);
      /// <summary>
      /// SimpleTypeIdentifier at 237 starts seven Identifier-suffixed ids that run to
      /// OptionTypeValueIdentifier at 243.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_SimpleTypeIdentifier = new Parser.nonTerminalId(237);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_PermissionIdentifier = new Parser.nonTerminalId(238);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_BooleanPropertyIdentifier = new Parser.nonTerminalId(239);
      /// <summary>
      /// DeclarationIdentifier at 240 is 108 tags after its list form,
      /// DeclarationIdentifierCommaList at 132, matching the list-first ordering of
      /// AnyIdentifierCommaList at 36 and AnyIdentifier at 242.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_DeclarationIdentifier = new Parser.nonTerminalId(240);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_CodeIdentifier = new Parser.nonTerminalId(241);
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_AnyIdentifier = new Parser.nonTerminalId(242);
      /// <summary>
      /// OptionTypeValueIdentifier at 243 is the second-highest tag. Its Optional and CommaList
      /// relatives sit at 164 and 165.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_OptionTypeValueIdentifier = new Parser.nonTerminalId(243);
      /// <summary>
      /// This field is the last in the list and has the highest tag, 244, so the list holds 245
      /// instances; a lookup from tag back to field would need 245 slots, indices 0 to 244. It is a
      /// separate object from _startstart at 0, even though the two names differ only by the
      /// repeated word.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal static readonly Parser.nonTerminalId _unique_NONTERM_start = new Parser.nonTerminalId(244);
    }
  }
}
