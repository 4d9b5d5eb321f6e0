/*
 * Builds ObjectReference values from a type plus a Reference and answers questions about them by
 * delegating to Typex_ObjectType for the type and to Typex_Reference for the reference.
 * FromTypeAndReference builds directly; Create rejects values outside the 20 members with
 * ArgumentOutOfRangeException; CreateFromTypeName and New parse a type name and throw when it
 * cannot be parsed; TryCreate parses a name with two extra aliases and returns None instead of
 * throwing. No method mutates its input or keeps state.
 */
using System;
using System.Collections.Immutable;

namespace Vallavan.Syntax {
  public static class Typex_ObjectReference {
    /// <summary>The reference to the object of that type named or numbered by the reference.</summary>
    public static ObjectReference FromTypeAndReference(ObjectType type, Reference reference) => new ObjectReference(type, reference);
    /// <summary>The name of the object's type (as <see cref="GetTypeName"/>).</summary>
    public static string __typeName(ref ObjectReference a) => GetTypeName(a);
    /// <summary>
    /// Gives ValueSome of the reference's own number only for an id reference and ValueNone for a
    /// name reference; this is the object's id, unlike GetObjectId, which numbers the type.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpValueOption<int> GetReferenceId(ObjectReference a) {
      return Typex_Reference.TryGetId(a.Reference);
    }
    public static Microsoft.FSharp.Core.FSharpValueOption<QualifiedName> GetQualifiedName(ObjectReference a) {
      return Typex_Reference.TryGetQualifiedName(a.Reference);
    }
    public static string GetTypeName(ObjectReference a) {
      return Typex_ObjectType.GetObjectTypeName(a.Type);
    }
    public static bool IsTable(ObjectReference a) {
      return a.Type == ObjectType.Table;
    }
    /// <summary>
    /// Never returns false; a reference holding an unnamed type value throws MatchFailureException
    /// from Typex_ObjectType.IsValidType.
    /// </summary>
    public static bool IsValidType(ObjectReference a) {
      return Typex_ObjectType.IsValidType(a.Type);
    }
    /// <summary>
    /// Numbers the type only and ignores Reference: a Page reference with id 21 gives 3 here, while
    /// GetReferenceId gives ValueSome 21.
    /// </summary>
    public static int GetObjectId(ObjectReference a) {
      return Typex_ObjectType.GetObjectId(a.Type);
    }
    /// <summary>
    /// True when the type is neither one of the six extension members nor PageCustomization, so 13
    /// of the 20 members qualify. Codeunit gives true, TableExtension false through the first test,
    /// PageCustomization false through the second. An unnamed type value throws inside IsExtension
    /// before either test.
    /// </summary>
    public static bool IsStandardObject(ObjectReference a) {
      var b = a.Type;
      if (Typex_ObjectType.IsExtension(b)) {
      } else {
        return !(b == ObjectType.PageCustomization);
      }
      return false;
    }
    public static bool IsExtension(ObjectReference a) {
      return Typex_ObjectType.IsExtension(a.Type);
    }
    /// <summary>
    /// Narrower than IsStandardObject: Codeunit and Query count as standard but not as primary.
    /// </summary>
    public static bool IsPrimaryObject(ObjectReference a) {
      return Typex_ObjectType.IsPrimaryObject(a.Type);
    }
    public static bool IsPageCustomization(ObjectReference a) {
      return a.Type == ObjectType.PageCustomization;
    }
    public static bool IsLegacyObject(ObjectReference a) {
      return Typex_ObjectType.IsLegacyObject(a.Type);
    }
    /// <summary>
    /// Parses the name without regard to case, then hands the member to Create. Tag 0 is ValueNone,
    /// so an unknown name reaches the failure below, which throws with a message containing the
    /// given text. A null string becomes an empty span and fails the same way.
    /// </summary>
    public static ObjectReference CreateFromTypeName(string objectTypeName, Reference @ref) {
      var a = Typex_ObjectType.TryParseObjectType(objectTypeName.AsSpan());
      if (a.Tag == 0) {
      } else {
        var b = a.Item;
        return Create(b, @ref);
      }
      return global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<ObjectReference, ObjectReference>(new global::Microsoft.FSharp.Core.PrintfFormat<ObjectReference, Microsoft.FSharp.Core.Unit, string, ObjectReference, string>("Could not deduce object type from náme: %s%P()", new object[] { objectTypeName }, null));
    }
    /// <summary>
    /// For each of the 20 members the result equals new ObjectReference(objectType, ref); what the
    /// switch adds is that any other value throws ArgumentOutOfRangeException, with its number in
    /// the message, instead of becoming a reference.
    /// </summary>
    public static ObjectReference Create(ObjectType objectType, Reference @ref) {
      switch (objectType) {
        case ObjectType.Table: return new ObjectReference(ObjectType.Table, @ref);
        case ObjectType.TableExtension: return new ObjectReference(ObjectType.TableExtension, @ref);
        case ObjectType.Page: return new ObjectReference(ObjectType.Page, @ref);
        case ObjectType.PageExtension: return new ObjectReference(ObjectType.PageExtension, @ref);
        case ObjectType.Report: return new ObjectReference(ObjectType.Report, @ref);
        case ObjectType.ReportExtension: return new ObjectReference(ObjectType.ReportExtension, @ref);
        case ObjectType.Codeunit: return new ObjectReference(ObjectType.Codeunit, @ref);
        case ObjectType.XmlPort: return new ObjectReference(ObjectType.XmlPort, @ref);
        case ObjectType.Query: return new ObjectReference(ObjectType.Query, @ref);
        case ObjectType.ControlAddIn: return new ObjectReference(ObjectType.ControlAddIn, @ref);
        case ObjectType.Enum: return new ObjectReference(ObjectType.Enum, @ref);
        case ObjectType.EnumExtension: return new ObjectReference(ObjectType.EnumExtension, @ref);
        case ObjectType.PageCustomization: return new ObjectReference(ObjectType.PageCustomization, @ref);
        case ObjectType.Profile: return new ObjectReference(ObjectType.Profile, @ref);
        case ObjectType.ProfileExtension: return new ObjectReference(ObjectType.ProfileExtension, @ref);
        case ObjectType.DotNet: return new ObjectReference(ObjectType.DotNet, @ref);
        case ObjectType.Interface: return new ObjectReference(ObjectType.Interface, @ref);
        case ObjectType.PermissionSet: return new ObjectReference(ObjectType.PermissionSet, @ref);
        case ObjectType.PermissionSetExtension: return new ObjectReference(ObjectType.PermissionSetExtension, @ref);
        case ObjectType.Entitlement: return new ObjectReference(ObjectType.Entitlement, @ref);
        default: throw new ArgumentOutOfRangeException(nameof(objectType), objectType, "ObjectReference.Create: unknown ObjectType value '" + ((byte)objectType).ToString(System.Globalization.CultureInfo.InvariantCulture) + "'. Valid values are 1..20.");
      }
    }
    /// <summary>
    /// Parses like TryParseObjectType, then accepts two aliases, "Database" for Table and
    /// "DotNetPackage" for DotNet, both without regard to case and tried only after Enum.TryParse
    /// fails. Failure gives None rather than an exception. The parsed value is not checked against
    /// the 20 members, so numeric text yields whatever value it parses to.
    /// </summary>
    public static Microsoft.FSharp.Core.FSharpOption<ObjectReference> TryCreate(string objectTypeName, Reference reference) {
      {
        // A null FSharpOption is None, so null or empty text gives None without calling
        // Enum.TryParse.
        if (String.IsNullOrEmpty(objectTypeName)) {return null;}
        var b = default(ObjectType); ObjectType a;
        b = default(ObjectType); a = b;
        if (Enum.TryParse<ObjectType>(objectTypeName, true, out a)) {
        } else {
          var lhs = String.Equals("Database", objectTypeName, StringComparison.OrdinalIgnoreCase);
          if (lhs) {
            return Microsoft.FSharp.Core.FSharpOption<ObjectReference>.Some(new ObjectReference(ObjectType.Table, reference));
          }
          var rhs = String.Equals("DotNetPackage", objectTypeName, StringComparison.OrdinalIgnoreCase);
          if (rhs) {
            return Microsoft.FSharp.Core.FSharpOption<ObjectReference>.Some(new ObjectReference(ObjectType.DotNet, reference));
          }
          return null;
        }
        return Microsoft.FSharp.Core.FSharpOption<ObjectReference>.Some(new ObjectReference(a, reference));
      }
    }
    /// <summary>The object type name, as logs and reports show it ("Table").</summary>
    public static string ObjectTypeName(ObjectReference a) {
      return GetTypeName(a);
    }
    /// <summary>The object type name; callers append the formatted reference.</summary>
    public static string Format(ObjectReference a) {
      return GetTypeName(a);
    }
    /// <summary>A reference of the named object type; an unknown name throws as in CreateFromTypeName.</summary>
    public static ObjectReference New(string objectTypeName, Reference @ref) {
      return CreateFromTypeName(objectTypeName, @ref);
    }
  }
}
