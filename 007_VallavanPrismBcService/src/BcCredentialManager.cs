/*
 * Sets up the MSAL public clients used to sign in to Business Central, defines the credential-kind
 * types, and provides helpers that save identifiers and turn MSAL results into credential results.
 * `tempIdClient` keeps its tokens in memory only. `persistentIdClient` is built once, on first
 * use, and its token cache is tied to a file in the user's profile. `AuthType` is a bare tag: 0 is
 * Windows, 1 is Basic and 2 is EntraId. `CredentialIdentifier` uses the same tags and also carries
 * a string for Basic and EntraId. `StoreIdentity` puts an identifier into the identity manager's
 * store and then writes the whole store back out.
 */
using System;
using System.IO;
using System.Text.Json;
using System.IO.Compression;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Serilog;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensions.Msal;
using Meziantou.Framework.Win32;
using FSharp.Control;

namespace Vallavan.Prism.BcService;

public static partial class BcCredentialManager
{

    /// <summary>
    /// Prefix passed as the first argument of every log message in this class, so its entries can
    /// be picked out.
    /// </summary>
    internal static readonly string descriptor = "BcCredentialManager";
    /// <summary>
    /// Used by both clients below, so both sign in as the same application registration.
    /// </summary>
    internal static readonly string clientId = "00000000-0000-0000-0000-000000000000";
    /// <summary>
    /// Passed with `MsalCacheHelper.UserRootDirectory` to the storage builder, which names the file
    /// that backs the persistent token cache.
    /// </summary>
    internal static readonly string msalCacheFileName = "msalcache.dat";
    public const string IdentityCacheFileName = "idcache.dat";
    /// <summary>
    /// Delegated Business Central permissions, kept as an immutable F# list so F# code can use them
    /// directly.
    /// </summary>
    internal static FSharpList<string> scopes { get; } = 
        ListModule.OfSeq(new[] {
            $"https://api.businesscentral.dynamics.com/user_impersonation",
            $"https://api.businesscentral.dynamics.com/Financials.ReadWrite.All" });
    /// <summary>
    /// Built once when the class is first used. No cache helper is registered for this client, so
    /// its tokens stay in MSAL's in-memory cache and are gone when the process exits. The "common"
    /// authority accepts accounts from any tenant.
    /// </summary>
    public static IPublicClientApplication tempIdClient { get; } = PublicClientApplicationBuilder
            .Create(clientId)
            .WithAuthority(AzureCloudInstance.AzurePublic,"common")
            .WithRedirectUri("http://localhost")
            .Build();

    /// <summary>
    /// The async factory runs only on the first `.Value`, and every caller awaits that same task,
    /// so the cache helper is created and registered once. If the factory throws, the exception is
    /// stored in that task, and every later await sees the same exception.
    /// </summary>
    internal static Lazy<Task<IPublicClientApplication>> persistentIdClient { get; } = new Lazy<Task<IPublicClientApplication>>(async () => 
        {
            StorageCreationProperties storageProperties = new StorageCreationPropertiesBuilder(msalCacheFileName, MsalCacheHelper.UserRootDirectory)
                .Build();

            var clientApp = PublicClientApplicationBuilder
                .Create(clientId)
                .WithAuthority(AzureCloudInstance.AzurePublic,"common")
                .WithRedirectUri("http://localhost")
                .Build();

            // Registration must come before the client is handed out, so every token it acquires
            // or reads goes through the file-backed cache.
            var cacheHelper = await MsalCacheHelper.CreateAsync(storageProperties);
            cacheHelper.RegisterCache(clientApp.UserTokenCache);
            return clientApp;
        });

    /// <summary>
    /// A value type whose meaning is only `_tag`. `default(AuthType)` has tag 0 and therefore
    /// equals `Windows`.
    /// </summary>
    public struct AuthType : IEquatable<AuthType>, IStructuralEquatable, IComparable<AuthType>, IComparable, IStructuralComparable
    {
        internal int _tag;

        /// <summary>
        /// Internal, so code outside the assembly gets values only through the three properties or
        /// `default`.
        /// </summary>
        internal AuthType(int _tag) {
            this._tag = _tag;
        }

        /// <summary>
        /// Each access creates a new struct, but equality works on the tag alone, so any two
        /// `Windows` values are equal.
        /// </summary>
        public static AuthType Windows {
            get { return new AuthType(0); }
        }

        public bool IsWindows {
            get { return Tag == 0; }
        }

        public static AuthType Basic {
            get { return new AuthType(1); }
        }

        public bool IsBasic {
            get { return Tag == 1; }
        }

