/*
 * Keeps a name-to-credential-identifier map in a file encrypted with Windows DPAPI for the current
 * user. It also builds the async steps that get Entra ID tokens and clear cached MSAL accounts.
 * LoadIdentityStore decrypts and deserializes the file, then turns each SerIdentifier into a
 * CredentialIdentifier through TryParseIdentifier. SaveIdentityStore goes the other way, writing
 * to a temporary file that is then moved over the cache file. Both log errors instead of throwing.
 * The nested FSharpFunc classes are async continuations joined with AsyncPrimitives.Bind, one for
 * device-code token acquisition and one for removing every account from the shared client.
 */
#pragma warning disable 57
namespace Vallavan.Prism.BcService
{
  using System;
  using System.Collections;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Text;
  using System.Text.Json;
  using System.Threading;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Microsoft.Identity.Client;
  using Serilog;
  using Vallavan.FileSystem;

  public static partial class BcCredentialManager
  {

    [CompilationMappingAttribute(SourceConstructFlags.Module)]
    public static partial class IdentitySerializer
    {
      [Serializable]
      [CompilationMappingAttribute(SourceConstructFlags.RecordType)]
      public sealed partial class SerIdentifier : IEquatable<SerIdentifier>, IStructuralEquatable, IComparable<SerIdentifier>, IComparable, IStructuralComparable
      {
        /// <summary>
        /// Type tag that TryParseIdentifier matches against "Basic", "Windows" or "EntraId"; any
        /// other tag makes the entry unreadable on load.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string IdentityType;

        /// <summary>
        /// Read-only view of IdentityType; the mapping attribute marks it as field 0 of the record.
        /// </summary>
        [CompilationMappingAttribute(SourceConstructFlags.Field, 0)]
        public string Type

        {
          [DebuggerNonUserCodeAttribute]
          get
          {
            return this.IdentityType;
          }
        }

        /// <summary>
        /// Value handed to NewBasic or NewEntraId on load; for a "Windows" tag it is read but
        /// dropped.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal string IdentityValue;

      }

      /// <summary>
      /// Chooses the union case by tag and returns null, which F# reads as None, for anything else.
      /// For example, ("EntraId", "abc") gives Some(EntraId "abc"), while ("Windows", "abc") gives
      /// Some(Windows) and drops "abc".
      /// </summary>
      public static FSharpOption<CredentialIdentifier> TryParseIdentifier(string credentialType, string value)
      {
        string credentialType2 = credentialType;
        // string.Equals with two strings is ordinal, so the tags must match exactly; "basic" or
        // "BASIC" falls through to None.
        if (string.Equals(credentialType2, "Basic"))
        {
          return FSharpOption<CredentialIdentifier>.Some(CredentialIdentifier.NewBasic(value));
        }
        else
        {
          if (string.Equals(credentialType2, "Windows"))
          {
            return FSharpOption<CredentialIdentifier>.Some(CredentialIdentifier.Windows);
          }
          else
          {
            if (string.Equals(credentialType2, "EntraId"))
            {
              return FSharpOption<CredentialIdentifier>.Some(CredentialIdentifier.NewEntraId(value));
            }
            else
            {
              // A None result makes LoadIdentityStore skip the entry instead of failing the whole
              // load.
              return null;
            }
          }
        }
      }

      /// <summary>
      /// The same camel-case options are used for both deserializing and serializing, so the
      /// property names written by save are the ones load expects.
      /// </summary>
      [CompilationMappingAttribute(SourceConstructFlags.Value)]
      internal static JsonSerializerOptions jsonSerializerOptions
      {
        get
        {
          return BcAuthentication.AuthConfig.CamelCaseJsonOptions;
        }
      }

