/*
 * Defines the workspace's value types for an app manifest, its dependencies and a download method
 * choice, as F# record and union types. AppJsonDependency and AppJson keep their values in
 * internal fields set by the constructor and exposed through read-only properties. Equality
 * matches every field using ordinal string comparison, and AppJson also matches its dependency
 * list element by element. Ordering walks the fields in declaration order and stops at the first
 * difference. AppJson hands everything after Id and Name, and all of its hashing, to
 * AppJsonComparer. DownloadMethod is a two-case union of shared instances told apart by an integer
 * tag.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using App.PackageCacheMessages;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Workspace {
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AppJsonDependency : IEquatable<AppJsonDependency>, IStructuralEquatable, IComparable<AppJsonDependency>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string idValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string nameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string publisherValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string versionValue;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Id {
      [DebuggerNonUserCode]
      get { return this.idValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name {
      [DebuggerNonUserCode]
      get { return this.nameValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Publisher {
      [DebuggerNonUserCode]
      get { return this.publisherValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Version {
      [DebuggerNonUserCode]
      get { return this.versionValue; }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AppJsonDependency))]
    public AppJsonDependency(string id, string name, string publisher, string version){
      this.idValue = id;
      this.nameValue = name;
      this.publisherValue = publisher;
      this.versionValue = version;
    }
    /// <summary>
    /// Renders the record with F# structured formatting, listing each field by name. The result is
    /// a readable dump, not a format that anything here parses back.
    /// </summary>
    public override string ToString() {
      return PrintFormatToString(new PrintfFormat<FSharpFunc<AppJsonDependency, string>, Unit, string, string, AppJsonDependency>("%+A")).Invoke(this);
    }
    public int CompareTo(AppJsonDependency obj) {
      if (this != null) {
        if (obj != null) {
          int i;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          // CompareOrdinal treats null as less than any string and two nulls as equal, so null
          // fields order first without throwing.
          i = string.CompareOrdinal(this.idValue, obj.idValue);
          if (i < 0) { return i; }
          if (i > 0) { return i; }
          genericComparer = LanguagePrimitives.GenericComparer;
          int i1 = string.CompareOrdinal(this.nameValue, obj.nameValue);
          if (i1 < 0) { return i1; }
          if (i1 > 0) { return i1; }
          genericComparer = LanguagePrimitives.GenericComparer;
          int i2 = string.CompareOrdinal(this.publisherValue, obj.publisherValue);
          if (i2 < 0) { return i2; }
          if (i2 > 0) { return i2; }
          genericComparer = LanguagePrimitives.GenericComparer;
          return string.CompareOrdinal(this.versionValue, obj.versionValue);
        } else {
          return 1;
        }
      } else {
        if (obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    /// <summary>
    /// Casts and delegates to the typed overload. An argument of another type throws
    /// InvalidCastException, while null passes through as a null dependency and yields 1.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo((AppJsonDependency)obj);
    }
    /// <summary>
    /// Uses the same field order and ordinal rules as the typed CompareTo, so both overloads give
    /// the same result for the same pair.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      AppJsonDependency c = (AppJsonDependency)obj;
      if (this != null) {
        if ((AppJsonDependency)obj != null) {
          int i = string.CompareOrdinal(this.idValue, c.idValue);
          if (i < 0) { return i; }
          if (i > 0) { return i; }
          int i1 = string.CompareOrdinal(this.nameValue, c.nameValue);
          if (i1 < 0) { return i1; }
          if (i1 > 0) { return i1; }
          int i2 = string.CompareOrdinal(this.publisherValue, c.publisherValue);
          if (i2 < 0) { return i2; }
          if (i2 > 0) { return i2; }
          return string.CompareOrdinal(this.versionValue, c.versionValue);
        } else {
          return 1;
        }
      } else {
        if ((AppJsonDependency)obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    /// <summary>
    /// Folds the four field hashes, starting from Version and ending with Id. Each step computes
    /// seed + (fieldHash + (acc &lt;&lt; 6) + (acc &gt;&gt; 2)), with acc starting at 0. For a null
    /// Version the first step gives -1640531527 + (0 + 0 + 0) = -1640531527, and later steps mix
    /// that value in, wrapping on overflow in an unchecked context. Null fields hash as 0, which
    /// agrees with Equals treating two null fields as equal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int i = 0;
        int i1 = -1640531527;
        string i2 = this.versionValue;
        int i3;
        if (i2 == null) { i3 = 0; } else { i3 = i2.GetHashCode(); }
        i = i1 + (i3 + (i << 6) + (i >> 2));
        int i4 = -1640531527;
        i2 = this.publisherValue;
        int i5;
        if (i2 == null) { i5 = 0; } else { i5 = i2.GetHashCode(); }
        i = i4 + (i5 + (i << 6) + (i >> 2));
        int i6 = -1640531527;
        i2 = this.nameValue;
        int i7;
        if (i2 == null) { i7 = 0; } else { i7 = i2.GetHashCode(); }
        i = i6 + (i7 + (i << 6) + (i >> 2));
        int i8 = -1640531527;
        i2 = this.idValue;
        int i9;
        if (i2 == null) { i9 = 0; } else { i9 = i2.GetHashCode(); }
        i = i8 + (i9 + (i << 6) + (i >> 2));
        return i;
      } else {
        return 0;
      }
    }
    /// <summary>
    /// Routes the plain override through the structural overload, so both return the same value.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks Id, Name, Publisher and Version for ordinal equality in that order, stopping at the
    /// first mismatch. A null argument is never equal to an instance.
    /// </summary>
    public bool Equals(AppJsonDependency obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.idValue, obj.idValue)) {
            if (string.Equals(this.nameValue, obj.nameValue)) {
              if (string.Equals(this.publisherValue, obj.publisherValue)) {
                return string.Equals(this.versionValue, obj.versionValue);
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Returns false for anything that is not an AppJsonDependency, including null, because the
    /// type test fails on null.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is AppJsonDependency) {
        return this.Equals((AppJsonDependency)obj, comp);
      } else {
        return false;
      }
    }
    public static AppJsonDependency Create(Guid id, string name, string publisher, Version version) {
      string i = id.ToString();
      string i1 = name;
      string i2 = publisher;
      return new AppJsonDependency(i, i1, i2, version.ToString());
    }
    /// <summary>
    /// Applies the same rule as the comparer overload. IEquatable callers such as Dictionary and
    /// HashSet with default comparers reach this one.
    /// </summary>
    public bool Equals(AppJsonDependency obj) {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.idValue, obj.idValue)) {
            if (string.Equals(this.nameValue, obj.nameValue)) {
              if (string.Equals(this.publisherValue, obj.publisherValue)) {
                return string.Equals(this.versionValue, obj.versionValue);
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Routes object equality through the typed overload. Equal records therefore also share a
    /// GetHashCode result, since the hash reads the same four fields.
    /// </summary>
    public sealed override bool Equals(object obj) {
      if (obj is AppJsonDependency) {
        return this.Equals((AppJsonDependency)obj);
      } else {
        return false;
      }
    }
  }
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AppJson : IEquatable<AppJson>, IStructuralEquatable, IComparable<AppJson>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string idValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string nameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string publisherValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string versionValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<AppJsonDependency> dependenciesValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string platformValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string applicationValue;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Id {
      [DebuggerNonUserCode]
      get { return this.idValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name {
      [DebuggerNonUserCode]
      get { return this.nameValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Publisher {
      [DebuggerNonUserCode]
      get { return this.publisherValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Version {
      [DebuggerNonUserCode]
      get { return this.versionValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<AppJsonDependency> Dependencies {
      [DebuggerNonUserCode]
      get { return this.dependenciesValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public string Platform {
      [DebuggerNonUserCode]
      get { return this.platformValue; }
    }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public string Application {
      [DebuggerNonUserCode]
      get { return this.applicationValue; }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(AppJson))]
    public AppJson(string id, string name, string publisher, string version, FSharpList<AppJsonDependency> dependencies, string platform, string application){
      this.idValue = id;
      this.nameValue = name;
      this.publisherValue = publisher;
      this.versionValue = version;
      this.dependenciesValue = dependencies;
      this.platformValue = platform;
      this.applicationValue = application;
    }
    public override string ToString() {
      return PrintFormatToString(new PrintfFormat<FSharpFunc<AppJson, string>, Unit, string, string, AppJson>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by Id and then Name using ordinal comparison. Only when both match does it pass the
    /// pair to AppJsonComparer.CompareAppJson for the remaining ordering. A null argument sorts
    /// below an instance, as in AppJsonDependency.
    /// </summary>
    public int CompareTo(AppJson obj) {
      if (this != null) {
        if (obj != null) {
          int i;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          i = string.CompareOrdinal(this.idValue, obj.idValue);
          if (i < 0) { return i; }
          if (i > 0) { return i; }
          genericComparer = LanguagePrimitives.GenericComparer;
          int i1 = string.CompareOrdinal(this.nameValue, obj.nameValue);
          if (i1 < 0) { return i1; }
          if (i1 > 0) { return i1; }
          return AppJsonComparer.CompareAppJson(this, obj, null);
        } else {
          return 1;
        }
      } else {
        if (obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    public int CompareTo(object obj) {
      return this.CompareTo((AppJson)obj);
    }
    /// <summary>
    /// The structural form of the comparison. Unlike the typed CompareTo, it forwards the supplied
    /// comparer to AppJsonComparer.CompareAppJsonWith, so the result after Id and Name is decided
    /// there with that comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      AppJson c = (AppJson)obj;
      if (this != null) {
        if ((AppJson)obj != null) {
          int i = string.CompareOrdinal(this.idValue, c.idValue);
          if (i < 0) { return i; }
          if (i > 0) { return i; }
          int i1 = string.CompareOrdinal(this.nameValue, c.nameValue);
          if (i1 < 0) { return i1; }
          if (i1 > 0) { return i1; }
          return AppJsonComparer.CompareAppJsonWith(comp, this, c, null);
        } else {
          return 1;
        }
      } else {
        if ((AppJson)obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    /// <summary>
    /// Hashing is delegated entirely to AppJsonComparer.GetAppJsonHashCode with the given comparer.
    /// Any change to the fields Equals checks must be matched there, so that equal manifests keep
    /// equal hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return AppJsonComparer.GetAppJsonHashCode(comp, this, null);
      } else {
        return 0;
      }
    }
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Compares the four identity strings ordinally, then the dependency list through the list's
    /// structural Equals with the same comparer, then Platform and Application. It stops at the
    /// first mismatch, so a differing Id is found before any list is walked.
    /// </summary>
    public bool Equals(AppJson obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.idValue, obj.idValue)) {
            if (string.Equals(this.nameValue, obj.nameValue)) {
              if (string.Equals(this.publisherValue, obj.publisherValue)) {
                if (string.Equals(this.versionValue, obj.versionValue)) {
                  FSharpList<AppJsonDependency> _x = this.dependenciesValue;
                  FSharpList<AppJsonDependency> _y = obj.dependenciesValue;
                  if (_x.Equals((object)_y, comp)) {
                    if (string.Equals(this.platformValue, obj.platformValue)) {
                      return string.Equals(this.applicationValue, obj.applicationValue);
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Anything that is not an AppJson, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is AppJson) {
        return this.Equals((AppJson)obj, comp);
      } else {
        return false;
      }
    }
    public static AppJson Default {
      get {
        Guid i = Guid.NewGuid();
        return new AppJson(
          i.ToString(),
          "Default",
          "Default Publisher",
          "1.0.0.0",
          ListModule.Empty<AppJsonDependency>(),
          "1.0.0.0",
          "1.0.0.0"
        );
      }
    }
    /// <summary>
    /// Applies the same rule as the comparer overload, but the dependency list goes through F#
    /// generic equality. That compares the two lists element by element using AppJsonDependency's
    /// equality, and lists of different lengths are unequal.
    /// </summary>
    public bool Equals(AppJson obj) {
      if (this != null) {
        if (obj != null) {
          if (string.Equals(this.idValue, obj.idValue)) {
            if (string.Equals(this.nameValue, obj.nameValue)) {
              if (string.Equals(this.publisherValue, obj.publisherValue)) {
                if (string.Equals(this.versionValue, obj.versionValue)) {
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<AppJsonDependency>>(this.dependenciesValue, obj.dependenciesValue)) {
                    if (string.Equals(this.platformValue, obj.platformValue)) {
                      return string.Equals(this.applicationValue, obj.applicationValue);
                    } else {
                      return false;
                    }
                  } else {
                    return false;
                  }
                } else {
                  return false;
                }
              } else {
                return false;
              }
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Routes object equality through the typed overload. Non-AppJson arguments, including null,
    /// give false.
    /// </summary>
    public sealed override bool Equals(object obj) {
      if (obj is AppJson) {
        return this.Equals((AppJson)obj);
      } else {
        return false;
      }
    }
  }
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class DownloadMethod : IEquatable<DownloadMethod>, IStructuralEquatable, IComparable<DownloadMethod>, IComparable, IStructuralComparable {
    /// <summary>
    /// The case number that every other member reads. The constructor is internal, so code outside
    /// the assembly can only obtain the two static instances.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DownloadMethod _unique_Prism = new DownloadMethod(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DownloadMethod _unique_VsCode = new DownloadMethod(1);
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DownloadMethod))]
    [DebuggerNonUserCode]
    internal DownloadMethod(int _tag){
      this._tag = _tag;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DownloadMethod Prism {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get { return _unique_Prism; }
    }
    /// <summary>
    /// Tests the tag rather than reference identity, so it also holds for any tag-0 instance made
    /// inside the assembly.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPrism {
      [DebuggerNonUserCode]
      get { return this.Tag == 0; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DownloadMethod VsCode {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      get { return _unique_VsCode; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVsCode {
      [DebuggerNonUserCode]
      get { return this.Tag == 1; }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get { return this._tag; }
    }
    /// <summary>
    /// Backs the DebuggerDisplay attribute, so the debugger shows the case rather than the bare
    /// type name.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay() {
      return PrintFormatToString(new PrintfFormat<FSharpFunc<DownloadMethod, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString() {
      return PrintFormatToString(new PrintfFormat<FSharpFunc<DownloadMethod, string>, Unit, string, string, DownloadMethod>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by tag difference. Prism against VsCode gives 0 - 1 = -1, so Prism sorts first. With
    /// only tags 0 and 1, the difference stays within -1..1.
    /// </summary>
    public int CompareTo(DownloadMethod obj) {
      if (this != null) {
        if (obj != null) {
          int i = this._tag;
          int i1 = obj._tag;
          if (i == i1) {
            return 0;
          } else {
            return i - i1;
          }
        } else {
          return 1;
        }
      } else {
        if (obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    public int CompareTo(object obj) {
      return this.CompareTo((DownloadMethod)obj);
    }
    /// <summary>
    /// Uses the same tag-difference ordering as the typed overload, so the two never disagree.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      DownloadMethod c = (DownloadMethod)obj;
      if (this != null) {
        if ((DownloadMethod)obj != null) {
          int i = this._tag;
          int i1 = c._tag;
          if (i == i1) {
            return 0;
          } else {
            return i - i1;
          }
        } else {
          return 1;
        }
      } else {
        if ((DownloadMethod)obj != null) {
          return -1;
        } else {
          return 0;
        }
      }
    }
    /// <summary>
    /// The hash is the tag itself, 0 for Prism and 1 for VsCode, which agrees with the tag-based
    /// Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return this._tag;
      } else {
        return 0;
      }
    }
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Two values are equal exactly when their tags match.
    /// </summary>
    public bool Equals(DownloadMethod obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          int i = this._tag;
          int i1 = obj._tag;
          return i == i1;
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is DownloadMethod) {
        return this.Equals((DownloadMethod)obj, comp);
      } else {
        return false;
      }
    }
    /// <summary>
    /// Lower-cases the input with the current culture's rules and matches it exactly against the
    /// two case names. So "VsCode" and "PRISM" parse, but "vs code" or " prism" with a leading
    /// space do not. A non-match returns null, which is how F# represents None. A null value throws
    /// NullReferenceException at ToLower.
    /// </summary>
    public static FSharpOption<DownloadMethod> TryParse(string value) {
      string i = value.ToLower();
      if (string.Equals(i, "prism")) {
        return FSharpOption<DownloadMethod>.Some(DownloadMethod.Prism);
      } else if (string.Equals(i, "vscode")) {
        return FSharpOption<DownloadMethod>.Some(DownloadMethod.VsCode);
      } else {
        return null;
      }
    }
    /// <summary>
    /// True only for Some Prism. None and Some VsCode both give false, so this result alone cannot
    /// tell a missing method from the other case.
    /// </summary>
    public static bool isPrism(FSharpOption<DownloadMethod> method) {
      if (method != null) {
        FSharpOption<bool> i = FSharpOption<bool>.Some((method.Value).Tag == 0);
        FSharpOption<bool> i1 = i;
        if (i1 != null) {
          return i1.Value;
        } else {
          return false;
        }
      } else {
        return false;
      }
    }
    /// <summary>
    /// Mirrors isPrism for tag 1: true only for Some VsCode, and false for None.
    /// </summary>
    public static bool isVsCode(FSharpOption<DownloadMethod> method) {
      if (method != null) {
        FSharpOption<bool> i = FSharpOption<bool>.Some((method.Value).Tag == 1);
        FSharpOption<bool> i1 = i;
        if (i1 != null) {
          return i1.Value;
        } else {
          return false;
        }
      } else {
        return false;
      }
    }
    /// <summary>
    /// Reached by IEquatable callers. It applies the same tag rule as the comparer overload.
    /// </summary>
    public bool Equals(DownloadMethod obj) {
      if (this != null) {
        if (obj != null) {
          int i = this._tag;
          int i1 = obj._tag;
          return i == i1;
        } else {
          return false;
        }
      } else {
        return obj == null;
      }
    }
    /// <summary>
    /// Arguments that are not a DownloadMethod, including null, are unequal.
    /// </summary>
    public sealed override bool Equals(object obj) {
      if (obj is DownloadMethod) {
        return this.Equals((DownloadMethod)obj);
      } else {
        return false;
      }
    }
  }
}
