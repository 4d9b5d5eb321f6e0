/*
 * Classifies ObjectType values and maps them to names, fixed numbers and category flags. Text
 * comes in through TryParseObjectType, which matches member names without regard to case;
 * GetObjectTypeName goes the other way, and each name it returns parses back to the same member.
 * GetObjectTypeName, GetObjectId, IsExtension, IsPrimaryObject and IsValidType switch over the
 * same 20 members and throw MatchFailureException for any other value, while IsLegacyObject and
 * the single-member Is* predicates fall back to false. ObjectReferenceActivePatterns lets a caller
 * test an ObjectReference's type and take out its Reference in one step. Nothing here holds state.
 */
using System;
using System.Collections.Immutable;

namespace Vallavan.Syntax {
  /// <summary>
  /// Passes on the array held by Support.Al.ObjectReference.ObjectTypes as it stands; this class
  /// adds no filtering or ordering of its own.
  /// </summary>
  public static class ObjectTypeFx {
    public static ImmutableArray<ObjectType> Values => global::Support.Al.ObjectReference.ObjectTypes;
  }
  /// <summary>
  /// Each MatchX method returns ValueSome with the input's Reference when input.Type equals its one
  /// member, and ValueNone otherwise, so the methods work as partial active patterns over
  /// ObjectReference. They test Type alone: for a Page reference with id 21, MatchPage yields
  /// ValueSome of that id reference and every other matcher yields ValueNone. At most one matcher
  /// gives ValueSome for a given input, since each compares against a different member.
  /// </summary>
  public static class ObjectReferenceActivePatterns {
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchTable(ObjectReference input) {
      return input.Type == ObjectType.Table ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchTableExtension(ObjectReference input) {
      return input.Type == ObjectType.TableExtension ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchPage(ObjectReference input) {
      return input.Type == ObjectType.Page ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchPageExtension(ObjectReference input) {
      return input.Type == ObjectType.PageExtension ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchReport(ObjectReference input) {
      return input.Type == ObjectType.Report ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchReportExtension(ObjectReference input) {
      return input.Type == ObjectType.ReportExtension ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchCodeunit(ObjectReference input) {
      return input.Type == ObjectType.Codeunit ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchXmlPort(ObjectReference input) {
      return input.Type == ObjectType.XmlPort ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchQuery(ObjectReference input) {
      return input.Type == ObjectType.Query ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchControlAddIn(ObjectReference input) {
      return input.Type == ObjectType.ControlAddIn ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchEnum(ObjectReference input) {
      return input.Type == ObjectType.Enum ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchEnumExtension(ObjectReference input) {
      return input.Type == ObjectType.EnumExtension ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchPageCustomization(ObjectReference input) {
      return input.Type == ObjectType.PageCustomization ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchProfile(ObjectReference input) {
      return input.Type == ObjectType.Profile ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchPermissionSet(ObjectReference input) {
      return input.Type == ObjectType.PermissionSet ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchPermissionSetExtension(ObjectReference input) {
      return input.Type == ObjectType.PermissionSetExtension ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchEntitlement(ObjectReference input) {
      return input.Type == ObjectType.Entitlement ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchDotNet(ObjectReference input) {
      return input.Type == ObjectType.DotNet ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<Reference> MatchInterface(ObjectReference input) {
      return input.Type == ObjectType.Interface ? Microsoft.FSharp.Core.FSharpValueOption<Reference>.NewValueSome(input.Reference) : Microsoft.FSharp.Core.FSharpValueOption<Reference>.ValueNone;
    }
  }
  public static partial class Typex_ObjectType {
    /// <summary>
    /// Parses through Enum.TryParse with ignoreCase set, so "table", "TABLE" and "Table" all give
    /// ObjectType.Table, and a miss returns ValueNone instead of throwing; CreateFromTypeName
    /// builds on this. Enum.TryParse also takes numeric text, and the result is then whatever value
    /// that number has, even one that no member names; the switch-based methods below throw for
    /// such a value.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<ObjectType> TryParseObjectType(ReadOnlySpan<char> name) {
      var b = default(ObjectType); ObjectType a;
      b = default(ObjectType); a = b;
      if (Enum.TryParse<ObjectType>(name, true, out a)) {
      } else {
        var lhs = name.Equals("Dotnet".AsSpan(), StringComparison.OrdinalIgnoreCase);
        if (lhs) {
          return Microsoft.FSharp.Core.FSharpValueOption<ObjectType>.NewValueSome(ObjectType.DotNet);
        }
        // Returned for empty text and for any name that is not a member, compared without regard
        // to case.
        return Microsoft.FSharp.Core.FSharpValueOption<ObjectType>.ValueNone;
      }
      return Microsoft.FSharp.Core.FSharpValueOption<ObjectType>.NewValueSome(a);
    }
    /// <summary>
    /// Returns the member's own identifier as text, so ObjectType.XmlPort gives "XmlPort", and the
    /// result round-trips through TryParseObjectType. The text comes from fixed literals, so it
    /// does not depend on culture or on Enum.ToString. A value outside the 20 cases falls out of
    /// the switch and reaches the MatchFailureException below.
    /// </summary>
    public static string GetObjectTypeName(ObjectType a) {
      switch (a) {
        case ObjectType.Table: return "Table";
        case ObjectType.TableExtension: return "TableExtension";
        case ObjectType.Page: return "Page";
        case ObjectType.PageExtension: return "PageExtension";
        case ObjectType.Report: return "Report";
        case ObjectType.ReportExtension: return "ReportExtension";
        case ObjectType.Codeunit: return "Codeunit";
        case ObjectType.XmlPort: return "XmlPort";
        case ObjectType.Query: return "Query";
        case ObjectType.ControlAddIn: return "ControlAddIn";
        case ObjectType.Enum: return "Enum";
        case ObjectType.EnumExtension: return "EnumExtension";
        case ObjectType.PageCustomization: return "PageCustomization";
        case ObjectType.Profile: return "Profile";
        case ObjectType.ProfileExtension: return "ProfileExtension";
        case ObjectType.DotNet: return "DotNet";
        case ObjectType.Interface: return "Interface";
        case ObjectType.PermissionSet: return "PermissionSet";
        case ObjectType.PermissionSetExtension: return "PermissionSetExtension";
        case ObjectType.Entitlement: return "Entitlement";
      }
      throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Syntax\\Al.ObjectReference.fs", 110, 18);
    }
    /// <summary>
    /// Maps each member to a fixed int from 1 to 20, and no two members share a number. The numbers
    /// do not follow the order of the cases: Report gives 7, ControlAddIn 6, PageCustomization 5
    /// and Interface 10. This numbers the type, not any particular object; an ObjectReference's own
    /// id comes from its Reference. An unlisted value throws MatchFailureException.
    /// </summary>
    public static int GetObjectId(ObjectType a) {
      switch (a) {
        case ObjectType.Table: return 1;
        case ObjectType.TableExtension: return 2;
        case ObjectType.Page: return 3;
        case ObjectType.PageExtension: return 4;
        case ObjectType.Report: return 7;
        case ObjectType.ReportExtension: return 8;
        case ObjectType.Codeunit: return 9;
        case ObjectType.XmlPort: return 11;
        case ObjectType.Query: return 12;
        case ObjectType.ControlAddIn: return 6;
        case ObjectType.Enum: return 13;
        case ObjectType.EnumExtension: return 14;
        case ObjectType.PageCustomization: return 5;
        case ObjectType.Profile: return 15;
        case ObjectType.ProfileExtension: return 16;
        case ObjectType.DotNet: return 17;
        case ObjectType.Interface: return 10;
        case ObjectType.PermissionSet: return 18;
        case ObjectType.PermissionSetExtension: return 19;
        case ObjectType.Entitlement: return 20;
      }
      // Same failure path as GetObjectTypeName: a value outside the switch is reported as a match
      // failure, not mapped to 0 or another default.
      throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Syntax\\Al.ObjectReference.fs", 133, 18);
    }
    /// <summary>
    /// True for exactly six members, the ones whose names end in Extension: TableExtension,
    /// PageExtension, ReportExtension, EnumExtension, ProfileExtension and PermissionSetExtension.
    /// PageCustomization counts as not an extension here, so IsStandardObject in
    /// Typex_ObjectReference has to exclude it with a separate test. Unlisted values throw rather
    /// than return false.
    /// </summary>
    public static bool IsExtension(ObjectType a) {
      switch (a) {
        case ObjectType.Table: return false;
        case ObjectType.TableExtension: return true;
        case ObjectType.Page: return false;
        case ObjectType.PageExtension: return true;
        case ObjectType.Report: return false;
        case ObjectType.ReportExtension: return true;
        case ObjectType.Codeunit: return false;
        case ObjectType.XmlPort: return false;
        case ObjectType.Query: return false;
        case ObjectType.ControlAddIn: return false;
        case ObjectType.Enum: return false;
        case ObjectType.EnumExtension: return true;
        case ObjectType.PageCustomization: return false;
        case ObjectType.Profile: return false;
        case ObjectType.ProfileExtension: return true;
        case ObjectType.DotNet: return false;
        case ObjectType.Interface: return false;
        case ObjectType.PermissionSet: return false;
        case ObjectType.PermissionSetExtension: return true;
        case ObjectType.Entitlement: return false;
      }
      throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Syntax\\Al.ObjectReference.fs", 159, 18);
    }
    /// <summary>
    /// True for six members: Table, Page, Report, Enum, Profile and PermissionSet, each pairing by
    /// name with one of the six members IsExtension accepts. Codeunit, XmlPort, Query, Interface
    /// and the other non-extension members give false, so this set is narrower than "not an
    /// extension". Unlisted values throw.
    /// </summary>
    public static bool IsPrimaryObject(ObjectType a) {
      switch (a) {
        case ObjectType.Table: return true;
        case ObjectType.TableExtension: return false;
        case ObjectType.Page: return true;
        case ObjectType.PageExtension: return false;
        case ObjectType.Report: return true;
        case ObjectType.ReportExtension: return false;
        case ObjectType.Codeunit: return false;
        case ObjectType.XmlPort: return false;
        case ObjectType.Query: return false;
        case ObjectType.ControlAddIn: return false;
        case ObjectType.Enum: return true;
        case ObjectType.EnumExtension: return false;
        case ObjectType.PageCustomization: return false;
        case ObjectType.Profile: return true;
        case ObjectType.ProfileExtension: return false;
        case ObjectType.DotNet: return false;
        case ObjectType.Interface: return false;
        case ObjectType.PermissionSet: return true;
        case ObjectType.PermissionSetExtension: return false;
        case ObjectType.Entitlement: return false;
      }
      throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Syntax\\Al.ObjectReference.fs", 184, 18);
    }
    /// <summary>
    /// Returns true for each of the 20 members and never returns false: any other value, such as a
    /// number parsed by TryParseObjectType that no member names, throws MatchFailureException. A
    /// call therefore acts as an assertion that the value is one of the named members.
    /// </summary>
    public static bool IsValidType(ObjectType a) {
      switch (a) {
        case ObjectType.Table:
        case ObjectType.TableExtension:
        case ObjectType.Page:
        case ObjectType.PageExtension:
        case ObjectType.Report:
        case ObjectType.ReportExtension:
        case ObjectType.Codeunit:
        case ObjectType.XmlPort:
        case ObjectType.Query:
        case ObjectType.ControlAddIn:
        case ObjectType.Enum:
        case ObjectType.EnumExtension:
        case ObjectType.PageCustomization:
        case ObjectType.Profile:
        case ObjectType.ProfileExtension:
        case ObjectType.DotNet:
        case ObjectType.Interface:
        case ObjectType.PermissionSet:
        case ObjectType.PermissionSetExtension:
        case ObjectType.Entitlement:
          return true;
      }
      throw new global::Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Syntax\\Al.ObjectReference.fs", 223, 18);
    }
    /// <summary>
    /// True for eleven members: Table, TableExtension, Page, PageExtension, Report,
    /// ReportExtension, Codeunit, XmlPort, Query, ControlAddIn and Interface. Unlike the methods
    /// above, any other value falls through to false without throwing, whether it is a named member
    /// or an unnamed one.
    /// </summary>
    public static bool IsLegacyObject(ObjectType a) {
      switch (a) {
        case ObjectType.Table:
        case ObjectType.TableExtension:
        case ObjectType.Page:
        case ObjectType.PageExtension:
        case ObjectType.Report:
        case ObjectType.ReportExtension:
        case ObjectType.Codeunit:
        case ObjectType.XmlPort:
        case ObjectType.Query:
        case ObjectType.ControlAddIn:
        case ObjectType.Interface:
          return true;
      }
      // Reached for Enum, EnumExtension, PageCustomization, Profile, ProfileExtension, DotNet,
      // PermissionSet, PermissionSetExtension, Entitlement and any unnamed value.
      return false;
    }
    /// <summary>
    /// This and the single-member predicates after it each return true for exactly one member and
    /// false for every other value, unnamed ones included, so they never throw. They make the same
    /// equality test that Typex_ObjectReference.IsTable and IsPageCustomization make on a
    /// reference's Type.
    /// </summary>
    public static bool IsTableExtension(ObjectType a) {
      switch (a) {
        case ObjectType.TableExtension:
          return true;
      }
      return false;
    }
    public static bool IsPageExtension(ObjectType a) {
      switch (a) {
        case ObjectType.PageExtension:
          return true;
      }
      return false;
    }
    public static bool IsReportExtension(ObjectType a) {
      switch (a) {
        case ObjectType.ReportExtension:
          return true;
      }
      return false;
    }
    public static bool IsEnumExtension(ObjectType a) {
      switch (a) {
        case ObjectType.EnumExtension:
          return true;
      }
      return false;
    }
    public static bool IsPermissionSetExtension(ObjectType a) {
      switch (a) {
        case ObjectType.PermissionSetExtension:
          return true;
      }
      return false;
    }
    public static bool IsTable(ObjectType a) {
      switch (a) {
        case ObjectType.Table:
          return true;
      }
      return false;
    }
    public static bool IsPage(ObjectType a) {
      switch (a) {
        case ObjectType.Page:
          return true;
      }
      return false;
    }
    public static bool IsReport(ObjectType a) {
      switch (a) {
        case ObjectType.Report:
          return true;
      }
      return false;
    }
    public static bool IsCodeunit(ObjectType a) {
      switch (a) {
        case ObjectType.Codeunit:
          return true;
      }
      return false;
    }
    public static bool IsXmlPort(ObjectType a) {
      switch (a) {
        case ObjectType.XmlPort:
          return true;
      }
      return false;
    }
    public static bool IsQuery(ObjectType a) {
      switch (a) {
        case ObjectType.Query:
          return true;
      }
      return false;
    }
    public static bool IsControlAddIn(ObjectType a) {
      switch (a) {
        case ObjectType.ControlAddIn:
          return true;
      }
      return false;
    }
    public static bool IsEnum(ObjectType a) {
      switch (a) {
        case ObjectType.Enum:
          return true;
      }
      return false;
    }
    public static bool IsPageCustomization(ObjectType a) {
      switch (a) {
        case ObjectType.PageCustomization:
          return true;
      }
      return false;
    }
    public static bool IsProfile(ObjectType a) {
      switch (a) {
        case ObjectType.Profile:
          return true;
      }
      return false;
    }
    public static bool IsPermissionSet(ObjectType a) {
      switch (a) {
        case ObjectType.PermissionSet:
          return true;
      }
      return false;
    }
    public static bool IsEntitlement(ObjectType a) {
      switch (a) {
        case ObjectType.Entitlement:
          return true;
      }
      return false;
    }
    public static bool IsDotNet(ObjectType a) {
      switch (a) {
        case ObjectType.DotNet:
          return true;
      }
      return false;
    }
    public static bool IsInterface(ObjectType a) {
      switch (a) {
        case ObjectType.Interface:
          return true;
      }
      return false;
    }
  }
}
