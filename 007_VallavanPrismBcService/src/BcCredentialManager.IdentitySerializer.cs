/*
 * Converts credential identifiers into a comparable (type, value) pair and sets up shared
 * authentication settings. SerIdentifier.Create maps each CredentialIdentifier case to a type
 * label plus a value, and EntryToTupleMapper applies it to one key/value entry to produce a (key,
 * SerIdentifier) tuple. Equality, hashing and ordering of SerIdentifier look only at those two
 * strings, comparing ordinally with the type label first. AuthConfig's static constructor builds
 * the scope list, an eager and a lazy public client application and the JSON options, setting up
 * the camel-case options before storing them.
 */
using System;
using System.Collections.Generic;
using Meziantou.Framework.Win32;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

using static Microsoft.FSharp.Core.Operators;
using Microsoft.FSharp.Core.CompilerServices;

namespace Vallavan.Prism.BcService
{
  public static partial class BcCredentialManager
  {
    public static partial class IdentitySerializer
    {
      public sealed partial class SerIdentifier : IEquatable<SerIdentifier>, System.Collections.IStructuralEquatable, IComparable<SerIdentifier>, IComparable, System.Collections.IStructuralComparable
      {
        /// <summary>
        /// Value exposes only the identity's value string, while the type label kept beside it
        /// still takes part in equality, hashing and ordering.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Value
        {
          [System.Diagnostics.DebuggerNonUserCode]
          get
          {
            return IdentityValue;
          }
        }

        /// <summary>
        /// Both strings are stored as given with no null check; string.Equals and the null-to-0
        /// hash handle null strings, and CompareOrdinal puts null before any string.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields, typeof(SerIdentifier))]
        public SerIdentifier(string type, string value)
        {
          IdentityType = type;
          IdentityValue = value;
        }

        public override string ToString()
        {
          // The F# "%+A" format prints the record's fields, not just the type name.
          return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SerIdentifier, string>, Unit, string, string, SerIdentifier>("%+A")).Invoke(this);
        }

        public int CompareTo(SerIdentifier obj)
        {
          if ((object)this == null)
          {
            if (obj != null)
            {
              return -1;
            }
            else
            {
              return 0;
            }
          }
          else
          {
            if (obj == null)
            {
              return 1;
            }
            else
            {
              int res = 0;
              // Orders by type label first, by ordinal char codes; for example "Basic" against
              // "EntraId" compares 'B' (66) with 'E' (69), gives a negative result and never looks
              // at the values.
              res = string.CompareOrdinal(IdentityType, obj.IdentityType);
              if (0 != res) return res;
              else
              {
                // Only identifiers with the same type label get here, so the value decides the
                // order.
                return string.CompareOrdinal(IdentityValue, obj.IdentityValue);
              }
            }
          }
        }

        public int CompareTo(object obj)
        {
          // A null argument casts to null, so this instance sorts after it (1); a
          // non-SerIdentifier argument makes the cast throw InvalidCastException.
          return CompareTo((SerIdentifier)obj);
        }

        /// <summary>
        /// The comparer argument is not used, so the result is the same as
        /// CompareTo(SerIdentifier).
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
          SerIdentifier objTyped = (SerIdentifier)obj;
          if ((object)this == null)
          {
            if ((SerIdentifier)obj != null)
            {
              return -1;
            }
            else
            {
              return 0;
            }
          }
          else
          {
            if ((SerIdentifier)obj == null)
            {
              return 1;
            }
            else
            {
              int c = string.CompareOrdinal(IdentityType, objTyped.IdentityType);
              if (0 != c) return c;
              return string.CompareOrdinal(IdentityValue, objTyped.IdentityValue);
            }
          }
        }

        /// <summary>
        /// The comparer argument is not used; each string's own GetHashCode is taken, which matches
        /// the ordinal string equality in Equals.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
          if ((object)this == null)
          {
            return 0;
          }
          else
          {
            int num = 0;
            // Mixes the running value with shifts before adding each hash; since num starts at 0,
            // (0 << 6) + (0 >> 2) is 0 and this first step is just the constant plus the value's
            // hash. A null string adds 0.
            num = -1640531527 + ((((IdentityValue == null) ? 0 : IdentityValue.GetHashCode()) + ((num << 6) + (num >> 2))));
            num = -1640531527 + ((((IdentityType == null) ? 0 : IdentityType.GetHashCode()) + ((num << 6) + (num >> 2))));
            return num;
          }
        }

