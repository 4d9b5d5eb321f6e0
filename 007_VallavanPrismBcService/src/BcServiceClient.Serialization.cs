/*
 * Finishes a download run by logging the outcome and handing back the collected extensions, and
 * defines the JSON shapes read from the package management API. CollectDownloadedStep reads
 * logger, descriptor, count and downloaded from its enclosing instance, logs the file count, and
 * returns the list through an async that AsyncSuccessReturnFunc completes at once. SerALExtension
 * is a read-only struct whose properties map one-to-one onto the JSON names of an extension
 * record, with field-by-field equality, hashing and ordering. ODataResult keeps the raw "value"
 * element of a response so its contents can be parsed afterwards. The two structs hold no shared
 * state.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Context;
namespace Vallavan.Prism.BcService {
  /// <summary>
  /// Functions to interact with the Business Central package management API
  /// </summary>
  public static partial class BcServiceClient {
    internal sealed partial class CollectDownloadedStep : FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>> {
      /// <summary>
      /// Runs once the downloads are over. It takes unit and produces the final async result, so
      /// nothing is fetched here. It only reports the count and returns the already collected
      /// extensions.
      /// </summary>
      public override FSharpAsync<FSharpList<ALExtension>> Invoke(Unit unitVar) {
        ILogger logger = this.@this.logger;
        string template = "{descriptor} Download of symbol files completed ({extensionCount} file{plural} downloaded)";
        // The count is read from count's contents rather than from the length of downloaded. The
        // logged number therefore reflects whatever count tracked.
        int extensionCount = count.contents;
        // Picks the plural suffix. A count of 1 logs "1 file downloaded". A count of 0 or 3 logs
        // "0 files downloaded" or "3 files downloaded".
        string plural = (count.contents == 1) ? "" : "s";
        // Logged at Debug level with descriptor as a prefix, so the message only appears when
        // Serilog's minimum level allows Debug.
        logger.Debug<string, int, string>(template, descriptor, extensionCount, plural);
        // Reverses the contents of downloaded before returning them. If downloaded holds [c; b;
        // a], the caller receives [a; b; c]. Removing the reversal changes the order every caller
        // sees.
        FSharpList<ALExtension> result = ListModule.Reverse<ALExtension>(downloaded.contents);
        // Wraps the finished list in an async that succeeds immediately when started, without
        // awaiting anything further.
        return AsyncPrimitives.MakeAsync<FSharpList<ALExtension>>(new AsyncSuccessReturnFunc(result));
      }
    }

    /// <summary>
    /// Async body that completes with a fixed value. MakeAsync calls Invoke with the activation
    /// context, and Invoke reports success with the stored list, so no work is deferred.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AsyncSuccessReturnFunc : FSharpFunc<AsyncActivation<FSharpList<ALExtension>>, AsyncReturn> {
      /// <summary>
      /// The list delivered on success. It is set once by the constructor and is hidden from the
      /// debugger's variable view.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpList<ALExtension> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AsyncSuccessReturnFunc(FSharpList<ALExtension> value) {
        this.value = value;
      }

      /// <summary>
      /// Signals success on the given activation with the stored list, which hands control to the
      /// continuation of whoever awaited the async.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpList<ALExtension>> ctxt) {
        return AsyncActivation<FSharpList<ALExtension>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// OData serialization types
    /// </summary>
    [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Serialization {
      /// <summary>
      /// One extension record as the API returns it. Each property carries the JSON name used by
      /// System.Text.Json. Equality, hashing and ordering cover all ten fields, in the field order
      /// of the CompilationMapping indexes 0 to 9.
      /// </summary>
      [global::System.Serializable]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
      [global::Microsoft.FSharp.Core.StructAttribute]
      public struct SerALExtension : global::System.IEquatable<SerALExtension>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SerALExtension>, global::System.IComparable, global::System.Collections.IStructuralComparable {
        /// <summary>
        /// Backing fields are internal and hidden from the debugger. Each is exposed through a
        /// read-only property, so a value cannot change after construction.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid packageIdValue;
        /// <summary>
        /// The package id
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [JsonPropertyName("packageId")]
        public readonly Guid PackageId {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.packageIdValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Guid idValue;
        /// <summary>
        /// The extension id
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        [JsonPropertyName("id")]
        public readonly Guid Id {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.idValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string displayNameValue;
        /// <summary>
        /// The application display name
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        [JsonPropertyName("displayName")]
        public readonly string DisplayName {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.displayNameValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string publisherValue;
        /// <summary>
        /// The publisher
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        [JsonPropertyName("publisher")]
        public readonly string Publisher {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.publisherValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int versionMajorValue;
        /// <summary>
        /// The major version
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        [JsonPropertyName("versionMajor")]
        public readonly int VersionMajor {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.versionMajorValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int versionMinorValue;
        /// <summary>
        /// The minor version
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        [JsonPropertyName("versionMinor")]
        public readonly int VersionMinor {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.versionMinorValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int versionBuildValue;
        /// <summary>
        /// The build
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        [JsonPropertyName("versionBuild")]
        public readonly int VersionBuild {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.versionBuildValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int versionRevisionValue;
        /// <summary>
        /// The revision
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        [JsonPropertyName("versionRevision")]
        public readonly int VersionRevision {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.versionRevisionValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool isInstalledValue;
        /// <summary>
        /// Whether the application is installed or not
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        [JsonPropertyName("isInstalled")]
        public readonly bool IsInstalled {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.isInstalledValue; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string publishedAsValue;
        /// <summary>
        /// No summary exists for this field. It is the tenth and last field in equality, ordering
        /// and printing, and it maps to the JSON name "publishedAs".
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        [JsonPropertyName("publishedAs")]
        public readonly string PublishedAs {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.publishedAsValue; }
        }

        /// <summary>
        /// DynamicDependency keeps the public and non-public fields and properties of this type
        /// when the app is trimmed, since System.Text.Json reaches them through reflection.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SerALExtension))]
        public SerALExtension(Guid packageId, Guid id, string displayName, string publisher, int versionMajor, int versionMinor, int versionBuild, int versionRevision, bool isInstalled, string publishedAs) {
          this.packageIdValue = packageId;
          this.idValue = id;
          this.displayNameValue = displayName;
          this.publisherValue = publisher;
          this.versionMajorValue = versionMajor;
          this.versionMinorValue = versionMinor;
          this.versionBuildValue = versionBuild;
          this.versionRevisionValue = versionRevision;
          this.isInstalledValue = isInstalled;
          this.publishedAsValue = publishedAs;
        }

        /// <summary>
        /// Formats the struct with the FSharp.Core "%+A" printf pattern, which prints the record's
        /// fields by name. Useful for logs but slower than a handwritten format.
        /// </summary>
        public override string ToString() {
          return ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<SerALExtension, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<SerALExtension, string>, global::Microsoft.FSharp.Core.Unit, string, string, SerALExtension>("%+A")).Invoke(((SerALExtension)(this)));
        }

        /// <summary>
        /// Uses the generic equality comparer, so the hash agrees with Equals. Two values that
        /// compare equal always hash the same.
        /// </summary>
        public override int GetHashCode() {
          return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null or a boxed object of another type returns false instead of throwing.
        /// </summary>
        public override bool Equals(object obj) {
          if (obj is SerALExtension) {
            SerALExtension objTyped = (SerALExtension)obj;
            return this.Equals(objTyped);
          }
          else { return false; }
        }

        /// <summary>
        /// Fields are compared in declaration order and the first mismatch returns false. Guids use
        /// FSharp.Core generic equality, strings use ordinal String.Equals, and ints and the bool
        /// use ==.
        /// </summary>
        public bool Equals(SerALExtension obj) {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Guid>(this.packageIdValue, obj.packageIdValue)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Guid>(this.idValue, obj.idValue)) {
              // Static String.Equals treats two null names as equal and a null against a non-null
              // as unequal, so missing JSON strings never throw here.
              if (global::System.String.Equals(this.displayNameValue, obj.displayNameValue)) {
                if (global::System.String.Equals(this.publisherValue, obj.publisherValue)) {
                  if ((this.versionMajorValue == obj.versionMajorValue)) {
                    if ((this.versionMinorValue == obj.versionMinorValue)) {
                      if ((this.versionBuildValue == obj.versionBuildValue)) {
                        if ((this.versionRevisionValue == obj.versionRevisionValue)) {
                          if ((this.isInstalledValue == obj.isInstalledValue)) {
                            // Reached only when the first nine fields match, so the result depends
                            // solely on publishedAs.
                            return global::System.String.Equals(this.publishedAsValue, obj.publishedAsValue);
                          }
                          else { return false; }
                        }
                        else { return false; }
                      }
                      else { return false; }
                    }
                    else { return false; }
                  }
                  else { return false; }
                }
                else { return false; }
              }
              else { return false; }
            }
            else { return false; }
          }
          else { return false; }
        }

        /// <summary>
        /// The cast throws if obj is null or is not a boxed SerALExtension, so this overload is not
        /// suited to mixed-type collections.
        /// </summary>
        public int CompareTo(object obj) {
          return this.CompareTo(((SerALExtension)(obj)));
        }

        /// <summary>
        /// Orders values lexicographically by field: packageId, id, displayName, publisher, the
        /// four version parts, isInstalled, then publishedAs. The first nonzero result decides.
        /// Only when all ten are equal does it return 0.
        /// </summary>
        public int CompareTo(SerALExtension obj) {
          int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(LanguagePrimitives.GenericComparer, this.packageIdValue, obj.packageIdValue);
          if ((num < 0)) {
            return num;
          }
          else if ((num > 0)) {
            return num;
          }
          else {
            int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(LanguagePrimitives.GenericComparer, this.idValue, obj.idValue);
            if ((num1 < 0)) {
              return num1;
            }
            else if ((num1 > 0)) {
              return num1;
            }
            else {
              // Names are compared ordinally, so case and culture do not fold. "Zeta" sorts before
              // "alpha" because 'Z' has a lower code point than 'a'. A null string sorts before
              // any non-null one.
              int num2 = global::System.String.CompareOrdinal(this.displayNameValue, obj.displayNameValue);
              if ((num2 < 0)) {
                return num2;
              }
              else if ((num2 > 0)) {
                return num2;
              }
              else {
                int num3 = global::System.String.CompareOrdinal(this.publisherValue, obj.publisherValue);
                if ((num3 < 0)) {
                  return num3;
                }
                else if ((num3 > 0)) {
                  return num3;
                }
                else {
                  // Yields -1, 0 or 1 without subtracting the values, so extreme ints cannot
                  // overflow. Version parts compare numerically: a minor of 2 against 10 gives 0 -
                  // 1 = -1, so 1.2 sorts before 1.10.
                  int num4 = ((this.versionMajorValue > obj.versionMajorValue) ? 1 : 0) - ((this.versionMajorValue < obj.versionMajorValue) ? 1 : 0);
                  if ((num4 < 0)) {
                    return num4;
                  }
                  else if ((num4 > 0)) {
                    return num4;
                  }
                  else {
                    int num5 = ((this.versionMinorValue > obj.versionMinorValue) ? 1 : 0) - ((this.versionMinorValue < obj.versionMinorValue) ? 1 : 0);
                    if ((num5 < 0)) {
                      return num5;
                    }
                    else if ((num5 > 0)) {
                      return num5;
                    }
                    else {
                      int num6 = ((this.versionBuildValue > obj.versionBuildValue) ? 1 : 0) - ((this.versionBuildValue < obj.versionBuildValue) ? 1 : 0);
                      if ((num6 < 0)) {
                        return num6;
                      }
                      else if ((num6 > 0)) {
                        return num6;
                      }
                      else {
                        int num7 = ((this.versionRevisionValue > obj.versionRevisionValue) ? 1 : 0) - ((this.versionRevisionValue < obj.versionRevisionValue) ? 1 : 0);
                        if ((num7 < 0)) {
                          return num7;
                        }
                        else if ((num7 > 0)) {
                          return num7;
                        }
                        else {
                          // A bool becomes 1 or 0 before subtracting, so a record with isInstalled
                          // false sorts before an otherwise equal one with true.
                          int num8 = ((this.isInstalledValue ? 1 : 0) - (obj.isInstalledValue ? 1 : 0));
                          if ((num8 < 0)) {
                            return num8;
                          }
                          else if ((num8 > 0)) {
                            return num8;
                          }
                          else {
                            // The last tiebreaker. Two records equal on every field return 0 here,
                            // which matches Equals returning true.
                            int num9 = global::System.String.CompareOrdinal(this.publishedAsValue, obj.publishedAsValue);
                            if ((num9 < 0)) {
                              return num9;
                            }
                            else if ((num9 > 0)) {
                              return num9;
                            }
                            else {
                              return 0;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        /// <summary>
        /// Same order as the typed CompareTo, except the supplied comparer is used for the two Guid
        /// fields. Strings are always compared ordinally and ints numerically, whatever comp is.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp) {
          SerALExtension objTyped = (SerALExtension)obj;
          int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, this.packageIdValue, objTyped.packageIdValue);
          if ((num < 0)) {
            return num;
          }
          else if ((num > 0)) {
            return num;
          }
          else {
            int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Guid>(comp, this.idValue, objTyped.idValue);
            if ((num1 < 0)) {
              return num1;
            }
            else if ((num1 > 0)) {
              return num1;
            }
            else {
              int num2 = global::System.String.CompareOrdinal(this.displayNameValue, objTyped.displayNameValue);
              if ((num2 < 0)) {
                return num2;
              }
              else if ((num2 > 0)) {
                return num2;
              }
              else {
                int num3 = global::System.String.CompareOrdinal(this.publisherValue, objTyped.publisherValue);
                if ((num3 < 0)) {
                  return num3;
                }
                else if ((num3 > 0)) {
                  return num3;
                }
                else {
                  int num4 = ((this.versionMajorValue > objTyped.versionMajorValue) ? 1 : 0) - ((this.versionMajorValue < objTyped.versionMajorValue) ? 1 : 0);
                  if ((num4 < 0)) {
                    return num4;
                  }
                  else if ((num4 > 0)) {
                    return num4;
                  }
                  else {
                    int num5 = ((this.versionMinorValue > objTyped.versionMinorValue) ? 1 : 0) - ((this.versionMinorValue < objTyped.versionMinorValue) ? 1 : 0);
                    if ((num5 < 0)) {
                      return num5;
                    }
                    else if ((num5 > 0)) {
                      return num5;
                    }
                    else {
                      int num6 = ((this.versionBuildValue > objTyped.versionBuildValue) ? 1 : 0) - ((this.versionBuildValue < objTyped.versionBuildValue) ? 1 : 0);
                      if ((num6 < 0)) {
                        return num6;
                      }
                      else if ((num6 > 0)) {
                        return num6;
                      }
                      else {
                        int num7 = ((this.versionRevisionValue > objTyped.versionRevisionValue) ? 1 : 0) - ((this.versionRevisionValue < objTyped.versionRevisionValue) ? 1 : 0);
                        if ((num7 < 0)) {
                          return num7;
                        }
                        else if ((num7 > 0)) {
                          return num7;
                        }
                        else {
                          int num8 = ((this.isInstalledValue ? 1 : 0) - (objTyped.isInstalledValue ? 1 : 0));
                          if ((num8 < 0)) {
                            return num8;
                          }
                          else if ((num8 > 0)) {
                            return num8;
                          }
                          else {
                            int num9 = global::System.String.CompareOrdinal(this.publishedAsValue, objTyped.publishedAsValue);
                            if ((num9 < 0)) {
                              return num9;
                            }
                            else if ((num9 > 0)) {
                              return num9;
                            }
                            else {
                              return 0;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, publishedAs first and packageId last.
        /// Each step adds a fixed constant, the field's hash, and the running value shifted left by
        /// 6 and right by 2. Arithmetic is unchecked, so overflow wraps instead of throwing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          int num = 0;
          // With num starting at 0, the shift terms are 0. The first result is the constant plus
          // the publishedAs hash, or just the constant when publishedAs is null.
          num = (-1640531527 + ((this.publishedAsValue == null) ? 0 : this.publishedAsValue.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = (-1640531527 + ((this.isInstalledValue ? 1 : 0) + ((num << 6) + (num >> 2))));
          num = (-1640531527 + (this.versionRevisionValue + ((num << 6) + (num >> 2))));
          num = (-1640531527 + (this.versionBuildValue + ((num << 6) + (num >> 2))));
          num = (-1640531527 + (this.versionMinorValue + ((num << 6) + (num >> 2))));
          num = (-1640531527 + (this.versionMajorValue + ((num << 6) + (num >> 2))));
          num = (-1640531527 + ((this.publisherValue == null) ? 0 : this.publisherValue.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = (-1640531527 + ((this.displayNameValue == null) ? 0 : this.displayNameValue.GetHashCode()) + ((num << 6) + (num >> 2)));
          num = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Guid>(comp, this.idValue) + ((num << 6) + (num >> 2))));
          // Only the Guid fields are hashed through comp. Strings use their own GetHashCode, and
          // ints and the bool are added as their values.
          num = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Guid>(comp, this.packageIdValue) + ((num << 6) + (num >> 2))));
          return num;
        }

        /// <summary>
        /// Rejects anything that is not a SerALExtension before the typed comparison, including
        /// null.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
          if (obj is SerALExtension) {
            SerALExtension objTyped = (SerALExtension)obj;
            return this.Equals(objTyped, comp);
          }
          else { return false; }
        }

        /// <summary>
        /// Same field order and short-circuiting as Equals(SerALExtension). comp affects only the
        /// two Guid fields, and the other eight are compared exactly as in the comparer-free
        /// overload.
        /// </summary>
        public bool Equals(SerALExtension obj, global::System.Collections.IEqualityComparer comp) {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Guid>(comp, this.packageIdValue, obj.packageIdValue)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Guid>(comp, this.idValue, obj.idValue)) {
              if (global::System.String.Equals(this.displayNameValue, obj.displayNameValue)) {
                if (global::System.String.Equals(this.publisherValue, obj.publisherValue)) {
                  if ((this.versionMajorValue == obj.versionMajorValue)) {
                    if ((this.versionMinorValue == obj.versionMinorValue)) {
                      if ((this.versionBuildValue == obj.versionBuildValue)) {
                        if ((this.versionRevisionValue == obj.versionRevisionValue)) {
                          if ((this.isInstalledValue == obj.isInstalledValue)) {
                            return global::System.String.Equals(this.publishedAsValue, obj.publishedAsValue);
                          }
                          else { return false; }
                        }
                        else { return false; }
                      }
                      else { return false; }
                    }
                    else { return false; }
                  }
                  else { return false; }
                }
                else { return false; }
              }
              else { return false; }
            }
            else { return false; }
          }
          else { return false; }
        }
      }

      /// <summary>
      /// Represents an OData result
      /// </summary>
      [global::System.Serializable]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
      [global::Microsoft.FSharp.Core.StructAttribute]
      public struct ODataResult : global::System.IEquatable<ODataResult>, global::System.Collections.IStructuralEquatable {
        /// <summary>
        /// Holds the JSON element found under "value" in an OData response. Its contents are left
        /// unparsed here so the caller can choose how to read them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal JsonElement jsonElement;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        [JsonPropertyName("value")]
        public readonly JsonElement Value {
          [global::System.Diagnostics.DebuggerNonUserCode]
          get { return this.jsonElement; }
        }

        /// <summary>
        /// Keeps this type's fields and properties through trimming so System.Text.Json can still
        /// populate Value by reflection.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ODataResult))]
        public ODataResult(JsonElement value) {
          this.jsonElement = value;
        }

        /// <summary>
        /// Prints the wrapper with the FSharp.Core "%+A" pattern, which includes the element under
        /// the field name.
        /// </summary>
        public override string ToString() {
          return ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<ODataResult, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<ODataResult, string>, global::Microsoft.FSharp.Core.Unit, string, string, ODataResult>("%+A")).Invoke(((ODataResult)(this)));
        }

        public override int GetHashCode() {
          return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public override bool Equals(object obj) {
          if (obj is ODataResult) {
            ODataResult objTyped = (ODataResult)obj;
            return this.Equals(objTyped);
          }
          else { return false; }
        }

        /// <summary>
        /// Delegates entirely to FSharp.Core generic equality on the single JsonElement field.
        /// Whether two wrappers are equal depends on how that helper treats JsonElement.
        /// </summary>
        public bool Equals(ODataResult obj) {
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Text.Json.JsonElement>(this.jsonElement, obj.jsonElement);
        }

        /// <summary>
        /// The same hash step as SerALExtension, applied once. With num at 0, the result is the
        /// constant plus the element's hash from comp.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          int num = 0;
          num = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Text.Json.JsonElement>(comp, this.jsonElement) + ((num << 6) + (num >> 2))));
          return num;
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
          if (obj is ODataResult) {
            ODataResult objTyped = (ODataResult)obj;
            return this.Equals(objTyped, comp);
          }
          else { return false; }
        }

        /// <summary>
        /// Uses the supplied comparer for the only field, so the result is fully determined by
        /// comp's treatment of JsonElement.
        /// </summary>
        public bool Equals(ODataResult obj, global::System.Collections.IEqualityComparer comp) {
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Text.Json.JsonElement>(comp, this.jsonElement, obj.jsonElement);
        }
      }
    }
  }
}