        public static AuthType EntraId {
            get { return new AuthType(2); }
        }

        public bool IsEntraId {
            get { return Tag == 2; }
        }

        public int Tag {
            get { return _tag; }
        }

        [CompilerGenerated]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AuthType, string>>(new PrintfFormat<FSharpFunc<AuthType, string>, Unit, string, string, string
               >("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Shows only the number, for example "AuthType { Tag = 2 }" for EntraId.
        /// </summary>
        public override string ToString() {
            return $"AuthType {{ Tag = {this.Tag} }}";
        }

        /// <summary>
        /// Orders by tag: Windows &lt; Basic &lt; EntraId. Comparing EntraId with Windows returns 2
        /// - 0 = 2, so callers should test the sign, not the value.
        /// </summary>
        public int CompareTo(AuthType obj) {
            if (_tag == obj._tag)
                return 0;
            else
                return _tag - obj._tag;
        }

        /// <summary>
        /// Unboxes directly, so passing null or another type throws instead of returning a result.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((AuthType)obj);
        }

        /// <summary>
        /// The comparer is ignored; the result is the same as the typed `CompareTo`.
        /// </summary>
        public int CompareTo(object obj,IComparer comp) {
            AuthType objTyped = (AuthType)obj;
            if (_tag == objTyped._tag)
                return 0;
            else
                return _tag - objTyped._tag;
        }

        /// <summary>
        /// The hash is the tag itself (0, 1 or 2), which matches tag-only equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            return _tag;
        }

        public override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(AuthType obj,IEqualityComparer comp) {
            return _tag == obj._tag;
        }

        public bool Equals(object obj,IEqualityComparer comp) {
            if (obj is AuthType other)
                return Equals(other, comp);
            else
                return false;
        }

        public bool Equals(AuthType obj) {
            return _tag == obj._tag;
        }