      /// <summary>
      /// Forwards reads and writes to AuthConfig.DefaultJsonOptions, so assigning it changes the
      /// options held by that shared config.
      /// </summary>
      [CompilationMappingAttribute(SourceConstructFlags.Value)]
      internal static JsonSerializerOptions WritableJsonOptions
      {
        get
        {
          return BcAuthentication.AuthConfig.DefaultJsonOptions;
        }
        set
        {
          BcAuthentication.AuthConfig.DefaultJsonOptions = value;
        }
      }

      /// <summary>
      /// Returns an empty store when the cache file does not exist. Any exception is logged and
      /// swallowed, and whatever entries were added before the failure are still returned. Callers
      /// therefore always get a dictionary and never an exception from reading or decrypting.
      /// </summary>
      public static ConcurrentDictionary<string, CredentialIdentifier> LoadIdentityStore(IFileProvider provider, ILogger logger)
      {
        // Keys compare case-insensitively with the invariant culture, so "Alice" and "alice" name
        // the same entry.
        ConcurrentDictionary<string, CredentialIdentifier> identityStore = new ConcurrentDictionary<string, CredentialIdentifier>(StringComparer.InvariantCultureIgnoreCase);
        if (provider.Exists(FileName.FromFileName(IdentityCacheFileName)))
        {
          try
          {
            byte[] bytes = Typex_IFileProvider.ReadAllBytes(provider, FilePath.New(IdentityCacheFileName));
            // Unprotect with CurrentUser scope only succeeds for data protected under the same
            // Windows user, as SaveIdentityStore does. A file written by another account throws
            // here and ends in the catch.
            string bytesString = Encoding.UTF8.GetString(ProtectedData.Unprotect(bytes, null, DataProtectionScope.CurrentUser));
            IDictionary<string, SerIdentifier> deserialized = JsonSerializer.Deserialize<IDictionary<string, SerIdentifier>>(bytesString, jsonSerializerOptions);
            using (IEnumerator<KeyValuePair<string, SerIdentifier>> fsharpEnumerator = deserialized.AsEnumerable().GetEnumerator())
            {
              while (fsharpEnumerator.MoveNext())
              {
                KeyValuePair<string, SerIdentifier> kvp = fsharpEnumerator.Current;
                // If the tag is unknown, the entry is left out. With three stored entries where
                // one has tag "Token", the store gets two but the log below reports three.
                FSharpOption<CredentialIdentifier> maybeId = TryParseIdentifier(kvp.Value.IdentityType, kvp.Value.IdentityValue);
                if (maybeId == null)
                  continue;
                CredentialIdentifier id_1 = maybeId.Value;
                // The indexer overwrites, so stored keys that differ only by case collapse into
                // one entry and the later one in enumeration order wins.
                identityStore[kvp.Key] = id_1;
              }
              // The count comes from the deserialized dictionary, not from identityStore, so it
              // includes skipped entries.
              logger.Debug("{descriptor:l} identity store loaded with {entryCount} entries", "IdentitySerializer", deserialized.AsEnumerable().Count());
            }
          }
          catch (Exception ex)
          {
            // Decryption, JSON and file errors all end here; the caller cannot tell a failed load
            // from a missing file except by the log.
            logger.Error(ex, "{descriptor:l} Error loading identity store", "IdentitySerializer");
          }

        }
        return identityStore;
      }

