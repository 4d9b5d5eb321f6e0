/*
 * Models a service client's failures as five cases, each holding message text, and provides a
 * shared context that builds deferred HTTP and authentication operations. Each failure case passes
 * a fixed tag from 0 to 4 to the base constructor. Kind, Message and Equals switch on that tag and
 * then cast to the matching case, so a tag and its case class must stay paired. Context owns the
 * logger and credential manager. Its methods wrap closures in F# async Delay, so nothing runs
 * until the returned computation is started. For a message fetch, MessageFetchClosure logs and
 * binds the cancellation token, and ExceptionToMessageHandler turns timeout and connection
 * exceptions into failure responses.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Vallavan.FileSystem;
namespace Vallavan.Prism.BcService
{
  public static partial class BcServiceClient
  {
    public abstract partial class ServiceError : IEquatable<ServiceError>, IStructuralEquatable, IComparable<ServiceError>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Failure case with tag 0, holding one text payload. Kind and Message fall through to this
      /// case for any tag outside 1 to 4, so it acts as the default branch of every switch below.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (ConnectionErrorView))]
      [SpecialName]
      public class ConnectionError : ServiceError
      {
        /// <summary>
        /// Payload text, returned by Message and compared by Equals. It is read directly, not
        /// through Item, by the debugger view and by the tag switches.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// DynamicDependency keeps ServiceError's fields and properties from being trimmed away, so
        /// the debugger view and reflection still find them. The internal constructor means cases
        /// are created only inside this assembly.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        internal ConnectionError(string item) : base(0)
        {
          this.item = item;
        }

        /// <summary>
        /// CompilationMapping marks this as field 0 of union case 0, which F# pattern matching and
        /// reflection use to read the payload.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0, 0)]
        [DebuggerNonUserCode]
        public string Item {[DebuggerNonUserCode] get => item;}
      }

      /// <summary>
      /// Failure case with tag 1. Kind reports it as "Timeout", and Message returns its payload
      /// unchanged.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (TimeoutView))]
      [SpecialName]
      public class Timeout : ServiceError
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes tag 1 to the base constructor. Every switch on Tag must use 1 to cast back to
        /// Timeout, or the cast fails at run time.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        internal Timeout(string item) : base(1)
        {
          this.item = item;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1, 0)]
        [DebuggerNonUserCode]
        public string Item {[DebuggerNonUserCode] get => item;}
      }

      /// <summary>
      /// Failure case with tag 2. It is the only case with two payload fields: the HTTP status and
      /// a text phrase. Both fields take part in equality, and Kind includes the numeric status.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (HttpErrorView))]
      [SpecialName]
      public class HttpError : ServiceError
      {
        /// <summary>
        /// The status code stored as given. Kind casts it to int, so a status outside the enum's
        /// named values still formats as its number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly HttpStatusCode _status;

        /// <summary>
        /// Text payload that Message returns for this case, in the same role as item in the other
        /// cases.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _prase;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        internal HttpError(HttpStatusCode _status, string _prase) : base(2)
        {
          this._status = _status;
          this._prase = _prase;
        }

        /// <summary>
        /// Field 0 of case 2. The mapping index has to match the parameter order of the
        /// constructor.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2, 0)]
        [DebuggerNonUserCode]
        public HttpStatusCode status {[DebuggerNonUserCode] get => _status;}

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2, 1)]
        [DebuggerNonUserCode]
        public string prase {[DebuggerNonUserCode] get => _prase;}
      }

      /// <summary>
      /// Failure case with tag 3. Kind reports it as "NotFound" and does not include a status code.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (NotFoundView))]
      [SpecialName]
      public class NotFound : ServiceError
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        internal NotFound(string item) : base(3)
        {
          this.item = item;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3, 0)]
        [DebuggerNonUserCode]
        public string Item {[DebuggerNonUserCode] get => item;}
      }

      /// <summary>
      /// Failure case with tag 4. Kind reports it as "AuthenticationError".
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof (AuthenticationErrorView))]
      [SpecialName]
      public class AuthenticationError : ServiceError
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        internal AuthenticationError(string item) : base(4)
        {
          this.item = item;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4, 0)]
        [DebuggerNonUserCode]
        public string Item {[DebuggerNonUserCode] get => item;}
      }

      /// <summary>
      /// Debugger type proxy for ConnectionError, named in that case's DebuggerTypeProxy attribute.
      /// The debugger shows this view's public members instead of the raw fields, which are hidden
      /// with DebuggerBrowsable Never.
      /// </summary>
      [SpecialName]
      internal class ConnectionErrorView
      {
        /// <summary>
        /// The instance being shown. It is set once by the constructor, which the debugger calls.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServiceError.ConnectionError _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        public ConnectionErrorView(ServiceError.ConnectionError obj)
        {
          _obj = obj;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0, 0)]
        [DebuggerNonUserCode]
        public string Item => _obj.item;
      }

      [SpecialName]
      internal class TimeoutView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServiceError.Timeout _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        public TimeoutView(ServiceError.Timeout obj)
        {
          _obj = obj;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1, 0)]
        [DebuggerNonUserCode]
        public string Item => _obj.item;
      }

      /// <summary>
      /// Debugger proxy for HttpError. It exposes both payload fields by reading the case's
      /// internal fields directly.
      /// </summary>
      [SpecialName]
      internal class HttpErrorView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServiceError.HttpError _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        public HttpErrorView(ServiceError.HttpError obj)
        {
          _obj = obj;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2, 0)]
        [DebuggerNonUserCode]
        public HttpStatusCode status => _obj._status;

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2, 1)]
        [DebuggerNonUserCode]
        public string prase => _obj._prase;
      }

      [SpecialName]
      internal class NotFoundView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServiceError.NotFound _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        public NotFoundView(ServiceError.NotFound obj)
        {
          _obj = obj;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3, 0)]
        [DebuggerNonUserCode]
        public string Item => _obj.item;
      }

      [SpecialName]
      internal class AuthenticationErrorView
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ServiceError.AuthenticationError _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ServiceError))]
        [DebuggerNonUserCode]
        public AuthenticationErrorView(ServiceError.AuthenticationError obj)
        {
          _obj = obj;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4, 0)]
        [DebuggerNonUserCode]
        public string Item => _obj.item;
      }

      /// <summary>
      /// Comparer-based equality. Null or any object that is not a ServiceError returns false at
      /// once, without calling the comparer overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        return obj is ServiceError b && Equals(b, comp);
      }

      /// <summary>
      /// Short label for the failure. Only HttpError adds detail: the status is formatted with the
      /// invariant culture, so HttpStatusCode.NotFound (404) always gives "HttpError-404" whatever
      /// the current locale.
      /// </summary>
      public string Kind
      {
        get
        {
          switch (Tag)
          {
            case 1:
              return "Timeout";
            case 2:
              ServiceError.HttpError a = (ServiceError.HttpError) this;
              HttpStatusCode b = a._status;
              string e = "HttpError";
              string i = "-";
              // Casting the enum to int gives its numeric status, so the label shows 404 rather
              // than the enum member's name.
              int c = (int) b;
              return e + i + c.ToString(null, CultureInfo.InvariantCulture);
            case 3:
              return "NotFound";
            case 4:
              return "AuthenticationError";
          }

          // Reached for tag 0 and for any tag the switch does not list, so every such value is
          // labelled "ConnectionError".
          return "ConnectionError";
        }
      }

      /// <summary>
      /// Returns the text payload of whichever case this is. For HttpError that is the phrase, not
      /// the status. The value can be null if a null was stored.
      /// </summary>
      public string Message
      {
        get
        {
          string a;
          switch (Tag)
          {
            case 1:
              a = ((ServiceError.Timeout) this).item;
              break;
            case 2:
              a = ((ServiceError.HttpError) this)._prase;
              break;
            case 3:
              a = ((ServiceError.NotFound) this).item;
              break;
            case 4:
              a = ((ServiceError.AuthenticationError) this).item;
              break;
            default:
              // The default branch casts to ConnectionError. A tag outside 0 to 4 on another class
              // would throw InvalidCastException here.
              a = ((ServiceError.ConnectionError) this).item;
              break;
          }

          return a;
        }
      }

      /// <summary>
      /// Equality by case and payload. Tags are compared first, so two different cases with the
      /// same text are never equal. Within a case, strings are compared ordinally with
      /// string.Equals, which also treats two nulls as equal.
      /// </summary>
      public bool Equals(ServiceError obj)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          // Both casts below depend on this check. Once the tags match, obj must be the same case
          // class as this.
          if (a == b)
          {
            switch (Tag)
            {
              case 1:
                ServiceError.Timeout i = (ServiceError.Timeout) this;
                ServiceError.Timeout k = (ServiceError.Timeout) obj;
                return string.Equals(i.item, k.item);
              case 2:
                ServiceError.HttpError s = (ServiceError.HttpError) this;
                ServiceError.HttpError t = (ServiceError.HttpError) obj;
                // HttpError needs both fields to match. For example, 404 with "Not Found" is not
                // equal to 404 with "Missing", and it is not equal to 500 with "Not Found" either.
                if (s._status == t._status)
                {
                  return string.Equals(s._prase, t._prase);
                }

                return false;
              case 3:
                ServiceError.NotFound x = (ServiceError.NotFound) this;
                ServiceError.NotFound @as = (ServiceError.NotFound) obj;
                return string.Equals(x.item, @as.item);
              case 4:
                ServiceError.AuthenticationError by = (ServiceError.AuthenticationError) this;
                ServiceError.AuthenticationError ct = (ServiceError.AuthenticationError) obj;
                return string.Equals(by.item, ct.item);
            }

            ServiceError.ConnectionError c = (ServiceError.ConnectionError) this;
            ServiceError.ConnectionError e = (ServiceError.ConnectionError) obj;
            return string.Equals(c.item, e.item);
          }

          return false;
        }

        // A null argument is never equal, and returning false here keeps the tag read from running
        // on it.
        return false;
      }

      /// <summary>
      /// Sealed, so a case class cannot change how equality with an untyped object works. Any
      /// object that is not a ServiceError, including null, gives false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        return obj is ServiceError a && Equals(a);
      }
    }

    /// <summary>
    /// Shared dependencies for the operations below. Each public operation returns a cold async
    /// computation that captures this context.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public class Context
    {
      /// <summary>
      /// The logger and credential manager are given at construction. Every operation below assumes
      /// both are non-null when it runs.
      /// </summary>
      internal Serilog.ILogger logger;
      internal BcCredentialManager.CredentialManager credentialManager;
      public Context(Serilog.ILogger logger, BcCredentialManager.CredentialManager credentialManager)
      {
        this.logger = logger;
        this.credentialManager = credentialManager;
      }

      /// <summary>
      /// Delay defers building the fetch until the async is started, and the closure runs again
      /// each time it is started, so a second run performs a second request.
      /// </summary>
      internal FSharpAsync<MessageResponse> GetAsync(HttpClient client, Uri url)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<MessageResponse>
        (
          new MessageFetchClosure(this, client, url)
        );
      }

      internal FSharpAsync<StreamResponse> GetStreamAsync(HttpClient client, Uri url)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<StreamResponse>
        (
          new GetStreamWithCancellation(this, client, url)
        );
      }

      internal FSharpAsync<StringResponse> GetStringAsync(HttpClient client, Uri url)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<StringResponse>
        (
          new GetStringWithCancellation(this, client, url)
        );
      }

      /// <summary>
      /// Internal counterpart of TryAuthenticateAsync. It has the same result shape: either the
      /// credentials, or the endpoint paired with the ServiceError that occurred.
      /// </summary>
      internal FSharpAsync<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> CheckApiAccess(BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>
        (
          new ApiAccessChecker
          (
            this,
            serviceInfo,
            credentials
          )
        );
      }

      public FSharpAsync<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> TryAuthenticateAsync(BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>
        (
          new AuthenticateAndCheckAccess
          (
            this,
            serviceInfo,
            credentials
          )
        );
      }

      /// <summary>
      /// The device-code callback is passed through to the authentication closure unchanged.
      /// storeCredentials and accountId are captured in it when this method is called.
      /// </summary>
      public FSharpAsync<FSharpResult<BcCredentialManager.EntraIdCredentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> TryAuthenticateCloudAsync(BcServiceInfo.CloudServiceInfo serviceInfo, string accountId, bool storeCredentials, FSharpFunc<Microsoft.Identity.Client.DeviceCodeResult, Unit> deviceCodeCallback)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<BcCredentialManager.EntraIdCredentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>
        (
          new EntraIdAuthentication
          (
            this,
            serviceInfo,
            accountId,
            storeCredentials,
            deviceCodeCallback
          )
        );
      }

      /// <summary>
      /// progress is an F# optional argument. It is passed on as an FSharpOption, so None means no
      /// progress is reported.
      /// </summary>
      public FSharpAsync<FSharpList<ALExtension>> DownloadSymbolFiles(BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials, IFileProvider fileProvider, [OptionalArgument] FSharpOption<IProgress<DownloadProgress>> progress)
      {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpList<ALExtension>>
        (
          new LoadAlExtensions
          (
            this,
            serviceInfo,
            credentials,
            fileProvider,
            progress
          )
        );
      }

      public BcCredentialManager.CredentialManager CredentialManager => credentialManager;
      /// <summary>
      /// Builds a new HttpHandler and HttpClient on every call, and the caller owns and disposes
      /// them. The credentials case decides how requests authenticate, and any case other than
      /// Basic or EntraId falls back to the default credentials.
      /// </summary>
      internal HttpClient authorizedClient(BcServiceInfo.Credentials credentials)
      {
        BcServiceInfo.Credentials a = credentials;
        HttpClientHandler b;
        HttpClient i;
        if (a is BcServiceInfo.Credentials.BasicCredentials c)
        {
          BcCredentialManager.BasicCredentials e = c.item;
          b = new HttpClientHandler();
          b.UseDefaultCredentials = false;
          i = new HttpClient(b);
          // The header value is the Base64 of the ASCII bytes of "user:password". For example,
          // user "a" and password "b" give "a:b", which encodes to "YTpi". Characters outside
          // ASCII are encoded as '?', so they do not reach the server as typed.
          string k = Convert.ToBase64String(Encoding.ASCII.GetBytes(e.UserName + ":" + e.Password));
          i.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", k);
          return i;
        }

        if (a is BcServiceInfo.Credentials.EntraIdCredentials s)
        {
          BcCredentialManager.EntraIdCredentials t = s.item;
          b = new HttpClientHandler();
          b.UseDefaultCredentials = false;
          i = new HttpClient(b);
          // The access token is sent as held in the credentials. It is not refreshed here, so an
          // expired token gives whatever response the server returns for it.
          i.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", t.AccessToken);
          return i;
        }

        b = new HttpClientHandler();
        // Sends the current process identity's credentials with requests, for servers that use
        // integrated authentication.
        b.UseDefaultCredentials = true;
        return new HttpClient(b);
      }
    }

    [Serializable]
    internal sealed partial class MessageFetchClosure : FSharpFunc<Unit, FSharpAsync<MessageResponse>>
    {
      /// <summary>
      /// Captured state set when the closure is built. The same context, client and URL are used on
      /// every run of the delayed computation.
      /// </summary>
      public Context @this;
      public HttpClient client;
      public Uri url;
      public override FSharpAsync<MessageResponse> Invoke(Unit unitVar)
      {
        @this.logger.Debug<string, Uri>("{descriptor} Fetching {url}", descriptor, url);
        // Reads the cancellation token of the running async computation and hands it to the next
        // step. This lets the request be cancelled together with the computation that started it.
        FSharpAsync<CancellationToken> a = FSharpAsync.CancellationToken;
        return AsyncPrimitives.MakeAsync
        (
          new BindCancellationToken(@this, client, url, a)
        );
      }
    }

    [Serializable]
    internal sealed partial class ExceptionToMessageHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<MessageResponse>>>
    {
      public Context @this;
      public Uri url;
      /// <summary>
      /// Returning null means F# None: this handler does not handle the exception, and the caller's
      /// try-with rethrows it.
      /// </summary>
      public override FSharpOption<FSharpAsync<MessageResponse>> Invoke(Exception ex)
      {
        // A timed-out or unreachable request becomes a failure value; any other exception is
        // not handled here and propagates.
        switch (ex)
        {
          // This case is checked before connection errors. HttpClient throws TaskCanceledException
          // both when its timeout expires and when the token is cancelled, and both are reported
          // here as a timeout failure.
          case TaskCanceledException timeout:
            @this.logger.Warning<string, Uri>("{descriptor} Request timed out: {url}", descriptor, url);
            return FSharpOption<FSharpAsync<MessageResponse>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Return(MessageResponse.NewTimeoutFailure(timeout)));
          // HttpRequestException covers DNS, refused-connection and TLS failures. Its message is
          // logged, and the exception is wrapped as a connection failure rather than rethrown.
          case HttpRequestException connection:
            @this.logger.Warning<string, Uri, string>("{descriptor} Unable to connect to {url}: {message}", descriptor, url, connection.Message);
            return FSharpOption<FSharpAsync<MessageResponse>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Return(MessageResponse.NewConnectionFailure(connection)));
          default:
            return null;
        }
      }
    }
  }
}
