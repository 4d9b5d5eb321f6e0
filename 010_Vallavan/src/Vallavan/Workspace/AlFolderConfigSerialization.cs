/*
 * Maps the per-folder config file between its JSON form and the in-memory service model.
 * SerAlFolderConfig, SerServiceInfo and SerEndPointInfo hold every value as an F# option, where
 * None is null at runtime. Their Create methods turn model values into this form and leave out
 * values that match defaults. ToServiceInfo and ToEndPointInfo go the other way and fill in
 * defaults for anything missing. JsonAlFolderConfigConverter, registered once in
 * serializerOptions, reads and writes the option-typed fields as plain JSON values instead of
 * nested objects.
 */
using System;
using System.Collections;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using AuthType = Vallavan.Prism.BcService.BcCredentialManager.AuthType;
using BasicCredentials = Vallavan.Prism.BcService.BcCredentialManager.BasicCredentials;
using CredentialIdentifier = Vallavan.Prism.BcService.BcCredentialManager.CredentialIdentifier;
using CosmoAlpacaServiceInfo = Vallavan.Prism.BcService.BcServiceInfo.CosmoAlpacaServiceInfo;
using Credentials = Vallavan.Prism.BcService.BcServiceInfo.Credentials;
using EndPointInfo = Vallavan.Prism.BcService.BcServiceInfo.EndPointInfo;
using OnPremServiceInfo = Vallavan.Prism.BcService.BcServiceInfo.OnPremServiceInfo;
using ServiceEndPoint = Vallavan.Prism.BcService.BcServiceInfo.ServiceEndPoint;
using ServiceInfo = Vallavan.Prism.BcService.BcServiceInfo.ServiceInfo;

namespace Vallavan.Workspace
{
    public static class AlFolderConfigSerialization
    {
        public const string AlFolderConfigPath = ".prism-al";
        public const string AlFolderConfigFileName = "config.json";

        /// <summary>
        /// Matches without regard to case by lowercasing both the input and the ToString name of
        /// each case. Anything that is neither Basic nor EntraId, including an empty string, falls
        /// back to Windows; "ENTRAID" becomes "entraid" and matches EntraId. A null value throws at
        /// ToLower.
        /// </summary>
        public static AuthType ParseAuthType(string value)
        {
            string lowered = value.ToLower();
            if (string.Equals(lowered, AuthType.Basic.ToString().ToLower()))
                return AuthType.Basic;
            if (string.Equals(lowered, AuthType.EntraId.ToString().ToLower()))
                return AuthType.EntraId;
            return AuthType.Windows;
        }

        /// <summary>
        /// Joins the two constants with '/', giving the relative path .prism-al/config.json.
        /// </summary>
        internal static FileSystem.FileName configPath { get; } =
            FileSystem.FileName.NewFile(FileSystem.FilePath.New($"{AlFolderConfigPath}/{AlFolderConfigFileName}"));

        /// <summary>
        /// Built once when the class is initialised and shared afterwards; the registered converter
        /// is what makes the option-typed fields below serialise as bare values.
        /// </summary>
        internal static JsonSerializerOptions serializerOptions { get; } = CreateSerializerOptions();