        public sealed override int GetHashCode()
        {
          // Going through the comparer overload keeps both hash paths giving the same number for
          // the same identifier.
          return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is ignored; two identifiers are equal only when both type label and value
        /// match ordinally.
        /// </summary>
        public bool Equals(SerIdentifier obj, System.Collections.IEqualityComparer comp)
        {
          if ((object)this == null)
          {
            return (object)obj == null;
          }
          else
          {
            if ((object)obj != null)
            {
              if (string.Equals(IdentityType, obj.IdentityType))
              {
                return string.Equals(IdentityValue, obj.IdentityValue);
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

        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          SerIdentifier oba = this;
          // Any object that is not a SerIdentifier, null included, ends up as false.
          SerIdentifier other = obj as SerIdentifier;
          if (other != null)
          {
            return oba.Equals(other, comp);
          }
          else
          {
            return false;
          }
        }

        /// <summary>
        /// Each case maps to a fixed type label: Basic keeps its single item as the value and
        /// EntraId keeps its account id. Every other case becomes the Windows label with one
        /// constant value, so all such identifiers are equal to each other.
        /// </summary>
        public static SerIdentifier Create(CredentialIdentifier identifier)
        {
          CredentialIdentifier identifier2 = identifier;
          if (!(identifier2 is CredentialIdentifier.Basic))
          {
            if (!(identifier2 is CredentialIdentifier.EntraId))
            {
              return new SerIdentifier("Windows", "");
            }

            CredentialIdentifier.EntraId entraId = (CredentialIdentifier.EntraId)identifier;
            return new SerIdentifier("EntraId", entraId.accountId);
          }

          CredentialIdentifier.Basic basic = (CredentialIdentifier.Basic)identifier;
          return new SerIdentifier("Basic", basic.Item);
        }

        public bool Equals(SerIdentifier obj)
        {
          if ((object)this == null)
          {
            return (object)obj == null;
          }
          else
          {
            if ((object)obj != null)
            {
              if (string.Equals(IdentityType, obj.IdentityType))
              {
                return string.Equals(IdentityValue, obj.IdentityValue);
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

        public sealed override bool Equals(object obj)
        {
          // A null or a different type fails the cast and returns false.
          SerIdentifier serIdentifier = obj as SerIdentifier;
          if (serIdentifier != null)
          {
            return Equals(serIdentifier);
          }
          else
          {
            return false;
          }
        }
      }

      /// <summary>
      /// Stateless function object that turns one dictionary entry into a (key, SerIdentifier)
      /// tuple, so the one shared Instance can serve every entry.
      /// </summary>
      [Serializable]
      internal sealed class EntryToTupleMapper : FSharpFunc<KeyValuePair<string, CredentialIdentifier>, Tuple<string, SerIdentifier>>
      {
        [System.Diagnostics.DebuggerNonUserCode]
        internal EntryToTupleMapper()
        {
        }

        public override Tuple<string, SerIdentifier> Invoke(KeyValuePair<string, CredentialIdentifier> k)
        {
          return new Tuple<string, SerIdentifier>(k.Key, SerIdentifier.Create(k.Value));
        }

        internal static readonly EntryToTupleMapper Instance = new EntryToTupleMapper();
      }
    }
  }
}

namespace BcAuthentication
{
  /// <summary>
  /// Process-wide authentication settings, all assigned by the static constructor the first time
  /// the class is used.
  /// </summary>
  internal static class AuthConfig
  {
    /// <summary>
    /// Single-element F# list holding the one scope this class sets up.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> Scopes;

    /// <summary>
    /// Built eagerly in the static constructor, unlike LazyClientApplication below.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly IPublicClientApplication ClientApplication;

    /// <summary>
    /// The task is produced only on the first read of Value and the Lazy then returns that same
    /// task to later readers.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Lazy<System.Threading.Tasks.Task<IPublicClientApplication>> LazyClientApplication;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly JsonSerializerOptions CamelCaseJsonOptions;

    /// <summary>
    /// Not readonly, unlike CamelCaseJsonOptions, so it can be replaced after start-up.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static JsonSerializerOptions DefaultJsonOptions;

    /// <summary>
    /// Mutable static counter; the static constructor does not set it, so it starts at 0.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int AuthAttempts;

    static AuthConfig()
    {
      Scopes = FSharpList<string>.Cons("https://api.businesscentral.dynamics.com/.default", FSharpList<string>.Empty);
      ClientApplication = PublicClientApplicationBuilder.Create("00000000-0000-0000-0000-000000000000").Build();
      // Only the factory is stored here, and the task is not started until the Lazy is first read.
      LazyClientApplication = LazyExtensions.Create<System.Threading.Tasks.Task<IPublicClientApplication>>(Vallavan.Prism.BcService.BcCredentialManager.PublicClientAppFactory.Instance);
      DefaultJsonOptions = new JsonSerializerOptions();
      // Both settings must be applied before these options serialize anything, because
      // JsonSerializerOptions throws on changes once it has been used.
      Vallavan.Prism.BcService.BcCredentialManager.IdentitySerializer.WritableJsonOptions.WriteIndented = true;
      Vallavan.Prism.BcService.BcCredentialManager.IdentitySerializer.WritableJsonOptions.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
      // CamelCaseJsonOptions is read from WritableJsonOptions only after indentation and
      // camel-case naming are set.
      CamelCaseJsonOptions = Vallavan.Prism.BcService.BcCredentialManager.IdentitySerializer.WritableJsonOptions;
    }
  }
}
