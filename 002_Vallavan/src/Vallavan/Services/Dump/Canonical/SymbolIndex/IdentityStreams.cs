/*
 * Projects the workspace symbol index into canonical identity records and passes them to
 * writeStream, one stream per dump function, each under a symbolIndex/identity path. Each dump
 * function takes a Producer.WorkspaceContext and lazily maps one slice of ctx.index (module ids,
 * object symbols, file paths or namespaces) to pairs of a record and that record's key values. It
 * then returns whatever (int, string) pair writeStream gives back. The nested record classes hold
 * only strings, fix their JSON field order and give field-by-field ordinal equality, ordering and
 * hashing. QualifiedRefIdentityRecord routes its ordering and hashing through the three static
 * helpers at the top, and IdentityDumpResult wraps a dictionary of such pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services;
using Vallavan.Services.Dump.Canonical;
using Vallavan.FileSystem;
using Vallavan.Index;
using Vallavan.Syntax;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

/// <summary>
/// Identity stream dump functions. Each dump function projects a slice of
/// the WorkspaceContext's symbol index to a typed canonical record and
/// emits `symbolIndex/identity/{stream}`.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class IdentityStreams
{
  /// <summary>
  /// Orders two qualified-ref records field by field with ordinal (char-code, culture-free)
  /// comparison: QualifiedRefKey, then ModuleKey, QualifiableRefKey, ObjectType and finally
  /// NameOrId. The first field that differs decides, and its raw CompareOrdinal result is returned,
  /// so callers may rely only on the sign, not on -1 or 1. CompareOrdinal puts null before any
  /// non-null string and treats two nulls as equal, so null fields do not throw here.
  /// QualifiedRefIdentityRecord.CompareTo(object, IComparer) calls this with null for the Unit
  /// argument.
  /// </summary>
  internal static int CompareQualifiedRefs(
      QualifiedRefIdentityRecord @this,
      QualifiedRefIdentityRecord objTemp,
      Unit _)
    {
      var c0 =
        string.CompareOrdinal(@this.QualifiedRefKey, objTemp.QualifiedRefKey);
      // A non-zero result ends the comparison here, and only a tie of 0 moves on to the next
      // field. Example: keys "a1" and "a2" differ at the last char, so c0 is negative and
      // ModuleKey is never read.
      if (c0 < 0) return c0;
      if (c0 > 0) return c0;

      // Reached only when the qualified-ref keys are ordinally identical.
      var c1 =
        string.CompareOrdinal(@this.ModuleKey, objTemp.ModuleKey);
      if (c1 < 0) return c1;
      if (c1 > 0) return c1;

      var c2 =
        string.CompareOrdinal(
          @this.QualifiableRefKey, objTemp.QualifiableRefKey);
      if (c2 < 0) return c2;
      if (c2 > 0) return c2;

      var c3 =
        string.CompareOrdinal(@this.ObjectType, objTemp.ObjectType);
      if (c3 < 0) return c3;
      if (c3 > 0) return c3;

      // The four earlier fields tied, so NameOrId alone decides, and 0 here means the records
      // match in every field.
      return string.CompareOrdinal(@this.NameOrId, objTemp.NameOrId);
    }

  /// <summary>
  /// Gives the same ordering as CompareQualifiedRefs, with the same five fields in the same order
  /// and the same ordinal rules, written as nested branches instead of early returns.
  /// QualifiedRefIdentityRecord.CompareTo(QualifiedRefIdentityRecord) uses this one, so that
  /// record's typed and IComparer-based comparisons agree only while both helpers keep identical
  /// field order.
  /// </summary>
  internal static int CompareQualifiedRefsGeneric(QualifiedRefIdentityRecord @this,
    QualifiedRefIdentityRecord obj,
    Unit _)
    {
      int a;

      a = string.CompareOrdinal(@this.QualifiedRefKey, obj.QualifiedRefKey);
      if (a < 0)
      {
        return a;
      }
      else
      {
        if (a > 0)
        {
          return a;
        }
        else
        {
          // ModuleKey is the second sort field and is consulted only after the qualified-ref keys
          // tie.
          int c_2 = string.CompareOrdinal(@this.ModuleKey, obj.ModuleKey);
          if (c_2 < 0)
          {
            return c_2;
          }
          else if (c_2 > 0)
          {
            return c_2;
          }
          else
          {
            // The third field, QualifiableRefKey, breaks ties left by the first two.
            int c_3 =
              string
                .CompareOrdinal(
                  @this.QualifiableRefKey, obj.QualifiableRefKey);
            if (c_3 < 0)
            {
              return c_3;
            }
            else if (c_3 > 0)
            {
              return c_3;
            }
            else
            {
              // ObjectType breaks a tie across the first three fields, and NameOrId below is the
              // last resort.
              int c_4 =
                string.CompareOrdinal(@this.ObjectType, obj.ObjectType);
              if (c_4 < 0)
              {
                return c_4;
              }
              else if (c_4 > 0)
              {
                return c_4;
              }
              else
              {
                return string.CompareOrdinal(@this.NameOrId, obj.NameOrId);
              }
            }
          }
        }
      }
    }

  /// <summary>
  /// Hashes a qualified-ref record by folding its five string fields into one int, from NameOrId
  /// through ObjectType, QualifiableRefKey and ModuleKey to QualifiedRefKey, the reverse of the
  /// comparison order. Equal records feed the same five strings in the same order, so they hash
  /// equally, as Equals requires. Each string hash comes from string.GetHashCode, which .NET Core
  /// randomizes per process, so the value can change between runs and is not fit for persisting.
  /// </summary>
  internal static int ComputeQualifiedRefHash(
      QualifiedRefIdentityRecord @this,
      Unit _)
    {
      // The accumulator starts at 0, so the first fold reduces to the constant plus the NameOrId
      // hash.
      int a = 0;

      // The same fixed constant is added on every fold step, here and in each record's
      // GetHashCode, and changing it in one place alters only that type's hashes.
      int c = -1640531527;
      string b = @this.NameOrId;
      int d;
      // A null field contributes 0 instead of calling GetHashCode on null, which would throw a
      // NullReferenceException.
      if (b is null)
      {
        d = 0;
      }
      else
      {
        d = b.GetHashCode();
      }

      // Fold step: the new a is the constant plus the field hash plus a shifted left by 6 plus a
      // shifted right by 2. The shifts spread the earlier fields' bits before the next field is
      // added, so swapping two fields' values usually changes the hash. Example: with a = 4 the
      // shifts add 4 << 6 = 256 and 4 >> 2 = 1, that is 257. The right shift is arithmetic on int,
      // and in the default unchecked context the additions wrap on overflow instead of throwing.
      a = c + (d + ((a << 6) + (a >> 2)));

      int e = -1640531527;
      b = @this.ObjectType;
      int f;
      if (b is null)
      {
        f = 0;
      }
      else
      {
        f = b.GetHashCode();
      }

      a = e + (f + ((a << 6) + (a >> 2)));

      int g = -1640531527;
      b = @this.QualifiableRefKey;
      int h;
      if (b is null)
      {
        h = 0;
      }
      else
      {
        h = b.GetHashCode();
      }

      a = g + (h + ((a << 6) + (a >> 2)));

      int i = -1640531527;
      b = @this.ModuleKey;
      int k;
      if (b is null)
      {
        k = 0;
      }
      else
      {
        k = b.GetHashCode();
      }

      a = i + (k + ((a << 6) + (a >> 2)));

      int l = -1640531527;
      b = @this.QualifiedRefKey;
      int m;
      if (b is null)
      {
        m = 0;
      }
      else
      {
        m = b.GetHashCode();
      }

      // QualifiedRefKey is folded last, so its hash enters without being shifted by any later
      // step.
      a = l + (m + ((a << 6) + (a >> 2)));

      return a;
    }

  /// <summary>
  /// Builds the module identity stream with one ModuleIdentityRecord per id from
  /// collectModuleIds(ctx), keyed by moduleKey. The Select is deferred, so the GUID
  /// canonicalization and key composition run only while writeStream enumerates the pairs. They run
  /// again if writeStream enumerates more than once. writeStream's (int, string) result is returned
  /// unchanged.
  /// </summary>
  internal static (int, string) dumpModules(Producer.WorkspaceContext ctx)
    {
      var pairs =
        collectModuleIds(ctx)
          .Select(
            mid => {
              // The module id is passed on in its ToString form, because canonicalModuleGuid takes
              // a string.
              string rawGuid = mid.ToString();

              // The canonical GUID is computed once and used twice, as the input to
              // composeModuleKey and as the stored moduleGuid, so a record's two fields always
              // derive from the same text.
              var canonGuid = Normalization.canonicalModuleGuid(rawGuid);

              var mk = Identity.composeModuleKey(canonGuid);

              // composeModuleKey returns a wrapped value, and item.item unwraps it to the plain
              // key string that goes into both the record and the key array.
              var tmp =
                mk
                  .item
                  .item;

              // Each element pairs the record with its key values, and the one-element array lines
              // up with the single "moduleKey" key name passed below.
              return
                new Tuple<ModuleIdentityRecord, string[]>(
                  new ModuleIdentityRecord(
                    tmp, canonGuid), new string[] { tmp });
            });

      // "moduleKey" is the only key field name for this stream and matches the JSON name of
      // ModuleIdentityRecord.ModuleKey.
      return writeStream(ctx, "symbolIndex/identity/modules", new string[] {
        "moduleKey"
      }, pairs);
    }

  /// <summary>
  /// Builds the object identity stream with one ObjectIdentityRecord per entry of
  /// ctx.index.ObjectSymbols, keyed by objectKey. For each symbol it reads the owning module id,
  /// the object's type and its namespace-qualified name from the same index, and it takes the
  /// object key from Producer.objectKey. Like the other dump functions, the projection is deferred
  /// until writeStream enumerates it.
  /// </summary>
  internal static (int, string) dumpObjects(Producer.WorkspaceContext ctx)
    {
      var pairs =
        ctx
          .index
          .ObjectSymbols
          .Select(
            sym => {
              // The module key is built with the same ToString, canonicalModuleGuid and
              // composeModuleKey chain as dumpModules, so both streams derive moduleKey from a
              // module id the same way.
              var mid = ctx.index.ModuleId(sym);

              var mk =
                Identity.composeModuleKey(
                  Normalization.canonicalModuleGuid(mid.ToString()));

              // The object's type is stored as the string from Typex_ObjectType.CanonicalName, not
              // as the raw type value, so it sorts and compares ordinally like the other fields.
              string tmp =
                Typex_ObjectType.CanonicalName(
                  ctx
                    .index
                    .Object(sym)
                    .ObjectType);

              // ToAlString is called with a null argument, and its text becomes the record's
              // qualifiedName.
              string tmp_1 =
                ctx
                  .index
                  .NamespaceQualifiedName(sym)
                  .ToAlString(null);

              // The same unwrapped ok.item.item feeds the record's first field and the key array,
              // so a record's objectKey and its key value always match.
              var ok = Producer.objectKey(ctx, sym);

              // Arguments go in the order objectKey, moduleKey, objectType, qualifiedName, which
              // matches the record's constructor and JSON order.
              return new Tuple<ObjectIdentityRecord, string[]>(new ObjectIdentityRecord(
                ok.item.item, mk.item.item, tmp, tmp_1), new string[] { ok.item.item });
            });

      // "objectKey" is the single key name for this stream and the JSON name of
      // ObjectIdentityRecord.ObjectKey.
      return writeStream(ctx, "symbolIndex/identity/objects", new string[] {
        "objectKey"
      }, pairs);
    }

  /// <summary>
  /// Builds the file path stream. Each path from collectFilePaths(ctx) whose canonical virtual name
  /// is non-empty becomes one FilePathIdentityRecord keyed by filePathKey. The Where drops paths
  /// whose workspace-relative, canonicalized name is null or empty before any key is built, so
  /// composeFilePathKey never receives an empty path. The same normalization chain is written three
  /// times, in the filter, for the stored path and for the key, and all three must change together
  /// or the filter, path and key stop agreeing.
  /// </summary>
  internal static (int, string) dumpFilePaths(Producer.WorkspaceContext ctx)
    {
      return
        writeStream(
          ctx, "symbolIndex/identity/filePaths", new string[] {
            "filePathKey"
          }, collectFilePaths(ctx)
               .Where(
                 fp => !string.IsNullOrEmpty(
                   Normalization
                     .canonicalizeExtractedAppPath(
                       Normalization
                         .workspaceRelative(ctx.workspaceRoot, fp.Virtualize.Name))))
               .Select(
                 fp => {
                   // Canonicalization order is workspaceRelative first, then
                   // canonicalizeExtractedAppPath, applied to the virtualized name. The stored
                   // normalizedPath and the key input are both this result.
                   var dump =
                     Normalization
                       .canonicalizeExtractedAppPath(
                         Normalization
                           .workspaceRelative(ctx.workspaceRoot, fp.Virtualize.Name));

                   // composeFilePathKey receives the same normalized text that is stored as
                   // normalizedPath, so a record's key and path describe the same path.
                   var fk =
                     Identity
                       .composeFilePathKey(
                         Normalization
                           .canonicalizeExtractedAppPath(
                             Normalization.workspaceRelative(ctx.workspaceRoot, fp.Virtualize.Name)));

                   // The unwrapped key string is both the record's filePathKey and its single key
                   // value.
                   var tmp = fk.item.item;

                   return
                     new Tuple<FilePathIdentityRecord, string[]>(
                       new FilePathIdentityRecord(tmp, dump),
                       new string[] { tmp });
                 }));
    }

  /// <summary>
  /// Builds the namespace stream with one NamespaceIdentityRecord per entry of
  /// ctx.index.Data.Namespaces.all, keyed by namespaceKey. Each namespace is rendered once by
  /// Producer.canonicalNamespace, and that string is both stored as qualifiedNamespace and fed to
  /// composeNamespaceKey, so the key always derives from the stored text. No de-duplication happens
  /// here: every entry yields one record.
  /// </summary>
  internal static (int, string) dumpNamespaces(Producer.WorkspaceContext ctx)
    {
      var pairs =
        ctx
          .index
          .Data
          .Namespaces
          .all
          .Select(
            ns => {
              var dump = Producer.canonicalNamespace(ns);

              var nk = Identity.composeNamespaceKey(dump);

              var tmp =
                nk
                  .item
                  .item;

              return
                new Tuple<NamespaceIdentityRecord, string[]>(
                  new NamespaceIdentityRecord(tmp, dump), new string[] {
                    tmp
                  });
            });

      return writeStream(ctx, "symbolIndex/identity/namespaces", new string[] {
        "namespaceKey"
      }, pairs);
    }


  /// <summary>
  /// Canonical identity of one module: its composed key and the canonical GUID text the key was
  /// built from. Ordering compares the key, then the GUID, ordinally. Equality and hashing use both
  /// fields. The public surface is the constructor plus read-only properties.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ModuleIdentityRecord :
    IEquatable<ModuleIdentityRecord>,
    IStructuralEquatable,
    IComparable<ModuleIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// Backing field for ModuleKey, hidden from the debugger so only the property is shown.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string moduleKey;
      /// <summary>
      /// Backing field for ModuleGuid, hidden the same way.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string moduleGuid;



      /// <summary>
      /// Serialized first, under the name "moduleKey". JsonPropertyOrder pins the JSON field order
      /// to the declaration order regardless of reflection order.
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("moduleKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string ModuleKey
      {
        [DebuggerNonUserCode]
        get => moduleKey;
      }



      /// <summary>
      /// Serialized second, under the name "moduleGuid".
      /// </summary>
      [JsonPropertyOrder(1)]
      [JsonPropertyName("moduleGuid")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string ModuleGuid
      {
        [DebuggerNonUserCode]
        get => moduleGuid;
      }


      /// <summary>
      /// DynamicDependency keeps every field and property of the type when the app is trimmed, so
      /// System.Text.Json can still reach them through reflection. The arguments are stored as
      /// given, and null is not rejected.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleIdentityRecord))]
      public ModuleIdentityRecord(string moduleKey, string moduleGuid)
      {
        this.moduleKey = moduleKey;
        this.moduleGuid = moduleGuid;
      }

      /// <summary>
      /// Renders the record through F# structured formatting with the %+A specifier, which prints
      /// each field with its name.
      /// </summary>
      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<FSharpFunc<ModuleIdentityRecord, string>, Unit, string, string, ModuleIdentityRecord>(
              "%+A")).Invoke(this);


      /// <summary>
      /// Orders by moduleKey, then moduleGuid, both ordinally. A null argument counts as smaller,
      /// so this returns 1 for it.
      /// </summary>
      public int CompareTo(ModuleIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              int a;

              // The raw CompareOrdinal difference is returned, not clamped to -1, 0 or 1.
              a = string.CompareOrdinal(this.moduleKey, obj.moduleKey);
              if (a < 0)
              {
                return a;
              }
              else
              {
                if (a > 0)
                {
                  return a;
                }
                else
                {
                  // The keys tie, so the GUID text decides.
                  return
                    string
                      .CompareOrdinal(
                        this.moduleGuid, obj.moduleGuid);
                }
              }
            }
          }
        }

      /// <summary>
      /// The cast throws InvalidCastException for an object of another type. A null argument passes
      /// the cast and reaches the typed overload's null branch.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((ModuleIdentityRecord)obj);
        }



      /// <summary>
      /// IStructuralComparable form. comp plays no part, so the result is the same ordinal ordering
      /// as the typed CompareTo.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          // Casting before the null test works for null, because casting null to a class yields
          // null. Another type throws here.
          var objTemp =
            (ModuleIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              var c0 =
                string
                  .CompareOrdinal(this.moduleKey, objTemp.moduleKey);
              if (c0 < 0) return c0;
              if (c0 > 0) return c0;

              return
                string
                  .CompareOrdinal(this.moduleGuid, objTemp.moduleGuid);
            }
          }
        }

      /// <summary>
      /// Folds moduleGuid, then moduleKey, with the shift-and-add step used in
      /// ComputeQualifiedRefHash. comp is not used for the string hashes. Equal records hash
      /// equally because Equals compares the same two fields.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            int c = -1640531527;
            string b = this.moduleGuid;
            int d;
            if (b is null)
            {
              d = 0;
            }
            else
            {
              d = b.GetHashCode();
            }

            // With a at 0, this first step leaves a equal to the constant plus the moduleGuid
            // hash, which is 0 when the GUID is null.
            a = c + (d + ((a << 6) + (a >> 2)));

            int e = -1640531527;
            b = this.moduleKey;
            int f;
            if (b is null)
            {
              f = 0;
            }
            else
            {
              f = b.GetHashCode();
            }

            a = e + (f + ((a << 6) + (a >> 2)));

            return a;
          }
        }



      /// <summary>
      /// Routes to the comparer overload with F#'s generic equality comparer, so both hash entry
      /// points return the same value.
      /// </summary>
      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// Both fields must match by static string.Equals, which is ordinal and treats two nulls as
      /// equal. comp is not consulted.
      /// </summary>
      public bool Equals(ModuleIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              // moduleKey is checked first, and a mismatch returns false without reading the
              // GUIDs.
              if (string.Equals(this.moduleKey, obj.moduleKey))
              {
                return
                  string
                    .Equals(this.moduleGuid, obj.moduleGuid);
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Any argument that is not a ModuleIdentityRecord, including null, yields false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is ModuleIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// IEquatable form with the same two-field ordinal rule, so it agrees with the comparer
      /// overload and with CompareTo returning 0.
      /// </summary>
      public bool Equals(ModuleIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.moduleKey, obj.moduleKey))
              {
                return
                  string
                    .Equals(this.moduleGuid, obj.moduleGuid);
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Uses a type test instead of a cast, so other types and null give false instead of
      /// throwing.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is ModuleIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Canonical identity of one object symbol: its object key, its module's key, its canonical type
  /// name and its namespace-qualified name. Ordering runs objectKey, moduleKey, objectType,
  /// qualifiedName by ordinal comparison. Equality needs all four fields to match.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ObjectIdentityRecord :
    IEquatable<ObjectIdentityRecord>,
    IStructuralEquatable,
    IComparable<ObjectIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// The backing fields are hidden from the debugger, and the matching properties show them
      /// instead.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string objectKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string moduleKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string objectType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string qualifiedName;



      /// <summary>
      /// JSON positions 0 to 3 follow the constructor's argument order, so the serialized object
      /// lists objectKey first and qualifiedName last.
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("objectKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string ObjectKey
      {
        [DebuggerNonUserCode]
        get => objectKey;
      }



      [JsonPropertyOrder(1)]
      [JsonPropertyName("moduleKey")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string ModuleKey
      {
        [DebuggerNonUserCode]
        get => moduleKey;
      }



      [JsonPropertyOrder(2)]
      [JsonPropertyName("objectType")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string ObjectType
      {
        [DebuggerNonUserCode]
        get => objectType;
      }



      [JsonPropertyOrder(3)]
      [JsonPropertyName("qualifiedName")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string QualifiedName
      {
        [DebuggerNonUserCode]
        get => qualifiedName;
      }


      /// <summary>
      /// Stores the four strings unchanged and in the order dumpObjects passes them.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIdentityRecord))]
      public ObjectIdentityRecord(
        string objectKey,
        string moduleKey,
        string objectType,
        string qualifiedName)
      {
        this.objectKey = objectKey;
        this.moduleKey = moduleKey;
        this.objectType = objectType;
        this.qualifiedName = qualifiedName;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<FSharpFunc<ObjectIdentityRecord, string>, Unit, string, string, ObjectIdentityRecord>("%+A")).Invoke(
            this);


      /// <summary>
      /// Returns the first non-zero ordinal difference in field order. Two objects that share an
      /// objectKey are ordered by module, then type, then qualified name.
      /// </summary>
      public int CompareTo(ObjectIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              int a;

              a = string.CompareOrdinal(this.objectKey, obj.objectKey);
              if (a < 0)
              {
                return a;
              }
              else
              {
                if (a > 0)
                {
                  return a;
                }
                else
                {
                  // Reached only when the objectKeys tie.
                  int c_2 =
                    string.CompareOrdinal(this.moduleKey, obj.moduleKey);
                  if (c_2 < 0)
                  {
                    return c_2;
                  }
                  else if (c_2 > 0)
                  {
                    return c_2;
                  }
                  else
                  {
                    int c_3 =
                      string.CompareOrdinal(
                        this.objectType, obj.objectType);
                    if (c_3 < 0)
                    {
                      return c_3;
                    }
                    else if (c_3 > 0)
                    {
                      return c_3;
                    }
                    else
                    {
                      // All earlier fields tie, so qualifiedName decides, and 0 means all four
                      // match.
                      return
                        string
                          .CompareOrdinal(this.qualifiedName, obj.qualifiedName);
                    }
                  }
                }
              }
            }
          }
        }

      /// <summary>
      /// The cast throws for a foreign type. null reaches the typed overload and yields 1.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((ObjectIdentityRecord)obj);
        }



      /// <summary>
      /// Same four-field ordinal ordering as the typed CompareTo, written with early returns. comp
      /// plays no part.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          var objTemp =
            (ObjectIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              var c0 =
                string
                  .CompareOrdinal(this.objectKey, objTemp.objectKey);
              if (c0 < 0) return c0;
              if (c0 > 0) return c0;

              var c1 =
                string
                  .CompareOrdinal(this.moduleKey, objTemp.moduleKey);
              if (c1 < 0) return c1;
              if (c1 > 0) return c1;

              var c2 =
                string
                  .CompareOrdinal(this.objectType, objTemp.objectType);
              if (c2 < 0) return c2;
              if (c2 > 0) return c2;

              return
                string
                  .CompareOrdinal(this.qualifiedName, objTemp.qualifiedName);
            }
          }
        }

      /// <summary>
      /// Hashes qualifiedName, objectType, moduleKey and objectKey in that order, the reverse of
      /// the comparison order, using the shared fold step. A null field adds 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            int c = -1640531527;
            string b = this.qualifiedName;
            int d;
            if (b is null)
            {
              d = 0;
            }
            else
            {
              d = b.GetHashCode();
            }

            a = c + (d + ((a << 6) + (a >> 2)));

            int e = -1640531527;
            b = this.objectType;
            int f;
            if (b is null)
            {
              f = 0;
            }
            else
            {
              f = b.GetHashCode();
            }

            a = e + (f + ((a << 6) + (a >> 2)));

            int g = -1640531527;
            b = this.moduleKey;
            int h;
            if (b is null)
            {
              h = 0;
            }
            else
            {
              h = b.GetHashCode();
            }

            a = g + (h + ((a << 6) + (a >> 2)));

            int i = -1640531527;
            b = this.objectKey;
            int k;
            if (b is null)
            {
              k = 0;
            }
            else
            {
              k = b.GetHashCode();
            }

            // objectKey enters last, so it is the one field hash not spread by a later shift.
            a = i + (k + ((a << 6) + (a >> 2)));

            return a;
          }
        }



      /// <summary>
      /// Passes F#'s generic equality comparer to the overload above, which does not use it.
      /// </summary>
      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// True only when all four fields are equal by ordinal string.Equals, checked from objectKey
      /// down. The first mismatch returns false.
      /// </summary>
      public bool Equals(ObjectIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.objectKey, obj.objectKey))
              {
                if (
                  string
                    .Equals(this.moduleKey, obj.moduleKey))
                {
                  if (
                    string
                      .Equals(
                        this.objectType, obj.objectType))
                  {
                    return
                      string
                        .Equals(
                          this.qualifiedName, obj.qualifiedName);
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Non-ObjectIdentityRecord arguments, null included, are unequal.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is ObjectIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// Same four-field rule as the comparer overload, so both Equals forms and CompareTo
      /// returning 0 agree.
      /// </summary>
      public bool Equals(ObjectIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.objectKey, obj.objectKey))
              {
                if (
                  string
                    .Equals(this.moduleKey, obj.moduleKey))
                {
                  if (
                    string
                      .Equals(
                        this.objectType, obj.objectType))
                  {
                    return
                      string
                        .Equals(
                          this.qualifiedName, obj.qualifiedName);
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// A type test instead of a cast means mismatched types give false rather than an exception.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is ObjectIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Canonical identity of one file path: the composed key and the normalized workspace-relative
  /// path it was built from. Ordering is ordinal by key, then path. Equality requires both fields.
  /// The hash folds the path, then the key.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class FilePathIdentityRecord :
    IEquatable<FilePathIdentityRecord>,
    IStructuralEquatable,
    IComparable<FilePathIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// Backing fields hidden from the debugger in favour of the properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string filePathKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string normalizedPath;



      /// <summary>
      /// Written first as "filePathKey", ahead of "normalizedPath".
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("filePathKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string FilePathKey
      {
        [DebuggerNonUserCode]
        get => filePathKey;
      }



      [JsonPropertyOrder(1)]
      [JsonPropertyName("normalizedPath")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string NormalizedPath
      {
        [DebuggerNonUserCode]
        get => normalizedPath;
      }


      /// <summary>
      /// Stores both strings unchanged. dumpFilePaths only passes non-empty normalized paths.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FilePathIdentityRecord))]
      public FilePathIdentityRecord(
        string filePathKey, string normalizedPath)
      {
        this.filePathKey = filePathKey;
        this.normalizedPath = normalizedPath;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<FSharpFunc<FilePathIdentityRecord, string>, Unit, string, string, FilePathIdentityRecord>("%+A")).Invoke(
            this);


      /// <summary>
      /// Key first, then normalized path, each by ordinal comparison. A null argument sorts before
      /// this record.
      /// </summary>
      public int CompareTo(FilePathIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              int a;

              // The raw difference is returned, so two keys that differ only in case still order
              // by char code.
              a = string.CompareOrdinal(this.filePathKey, obj.filePathKey);
              if (a < 0)
              {
                return a;
              }
              else
              {
                if (a > 0)
                {
                  return a;
                }
                else
                {
                  return
                    string
                      .CompareOrdinal(
                        this.normalizedPath, obj.normalizedPath);
                }
              }
            }
          }
        }

      /// <summary>
      /// Throws InvalidCastException for a foreign type, and null is handled by the typed overload.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((FilePathIdentityRecord)obj);
        }



      /// <summary>
      /// Same ordering as the typed form. comp plays no part.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          var objTemp =
            (FilePathIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              var c0 =
                string
                  .CompareOrdinal(this.filePathKey, objTemp.filePathKey);
              if (c0 < 0) return c0;
              if (c0 > 0) return c0;

              return
                string
                  .CompareOrdinal(this.normalizedPath, objTemp.normalizedPath);
            }
          }
        }

      /// <summary>
      /// Folds normalizedPath, then filePathKey, with the shared step. Null fields count as 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            int c = -1640531527;
            string b = this.normalizedPath;
            int d;
            if (b is null)
            {
              d = 0;
            }
            else
            {
              d = b.GetHashCode();
            }

            a = c + (d + ((a << 6) + (a >> 2)));

            int e = -1640531527;
            b = this.filePathKey;
            int f;
            if (b is null)
            {
              f = 0;
            }
            else
            {
              f = b.GetHashCode();
            }

            a = e + (f + ((a << 6) + (a >> 2)));

            return a;
          }
        }



      /// <summary>
      /// Single-argument hash, identical to the comparer form.
      /// </summary>
      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// Both fields must match ordinally, and comp is not used.
      /// </summary>
      public bool Equals(
        FilePathIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.filePathKey, obj.filePathKey))
              {
                return
                  string
                    .Equals(this.normalizedPath, obj.normalizedPath);
              }
              else
              {
                return false;
              }
            }
          }
        }

      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is FilePathIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// Same rule as the comparer overload, so the two Equals forms agree.
      /// </summary>
      public bool Equals(FilePathIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.filePathKey, obj.filePathKey))
              {
                return
                  string
                    .Equals(this.normalizedPath, obj.normalizedPath);
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Other types and null give false.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is FilePathIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Canonical identity of one namespace: the composed key and the canonical namespace text it was
  /// built from. Ordering is ordinal by key, then text. Equality and hashing use both fields.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NamespaceIdentityRecord :
    IEquatable<NamespaceIdentityRecord>,
    IStructuralEquatable,
    IComparable<NamespaceIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// Backing fields hidden from the debugger. The properties expose them.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string namespaceKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string qualifiedNamespace;



      /// <summary>
      /// Serialized first as "namespaceKey", then "qualifiedNamespace".
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("namespaceKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string NamespaceKey
      {
        [DebuggerNonUserCode]
        get => namespaceKey;
      }



      [JsonPropertyOrder(1)]
      [JsonPropertyName("qualifiedNamespace")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string QualifiedNamespace
      {
        [DebuggerNonUserCode]
        get => qualifiedNamespace;
      }


      /// <summary>
      /// Stores both strings unchanged. dumpNamespaces passes the key built from that same text.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NamespaceIdentityRecord))]
      public NamespaceIdentityRecord(
        string namespaceKey, string qualifiedNamespace)
      {
        this.namespaceKey = namespaceKey;
        this.qualifiedNamespace = qualifiedNamespace;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<FSharpFunc<NamespaceIdentityRecord, string>, Unit, string, string, NamespaceIdentityRecord>(
              "%+A")).Invoke(this);


      /// <summary>
      /// Key first, then namespace text, both ordinal. A null argument makes this return 1.
      /// </summary>
      public int CompareTo(NamespaceIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              int a;

              a = string.CompareOrdinal(this.namespaceKey, obj.namespaceKey);
              if (a < 0)
              {
                return a;
              }
              else
              {
                if (a > 0)
                {
                  return a;
                }
                else
                {
                  return
                    string
                      .CompareOrdinal(
                        this.qualifiedNamespace, obj.qualifiedNamespace);
                }
              }
            }
          }
        }

      /// <summary>
      /// Cast throws for a foreign type.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((NamespaceIdentityRecord)obj);
        }



      /// <summary>
      /// Same ordering as the typed CompareTo. comp is not consulted.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          var objTemp =
            (NamespaceIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              var c0 =
                string
                  .CompareOrdinal(this.namespaceKey, objTemp.namespaceKey);
              if (c0 < 0) return c0;
              if (c0 > 0) return c0;

              return
                string
                  .CompareOrdinal(this.qualifiedNamespace, objTemp.qualifiedNamespace);
            }
          }
        }

      /// <summary>
      /// Folds qualifiedNamespace, then namespaceKey, with the shared step. Null adds 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            int c = -1640531527;
            string b = this.qualifiedNamespace;
            int d;
            if (b is null)
            {
              d = 0;
            }
            else
            {
              d = b.GetHashCode();
            }

            a = c + (d + ((a << 6) + (a >> 2)));

            int e = -1640531527;
            b = this.namespaceKey;
            int f;
            if (b is null)
            {
              f = 0;
            }
            else
            {
              f = b.GetHashCode();
            }

            a = e + (f + ((a << 6) + (a >> 2)));

            return a;
          }
        }



      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// Key and text must both match by ordinal string.Equals.
      /// </summary>
      public bool Equals(NamespaceIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.namespaceKey, obj.namespaceKey))
              {
                return
                  string
                    .Equals(this.qualifiedNamespace, obj.qualifiedNamespace);
              }
              else
              {
                return false;
              }
            }
          }
        }

      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is NamespaceIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// Mirrors the comparer overload's rule.
      /// </summary>
      public bool Equals(NamespaceIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.namespaceKey, obj.namespaceKey))
              {
                return
                  string
                    .Equals(this.qualifiedNamespace, obj.qualifiedNamespace);
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Type test makes other types and null unequal.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is NamespaceIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Identity of a qualifiable reference: its key, an object type string and a name-or-id string.
  /// Ordering is qualifiableRefKey, objectType, nameOrId, all ordinal. Equality needs all three
  /// fields. The hash folds nameOrId, objectType and qualifiableRefKey in that order.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class QualifiableRefIdentityRecord :
    IEquatable<QualifiableRefIdentityRecord>,
    IStructuralEquatable,
    IComparable<QualifiableRefIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// Backing fields hidden from the debugger, shown through the properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string qualifiableRefKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string objectType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string nameOrId;



      /// <summary>
      /// JSON positions 0 to 2 follow the constructor order.
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("qualifiableRefKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string QualifiableRefKey
      {
        [DebuggerNonUserCode]
        get => qualifiableRefKey;
      }



      [JsonPropertyOrder(1)]
      [JsonPropertyName("objectType")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string ObjectType
      {
        [DebuggerNonUserCode]
        get => objectType;
      }



      [JsonPropertyOrder(2)]
      [JsonPropertyName("nameOrId")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string NameOrId
      {
        [DebuggerNonUserCode]
        get => nameOrId;
      }


      /// <summary>
      /// Stores the three strings unchanged, and null is not rejected.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(QualifiableRefIdentityRecord))]
      public QualifiableRefIdentityRecord(
        string qualifiableRefKey,
        string objectType,
        string nameOrId)
      {
        this.qualifiableRefKey = qualifiableRefKey;
        this.objectType = objectType;
        this.nameOrId = nameOrId;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<
              FSharpFunc<QualifiableRefIdentityRecord, string>,
              Unit,
              string,
              string,
              QualifiableRefIdentityRecord>(
              "%+A")).Invoke(this);


      /// <summary>
      /// First non-zero ordinal difference wins, in field order. Records with the same key are
      /// ordered by type, then name-or-id.
      /// </summary>
      public int CompareTo(QualifiableRefIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              int a;

              a =
                string.CompareOrdinal(this.qualifiableRefKey, obj.qualifiableRefKey);
              if (a < 0)
              {
                return a;
              }
              else
              {
                if (a > 0)
                {
                  return a;
                }
                else
                {
                  int c_2 =
                    string.CompareOrdinal(this.objectType, obj.objectType);
                  if (c_2 < 0)
                  {
                    return c_2;
                  }
                  else if (c_2 > 0)
                  {
                    return c_2;
                  }
                  else
                  {
                    return
                      string.CompareOrdinal(this.nameOrId, obj.nameOrId);
                  }
                }
              }
            }
          }
        }

      /// <summary>
      /// A foreign type throws on the cast, and null yields 1 through the typed overload.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((QualifiableRefIdentityRecord)obj);
        }



      /// <summary>
      /// Same three-field ordering written with early returns. comp plays no part.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          var objTemp =
            (QualifiableRefIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              var c0 =
                string
                  .CompareOrdinal(this.qualifiableRefKey, objTemp.qualifiableRefKey);
              if (c0 < 0) return c0;
              if (c0 > 0) return c0;

              var c1 =
                string
                  .CompareOrdinal(this.objectType, objTemp.objectType);
              if (c1 < 0) return c1;
              if (c1 > 0) return c1;

              return
                string
                  .CompareOrdinal(this.nameOrId, objTemp.nameOrId);
            }
          }
        }

      /// <summary>
      /// Three fold steps in reverse comparison order. qualifiableRefKey is folded last.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            int c = -1640531527;
            string b = this.nameOrId;
            int d;
            if (b is null)
            {
              d = 0;
            }
            else
            {
              d = b.GetHashCode();
            }

            a = c + (d + ((a << 6) + (a >> 2)));

            int e = -1640531527;
            b = this.objectType;
            int f;
            if (b is null)
            {
              f = 0;
            }
            else
            {
              f = b.GetHashCode();
            }

            a = e + (f + ((a << 6) + (a >> 2)));

            int g = -1640531527;
            b = this.qualifiableRefKey;
            int h;
            if (b is null)
            {
              h = 0;
            }
            else
            {
              h = b.GetHashCode();
            }

            a = g + (h + ((a << 6) + (a >> 2)));

            return a;
          }
        }



      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// All three fields must be equal by ordinal string.Equals, and the first mismatch returns
      /// false.
      /// </summary>
      public bool Equals(
        QualifiableRefIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.qualifiableRefKey, obj.qualifiableRefKey))
              {
                if (
                  string
                    .Equals(this.objectType, obj.objectType))
                {
                  return
                    string
                      .Equals(this.nameOrId, obj.nameOrId);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is QualifiableRefIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// Same rule as the comparer overload.
      /// </summary>
      public bool Equals(QualifiableRefIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.qualifiableRefKey, obj.qualifiableRefKey))
              {
                if (
                  string
                    .Equals(this.objectType, obj.objectType))
                {
                  return
                    string
                      .Equals(this.nameOrId, obj.nameOrId);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Non-matching types and null give false.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is QualifiableRefIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Identity of a qualified reference: its own key plus the module key and the qualifiable-ref
  /// fields (key, object type, name-or-id). Unlike the other records, ordering and hashing are
  /// delegated to the static helpers at the top of IdentityStreams, while equality is written
  /// inline here. Any change to the field set must keep the helpers and Equals in step.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class QualifiedRefIdentityRecord :
    IEquatable<QualifiedRefIdentityRecord>,
    IStructuralEquatable,
    IComparable<QualifiedRefIdentityRecord>,
    IComparable,
    IStructuralComparable
    {
      /// <summary>
      /// Backing fields hidden from the debugger. The static helpers read them through the public
      /// properties.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string qualifiedRefKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string moduleKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string qualifiableRefKey;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string objectType;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string nameOrId;



      /// <summary>
      /// JSON positions 0 to 4 match the constructor order and the helpers' comparison order.
      /// </summary>
      [JsonPropertyOrder(0)]
      [JsonPropertyName("qualifiedRefKey")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string QualifiedRefKey
      {
        [DebuggerNonUserCode]
        get => qualifiedRefKey;
      }



      [JsonPropertyOrder(1)]
      [JsonPropertyName("moduleKey")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string ModuleKey
      {
        [DebuggerNonUserCode]
        get => moduleKey;
      }



      [JsonPropertyOrder(2)]
      [JsonPropertyName("qualifiableRefKey")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string QualifiableRefKey
      {
        [DebuggerNonUserCode]
        get => qualifiableRefKey;
      }



      [JsonPropertyOrder(3)]
      [JsonPropertyName("objectType")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string ObjectType
      {
        [DebuggerNonUserCode]
        get => objectType;
      }



      [JsonPropertyOrder(4)]
      [JsonPropertyName("nameOrId")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string NameOrId
      {
        [DebuggerNonUserCode]
        get => nameOrId;
      }


      /// <summary>
      /// Stores the five strings unchanged.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(QualifiedRefIdentityRecord))]
      public QualifiedRefIdentityRecord(
        string qualifiedRefKey,
        string moduleKey,
        string qualifiableRefKey,
        string objectType,
        string nameOrId)
      {
        this.qualifiedRefKey = qualifiedRefKey;
        this.moduleKey = moduleKey;
        this.qualifiableRefKey = qualifiableRefKey;
        this.objectType = objectType;
        this.nameOrId = nameOrId;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<
              FSharpFunc<QualifiedRefIdentityRecord, string>,
              Unit,
              string,
              string,
              QualifiedRefIdentityRecord>(
              "%+A")).Invoke(this);


      /// <summary>
      /// Handles the null argument here and leaves the five-field ordering to
      /// CompareQualifiedRefsGeneric, passing null for its Unit argument.
      /// </summary>
      public int CompareTo(QualifiedRefIdentityRecord obj)
        {
          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              return CompareQualifiedRefsGeneric(this, obj, null);
            }
          }
        }

      /// <summary>
      /// A foreign type throws on the cast.
      /// </summary>
      public int CompareTo(object obj)
        {
          return
            this.CompareTo((QualifiedRefIdentityRecord)obj);
        }



      /// <summary>
      /// Uses CompareQualifiedRefs, which orders exactly like CompareQualifiedRefsGeneric, so both
      /// comparison interfaces agree. comp plays no part.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
        {
          var objTemp =
            (QualifiedRefIdentityRecord)obj;

          if (this is null)
          {
            if (obj is null)
            {
              return 0;
            }
            else
            {
              return -1;
            }
          }
          else
          {
            if (obj is null)
            {
              return 1;
            }
            else
            {
              return CompareQualifiedRefs(this, objTemp, null);
            }
          }
        }

      /// <summary>
      /// Delegates to ComputeQualifiedRefHash, which folds the same five fields that Equals
      /// compares, so equal records get equal hashes.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            return ComputeQualifiedRefHash(this, null);
          }
        }



      /// <summary>
      /// Same value as the comparer form.
      /// </summary>
      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// Checks the five fields in comparison order with ordinal string.Equals. Records equal here
      /// also compare as 0 in both CompareTo forms.
      /// </summary>
      public bool Equals(
        QualifiedRefIdentityRecord obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.qualifiedRefKey, obj.qualifiedRefKey))
              {
                if (
                  string
                    .Equals(this.moduleKey, obj.moduleKey))
                {
                  if (
                    string
                      .Equals(
                        this.qualifiableRefKey, obj.qualifiableRefKey))
                  {
                    if (
                      string
                        .Equals(
                          this.objectType, obj.objectType))
                    {
                      return
                        string
                          .Equals(this.nameOrId, obj.nameOrId);
                    }
                    else
                    {
                      return false;
                    }
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is QualifiedRefIdentityRecord y)
          {
            return @this.Equals(y, comp);
          }
          else
          {
            return false;
          }
        }

      /// <summary>
      /// Same five-field rule as the comparer overload.
      /// </summary>
      public bool Equals(QualifiedRefIdentityRecord obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              if (string.Equals(this.qualifiedRefKey, obj.qualifiedRefKey))
              {
                if (
                  string
                    .Equals(this.moduleKey, obj.moduleKey))
                {
                  if (
                    string
                      .Equals(
                        this.qualifiableRefKey, obj.qualifiableRefKey))
                  {
                    if (
                      string
                        .Equals(
                          this.objectType, obj.objectType))
                    {
                      return
                        string
                          .Equals(this.nameOrId, obj.nameOrId);
                    }
                    else
                    {
                      return false;
                    }
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
          }
        }

      /// <summary>
      /// Other types and null give false.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is QualifiedRefIdentityRecord y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }

  /// <summary>
  /// Wraps a read-only dictionary from string keys to (int, string) pairs, the same pair shape the
  /// dump functions return. It supports equality and hashing but no ordering. Both pass the
  /// dictionary as a whole to F#'s generic hash and equality, so whether two results with equal
  /// contents are equal depends on how the dictionary instance implements equality.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class IdentityDumpResult :
    IEquatable<IdentityDumpResult>,
    IStructuralEquatable
    {
      /// <summary>
      /// Holds the reference passed to the constructor. The dictionary is not copied here.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal IReadOnlyDictionary<string, (int, string)> streams;



      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public IReadOnlyDictionary<string, (int, string)> Streams
      {
        [DebuggerNonUserCode]
        get => streams;
      }


      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IdentityDumpResult))]
      public IdentityDumpResult(
        IReadOnlyDictionary<string, (int, string)> streams)
      {
        this.streams = streams;
      }

      public override string ToString()
        =>
        ExtraTopLevelOperators
          .PrintFormatToString(
            new PrintfFormat<FSharpFunc<IdentityDumpResult, string>, Unit, string, string, IdentityDumpResult>(
              "%+A")).Invoke(this);


      /// <summary>
      /// A single fold step: the constant plus F#'s generic hash of the dictionary computed with
      /// comp, plus the shifted accumulator, which is still 0. The result is therefore the constant
      /// plus that hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
        {
          if (this is null)
          {
            return 0;
          }
          else
          {
            int a = 0;

            a =
              (-1640531527
                +
                (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(
                  comp, this.streams) + ((a << 6) + (a >> 2))));

            return a;
          }
        }



      public sealed override int GetHashCode()
        {
          return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

      /// <summary>
      /// Compares the two dictionaries with F# generic equality using comp. Null handling matches
      /// the identity records.
      /// </summary>
      public bool Equals(IdentityDumpResult obj, IEqualityComparer comp)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              return
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(
                  comp, this.streams, obj.streams);
            }
          }
        }

      public bool Equals(object obj, IEqualityComparer comp)
        {
          var @this = this;

          if (obj is IdentityDumpResult y)
            {
              return @this.Equals(y, comp);
            }
            else
            {
              return false;
            }
        }

      /// <summary>
      /// Uses F#'s ER equality intrinsic, which follows equivalence-relation rules (NaN equals NaN)
      /// and takes no comparer.
      /// </summary>
      public bool Equals(IdentityDumpResult obj)
        {
          if (this is null)
          {
            return obj is null;
          }
          else
          {
            if (obj is null)
            {
              return false;
            }
            else
            {
              return
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                  this.streams, obj.streams);
            }
          }
        }

      /// <summary>
      /// Other types and null give false.
      /// </summary>
      public sealed override bool Equals(object obj)
        {
          if (obj is IdentityDumpResult y)
          {
            return this.Equals(y);
          }
          else
          {
            return false;
          }
        }
    }
}