        private static JsonSerializerOptions CreateSerializerOptions()
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonAlFolderConfigConverter());
            return options;
        }

        /// <summary>
        /// Turns a stored endpoint back into the model form. A None option gives a disabled
        /// endpoint with no port. Otherwise a missing port becomes 0 and a missing SSL flag becomes
        /// false, and both are passed to DefaultOf as Some values.
        /// </summary>
        internal static EndPointInfo ToEndPointInfo(FSharpOption<SerEndPointInfo> serviceData, ushort servicePort)
        {
            // F# None is represented as null, so this null check is the None test.
            if (serviceData == null)
                return new EndPointInfo(false, FSharpValueOption<ushort>.ValueNone);

            SerEndPointInfo data = serviceData.Value;
            // For example, {"Port": 7048} gives 7048, while an omitted or null Port gives 0.
            ushort port = data.port != null ? data.port.Value : (ushort)0;
            bool useSsl = data.sslEnabled != null && data.sslEnabled.Value;
            return EndPointInfo.DefaultOf(
                ServiceEndPoint.Application,
                FSharpOption<ushort>.Some(port),
                FSharpOption<bool>.Some(useSsl));
        }

        /// <summary>
        /// Rebuilds a ServiceInfo from its stored form. A missing URL becomes an empty string and a
        /// missing type becomes "OnPrem". TryParse gets true only when the type is exactly
        /// "CosmoAlpaca", with case counted.
        /// </summary>
        internal static ServiceInfo ToServiceInfo(SerServiceInfo serServiceInfo)
        {
            string url = serServiceInfo.serviceUrl != null ? serServiceInfo.serviceUrl.Value : "";
            string type = serServiceInfo.serviceType != null ? serServiceInfo.serviceType.Value : "OnPrem";

            var parsed = ServiceInfo.TryParse(url, string.Equals(type, "CosmoAlpaca"));
            var fallback = new Tuple<ServiceInfo, Credentials>(
                ServiceInfo.NewOnPrem(OnPremServiceInfo.Default),
                Credentials.NewBasicCredentials(new BasicCredentials("", "")));
            // When parsing fails, a default OnPrem value is used. Only Item1 of the tuple is kept,
            // so the fallback credentials are never read.
            ServiceInfo serviceInfo = (parsed.IsSome ? parsed.Item : fallback).Item1;

            // A Cloud value is rebuilt from its parsed content unchanged.
            if (serviceInfo is ServiceInfo.Cloud cloud)
                return ServiceInfo.NewCloud(cloud.Item);

            // For CosmoAlpaca, host, container and tenant are kept, and the credential identifier
            // is replaced with Basic("").
            if (serviceInfo is ServiceInfo.CosmoAlpaca cosmo)
            {
                CosmoAlpacaServiceInfo cosmoInfo = cosmo.Item;
                return ServiceInfo.NewCosmoAlpaca(
                    new CosmoAlpacaServiceInfo(cosmoInfo.HostName, cosmoInfo.Container, cosmoInfo.Tenant, CredentialIdentifier.NewBasic("")));
            }

            // Cloud and CosmoAlpaca have returned above, so the remaining value is cast to OnPrem.
            OnPremServiceInfo onprem = ((ServiceInfo.OnPrem)serviceInfo).Item;
            FSharpOption<AuthType> authentication = serServiceInfo.authentication;
            // Only Basic survives from the stored setting; a missing value, EntraId or Windows all
            // become Windows. For example, "EntraId" read through ParseAuthType becomes Windows
            // here.
            AuthType authType = authentication != null && authentication.Value.IsBasic
                ? AuthType.Basic
                : AuthType.Windows;

            // Host, instance, tenant and application service come from the parsed URL, and the
            // credential identifier is always Windows. The two endpoints come from the stored
            // OData and developer entries, with 7048 and 7049 passed as their service ports.
            return ServiceInfo.NewOnPrem(new OnPremServiceInfo(
                onprem.HostName,
                onprem.Instance,
                onprem.Tenant,
                CredentialIdentifier.Windows,
                authType,
                onprem.ApplicationService,
                ToEndPointInfo(serServiceInfo.odataServices, 7048),
                ToEndPointInfo(serServiceInfo.developerServices, 7049)));
        }

        /// <summary>
        /// Stored form of one endpoint. Both fields are optional so that default values can be left
        /// out of the file. The constructor parameter names match the property names when case is
        /// ignored, which lets System.Text.Json bind them when reading; with default options the
        /// JSON properties are named SslEnabled and Port.
        /// </summary>
        [Serializable]
        public sealed class SerEndPointInfo : IEquatable<SerEndPointInfo>, IStructuralEquatable, IComparable<SerEndPointInfo>, IComparable, IStructuralComparable
        {
            internal FSharpOption<bool> sslEnabled;
            internal FSharpOption<ushort> port;

            public FSharpOption<bool> SslEnabled => sslEnabled;
            public FSharpOption<ushort> Port => port;

            public SerEndPointInfo(FSharpOption<bool> sslEnabled, FSharpOption<ushort> port)
            {
                this.sslEnabled = sslEnabled;
                this.port = port;
            }

            public override string ToString() =>
                $"SerEndPointInfo {{ SslEnabled = {this.SslEnabled}, Port = {this.Port} }}";

            public int CompareTo(SerEndPointInfo obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((SerEndPointInfo)obj);

            /// <summary>
            /// A null other sorts as smaller, so this returns 1. Fields are compared in declaration
            /// order, SSL flag first and port second, and the first non-zero result wins. A
            /// non-SerEndPointInfo argument throws InvalidCastException at the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (SerEndPointInfo)obj;
                if (other == null)
                    return 1;
                int c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, sslEnabled, other.sslEnabled);
                if (c != 0)
                    return c;
                return HashCompare.GenericComparisonWithComparerIntrinsic(comp, port, other.port);
            }

            /// <summary>
            /// Folds the field hashes in reverse declaration order, starting from 0. Each step
            /// computes hash = -1640531527 + fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2),
            /// wrapping on overflow. Reordering the steps changes every hash value, though equality
            /// stays the same.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, port) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, sslEnabled) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Returns false for null. Otherwise both fields are compared with the supplied
            /// comparer, so the result matches GetHashCode(comp) for the same comparer.
            /// </summary>
            public bool Equals(SerEndPointInfo obj, IEqualityComparer comp) =>
                obj != null
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, sslEnabled, obj.sslEnabled)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, port, obj.port);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is SerEndPointInfo other && Equals(other, comp);

            /// <summary>
            /// Uses F# default structural equality on both fields. This is the equality used by the
            /// override and by hash-based collections.
            /// </summary>
            public bool Equals(SerEndPointInfo obj) =>
                obj != null
                && HashCompare.GenericEqualityERIntrinsic(sslEnabled, obj.sslEnabled)
                && HashCompare.GenericEqualityERIntrinsic(port, obj.port);

            public override bool Equals(object obj) =>
                obj is SerEndPointInfo other && Equals(other);

            /// <summary>
            /// SSL is stored only when true, so false is left as None. A port is stored only when
            /// present and non-zero. For example, UseSsl false with Port Some 0 gives
            /// SerEndPointInfo(null, null).
            /// </summary>
            public static SerEndPointInfo Create(EndPointInfo portInfo)
            {
                FSharpOption<bool> sslEnabled = portInfo.UseSsl ? FSharpOption<bool>.Some(true) : null;
                FSharpOption<ushort> port = portInfo.Port.IsSome ? FSharpOption<ushort>.Some(portInfo.Port.Item) : null;
                FSharpOption<ushort> portOrNone = port != null && port.Value != 0 ? port : null;
                return new SerEndPointInfo(sslEnabled, portOrNone);
            }

            /// <summary>
            /// Returns None when the endpoint equals DefaultOf for this endpoint kind with no
            /// overrides, so default endpoints are left out of the file. The comparison builds an
            /// explicit value with port 0 when missing and the current SSL flag, then checks it
            /// against the default.
            /// </summary>
            public static FSharpOption<SerEndPointInfo> CreateOf(ServiceEndPoint serviceEndPoint, EndPointInfo endPointInfo)
            {
                ushort port = endPointInfo.Port.IsSome ? endPointInfo.Port.Item : (ushort)0;
                EndPointInfo info1 = EndPointInfo.DefaultOf(serviceEndPoint, FSharpOption<ushort>.Some(port), FSharpOption<bool>.Some(endPointInfo.UseSsl));
                EndPointInfo info2 = EndPointInfo.DefaultOf(serviceEndPoint, null, null);
                if (info1.Equals(info2, LanguagePrimitives.GenericEqualityComparer))
                    return null;
                return FSharpOption<SerEndPointInfo>.Some(Create(endPointInfo));
            }
        }

        /// <summary>
        /// Stored form of the service connection. Type and URL are strings, authentication is
        /// optional, and the two endpoint entries are optional records. As with SerEndPointInfo,
        /// the constructor parameter names match the properties when case is ignored, so the
        /// serializer can bind them.
        /// </summary>
        [Serializable]
        public sealed class SerServiceInfo : IEquatable<SerServiceInfo>, IStructuralEquatable, IComparable<SerServiceInfo>, IComparable, IStructuralComparable
        {
            internal FSharpOption<string> serviceType;
            internal FSharpOption<string> serviceUrl;
            internal FSharpOption<AuthType> authentication;
            internal FSharpOption<SerEndPointInfo> odataServices;
            internal FSharpOption<SerEndPointInfo> developerServices;

            public FSharpOption<string> Type => serviceType;
            public FSharpOption<string> Url => serviceUrl;
            public FSharpOption<AuthType> Authentication => authentication;
            public FSharpOption<SerEndPointInfo> ODataServices => odataServices;
            public FSharpOption<SerEndPointInfo> DeveloperServices => developerServices;

            public SerServiceInfo(
                FSharpOption<string> type,
                FSharpOption<string> url,
                FSharpOption<AuthType> authentication,
                FSharpOption<SerEndPointInfo> oDataServices,
                FSharpOption<SerEndPointInfo> developerServices)
            {
                serviceType = type;
                serviceUrl = url;
                this.authentication = authentication;
                odataServices = oDataServices;
                this.developerServices = developerServices;
            }

            public override string ToString() =>
                $"SerServiceInfo {{ Type = {this.Type}, Url = {this.Url}, Authentication = {this.Authentication}, ODataServices = {this.ODataServices}, DeveloperServices = {this.DeveloperServices} }}";

            public int CompareTo(SerServiceInfo obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((SerServiceInfo)obj);

            /// <summary>
            /// Null sorts as smaller. Otherwise the fields are compared in the order type, URL,
            /// authentication, OData, developer, and the first difference decides.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (SerServiceInfo)obj;
                if (other == null)
                    return 1;
                int c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, serviceType, other.serviceType);
                if (c != 0)
                    return c;
                c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, serviceUrl, other.serviceUrl);
                if (c != 0)
                    return c;
                c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, authentication, other.authentication);
                if (c != 0)
                    return c;
                c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, odataServices, other.odataServices);
                if (c != 0)
                    return c;
                return HashCompare.GenericComparisonWithComparerIntrinsic(comp, developerServices, other.developerServices);
            }

            /// <summary>
            /// Uses the same folding formula as SerEndPointInfo, applied from developerServices
            /// back to serviceType.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, developerServices) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, odataServices) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, authentication) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, serviceUrl) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, serviceType) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// False for null; otherwise all five fields must be equal under the supplied comparer.
            /// </summary>
            public bool Equals(SerServiceInfo obj, IEqualityComparer comp) =>
                obj != null
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, serviceType, obj.serviceType)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, serviceUrl, obj.serviceUrl)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, authentication, obj.authentication)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, odataServices, obj.odataServices)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, developerServices, obj.developerServices);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is SerServiceInfo other && Equals(other, comp);

            /// <summary>
            /// Every case stores its service type and the absolute application URL. Only OnPrem
            /// also stores the auth type and the two endpoints, each of which becomes None when it
            /// equals its default. Other cases leave those three fields None.
            /// </summary>
            public static SerServiceInfo Create(ServiceInfo serviceInfo)
            {
                var subject = new SerServiceInfo(
                    FSharpOption<string>.Some(serviceInfo.ServiceType),
                    FSharpOption<string>.Some(serviceInfo.ApplicationUrl.AbsoluteUri),
                    null,
                    null,
                    null);

                if (serviceInfo is ServiceInfo.OnPrem onPremCase)
                {
                    OnPremServiceInfo onprem = onPremCase.Item;
                    return new SerServiceInfo(
                        subject.serviceType,
                        subject.serviceUrl,
                        FSharpOption<AuthType>.Some(serviceInfo.AuthType),
                        SerEndPointInfo.CreateOf(ServiceEndPoint.ODataServices, onprem.ODataServices),
                        SerEndPointInfo.CreateOf(ServiceEndPoint.DevServices, onprem.DeveloperServices));
                }
                return subject;
            }

            /// <summary>
            /// F# default structural equality over all five fields, in declaration order.
            /// </summary>
            public bool Equals(SerServiceInfo obj) =>
                obj != null
                && HashCompare.GenericEqualityERIntrinsic(serviceType, obj.serviceType)
                && HashCompare.GenericEqualityERIntrinsic(serviceUrl, obj.serviceUrl)
                && HashCompare.GenericEqualityERIntrinsic(authentication, obj.authentication)
                && HashCompare.GenericEqualityERIntrinsic(odataServices, obj.odataServices)
                && HashCompare.GenericEqualityERIntrinsic(developerServices, obj.developerServices);

            public override bool Equals(object obj) =>
                obj is SerServiceInfo other && Equals(other);
        }

        /// <summary>
        /// Root object of config.json. Both the download method and the service entry are optional,
        /// so an empty or partial file still deserialises.
        /// </summary>
        [Serializable]
        public sealed class SerAlFolderConfig : IEquatable<SerAlFolderConfig>, IStructuralEquatable, IComparable<SerAlFolderConfig>, IComparable, IStructuralComparable
        {
            internal FSharpOption<DownloadMethod> downloadMethod;
            internal FSharpOption<SerServiceInfo> serviceInfo;

            public FSharpOption<DownloadMethod> DownloadMethod => downloadMethod;
            public FSharpOption<SerServiceInfo> ServiceInfo => serviceInfo;

            public SerAlFolderConfig(FSharpOption<DownloadMethod> downloadMethod, FSharpOption<SerServiceInfo> serviceInfo)
            {
                this.downloadMethod = downloadMethod;
                this.serviceInfo = serviceInfo;
            }

            public override string ToString() =>
                $"SerAlFolderConfig {{ DownloadMethod = {this.DownloadMethod}, ServiceInfo = {this.ServiceInfo} }}";

            public int CompareTo(SerAlFolderConfig obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

            public int CompareTo(object obj) => CompareTo((SerAlFolderConfig)obj);

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (SerAlFolderConfig)obj;
                if (other == null)
                    return 1;
                int c = HashCompare.GenericComparisonWithComparerIntrinsic(comp, downloadMethod, other.downloadMethod);
                if (c != 0)
                    return c;
                return HashCompare.GenericComparisonWithComparerIntrinsic(comp, serviceInfo, other.serviceInfo);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, serviceInfo) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, downloadMethod) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(SerAlFolderConfig obj, IEqualityComparer comp) =>
                obj != null
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, downloadMethod, obj.downloadMethod)
                && HashCompare.GenericEqualityWithComparerIntrinsic(comp, serviceInfo, obj.serviceInfo);

            public bool Equals(object obj, IEqualityComparer comp) =>
                obj is SerAlFolderConfig other && Equals(other, comp);

            /// <summary>
            /// Returns a new instance on each access, with both parts None.
            /// </summary>
            public static SerAlFolderConfig Default => new SerAlFolderConfig(null, null);

            public bool Equals(SerAlFolderConfig obj) =>
                obj != null
                && HashCompare.GenericEqualityERIntrinsic(downloadMethod, obj.downloadMethod)
                && HashCompare.GenericEqualityERIntrinsic(serviceInfo, obj.serviceInfo);

            public override bool Equals(object obj) =>
                obj is SerAlFolderConfig other && Equals(other);
        }

        /// <summary>
        /// Takes part only for the four option types listed in CanConvert. Because it is registered
        /// in serializerOptions, the serializer sends every property of those types through it.
        /// </summary>
        [Serializable]
        public class JsonAlFolderConfigConverter : JsonConverter<object>
        {
            public override bool CanConvert(Type typeToConvert) =>
                typeToConvert == typeof(FSharpOption<bool>)
                || typeToConvert == typeof(FSharpOption<ushort>)
                || typeToConvert == typeof(FSharpOption<DownloadMethod>)
                || typeToConvert == typeof(FSharpOption<AuthType>);

            public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
            {
                switch (value)
                {
                    // Some(false) is written as null, which matches SerEndPointInfo.Create storing
                    // the flag only when true.
                    case FSharpOption<bool> flag:
                        if (flag.Value)
                            writer.WriteBooleanValue(true);
                        else
                            writer.WriteNullValue();
                        break;
                    case FSharpOption<ushort> number:
                        writer.WriteNumberValue(number.Value);
                        break;
                    case FSharpOption<DownloadMethod> method:
                        // The download method is written with ToString and read back with
                        // DownloadMethod.TryParse, so a round trip depends on those two agreeing.
                        writer.WriteStringValue(method.Value.ToString());
                        break;
                    case FSharpOption<AuthType> authType:
                        writer.WriteStringValue(authType.Value.ToString());
                        break;
                    // Any other value, including a type outside CanConvert, is written as null.
                    default:
                        writer.WriteNullValue();
                        break;
                }
            }

            public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // A string token yields Some(true) only for "true" in any case; any other string,
                // such as "False" or "yes", yields Some(false). A JSON true token yields
                // Some(true). A false token falls to the default branch and becomes None, the same
                // as null.
                if (typeToConvert == typeof(FSharpOption<bool>))
                {
                    switch (reader.TokenType)
                    {
                        case JsonTokenType.String:
                            string value = reader.GetString().ToLower();
                            return FSharpOption<bool>.Some(string.Equals(value, "true"));
                        case JsonTokenType.True:
                            return FSharpOption<bool>.Some(reader.GetBoolean());
                        default:
                            return null;
                    }
                }

                // A string port is parsed with ushort.TryParse, so "8080" gives Some 8080 while
                // "abc" or "70000" gives None. A number token goes through GetUInt16, which throws
                // when the value does not fit a ushort, for example 70000 or 7048.5. Any other
                // token gives None.
                if (typeToConvert == typeof(FSharpOption<ushort>))
                {
                    switch (reader.TokenType)
                    {
                        case JsonTokenType.String:
                            if (ushort.TryParse(reader.GetString(), out ushort port))
                                return FSharpOption<ushort>.Some(port);
                            return null;
                        case JsonTokenType.Number:
                            return FSharpOption<ushort>.Some(reader.GetUInt16());
                        default:
                            return null;
                    }
                }

                // GetString accepts only string or null tokens and throws
                // InvalidOperationException for any other token. Whatever TryParse returns is
                // passed back as is.
                if (typeToConvert == typeof(FSharpOption<DownloadMethod>))
                    return DownloadMethod.TryParse(reader.GetString());

                // Any string yields a Some value, because ParseAuthType falls back to Windows for
                // unknown names. An unrecognised value therefore reads as Windows rather than
                // None.
                if (typeToConvert == typeof(FSharpOption<AuthType>))
                    return FSharpOption<AuthType>.Some(ParseAuthType(reader.GetString()));

                // Reached only for types outside CanConvert, which read as null.
                return null;
            }
        }
    }
}