      /// <summary>
      /// Turns each entry into a SerIdentifier through EntryToTupleMapper. It then serializes the
      /// result, encrypts it for the current user and writes it to a temporary file before moving
      /// that file onto the cache name. Failures are logged, not thrown.
      /// </summary>
      public static void SaveIdentityStore(ConcurrentDictionary<string, CredentialIdentifier> identityStore, IFileProvider provider, ILogger logger)
      {
        // Enumerating a ConcurrentDictionary does not lock out concurrent writers, so entries
        // added or removed during the save may or may not appear in the copy.
        IDictionary<string, SerIdentifier> toSerialize = new Dictionary<string, SerIdentifier>(ExtraTopLevelOperators.CreateDictionary<string, SerIdentifier>(SeqModule.Map<KeyValuePair<string, CredentialIdentifier>, Tuple<string, SerIdentifier>>(EntryToTupleMapper.Instance, identityStore)));
        string str;
        try
        {
          // The temporary name is the cache name plus "." plus a random file name. A write that
          // fails partway therefore leaves the existing cache file untouched.
          FilePath cacheFN = FilePath.New(string.Concat(IdentityCacheFileName, ".", Path.GetRandomFileName()));
          str = JsonSerializer.Serialize<IDictionary<string, SerIdentifier>>(toSerialize, jsonSerializerOptions);
          byte[] toWrite = ProtectedData.Protect(Encoding.UTF8.GetBytes(str), null, DataProtectionScope.CurrentUser);
          Typex_IFileProvider.WriteAllBytes(provider, cacheFN, toWrite);
          // The cache file is replaced only after the whole encrypted payload has been written to
          // the temporary file.
          provider.Move(FileName.FromFileName(cacheFN.Name), FilePath.New(IdentityCacheFileName));
          logger.Debug("{descriptor:l} identity store saved with {entryCount} entries", "IdentitySerializer", toSerialize.AsEnumerable().Count());
        }
        catch (Exception ex)
        {
          // A failure before the move leaves the previous cache file as it was, so the next load
          // sees the old contents.
          logger.Error(ex, "{descriptor:l} Error saving identity store", "IdentitySerializer");
        }
      }
    }
    /// <summary>
    /// Runs computation1 to completion, then runs the async produced by part2 and completes with
    /// its credentials result. The unit result of computation1 is discarded.
    /// </summary>
    [Serializable]
    internal sealed class ChainedAcquireCredentials : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;

      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<EntraIdCredentialsResult>> part2;

      [DebuggerNonUserCodeAttribute]
      internal ChainedAcquireCredentials(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<EntraIdCredentialsResult>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
      {
        return AsyncPrimitives.Bind<EntraIdCredentialsResult, Unit>(ctxt, this.computation1, this.part2);
      }
    }

    /// <summary>
    /// Continuation that starts the device-code token request only when it is invoked. The request
    /// goes through a builder the caller has already configured, and the stored cancellation token
    /// is passed to ExecuteAsync.
    /// </summary>
    [Serializable]
    internal sealed class DeviceCodeAcquisition2 : FSharpFunc<Unit, FSharpAsync<EntraIdCredentialsResult>>
    {
      public CredentialManager Manager;

      public CancellationToken cancellationToken;

      public AcquireTokenWithDeviceCodeParameterBuilder atBuilder;

      [DebuggerNonUserCodeAttribute]
      internal DeviceCodeAcquisition2(CredentialManager manager, CancellationToken cancellationToken, AcquireTokenWithDeviceCodeParameterBuilder atBuilder)
      {
        this.Manager = manager;
        this.cancellationToken = cancellationToken;
        this.atBuilder = atBuilder;
      }

      public override FSharpAsync<EntraIdCredentialsResult> Invoke(Unit unitVar)
      {
        // ExecuteAsync runs at this point, so the request begins when this continuation runs, not
        // when the object is built.
        FSharpAsync<AuthenticationResult> authFSharpAsync = FSharpAsync.AwaitTask<AuthenticationResult>(this.atBuilder.ExecuteAsync(this.cancellationToken));
        return AsyncPrimitives.MakeAsync<EntraIdCredentialsResult>(new BcCredentialManager.AwaitAuthenticationResult(Manager, authFSharpAsync));
      }
    }

    /// <summary>
    /// Turns a completed AuthenticationResult into an EntraIdCredentialsResult through the manager
    /// and returns it as a finished async.
    /// </summary>
    [Serializable]
    internal sealed class AuthResultToCredentials : FSharpFunc<AuthenticationResult, FSharpAsync<EntraIdCredentialsResult>>
    {
      public CredentialManager Manager;

      [DebuggerNonUserCodeAttribute]
      internal AuthResultToCredentials(CredentialManager manager)
      {
        this.Manager = manager;
      }

