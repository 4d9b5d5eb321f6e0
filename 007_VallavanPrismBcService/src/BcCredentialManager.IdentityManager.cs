/*
 * Holds the credential types and the two manager classes that keep the service's stored identities
 * and secrets. EntraIdCredentialsResult carries either credentials or the exception that stopped
 * them being obtained. IdentityManager keeps a name-to-identifier map in memory and writes the
 * whole map through IdentitySerializer after each change that removes or stores an entry.
 * CredentialManager reads and writes username/password pairs in the Windows credential store via
 * Meziantou.Framework.Win32, starts the account and Entra ID workflows as deferred F# async
 * values, and forwards identifier calls to its IdentityManager. PublicClientAppFactory builds the
 * MSAL public client application, moving that work onto the thread pool when the caller has a
 * synchronization context.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Serilog;
using Vallavan.FileSystem;
using Microsoft.Identity.Client;
using System.Collections;
using System.Collections.Concurrent;
using Meziantou.Framework.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Prism.BcService
{
    public static partial class BcCredentialManager
    {
        /// <summary>
        /// Two-case result shaped as an F# union: Success holds EntraIdCredentials and Failure
        /// holds an Exception. Callers tell the cases apart by IsSuccess, IsFailure, Tag or a type
        /// test, then read Item from the matching subclass.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [RequireQualifiedAccess]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class EntraIdCredentialsResult : IEquatable<EntraIdCredentialsResult>, IStructuralEquatable
        {
            /// <summary>
            /// Success case; the internal constructor means instances come only from NewSuccess or
            /// code in this assembly.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(SuccessDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Success : EntraIdCredentialsResult
            {
                /// <summary>
                /// Hidden from the debugger's field list; the debug view and the Item property
                /// expose it instead.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly EntraIdCredentials item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EntraIdCredentialsResult))]
                [DebuggerNonUserCode]
                internal Success(EntraIdCredentials item) => this.item = item;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public EntraIdCredentials Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Failure case wrapping the exception that stopped the credentials being obtained;
            /// built through NewFailure.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerTypeProxy(typeof(FailureDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class Failure : EntraIdCredentialsResult
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Exception item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EntraIdCredentialsResult))]
                [DebuggerNonUserCode]
                internal Failure(Exception item) => this.item = item;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Exception Item
                {
                    [DebuggerNonUserCode]
                    get => item;
                }
            }

            /// <summary>
            /// Debugger proxy for Success, named in its DebuggerTypeProxy attribute, so the watch
            /// window shows Item rather than the hidden field.
            /// </summary>
            [SpecialName]
            internal class SuccessDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Success _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EntraIdCredentialsResult))]
                [DebuggerNonUserCode]
                public SuccessDebugView(Success obj) => _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public EntraIdCredentials Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            /// <summary>
            /// Debugger proxy for Failure, showing the wrapped exception as Item.
            /// </summary>
            [SpecialName]
            internal class FailureDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Failure _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EntraIdCredentialsResult))]
                [DebuggerNonUserCode]
                public FailureDebugView(Failure obj) => _obj = obj;

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public Exception Item
                {
                    [DebuggerNonUserCode]
                    get => _obj.item;
                }
            }

            /// <summary>
            /// The internal constructor keeps other assemblies from adding cases, so Success and
            /// Failure are the only subclasses they can see.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EntraIdCredentialsResult))]
            [DebuggerNonUserCode]
            internal EntraIdCredentialsResult()
            {
            }

            /// <summary>
            /// Factory for the Success case; the return type is the base class, so callers hold it
            /// as the union type.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static EntraIdCredentialsResult NewSuccess(EntraIdCredentials item) => new Success(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsSuccess
            {
                [DebuggerNonUserCode]
                get => this is Success;
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static EntraIdCredentialsResult NewFailure(Exception item) => new Failure(item);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public bool IsFailure
            {
                [DebuggerNonUserCode]
                get => this is Failure;
            }

            /// <summary>
            /// Case number: 0 for Success and 1 for Failure. Equals compares these numbers first,
            /// so values of different cases are never equal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode]
            public int Tag
            {
                [DebuggerNonUserCode]
                get => this is Failure ? 1 : 0;
            }

            /// <summary>
            /// Text shown by the DebuggerDisplay attributes, formatted with the F# %A printer and a
            /// 0.8 precision setting.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EntraIdCredentialsResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

            /// <summary>
            /// Uses the same F# %A structural printer, so the text includes the case name and the
            /// printed contents of Item.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<EntraIdCredentialsResult, string>, Unit, string, string, EntraIdCredentialsResult>("%+A")).Invoke(this);

            /// <summary>
            /// Hashes the case payload with the given comparer and mixes in the case number, so a
            /// Success and a Failure with similar contents seldom collide.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (this is Success success)
                    {
                        // Case 0 mixes to (0 << 6) + (0 >> 2) = 0, so a Success hash is
                        // -1640531527 plus the credentials' own hash.
                        var num = 0;
                        var seed = -1640531527;
                        var item = success.item;
                        return seed + (item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    }
                    var failure = (Failure)this;
                    // Case 1 mixes to (1 << 6) + (1 >> 2) = 64 + 0 = 64, so a Failure hash is
                    // -1640531527 + exceptionHash + 64.
                    return (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, failure.item) + ((1 << 6) + (1 >> 2))));
                }
                return 0;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer so the hash agrees with Equals(object), which
            /// gives structural equality on the payload.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Compares with the given comparer. The case numbers must match first, and only then
            /// are the payloads of the same case compared.
            /// </summary>
            public bool Equals(EntraIdCredentialsResult obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Case numbers are taken again from the runtime type, so the casts below
                        // cannot fail once the numbers agree.
                        var thisTag = this is Failure ? 1 : 0;
                        var objTag = obj is Failure ? 1 : 0;
                        if (thisTag == objTag)
                        {
                            if (this is Success success)
                            {
                                var success2 = (Success)obj;
                                var item = success.item;
                                var item2 = success2.item;
                                // Credentials are compared by their own comparer-taking Equals,
                                // which lets structural comparison go into their fields.
                                return item.Equals(item2, comp);
                            }
                            var failure = (Failure)this;
                            var failure2 = (Failure)obj;
                            // Exceptions are compared with F# generic equality under the comparer,
                            // which for exception objects falls back to their Equals.
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, failure.item, failure2.item);
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Anything not of this union type, including null, gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is EntraIdCredentialsResult entraIdCredentialsResult && Equals(entraIdCredentialsResult, comp);

            /// <summary>
            /// Same logic as the comparer form, but uses the payload's default equality and F#'s ER
            /// equality for exceptions.
            /// </summary>
            public bool Equals(EntraIdCredentialsResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        var thisTag = this is Failure ? 1 : 0;
                        var objTag = obj is Failure ? 1 : 0;
                        if (thisTag == objTag)
                        {
                            if (this is Success success)
                            {
                                var success2 = (Success)obj;
                                var item = success.item;
                                return item.Equals(success2.item);
                            }
                            var failure = (Failure)this;
                            var failure2 = (Failure)obj;
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(failure.item, failure2.item);
                        }
                        return false;
                    }
                    return false;
                }
                return obj == null;
            }

            public sealed override bool Equals(object obj) => obj is EntraIdCredentialsResult entraIdCredentialsResult && Equals(entraIdCredentialsResult);
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class IdentityManager
        {
            /// <summary>
            /// The file provider and logger are handed to IdentitySerializer each time the store is
            /// saved.
            /// </summary>
            internal IFileProvider provider;
            internal ILogger logger;
            /// <summary>
            /// In-memory map from name to identifier. Every change here is followed by a save of
            /// the whole map, not just the entry that changed.
            /// </summary>
            internal ConcurrentDictionary<string, CredentialIdentifier> identityStore;

            /// <summary>
            /// Stores an identifier under a name, skipping the save when an equal identifier is
            /// already stored. This avoids rewriting the store when a caller repeats a write with
            /// the same value.
            /// </summary>
            public void StoreIdentifier(string name, CredentialIdentifier identifier)
            {
                var existing = TryGetIdentifier(name);
                // TryGetIdentifier signals None as null, so this test means a value was found.
                if (existing != null)
                {
                    var value = existing.Value;
                    // Structural comparison under F#'s generic comparer, so an identifier with the
                    // same field values counts as unchanged.
                    if (value.Equals(identifier, LanguagePrimitives.GenericEqualityComparer))
                    {
                        return;
                    }
                }
                StoreIdentity(this, name, identifier, null);
            }

            /// <summary>
            /// Returns Some when the name is present and None (null) otherwise; it reads only the
            /// in-memory map, not the file.
            /// </summary>
            public FSharpOption<CredentialIdentifier> TryGetIdentifier(string name)
            {
                CredentialIdentifier result = default;
                return (identityStore.TryGetValue(name, out result)) ? FSharpOption<CredentialIdentifier>.Some(result) : null;
            }

            /// <summary>
            /// Saves only when the name was actually present, so removing an unknown name writes
            /// nothing.
            /// </summary>
            public void RemoveIdentifier(string name)
            {
                if (identityStore.TryRemove(name, out var _))
                {
                    IdentitySerializer.SaveIdentityStore(identityStore, provider, logger);
                }
            }

            /// <summary>
            /// Removes every listed name but saves once at the end, and only when at least one
            /// removal succeeded. For ["a","b"] with only "a" stored, one save follows; for names
            /// that are all absent, none does.
            /// </summary>
            public void RemoveIdentifiers(FSharpList<string> identifiers)
            {
                var flag = false;
                using (var enumerator = ((IEnumerable<string>)identifiers).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var key = enumerator.Current;
                        if (identityStore.TryRemove(key, out var _))
                        {
                            flag = true;
                        }
                    }
                }
                if (flag)
                {
                    IdentitySerializer.SaveIdentityStore(identityStore, provider, logger);
                }
            }

            /// <summary>
            /// Drops stored identifiers chosen by AccountIdFilter against the given active names,
            /// then saves once if anything was removed.
            /// </summary>
            public void PruneIdentifiers(IEnumerable<string> activeIdentifiers)
            {
                // The set removes duplicate names and gives quick lookups for the filter.
                var identitySet = new HashSet<string>(activeIdentifiers);
                // Keys are copied to an array before any removal, so the dictionary is not changed
                // while the query is still reading it.
                var array = identityStore.Keys.Where(new AccountIdFilter(identitySet).Invoke).ToArray();
                if (array.Length > 0)
                {
                    logger.Information("{descriptor:l} Removing {removeCount} unreferenced identifiers", descriptor, array.Length);
                    var array2 = array;
                    for (var i = 0; i < array2.Length; i++)
                    {
                        var text = array2[i];
                        _ = identityStore.Remove(text, out var _);
                    }
                    // A single save covers all the removals; an empty selection logs nothing and
                    // writes nothing.
                    IdentitySerializer.SaveIdentityStore(identityStore, provider, logger);
                }
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public partial class CredentialManager
        {
            internal ILogger logger;
            /// <summary>
            /// Every identifier method on this class is passed straight to this IdentityManager.
            /// </summary>
            internal IdentityManager identityManager;

            /// <summary>
            /// Builds the credential-store key from the URI and user, then writes through
            /// storeBasicCredentials.
            /// </summary>
            public void StoreBasicCredentials(Uri uri, string user, BasicCredentials credentials)
            {
                var cm = this;
                var key = cm.credentialKey(uri, user);
                cm.storeBasicCredentials(key, credentials);
            }

            /// <summary>
            /// Reads the Windows credential stored under the key for this URI and user. Returns
            /// ValueNone when there is none, otherwise the stored username and password.
            /// </summary>
            public FSharpValueOption<BasicCredentials> GetBasicCredentials(Uri uri, string user)
            {
                var cm = this;
                var text = cm.credentialKey(uri, user);
                var credential = Meziantou.Framework.Win32.CredentialManager.ReadCredential(text);
                if (credential is null)
                {
                    logger.Debug("{descriptor} No stored credentials for {key} found", descriptor, text);
                    return FSharpValueOption<BasicCredentials>.ValueNone;
                }
                logger.Debug("{descriptor} Found stored credentials for {key}", descriptor, text);
                // The username comes from the stored entry, so it can differ from the user
                // argument used to build the key.
                return FSharpValueOption<BasicCredentials>.NewValueSome(new BasicCredentials(credential.UserName, credential.Password));
            }

            /// <summary>
            /// Lists stored credentials whose target starts with the service prefix, keeping those
            /// CredentialFilter accepts for the given scheme, host and optional user and port.
            /// </summary>
            public IEnumerable<Credential> EnumerateCredentials(string scheme, string host, [OptionalArgument] FSharpOption<string> user, [OptionalArgument] FSharpOption<int> port)
            {
                try
                {
                    FSharpFunc<Credential, bool> func = new CredentialFilter(scheme, host, user, port);
                    // The trailing asterisk makes the Windows enumeration match every target that
                    // begins with the prefix.
                    var readOnlyList = Meziantou.Framework.Win32.CredentialManager.EnumerateCredentials("VallavanPrism" + "*");
                    return SeqModule.Filter(func, readOnlyList);
                }
                catch (Exception)
                {
                    // If the credential store cannot be read, an empty list is returned instead of
                    // raising the error.
                    return FSharpList<Credential>.Empty;
                }
            }

            /// <summary>
            /// Delay defers the work, so nothing runs until the returned async is started, and each
            /// start runs the lookup again.
            /// </summary>
            public FSharpAsync<FSharpOption<IAccount>> GetAccountFromNameAsync(string userName) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AccountLookupWorkflow(userName));

            public FSharpAsync<IEnumerable<IAccount>> EnumerateAccountsAsync([OptionalArgument] FSharpOption<string> tenantId) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AccountEnumerationWorkflow(this, tenantId));

            /// <summary>
            /// The device code callback and the storeCredentials flag go unchanged into the
            /// workflow. Its outcome comes back as the Success or Failure case rather than as a
            /// thrown exception.
            /// </summary>
            public FSharpAsync<EntraIdCredentialsResult> GetEntraIdCredentialsAsync(string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, bool storeCredentials) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EntraIdCredentialsWorkflow(this, accountId, tenant, deviceCodeCallback, storeCredentials));

            /// <summary>
            /// Also deferred, and runs the shared CredentialClearer instance each time it is
            /// started.
            /// </summary>
            public FSharpAsync<Unit> ClearEntraIdCredentialsAsync() => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(CredentialClearer.Instance);

            public void StoreIdentifier(string name, CredentialIdentifier identifier) => identityManager.StoreIdentifier(name, identifier);

            public FSharpOption<CredentialIdentifier> TryGetIdentifier(string name) => identityManager.TryGetIdentifier(name);

            public void RemoveIdentifier(string name) => identityManager.RemoveIdentifier(name);

            public void RemoveIdentifiers(FSharpList<string> identifiers) => identityManager.RemoveIdentifiers(identifiers);

            public void PruneIdentifiers(IEnumerable<string> activeIdentifiers) => identityManager.PruneIdentifiers(activeIdentifiers);

            public void PruneEntraIdentifiers() => identityManager.PruneEntraIdentifiers();

            public void ReloadIdentityStore() => identityManager.ReloadIdentityStore();

            /// <summary>
            /// Writes credentials under a key. When an entry already exists, its ApplicationName is
            /// used as the target so the existing entry is overwritten rather than a second one
            /// added.
            /// </summary>
            internal void storeBasicCredentials(string key, BasicCredentials credentials)
            {
                var credential = Meziantou.Framework.Win32.CredentialManager.ReadCredential(key);
                var text = credential is null ? key : credential.ApplicationName;
                logger.Information("{descriptor} Storing credentials for {key}", descriptor, text);
                // LocalMachine persistence keeps the entry in the Windows credential store across
                // logon sessions.
                Meziantou.Framework.Win32.CredentialManager.WriteCredential(text, credentials.UserName, credentials.Password, CredentialPersistence.LocalMachine);
            }
        }

        /// <summary>
        /// Function value that creates the MSAL public client application; one shared Instance is
        /// used because it holds no state.
        /// </summary>
        [Serializable]
        internal sealed class PublicClientAppFactory : FSharpFunc<Unit, Task<IPublicClientApplication>>
        {
            internal static readonly PublicClientAppFactory Instance = new PublicClientAppFactory();

            [DebuggerNonUserCode]
            internal PublicClientAppFactory()
            {
            }

            /// <summary>
            /// Starts the cache-initialising state machine. It runs inline when there is no
            /// synchronization context and the default scheduler is active; otherwise it is queued
            /// on the thread pool.
            /// </summary>
            public override Task<IPublicClientApplication> Invoke(Unit unitVar)
            {
                var stateMachine = default(CacheInitStateMachine);
                ref var reference = ref stateMachine;
                // Both checks must pass: with a UI or custom context, or a custom scheduler,
                // running inline could resume awaits on that context.
                if (SynchronizationContext.Current is null && object.ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
                {
                    return reference.Run();
                }
                stateMachine = reference;
                // Task.Run starts the state machine on a thread pool thread, where neither the
                // caller's context nor its scheduler applies.
                return Task.Run<IPublicClientApplication>(new PublicClientAppRunner(stateMachine).Invoke);
            }
        }
    }
}