        /// <summary>
        /// A boxed value of any other type, or null, gives false.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is AuthType other)
                return Equals(other);
            else
                return false;
        }
    }

    public abstract partial class CredentialIdentifier : IEquatable<CredentialIdentifier>, IStructuralEquatable, IComparable<CredentialIdentifier>, IComparable, IStructuralComparable {
        /// <summary>
        /// Always returns the same shared instance. The Windows case carries no data, so `Tag` and
        /// equality treat every Windows value alike.
        /// </summary>
        public static CredentialIdentifier Windows {get { return _unique_Windows; } }
        internal static readonly CredentialIdentifier _unique_Windows = new _Windows();

        internal CredentialIdentifier() { }

        

        public bool IsWindows {
            get { return this is _Windows; }
        }

        /// <summary>
        /// The string is stored without checks. A null item is allowed: the hash counts it as 0,
        /// and equality compares it with `string.Equals`.
        /// </summary>
        public static CredentialIdentifier NewBasic(string item) 
        { 
            return new Basic(item); 
        }

        public bool IsBasic { 
            get { return this is Basic;} 
        }

        public static CredentialIdentifier NewEntraId(string _accountId) 
        { 
            return new EntraId(_accountId); 
        }
        public bool IsEntraId { 
            get { return this is EntraId;} 
        }



        /// <summary>
        /// Works out the tag from the runtime type. Anything that is neither EntraId nor Basic
        /// counts as 0, the same value as `AuthType.Windows`.
        /// </summary>
        public int Tag {
            get {
                return
                    this is EntraId ? 2 :
                    this is Basic ? 1 : 0;
            }
        }

        [CompilerGenerated]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CredentialIdentifier, string>>(new PrintfFormat<FSharpFunc<CredentialIdentifier, string>, Unit, string, string, string
               >("%+0.8A")).Invoke(this);
        }
        
        /// <summary>
        /// Leaves out the carried string. `NewBasic("x")` prints "CredentialIdentifier.Basic {
        /// AuthType = AuthType { Tag = 1 } }", so the value never reaches logs through this method.
        /// </summary>
        public override string ToString() {
            return $"CredentialIdentifier.{this.GetType().Name} {{ AuthType = {this.AuthType} }}";
        }

        /// <summary>
        /// Null sorts first, then values are ordered by tag, then same-case values by an ordinal
        /// comparison of their strings. For example, `NewBasic("z")` against `NewEntraId("a")`
        /// gives 1 - 2 = -1, and `NewBasic("a")` against `NewBasic("b")` gives a negative result.
        /// </summary>
        public int CompareTo(CredentialIdentifier obj) {
            if (this is null) {
                return (object)obj is null ? 0 : -1;
            }
            else {
                if ((object)obj is null) {
                    return 1;
                }
                else {
                    var tag1 = this is EntraId ? 2 : this is Basic ? 1 : 0;
                    var tag2 = (object)obj is EntraId ? 2 : (object)obj is Basic ? 1 : 0;
                    if (tag1 == tag2) {
                        if (this is Basic) {
                            var objTyped1 = (CredentialIdentifier.Basic)this;
                            var objTyped2 = (CredentialIdentifier.Basic)obj;
                            return string.CompareOrdinal(objTyped1.item, objTyped2.item);
                        }
                        else if (this is EntraId) {
                            var objTyped1 = (CredentialIdentifier.EntraId)this;
                            var objTyped2 = (CredentialIdentifier.EntraId)obj;
                            return string.CompareOrdinal(objTyped1._accountId, objTyped2._accountId);
                        }
                        else
                            return 0;
                    }
                    else
                        return tag1 - tag2;
                }
            }
        }

        /// <summary>
        /// An object that is not a `CredentialIdentifier` makes the cast throw
        /// `InvalidCastException`.
        /// </summary>
        public int CompareTo(object obj) {
            return CompareTo((CredentialIdentifier)obj); 
        }
        /// <summary>
        /// Same ordering as the typed `CompareTo`; the comparer argument is not used.
        /// </summary>
        public int CompareTo(object obj,IComparer comp) {
            CredentialIdentifier objTyped = (CredentialIdentifier)obj;
            if (this is null) {
                return (object)objTyped is null ? 0 : -1;
            }
            else {
                if ((object)objTyped is null) {
                    return 1;
                }
                else {
                    var tag1 = this is EntraId ? 2 : this is Basic ? 1 : 0;
                    var tag2 = (object)objTyped is EntraId ? 2 : (object)objTyped is Basic ? 1 : 0;
                    if (tag1 == tag2) {
                        if (this is Basic) {
                            var objTyped1 = (CredentialIdentifier.Basic)this;
                            var objTyped2 = (CredentialIdentifier.Basic)(object)objTyped;
                            return string.CompareOrdinal(objTyped1.item, objTyped2.item);
                        }
                        else if (this is EntraId) {
                            var objTyped1 = (CredentialIdentifier.EntraId)this;
                            var objTyped2 = (CredentialIdentifier.EntraId)(object)objTyped;
                            return string.CompareOrdinal(objTyped1._accountId, objTyped2._accountId);
                        }
                        else
                            return 0;
                    }
                    else
                        return tag1 - tag2;
                }
            }
        }

        /// <summary>
        /// Basic and EntraId combine the string's hash with their tag: the constant, plus the
        /// string hash (0 for null), plus tag shifted left by 6, plus tag shifted right by 2. For a
        /// null item that gives -1640531527 + 0 + 64 + 0 = -1640531463 for Basic. The sum wraps in
        /// C#'s default unchecked arithmetic.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            if (this is null) {
                return 0;
            }
            else {
                if (this is Basic) {
                    CredentialIdentifier.Basic objTyped = (CredentialIdentifier.Basic)this;
                    int num = 1;
                    return -1640531527 + (objTyped.item is null ? 0 : objTyped.item.GetHashCode()) + (num << 6) + (num >> 2);
                }
                else if (this is EntraId) {
                    CredentialIdentifier.EntraId objTyped = (CredentialIdentifier.EntraId)this;
                    int num = 2;
                    return -1640531527 + (objTyped._accountId is null ? 0 : objTyped._accountId.GetHashCode()) + (num << 6) + (num >> 2);
                }
                else {
                    var tag = this is EntraId ? 2 : this is Basic ? 1 : 0;
                    return tag;
                }
            }
        }

        /// <summary>
        /// Sealed, so the case types cannot override it and hashing stays consistent with `Equals`.
        /// </summary>
        public sealed override int GetHashCode() {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two values are equal only when their cases match and, for Basic and EntraId, their
        /// strings are equal (ordinal, case-sensitive). So `NewBasic("a")` does not equal
        /// `NewEntraId("a")`, and any two Windows values are equal.
        /// </summary>
        public bool Equals(CredentialIdentifier obj,IEqualityComparer comp) {
            if (this is null) {
                return (object)obj is null;
            }
            else {
                if ((object)obj is null) {
                    return false;
                }
                else {
                    var tag1 = this is EntraId ? 2 : this is Basic ? 1 : 0;
                    var tag2 = (object)obj is EntraId ? 2 : (object)obj is Basic ? 1 : 0;
                    if (tag1 == tag2) {
                        if (this is Basic) {
                            CredentialIdentifier.Basic objTyped = (CredentialIdentifier.Basic)this;
                            CredentialIdentifier.Basic oTyped = (CredentialIdentifier.Basic)obj;
                            return string.Equals(objTyped.item, oTyped.item);
                        }
                        else if (this is EntraId) {
                            CredentialIdentifier.EntraId objTyped = (CredentialIdentifier.EntraId)this;
                            CredentialIdentifier.EntraId oTyped = (CredentialIdentifier.EntraId)obj;
                            return string.Equals(objTyped._accountId, oTyped._accountId);
                        }
                        else
                            return true;
                    }
                    else
                        return false;
                }
            }  
        }

        /// <summary>
        /// Null, or an object that is not a `CredentialIdentifier`, fails the `as` cast and gives
        /// false.
        /// </summary>
        public bool Equals(object obj,IEqualityComparer comp) {
            var self = this;
            var other = obj as CredentialIdentifier;
            if (other != null)
                return self.Equals(other, comp);
            else
                return false;
        }

        /// <summary>
        /// Maps the runtime case to the matching `AuthType` tag, so the two types agree on 0, 1 and
        /// 2.
        /// </summary>
        public AuthType AuthType => 
            this is Basic ? 
                AuthType.Basic :
            this is EntraId ?
                AuthType.EntraId
            : AuthType.Windows;

        /// <summary>
        /// Makes an identifier of the requested kind; Basic and EntraId get an empty string. For
        /// example, `DefaultWith(AuthType.EntraId)` returns `NewEntraId("")`. Any tag outside 0 to
        /// 2 falls back to Basic.
        /// </summary>
        public static CredentialIdentifier DefaultWith(AuthType authType) =>
                authType.Tag switch {
                    0 => Windows,
                    1 => NewBasic(""),
                    2 => NewEntraId(""),
                    _ => NewBasic("")
                }; 

    }

    

    /// <summary>
    /// Assigns through the store's indexer under `name` and then saves the whole store, so every
    /// call writes the full store back out. The log line uses `ToString`, which leaves out the
    /// carried string.
    /// </summary>
    internal static void StoreIdentity(IdentityManager identityManager,string name,CredentialIdentifier identifier,Unit unitVar0)
    {
        identityManager.logger.Information<string,string>("{descriptor} Storing credential identifier for: {id}", descriptor, identifier.ToString());
        identityManager.identityStore[name] = identifier;
        IdentitySerializer.SaveIdentityStore(identityManager.identityStore,identityManager.provider,identityManager.logger);
    }

    /// <summary>
    /// Logs the token's type, tenant and scopes but not the access token. It passes `id`, `user`
    /// and the access token through unchanged.
    /// </summary>
    internal static EntraIdCredentialsResult BuildEntraIdCredentialsResult(CredentialManager credentialManager,string id,string user,AuthenticationResult authResult)
    {
        credentialManager.logger.Debug("{descriptor} Token acquired - Type: {tokenType}, Tenant: {tenant}, Scopes: {scopes}", new object[]
    {
        descriptor,
        authResult.TokenType,
        authResult.TenantId,
        SeqModule.Map<string, string>(ScopeJoiner.Instance, authResult.Scopes)
    });
        string id2 = id;
        string user2 = user;
        string text = authResult.TenantId;
        string intialTenant;
        // MSAL can return a null `TenantId`; it becomes an empty string, so `EntraIdCredentials`
        // never receives a null tenant.
        if (text == null)
        {
            intialTenant = "";
        }
        else
        {
            intialTenant = text;
        }
        string accessToken = authResult.AccessToken;
        EntraIdCredentials creds = new EntraIdCredentials(id2, user2, intialTenant, accessToken);
        return EntraIdCredentialsResult.NewSuccess(creds);
    }

    /// <summary>
    /// Adapts an F# callback to the task-returning delegate MSAL expects for device-code sign-in.
    /// The callback runs synchronously, typically to show the user the code and sign-in address,
    /// and an exception from it escapes this method directly rather than through a task. The task
    /// returned is already completed, so MSAL can go on to poll for the token.
    /// </summary>
    internal static Task HandleDeviceCodeCallback(CredentialManager credentialManager,FSharpFunc<DeviceCodeResult,Unit> deviceCodeCallback, DeviceCodeResult result)
    {
        credentialManager.logger.Debug<string,string>("{descriptor} device code callback message: {message}", descriptor, result.Message);
        deviceCodeCallback.Invoke(result);
        return Task.FromResult<int>(0);
    }
    
}