      public override FSharpAsync<EntraIdCredentialsResult> Invoke(AuthenticationResult authResult)
      {
        // The first tuple item is passed as cacheName and the second as clientId to
        // BuildEntraIdCredentialsResult.
        var t = BcCredentialManager.AccountIdAndUserName(authResult);
        string clientId = t.Item2;
        string cacheName = t.Item1;
        EntraIdCredentialsResult result = BcCredentialManager.BuildEntraIdCredentialsResult(Manager, cacheName, clientId, authResult);
        return AsyncPrimitives.MakeAsync<EntraIdCredentialsResult>(new BcCredentialManager.ReturnCredentials(result));
      }
    }

    /// <summary>
    /// Binds the awaited authentication task to AuthResultToCredentials, so credentials are built
    /// only after the token call succeeds; a failed task skips that step.
    /// </summary>
    [Serializable]
    internal sealed class AwaitAuthenticationResult : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
    {
      public CredentialManager Manager;

      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<AuthenticationResult> computation;

      [DebuggerNonUserCodeAttribute]
      internal AwaitAuthenticationResult(BcCredentialManager.CredentialManager manager, FSharpAsync<AuthenticationResult> computation)
      {
        this.Manager = manager;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
      {
        return AsyncPrimitives.Bind<EntraIdCredentialsResult, AuthenticationResult>(ctxt, this.computation, new BcCredentialManager.AuthResultToCredentials(this.Manager));
      }
    }

    /// <summary>
    /// Completes the async activation at once with the stored result; no further work runs after
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCredentials : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public EntraIdCredentialsResult value;

