/*
 * Defines the value types that hold Business Central credentials and say which kind of credential
 * is meant. BasicCredentials is a user-name/password pair, and BasicCredentialsPromptResult pairs
 * it with a flag saying whether it was saved. EntraIdCredentials holds an account id, user name,
 * tenant id and access token, and CredentialIdentifier has _Windows, Basic and EntraId cases. Each
 * struct orders its fields in declaration order with string.CompareOrdinal, tests equality field
 * by field with ordinal string equality, and folds field hashes in reverse order with one shared
 * mixing step, so equal values compare as 0 and hash alike. BasicCredentialsPromptResult reuses
 * the BasicCredentials members for its credential part before it looks at the flag, and
 * CredentialIdentifier equality first matches the case and then compares that case's single
 * string.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Meziantou.Framework.Win32;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Prism.BcService
{
    public static partial class BcCredentialManager
    {
        /// <summary>
        /// Provides basic credentials. For authentication to a Business Central service instance.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The secret password.</param>
        [Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public readonly struct BasicCredentials
            : IEquatable<BasicCredentials>,
              IStructuralEquatable,
              IComparable<BasicCredentials>,
              IComparable,
              IStructuralComparable
        {
            /// <summary>
            /// Provides basic credentials. For authentication to a Business Central service instance.
            /// </summary>
            /// <param name="userName">The user name.</param>
            /// <param name="password">The secret password.</param>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(BasicCredentials)
            )]
            public BasicCredentials(string userName, string password)
            {
                // Stores both arguments as given with no check, so null or empty strings are kept
                // and later flow into ToString, ordering and hashing.
                userNameValue = userName;
                passwordValue = password;
            }

            /// <summary>
            /// Backing field for UserName, hidden from the debugger's variable view; equality,
            /// ordering, hashing and ToString read this field directly rather than the property.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string userNameValue;

            /// <summary>
            /// Backing field for Password; only the field is hidden from the debugger's variable
            /// view, and the Password property still returns it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string passwordValue;

            /// <summary>
            /// The user name.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string UserName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.userNameValue;
                }
            }

            /// <summary>
            /// The secret password.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Password
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.passwordValue;
                }
            }

            /// <summary>
            /// An empty instance of the <c>BasicCredentials</c> type.
            /// </summary>
            public static BasicCredentials Empty
            {
                get
                {
                    // Builds a fresh value from two empty strings, not nulls, so it equals any
                    // other value built from two empty strings but differs from
                    // default(BasicCredentials), whose fields are null.
                    return new BasicCredentials("", "");
                }
            }

            public override string ToString()
            {
                // The password is replaced by a fixed five-star suffix whatever its length, so
                // user "alice" with any password prints as alice:*****. A null user name
                // concatenates as empty text, giving :*****.
                return this.userNameValue + ":*****";
            }

            /// <summary>
            /// Orders first by user name and, only when those are equal, by password, both with
            /// string.CompareOrdinal, which compares UTF-16 code units case-sensitively. For
            /// example "Alice" sorts before "alice" because 'A' is 65 and 'a' is 97.
            /// </summary>
            public int CompareTo(BasicCredentials obj)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                // A nonzero user-name result decides the order at once, and its sign is returned
                // as is rather than normalized to -1 or 1.
                num = string.CompareOrdinal(this.userNameValue, obj.userNameValue);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                // Reached only when the user names are ordinally equal; a null password sorts
                // before any non-null one, and two nulls compare as 0.
                return string.CompareOrdinal(this.passwordValue, obj.passwordValue);
            }

            public int CompareTo(object obj)
            {
                // Unboxes obj to BasicCredentials, so a null argument or a boxed value of another
                // type throws instead of giving an order; otherwise the result matches the typed
                // CompareTo.
                return this.CompareTo((BasicCredentials)obj);
            }

            /// <summary>
            /// Structural form reached through IStructuralComparable; it casts obj the same way and
            /// repeats the user-name-then-password ordinal order, so it gives the same result as
            /// CompareTo(BasicCredentials) for any comp.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var x = (BasicCredentials)obj;
                int num = string.CompareOrdinal(this.userNameValue, x.userNameValue);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                return string.CompareOrdinal(this.passwordValue, x.passwordValue);
            }

            /// <summary>
            /// Combines the two field hashes starting from 0, folding in the password first and the
            /// user name second. Each step computes -1640531527 + (fieldHash + ((num &lt;&lt; 6) +
            /// (num &gt;&gt; 2))), and a null field contributes 0. As a worked step, if the running
            /// value were 4, the mixing part would be (4 &lt;&lt; 6) + (4 &gt;&gt; 2) = 256 + 1 =
            /// 257 before the field hash and the constant are added.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                int num2 = -1640531527;
                string text = this.passwordValue;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = text.GetHashCode();
                }

                // num is still 0 here, so the shift terms vanish and this step is just the
                // constant plus the password hash.
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                int num4 = -1640531527;
                text = this.userNameValue;
                int num5;
                if (text == null)
                {
                    num5 = 0;
                }
                else
                {
                    num5 = text.GetHashCode();
                }

                // The second step mixes the running value into the user-name hash, so moving the
                // same strings between the two fields generally changes the result.
                // string.GetHashCode differs between process runs on modern .NET, so this hash
                // should not be stored or persisted.
                num = num4 + (num5 + ((num << 6) + (num >> 2)));
                return num;
            }

            public override int GetHashCode()
            {
                // Delegates to the structural overload with the F# generic equality comparer; that
                // overload's result does not depend on the comparer passed, so both hash methods
                // agree.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(BasicCredentials obj, IEqualityComparer comp)
            {
                // Equality is ordinal and case-sensitive on both fields and stops at a user-name
                // mismatch. This matches the ordering, since CompareOrdinal returns 0 exactly when
                // string.Equals would return true.
                if (string.Equals(this.userNameValue, obj.userNameValue))
                {
                    return string.Equals(this.passwordValue, obj.passwordValue);
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Anything that is not a boxed BasicCredentials, including null, is simply unequal
                // rather than an error, unlike CompareTo(object).
                if (!(obj is BasicCredentials))
                {
                    return false;
                }

                var x = (BasicCredentials)obj;
                return this.Equals(x, comp);
            }

            public bool Equals(BasicCredentials obj)
            {
                // Same field-by-field test as the structural overload; it keeps Equals consistent
                // with GetHashCode and CompareTo, because equal values hash the same strings and
                // compare as 0.
                if (string.Equals(this.userNameValue, obj.userNameValue))
                {
                    return string.Equals(this.passwordValue, obj.passwordValue);
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                // The is test rejects null and other types before unboxing, so this override
                // returns false instead of throwing.
                if (!(obj is BasicCredentials))
                {
                    return false;
                }

                return this.Equals((BasicCredentials)obj);
            }
        }

        /// <summary>
        /// Provides basic credentials and a flag to indicate whether the credentials were saved. For authentication to a Business Central service instance.
        /// </summary>
        /// <param name="basicCredentials">The basic credentials. See <see cref="T:Vallavan.Prism.BcService.BcCredentialManager.BasicCredentials" />.</param>
        /// <param name="credentialsSaved">A flag to indicate whether the credentials were saved.</param>
        [Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public readonly struct BasicCredentialsPromptResult
            : IEquatable<BasicCredentialsPromptResult>,
              IStructuralEquatable,
              IComparable<BasicCredentialsPromptResult>,
              IComparable,
              IStructuralComparable
        {
            /// <summary>
            /// Provides basic credentials and a flag to indicate whether the credentials were saved. For authentication to a Business Central service instance.
            /// </summary>
            /// <param name="basicCredentials">The basic credentials. See <see cref="T:Vallavan.Prism.BcService.BcCredentialManager.BasicCredentials" />.</param>
            /// <param name="credentialsSaved">A flag to indicate whether the credentials were saved.</param>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(BasicCredentialsPromptResult)
            )]
            public BasicCredentialsPromptResult(BasicCredentials basicCredentials, bool credentialsSaved)
            {
                // The credentials are copied in as a struct value, whose strings stay shared
                // references, together with the flag; both are read later by ordering, equality
                // and hashing.
                credentialPair = basicCredentials;
                savedFlag = credentialsSaved;
            }

            /// <summary>
            /// Backing field for BasicCredentials; its own ordering, equality and hashing are
            /// reused by this type's members.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly BasicCredentials credentialPair;

            /// <summary>
            /// Backing field for CredentialsSaved; in ordering, false sorts before true.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool savedFlag;

            /// <summary>
            /// The basic credentials. See <see cref="T:Vallavan.Prism.BcService.BcCredentialManager.BasicCredentials" />.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public BasicCredentials BasicCredentials
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.credentialPair;
                }
            }

            /// <summary>
            /// A flag to indicate whether the credentials were saved.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool CredentialsSaved
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.savedFlag;
                }
            }

            public override string ToString()
            {
                // Formats the whole record with the F# structured "%+A" format by applying a
                // printf-style formatter to this value, so the layout of the text comes from the
                // F# Core printing library.
                return PrintFormatToString(
                    new PrintfFormat<FSharpFunc<BasicCredentialsPromptResult, string>, Unit, string, string, BasicCredentialsPromptResult>("%+A")
                ).Invoke(this);
            }

            public int CompareTo(BasicCredentialsPromptResult obj)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                // Orders first by the credentials' structural CompareTo, which compares user name
                // then password ordinally; only a tie falls through to the saved flag.
                num = this.credentialPair.CompareTo(obj.credentialPair, genericComparer);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                // Maps each flag to 0 or 1 and subtracts, so false against true gives 0 - 1 = -1,
                // true against false gives 1, and equal flags give 0.
                return ((this.savedFlag ? 1 : 0) - (obj.savedFlag ? 1 : 0));
            }

            public int CompareTo(object obj)
            {
                // Unboxes like BasicCredentials.CompareTo(object), so null or a different boxed
                // type throws.
                return this.CompareTo((BasicCredentialsPromptResult)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var basicCredentialsPromptResult = (BasicCredentialsPromptResult)obj;
                // Passes comp on to the credentials' structural comparison, which orders the same
                // way as the typed one, so this overload matches
                // CompareTo(BasicCredentialsPromptResult).
                int num = this.credentialPair.CompareTo(basicCredentialsPromptResult.credentialPair, comp);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                // Same flag arithmetic as the typed overload, giving -1, 0 or 1 for the flag part.
                return (this.savedFlag ? 1 : 0) - (basicCredentialsPromptResult.savedFlag ? 1 : 0);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;
                // Hashes the flag first with the same mixing step as BasicCredentials. Because num
                // starts at 0, a true flag gives -1640531527 + (1 + 0) = -1640531526, and a false
                // flag gives -1640531527.
                num = -1640531527 + ((this.savedFlag ? 1 : 0) + ((num << 6) + (num >> 2)));
                int num2 = -1640531527;
                BasicCredentials basicCredentials = this.credentialPair;
                // The second step folds in the credentials' hash, which itself combines password
                // and user name, so equal prompt results produce equal hashes.
                num = num2 + (basicCredentials.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }

            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(BasicCredentialsPromptResult obj, IEqualityComparer comp)
            {
                BasicCredentials basicCredentials = this.credentialPair;
                // Equal only when both credential fields are ordinally equal and the flags match;
                // identical credentials with different flags are unequal.
                if (basicCredentials.Equals(obj.credentialPair, comp))
                {
                    return this.savedFlag == obj.savedFlag;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Null or any other type returns false without unboxing.
                if (!(obj is BasicCredentialsPromptResult))
                {
                    return false;
                }

                var x = (BasicCredentialsPromptResult)obj;
                return this.Equals(x, comp);
            }

            public bool Equals(BasicCredentialsPromptResult obj)
            {
                BasicCredentials basicCredentials = this.credentialPair;
                if (basicCredentials.Equals(obj.credentialPair))
                {
                    return this.savedFlag == obj.savedFlag;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                if (!(obj is BasicCredentialsPromptResult))
                {
                    return false;
                }

                return this.Equals((BasicCredentialsPromptResult)obj);
            }
        }

        /// <summary>
        /// Holds an Entra ID sign-in result made of account id, user name, tenant id and access
        /// token. Ordering and equality run over the four fields in that order, hashing folds them
        /// in reverse, and ToString masks only the token.
        /// </summary>
        [Serializable]
        [Struct]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public readonly struct EntraIdCredentials
            : IEquatable<EntraIdCredentials>,
              IStructuralEquatable,
              IComparable<EntraIdCredentials>,
              IComparable,
              IStructuralComparable
        {
            /// <summary>
            /// DynamicDependency tells the .NET trimmer to keep every public and non-public field
            /// and property of EntraIdCredentials whenever this constructor is kept, so members
            /// reached only through reflection are not trimmed away.
            /// </summary>
            [DynamicDependency(
                DynamicallyAccessedMemberTypes.PublicFields
                    | DynamicallyAccessedMemberTypes.NonPublicFields
                    | DynamicallyAccessedMemberTypes.PublicProperties
                    | DynamicallyAccessedMemberTypes.NonPublicProperties,
                typeof(EntraIdCredentials)
            )]
            public EntraIdCredentials(string accountId, string userName, string tenantId, string accessToken)
            {
                // All four strings are stored as given. ToString later reads the token's Length,
                // so a null access token passed here makes ToString throw.
                accountIdValue = accountId;
                userNameValue = userName;
                tenantIdValue = tenantId;
                accessTokenValue = accessToken;
            }

            /// <summary>
            /// Backing fields for the four properties, each hidden from the debugger's variable
            /// view, while the properties still return them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string accountIdValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string userNameValue;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string tenantIdValue;

            /// <summary>
            /// The token field is compared last in ordering and equality but hashed first.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string accessTokenValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string AccountId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.accountIdValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string UserName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.userNameValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string TenantId
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.tenantIdValue;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string AccessToken
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.accessTokenValue;
                }
            }

            /// <summary>
            /// An empty instance of the <c>EntraIdCredentials</c> type.
            /// </summary>
            public static EntraIdCredentials Empty
            {
                get
                {
                    // Four empty strings, not nulls, so ToString prints empty fields and no token
                    // marker, and this value differs from default(EntraIdCredentials), whose
                    // fields are null.
                    return new EntraIdCredentials("", "", "", "");
                }
            }

            public override string ToString()
            {
                string text;
                // Any non-empty token, whatever its length, is shown as exactly five stars, and an
                // empty token prints nothing, so the output reveals only whether a token is
                // present.
                if (this.accessTokenValue.Length > 0)
                {
                    text = "*****";
                }
                else
                {
                    text = "";
                }

                string text2 = text;
                // For example, user "u", account "a", tenant "t" and a non-empty token give
                // "UserName: u, AccountId: a, TenantId: t, AccessToken: *****". string.Concat
                // treats null elements as empty, so null user, account or tenant values print as
                // nothing.
                return string.Concat(
                    new string[]
                    {
                        "UserName: ",
                        this.userNameValue,
                        ", AccountId: ",
                        this.accountIdValue,
                        ", TenantId: ",
                        this.tenantIdValue,
                        ", AccessToken: ",
                        text2
                    }
                );
            }

            public int CompareTo(EntraIdCredentials obj)
            {
                int num;
                IComparer genericComparer = LanguagePrimitives.GenericComparer;
                // Ordering is lexicographic over account id, user name, tenant id and access
                // token, each compared by string.CompareOrdinal; the first nonzero result is
                // returned with its sign unchanged.
                num = string.CompareOrdinal(this.accountIdValue, obj.accountIdValue);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                // Reached only when the account ids are ordinally equal, so two values for the
                // same account are ordered by user name and then by tenant.
                var num2 = string.CompareOrdinal(this.userNameValue, obj.userNameValue);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                // Tenant id decides next, after account id and user name have tied.
                var num3 = string.CompareOrdinal(this.tenantIdValue, obj.tenantIdValue);
                if (num3 < 0)
                {
                    return num3;
                }

                if (num3 > 0)
                {
                    return num3;
                }

                genericComparer = LanguagePrimitives.GenericComparer;
                // The token is compared last, so two values that differ only in their token still
                // get a strict order.
                return string.CompareOrdinal(this.accessTokenValue, obj.accessTokenValue);
            }

            public int CompareTo(object obj)
            {
                // Unboxes obj, so null or another boxed type throws, as in the other structs.
                return this.CompareTo((EntraIdCredentials)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var entraIdCredentials = (EntraIdCredentials)obj;
                // Repeats the four-field ordinal order of the typed overload, so the result
                // matches CompareTo(EntraIdCredentials) for any comp.
                int num = string.CompareOrdinal(this.accountIdValue, entraIdCredentials.accountIdValue);
                if (num < 0)
                {
                    return num;
                }

                if (num > 0)
                {
                    return num;
                }

                var num2 = string.CompareOrdinal(this.userNameValue, entraIdCredentials.userNameValue);
                if (num2 < 0)
                {
                    return num2;
                }

                if (num2 > 0)
                {
                    return num2;
                }

                var num3 = string.CompareOrdinal(this.tenantIdValue, entraIdCredentials.tenantIdValue);
                if (num3 < 0)
                {
                    return num3;
                }

                if (num3 > 0)
                {
                    return num3;
                }

                return string.CompareOrdinal(this.accessTokenValue, entraIdCredentials.accessTokenValue);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // Folds the four field hashes in reverse declaration order (access token, tenant
                // id, user name, account id). Each step computes -1640531527 + (fieldHash + ((num
                // << 6) + (num >> 2))), and a null field contributes 0. Because the token takes
                // part, the same account with a different token generally hashes differently.
                int num = 0;
                int num2 = -1640531527;
                string text = this.accessTokenValue;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = text.GetHashCode();
                }

                // num is 0 before this step, so the token step reduces to the constant plus the
                // token hash.
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                int num4 = -1640531527;
                text = this.tenantIdValue;
                int num5;
                if (text == null)
                {
                    num5 = 0;
                }
                else
                {
                    num5 = text.GetHashCode();
                }

                num = num4 + (num5 + ((num << 6) + (num >> 2)));
                int num6 = -1640531527;
                text = this.userNameValue;
                int num7;
                if (text == null)
                {
                    num7 = 0;
                }
                else
                {
                    num7 = text.GetHashCode();
                }

                num = num6 + (num7 + ((num << 6) + (num >> 2)));
                int num8 = -1640531527;
                text = this.accountIdValue;
                int num9;
                if (text == null)
                {
                    num9 = 0;
                }
                else
                {
                    num9 = text.GetHashCode();
                }

                // The account id is mixed in last, and the running value is returned with no
                // further scrambling.
                num = num8 + (num9 + ((num << 6) + (num >> 2)));
                return num;
            }

            public override int GetHashCode()
            {
                // Gives the same result as the structural overload for any comparer, keeping
                // GetHashCode consistent with Equals.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(EntraIdCredentials obj, IEqualityComparer comp)
            {
                // Checks account id, user name, tenant id and token in that order with ordinal,
                // case-sensitive string.Equals, returning false at the first mismatch; two nulls
                // in the same field count as equal.
                if (string.Equals(this.accountIdValue, obj.accountIdValue))
                {
                    if (string.Equals(this.userNameValue, obj.userNameValue))
                    {
                        if (string.Equals(this.tenantIdValue, obj.tenantIdValue))
                        {
                            return string.Equals(this.accessTokenValue, obj.accessTokenValue);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Null or any other type is unequal, never an exception.
                if (!(obj is EntraIdCredentials))
                {
                    return false;
                }

                var x = (EntraIdCredentials)obj;
                return this.Equals(x, comp);
            }

            public bool Equals(EntraIdCredentials obj)
            {
                if (string.Equals(this.accountIdValue, obj.accountIdValue))
                {
                    if (string.Equals(this.userNameValue, obj.userNameValue))
                    {
                        if (string.Equals(this.tenantIdValue, obj.tenantIdValue))
                        {
                            return string.Equals(this.accessTokenValue, obj.accessTokenValue);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            public override bool Equals(object obj)
            {
                if (!(obj is EntraIdCredentials))
                {
                    return false;
                }

                return this.Equals((EntraIdCredentials)obj);
            }
        }

        public abstract partial class CredentialIdentifier
            : IEquatable<CredentialIdentifier>,
              IStructuralEquatable,
              IComparable<CredentialIdentifier>,
              IComparable,
              IStructuralComparable
        {
            /// <summary>
            /// Equality first maps each side to a case tag: EntraId is 2, Basic is 1, and any other
            /// instance, such as _Windows, is 0. Different tags are unequal. With equal tags, Basic
            /// compares item and EntraId compares _accountId, both ordinally, while two tag-0
            /// instances are equal because they carry nothing to compare. A null obj returns false.
            /// </summary>
            public bool Equals(CredentialIdentifier obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num;
                        CredentialIdentifier credentialIdentifier = this;
                        int num2;
                        // Tags 1 and 2 are the same numbers as the variant numbers in the
                        // CompilationMapping attributes on Basic.Item and EntraId.accountId.
                        if (credentialIdentifier is EntraId)
                        {
                            num2 = 2;
                        }
                        else if (credentialIdentifier is Basic)
                        {
                            num2 = 1;
                        }
                        else
                        {
                            num2 = 0;
                        }

                        num = num2;
                        int num3;
                        CredentialIdentifier credentialIdentifier2 = obj;
                        int num4;
                        // obj is tagged the same way, so mixed cases such as Basic against EntraId
                        // give 1 against 2 and are unequal before any string is read.
                        if (credentialIdentifier2 is EntraId)
                        {
                            num4 = 2;
                        }
                        else if (credentialIdentifier2 is Basic)
                        {
                            num4 = 1;
                        }
                        else
                        {
                            num4 = 0;
                        }

                        num3 = num4;
                        if (num == num3)
                        {
                            CredentialIdentifier credentialIdentifier3 = this;
                            if (!(credentialIdentifier3 is Basic))
                            {
                                if (credentialIdentifier3 is EntraId)
                                {
                                    // Both casts hold because the tags match. For example,
                                    // EntraId("acc-1") equals another EntraId("acc-1") but not
                                    // EntraId("ACC-1"), since string.Equals is case-sensitive.
                                    var entraId = (EntraId)this;
                                    var entraId2 = (EntraId)obj;
                                    return string.Equals(entraId._accountId, entraId2._accountId);
                                }
                            }
                            else
                            {
                                // Basic values compare their item strings ordinally, and two null
                                // items count as equal.
                                var basic = (Basic)this;
                                var basic2 = (Basic)obj;
                                return string.Equals(basic.item, basic2.item);
                            }

                            // Reached only when both sides are neither Basic nor EntraId; such
                            // cases hold no data, so they are equal.
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                return obj == null;
            }

            public sealed override bool Equals(object obj)
            {
                // A null or non-CredentialIdentifier argument is unequal. The override is sealed,
                // so every case class uses this dispatch into the typed Equals.
                var credentialIdentifier = obj as CredentialIdentifier;
                if (credentialIdentifier != null)
                {
                    return this.Equals(credentialIdentifier);
                }

                return false;
            }

            /// <summary>
            /// _Windows is the case with no payload, so all its instances are equal under Equals.
            /// Its constructor is internal, which means code outside this assembly cannot create
            /// it, and DebuggerTypeProxy shows it through WindowsDebugView.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(WindowsDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            internal class _Windows : CredentialIdentifier
            {
                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                internal _Windows()
                {
                }
            }

            /// <summary>
            /// Embeds an identifier in the credentials
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(BasicDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Basic : CredentialIdentifier
            {
                /// <summary>
                /// The internal constructor means only code in this assembly creates Basic values.
                /// DynamicDependency keeps CredentialIdentifier's fields and properties from being
                /// trimmed while this constructor is kept.
                /// </summary>
                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                internal Basic(string item)
                {
                    // Stores the identifier string as given, null included; Equals later compares
                    // it ordinally.
                    this.item = item;
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string item;

                /// <summary>
                /// Variant number 1 here is the same number that Equals uses as the tag for Basic.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Embeds an identifier in the credentials
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(EntraIdDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class EntraId : CredentialIdentifier
            {
                /// <summary>
                /// Follows the same pattern as Basic: an internal constructor and a single string
                /// payload, the account id, which is all Equals compares for this case.
                /// </summary>
                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                internal EntraId(string _accountId)
                {
                    this._accountId = _accountId;
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly string _accountId;

                /// <summary>
                /// Variant number 2 matches the EntraId tag in Equals; the public property is named
                /// accountId and its backing field _accountId.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string accountId
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._accountId;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for _Windows, set by DebuggerTypeProxy; it keeps the instance in a
            /// hidden field and exposes no properties, so the case shows no members.
            /// </summary>
            [SpecialName]
            internal class WindowsDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly _Windows _obj;

                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                public WindowsDebugView(_Windows obj)
                {
                    this._obj = obj;
                }
            }

            /// <summary>
            /// Debugger proxy for Basic: the debugger shows this object in place of the Basic
            /// instance, and its only visible member is Item, read from the internal item field.
            /// </summary>
            [SpecialName]
            internal class BasicDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Basic _obj;

                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                public BasicDebugView(Basic obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public string Item
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for EntraId; it exposes only accountId, read straight from the
            /// instance's internal _accountId field.
            /// </summary>
            [SpecialName]
            internal class EntraIdDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly EntraId _obj;

                [DynamicDependency(
                    DynamicallyAccessedMemberTypes.PublicFields
                        | DynamicallyAccessedMemberTypes.NonPublicFields
                        | DynamicallyAccessedMemberTypes.PublicProperties
                        | DynamicallyAccessedMemberTypes.NonPublicProperties,
                    typeof(CredentialIdentifier)
                )]
                [DebuggerNonUserCode]
                public EntraIdDebugView(EntraId obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public string accountId
                {
                    [DebuggerNonUserCode]
                    get
                    {
                        return this._obj._accountId;
                    }
                }
            }
        }
    }
}