      [DebuggerNonUserCodeAttribute]
      internal ReturnCredentials(EntraIdCredentialsResult value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
      {
        return AsyncActivation<EntraIdCredentialsResult>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Behaves the same as ReturnCredentials, completing at once with the stored value.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCredentialsSecond : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public EntraIdCredentialsResult value;

      [DebuggerNonUserCodeAttribute]
      internal ReturnCredentialsSecond(EntraIdCredentialsResult value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
      {
        return AsyncActivation<EntraIdCredentialsResult>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Behaves the same as ReturnCredentials, completing at once with the stored value.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCredentialsThird : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public EntraIdCredentialsResult value;

      [DebuggerNonUserCodeAttribute]
      internal ReturnCredentialsThird(EntraIdCredentialsResult value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
      {
        return AsyncActivation<EntraIdCredentialsResult>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Stateless, so the single shared Instance is used. Given the client, it lists its cached
    /// accounts and hands them to FetchAndRemoveAccounts.
    /// </summary>
    [Serializable]
    internal sealed class GetAccountsFromClient : FSharpFunc<IPublicClientApplication, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCodeAttribute]
      internal GetAccountsFromClient()
      {
      }

      public override FSharpAsync<Unit> Invoke(IPublicClientApplication idClient)
      {
        FSharpAsync<IEnumerable<IAccount>> accountsFSharpAsync = IcedTasks.AsyncEx.AwaitTask<IEnumerable<IAccount>>(idClient.GetAccountsAsync());
        return AsyncPrimitives.MakeAsync<Unit>(new BcCredentialManager.FetchAndRemoveAccounts(idClient, accountsFSharpAsync));
      }

      internal static readonly GetAccountsFromClient Instance = new GetAccountsFromClient();
    }
    /// <summary>
    /// Loop body for RemoveAllAccounts: removes one account from the client and completes with unit
    /// once RemoveAsync finishes.
    /// </summary>
    [Serializable]
    internal sealed class RemoveEachAccount : FSharpFunc<IAccount, FSharpAsync<Unit>>
    {
      public IPublicClientApplication idClient;

      [DebuggerNonUserCodeAttribute]
      internal RemoveEachAccount(IPublicClientApplication idClient)
      {
        this.idClient = idClient;
      }

      public override FSharpAsync<Unit> Invoke(IAccount a)
      {
        FSharpAsync<Unit> removeAccountFSharpAsync = IcedTasks.AsyncEx.AwaitTask(this.idClient.RemoveAsync(a));
        return AsyncPrimitives.MakeAsync<Unit>(new BcCredentialManager.ClearAccountsThen(removeAccountFSharpAsync));
      }
    }

    /// <summary>
    /// The async For awaits each removal before starting the next, so accounts are removed one at a
    /// time. An empty account list completes at once.
    /// </summary>
    [Serializable]
    internal sealed class RemoveAllAccounts : FSharpFunc<IEnumerable<IAccount>, FSharpAsync<Unit>>
    {
      public IPublicClientApplication idClient;

      [DebuggerNonUserCodeAttribute]
      internal RemoveAllAccounts(IPublicClientApplication idClient)
      {
        this.idClient = idClient;
      }

      public override FSharpAsync<Unit> Invoke(IEnumerable<IAccount> accounts)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.For<IAccount>(accounts, new BcCredentialManager.RemoveEachAccount(this.idClient));
      }
    }

    /// <summary>
    /// Waits for the account list, then passes it to RemoveAllAccounts for the same client.
    /// </summary>
    [Serializable]
    internal sealed class FetchAndRemoveAccounts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public IPublicClientApplication idClient;

      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<IEnumerable<IAccount>> computation;

      [DebuggerNonUserCodeAttribute]
      internal FetchAndRemoveAccounts(IPublicClientApplication idClient, FSharpAsync<IEnumerable<IAccount>> computation)
      {
        this.idClient = idClient;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, IEnumerable<IAccount>>(ctxt, this.computation, new BcCredentialManager.RemoveAllAccounts(this.idClient));
      }
    }

    /// <summary>
    /// Waits for the client task and then continues with GetAccountsFromClient.Instance.
    /// </summary>
    [Serializable]
    internal sealed class ClearAccountsForClient : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<IPublicClientApplication> computation;

      [DebuggerNonUserCodeAttribute]
      internal ClearAccountsForClient(FSharpAsync<IPublicClientApplication> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, IPublicClientApplication>(ctxt, this.computation, BcCredentialManager.GetAccountsFromClient.Instance);
      }
    }

    /// <summary>
    /// Entry point of the clearing chain. It waits for the task held in persistentIdClient.Value
    /// and then removes every account that client returns. Because that client is shared, the
    /// removal affects every caller that uses it.
    /// </summary>
    [Serializable]
    internal sealed class CredentialClearer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCodeAttribute]
      internal CredentialClearer()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        FSharpAsync<IPublicClientApplication> getIdClientFSharpAsync = IcedTasks.AsyncEx.AwaitTask<IPublicClientApplication>(BcCredentialManager.persistentIdClient.Value);
        return AsyncPrimitives.MakeAsync<Unit>(new BcCredentialManager.ClearAccountsForClient(getIdClientFSharpAsync));
      }

      internal static readonly CredentialClearer Instance = new CredentialClearer();
    }

    /// <summary>
    /// Completes a unit async at once; F# represents the unit value as null, hence the null passed
    /// to Success.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerNonUserCodeAttribute]
      internal CompletedUnit()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly CompletedUnit Instance = new CompletedUnit();
    }

    /// <summary>
    /// Ignores its unit argument and returns the completed unit async, ending a bind chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCodeAttribute]
      internal UnitContinuation()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg21)
      {
        return AsyncPrimitives.MakeAsync<Unit>(CompletedUnit.Instance);
      }

      internal static readonly UnitContinuation Instance = new UnitContinuation();
    }

    /// <summary>
    /// Waits for one account removal and then finishes through UnitContinuation, giving the For
    /// loop a plain unit result for each account.
    /// </summary>
    [Serializable]
    internal sealed class ClearAccountsThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerNonUserCodeAttribute]
      internal ClearAccountsThen(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, UnitContinuation.Instance);
      }
    }

  }
}
#pragma warning restore 57
