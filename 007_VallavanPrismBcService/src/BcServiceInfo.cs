/*
 * Describes how to reach a Business Central service, and turns a connection string into that
 * description. ServiceInfo holds one of three shapes: an on-premises server, a cloud environment
 * or a CosmoAlpaca container. Each shape's BaseUrl builds the root address for the Application,
 * OData or developer endpoint that ServiceEndPoint names. ServiceInfo.makeUrl then appends a path
 * and rebuilds the query, adding a tenant parameter where the shape carries one, and every public
 * URL member goes through it. TryParse works the other way: it reads host, path segments, user
 * info, port and the tenant query parameter into a ServiceInfo paired with a Credentials value.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Prism.BcService;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class BcServiceInfo
{
    /// <summary>
    /// Host name of the cloud web client. CloudServiceInfo.BaseUrl uses it for the Application
    /// endpoint, TryParse matches connection-string hosts against it ignoring case, and
    /// ServiceInfo.Host returns it for every cloud service.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string CloudHostName = "businesscentral.dynamics.com";

    /// <summary>
    /// Host name of the cloud API. The OData and developer roots in CloudServiceInfo.BaseUrl are
    /// built on it, and TryParse treats a URL on this host as a cloud connection, exactly like one
    /// on CloudHostName.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal const string cloudApiHostName = "api.businesscentral.dynamics.com";

    public static FSharpValueOption<Uri> CosmoAlpacaHealthUri(string connectionString)
    {
        if (Uri.TryCreate(connectionString, UriKind.Absolute, out var result))
        {
            // A builder made from scheme, host and port alone starts with no query and no user
            // info, which is how everything else in the input is discarded.
            var uriBuilder = new UriBuilder(result.Scheme, result.Host, result.Port);
            uriBuilder.Path = "api/alpaca/release/health";
            return FSharpValueOption<Uri>.NewValueSome(uriBuilder.Uri);
        }
        return FSharpValueOption<Uri>.ValueNone;
    }

    /// <summary>
    /// Wraps the UriBuilder constructor so that input it rejects yields None, represented as null,
    /// instead of an exception. makeUrl relies on this to fall back to a default builder when a
    /// BaseUrl result cannot be parsed.
    /// </summary>
    public static FSharpOption<UriBuilder> TryCreateUriBuilder(string uriString)
    {
        // Every exception from the constructor is caught here, not only format errors, and each
        // one maps to None.
        try
        {
            return FSharpOption<UriBuilder>.Some(new UriBuilder(uriString));
        }
        catch (Exception e)
        {
            var ex = (e is RuntimeWrappedException) ? ((RuntimeWrappedException)e).WrappedException : e;
            var _ = (Exception)ex;
            return null;
        }
    }

    /// <summary>
    /// Same as the single-string overload but built from parts. A scheme, host or port that
    /// UriBuilder refuses makes it return None rather than throw.
    /// </summary>
    public static FSharpOption<UriBuilder> TryCreateUriBuilder(string scheme, string host, int port)
    {
        try
        {
            return FSharpOption<UriBuilder>.Some(new UriBuilder(scheme, host, port));
        }
        catch (Exception e)
        {
            var ex = (e is RuntimeWrappedException) ? ((RuntimeWrappedException)e).WrappedException : e;
            var _ = (Exception)ex;
            return null;
        }
    }

    /// <summary>
    /// Turns an optional explicit port into the form EndPointInfo stores, where ValueNone means
    /// "use this endpoint's default". A missing port, a port equal to the default, and 0 all give
    /// ValueNone; any other port is kept. With defaultPort 7048: None gives ValueNone, Some 7048
    /// gives ValueNone, Some 0 gives ValueNone and Some 8048 gives ValueSome 8048. Storing defaults
    /// as ValueNone makes two endpoints that differ only in whether the default was spelled out
    /// compare equal.
    /// </summary>
    internal static FSharpValueOption<ushort> ResolvePort(FSharpOption<ushort> port, ushort defaultPort)
    {
        // An F# None option is null, so the null test is how an omitted port falls back to the
        // default.
        var resolved = (port == null) ? defaultPort : port.Value;
        if (resolved == defaultPort || resolved == 0)
            return FSharpValueOption<ushort>.ValueNone;
        return FSharpValueOption<ushort>.NewValueSome(resolved);
    }

    internal static FSharpValueOption<Uri> TryParseHttpUri(string url)
    {
        if (Uri.TryCreate(url, UriKind.Absolute, out var result))
        {
            var scheme = result.Scheme;
            if (string.Equals(scheme, "http") || string.Equals(scheme, "https"))
                return FSharpValueOption<Uri>.NewValueSome(result);
            return FSharpValueOption<Uri>.ValueNone;
        }
        return FSharpValueOption<Uri>.ValueNone;
    }

    /// <summary>
    /// Returns the path segment at index segmentNo with its slashes trimmed, or an empty string
    /// when the URI has too few segments. Uri.Segments keeps the leading "/" as element 0. For
    /// "/BC/WebClient" the array is ["/", "BC/", "WebClient"], so GetSegment(segments, 1) is "BC"
    /// and GetSegment(segments, 3) is "".
    /// </summary>
    internal static string GetSegment(string[] segments, int segmentNo)
    {
        if (segments.Length >= segmentNo + 1)
            return segments[segmentNo].Trim('/');
        return "";
    }

    /// <summary>
    /// Scans name/value pairs from index i onward and returns the first value whose name matches.
    /// Both names are lowercased before comparing, so the match ignores case. The value is
    /// URL-unescaped before it is returned, so "t%201" comes back as "t 1". When no pair matches
    /// the result is None, and later duplicates of a name are never reached because the first hit
    /// ends the loop.
    /// </summary>
    internal static FSharpOption<string> FindQueryValue(string name, Tuple<string, string>[] array, int i)
    {
        while (true)
        {
            if (i >= array.Length)
                return null;
            var tuple = array[i];
            var item = tuple.Item1;
            var item2 = tuple.Item2;
            // A non-null option here means the current pair matched; a null one means keep
            // scanning with the next index.
            var found = string.Equals(item.ToLower(), name.ToLower()) ? FSharpOption<string>.Some(Uri.UnescapeDataString(item2)) : null;
            if (found != null)
                return found;
            i++;
        }
    }

    /// <summary>
    /// Reads one query parameter from a URI by name, ignoring case, and returns None when it is
    /// absent. For "?tenant=t1&amp;flag", the '?' is removed and the text is split on '&amp;' into
    /// ["tenant=t1", "flag"]. ContainsEqualsFilter drops pieces without '=', and FindQueryValue
    /// searches the remaining pairs, so asking for "TENANT" gives Some "t1". An empty query splits
    /// into one empty piece, which the filter removes, so it also gives None.
    /// </summary>
    internal static FSharpOption<string> GetQueryParameter(Uri uri, string name)
    {
        // Filtering before the split below means every remaining piece splits into at least two
        // parts, so index 1 exists for each pair.
        var array = ArrayModule.Filter<string>(ContainsEqualsFilter.ContainsEqualsInstance, uri.Query.TrimStart('?').Split('&'));
        var array2 = new Tuple<string, string>[array.Length];
        for (var i = 0; i < array2.Length; i++)
        {
            // The name is the text before the first '='.
            array2[i] = new Tuple<string, string>(array[i].Split('=')[0], array[i].Split('=')[1]);
        }
        return FindQueryValue(name, array2, 0);
    }

    /// <summary>
    /// Names which of the three Business Central endpoints a URL targets. Each case is a single
    /// shared instance with a fixed tag: Application 0, ODataServices 1, DevServices 2. Equality,
    /// hashing and ordering look at the tag alone. The BaseUrl methods switch on Tag and send any
    /// tag other than 1 or 2 down the Application branch.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ServiceEndPoint : IEquatable<ServiceEndPoint>, IStructuralEquatable, IComparable<ServiceEndPoint>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number that drives every comparison and every switch over this type. It is set once
        /// in the constructor and never changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Shared instance for one case. The constructor is internal, so code outside this assembly
        /// reaches these values only through the static properties below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ServiceEndPoint _unique_Application = new ServiceEndPoint(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ServiceEndPoint _unique_ODataServices = new ServiceEndPoint(1);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ServiceEndPoint _unique_DevServices = new ServiceEndPoint(2);

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceEndPoint))]
        [DebuggerNonUserCode]
        internal ServiceEndPoint(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ServiceEndPoint Application
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_Application;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsApplication
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ServiceEndPoint ODataServices
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_ODataServices;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsODataServices
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ServiceEndPoint DevServices
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_DevServices;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDevServices
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ServiceEndPoint, string>>(new PrintfFormat<FSharpFunc<ServiceEndPoint, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Orders endpoints by tag, so Application &lt; ODataServices &lt; DevServices, and a null
        /// argument sorts before any instance. When the tags differ, the result is their
        /// difference: DevServices compared with Application gives 2 - 0 = 2, not 1.
        /// </summary>
        public int CompareTo(ServiceEndPoint obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tag = _tag;
                    var tag2 = obj._tag;
                    if (tag == tag2)
                        return 0;
                    return tag - tag2;
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// The cast means an argument that is not a ServiceEndPoint throws InvalidCastException
        /// instead of comparing as unequal.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ServiceEndPoint)obj);
        }

        /// <summary>
        /// The comparer is not consulted because the tag is the only field, so this ordering
        /// matches the single-argument CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ServiceEndPoint)obj;
            if (this != null)
            {
                if ((ServiceEndPoint)obj != null)
                {
                    var tag = _tag;
                    var tag2 = other._tag;
                    if (tag == tag2)
                        return 0;
                    return tag - tag2;
                }
                return 1;
            }
            if ((ServiceEndPoint)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// The hash is the tag itself, 0, 1 or 2, which agrees with equality being tag equality.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
                return _tag;
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two endpoints are equal exactly when their tags match. The comparer goes unused because
        /// there is no payload to compare.
        /// </summary>
        public bool Equals(ServiceEndPoint obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tag = _tag;
                    var tag2 = obj._tag;
                    return tag == tag2;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Any argument that is not a ServiceEndPoint, including null, is unequal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as ServiceEndPoint;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// Human-readable label for messages. The default branch reuses the Application label for
        /// any tag outside 0 to 2.
        /// </summary>
        public override string ToString()
        {
            switch (Tag)
            {
                case 0:
                    return "Application service";
                case 1:
                    return "OData services";
                case 2:
                    return "Developer services";
                default:
                    return "Application service";
            }
        }

        public bool Equals(ServiceEndPoint obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var tag = _tag;
                    var tag2 = obj._tag;
                    return tag == tag2;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as ServiceEndPoint;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Says how to sign in to a service: Windows credentials with no payload, or Basic and EntraId
    /// credentials that each wrap a BcCredentialManager value. The case is found by type tests on
    /// the nested subclasses, and Windows is one shared instance. Equality and ordering check the
    /// case first (Windows 0, Basic 1, EntraId 2) and only then compare the wrapped value.
    /// ServiceInfo.TryParse creates these from a connection string.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class Credentials : IEquatable<Credentials>, IStructuralEquatable, IComparable<Credentials>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The one Windows instance that the WindowsCredentials property returns. The Windows case
        /// carries no data, so a single shared object is enough.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Credentials _unique_WindowsCredentials = new _WindowsCredentials();

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
        [DebuggerNonUserCode]
        internal Credentials()
        {
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Credentials WindowsCredentials
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_WindowsCredentials;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsWindowsCredentials
        {
            [DebuggerNonUserCode]
            get
            {
                return this is _WindowsCredentials;
            }
        }

        /// <summary>
        /// Wraps a Basic credential. A new object is created on each call, and equality compares
        /// the wrapped values, not references.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static Credentials NewBasicCredentials(BcCredentialManager.BasicCredentials item)
        {
            return new BasicCredentials(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsBasicCredentials
        {
            [DebuggerNonUserCode]
            get
            {
                return this is BasicCredentials;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static Credentials NewEntraIdCredentials(BcCredentialManager.EntraIdCredentials item)
        {
            return new EntraIdCredentials(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEntraIdCredentials
        {
            [DebuggerNonUserCode]
            get
            {
                return this is EntraIdCredentials;
            }
        }

        /// <summary>
        /// Recomputed from the runtime type on each read. Anything that is neither EntraId nor
        /// Basic counts as Windows, 0.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                if (this is EntraIdCredentials)
                {
                    result = 2;
                }
                else if (this is BasicCredentials)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Credentials, string>>(new PrintfFormat<FSharpFunc<Credentials, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case number, so Windows &lt; Basic &lt; EntraId, and returns the
        /// difference of the case numbers when they differ. When both sides are Basic, or both are
        /// EntraId, it defers to the wrapped value's structural comparison with the generic
        /// comparer. Two Windows values compare as 0, and a null argument sorts first.
        /// </summary>
        public int CompareTo(Credentials obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is EntraIdCredentials
                        ? 2
                        : this is BasicCredentials
                            ? 1
                            : 0;
                    var num2 = obj is EntraIdCredentials
                        ? 2
                        : obj is BasicCredentials
                            ? 1
                            : 0;
                    // Equal case numbers mean both sides have the same runtime type, so the casts
                    // of obj below cannot fail.
                    if (num == num2)
                    {
                        Credentials credentials = this;
                        if (!(credentials is BasicCredentials))
                        {
                            if (credentials is EntraIdCredentials)
                            {
                                var entraId = (EntraIdCredentials)this;
                                var otherEntraId = (EntraIdCredentials)obj;
                                var comparer = LanguagePrimitives.GenericComparer;
                                var item = entraId.item;
                                var item2 = otherEntraId.item;
                                return item.CompareTo(item2, comparer);
                            }
                            return 0;
                        }
                        var basic = (BasicCredentials)this;
                        var otherBasic = (BasicCredentials)obj;
                        var comparer2 = LanguagePrimitives.GenericComparer;
                        var item3 = basic.item;
                        var item4 = otherBasic.item;
                        return item3.CompareTo(item4, comparer2);
                    }
                    return num - num2;
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Credentials)obj);
        }

        /// <summary>
        /// Same ordering as the single-argument CompareTo, except that the supplied comparer is
        /// passed down to the wrapped credential values.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var credentials = (Credentials)obj;
            if (this != null)
            {
                if ((Credentials)obj != null)
                {
                    var num = this is EntraIdCredentials
                        ? 2
                        : this is BasicCredentials
                            ? 1
                            : 0;
                    var num2 = credentials is EntraIdCredentials
                        ? 2
                        : credentials is BasicCredentials
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        Credentials credentials2 = this;
                        if (!(credentials2 is BasicCredentials))
                        {
                            if (credentials2 is EntraIdCredentials)
                            {
                                var entraId = (EntraIdCredentials)this;
                                var otherEntraId = (EntraIdCredentials)credentials;
                                var item = entraId.item;
                                var item2 = otherEntraId.item;
                                return item.CompareTo(item2, comp);
                            }
                            return 0;
                        }
                        var basic = (BasicCredentials)this;
                        var otherBasic = (BasicCredentials)credentials;
                        var item3 = basic.item;
                        var item4 = otherBasic.item;
                        return item3.CompareTo(item4, comp);
                    }
                    return num - num2;
                }
                return 1;
            }
            if ((Credentials)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Hashes the case together with the wrapped value, so equal credentials give equal hashes.
        /// For Basic the running value starts at 1, and (1 &lt;&lt; 6) + (1 &gt;&gt; 2) adds 64 to
        /// the item's hash before the fixed constant is added; EntraId starts at 2 and adds 128.
        /// Different cases whose items happen to hash alike therefore still differ. Windows has no
        /// payload and hashes to its case number, 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                Credentials credentials = this;
                if (!(credentials is BasicCredentials))
                {
                    if (credentials is EntraIdCredentials)
                    {
                        var entraId = (EntraIdCredentials)this;
                        num = 2;
                        var num2 = -1640531527;
                        var item = entraId.item;
                        // Mixing step: the item hash plus the running value shifted left by 6 and
                        // right by 2, then the constant.
                        num = num2 + (item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                        return num;
                    }
                    credentials = this;
                    int result;
                    if (credentials is EntraIdCredentials)
                    {
                        result = 2;
                    }
                    else if (credentials is BasicCredentials)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                    return result;
                }
                var basic = (BasicCredentials)this;
                num = 1;
                var num3 = -1640531527;
                var item2 = basic.item;
                num = num3 + (item2.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when both sides have the same case and, for Basic and EntraId, the wrapped
        /// values are equal under the given comparer. Two Windows values are always equal, and a
        /// null argument is unequal to an instance.
        /// </summary>
        public bool Equals(Credentials obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is EntraIdCredentials
                        ? 2
                        : this is BasicCredentials
                            ? 1
                            : 0;
                    var num2 = obj is EntraIdCredentials
                        ? 2
                        : obj is BasicCredentials
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        Credentials credentials = this;
                        if (!(credentials is BasicCredentials))
                        {
                            if (credentials is EntraIdCredentials)
                            {
                                var item = ((EntraIdCredentials)this).item;
                                var item2 = ((EntraIdCredentials)obj).item;
                                return item.Equals(item2, comp);
                            }
                            return true;
                        }
                        var item3 = ((BasicCredentials)this).item;
                        var item4 = ((BasicCredentials)obj).item;
                        return item3.Equals(item4, comp);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as Credentials;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// Maps the credential case to BcCredentialManager.AuthType. Any value that is neither
        /// Windows nor EntraId reports Basic.
        /// </summary>
        public BcCredentialManager.AuthType AuthType
        {
            get
            {
                Credentials credentials = this;
                if (!(credentials is _WindowsCredentials))
                {
                    if (credentials is EntraIdCredentials)
                    {
                        return BcCredentialManager.AuthType.EntraId;
                    }
                    return BcCredentialManager.AuthType.Basic;
                }
                return BcCredentialManager.AuthType.Windows;
            }
        }

        /// <summary>
        /// Text is the case name, followed for Basic and EntraId by the wrapped value's own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            Credentials credentials = this;
            if (!(credentials is BasicCredentials))
            {
                if (credentials is EntraIdCredentials)
                {
                    return "EntraId " + ((EntraIdCredentials)this).item;
                }
                return "Windows";
            }
            return "Basic " + ((BasicCredentials)this).item;
        }

        /// <summary>
        /// Same case-then-payload rule as the comparer overload, but it uses the wrapped values'
        /// default Equals.
        /// </summary>
        public bool Equals(Credentials obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is EntraIdCredentials
                        ? 2
                        : this is BasicCredentials
                            ? 1
                            : 0;
                    var num2 = obj is EntraIdCredentials
                        ? 2
                        : obj is BasicCredentials
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        Credentials credentials = this;
                        if (!(credentials is BasicCredentials))
                        {
                            if (credentials is EntraIdCredentials)
                            {
                                var item = ((EntraIdCredentials)this).item;
                                var item2 = ((EntraIdCredentials)obj).item;
                                return item.Equals(item2);
                            }
                            return true;
                        }
                        var item3 = ((BasicCredentials)this).item;
                        var item4 = ((BasicCredentials)obj).item;
                        return item3.Equals(item4);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as Credentials;
            if (other != null)
                return Equals(other);
            return false;
        }

        /// <summary>
        /// Case class for Windows credentials. It has no fields, so any Windows value behaves
        /// exactly like the shared instance.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(WindowsCredentialsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _WindowsCredentials : Credentials
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            internal _WindowsCredentials() { }
        }

        /// <summary>
        /// Case class that holds a BcCredentialManager.BasicCredentials. Its constructor is
        /// internal, so callers outside the assembly go through Credentials.NewBasicCredentials.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(BasicCredentialsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class BasicCredentials : Credentials
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly BcCredentialManager.BasicCredentials item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            internal BasicCredentials(BcCredentialManager.BasicCredentials item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public BcCredentialManager.BasicCredentials Item => item;
        }

        /// <summary>
        /// Case class that holds a BcCredentialManager.EntraIdCredentials. Callers outside the
        /// assembly create it through Credentials.NewEntraIdCredentials.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(EntraIdCredentialsDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class EntraIdCredentials : Credentials
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly BcCredentialManager.EntraIdCredentials item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            internal EntraIdCredentials(BcCredentialManager.EntraIdCredentials item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public BcCredentialManager.EntraIdCredentials Item => item;
        }

        /// <summary>
        /// Debugger proxy for the Windows case. It exposes no members because the case has no data.
        /// </summary>
        [SpecialName]
        internal class WindowsCredentialsDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _WindowsCredentials _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            public WindowsCredentialsDebugView(_WindowsCredentials obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Debugger proxy that shows the wrapped Basic credential as Item instead of the hidden
        /// field.
        /// </summary>
        [SpecialName]
        internal class BasicCredentialsDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BasicCredentials _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            public BasicCredentialsDebugView(BasicCredentials obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public BcCredentialManager.BasicCredentials Item => _obj.item;
        }

        /// <summary>
        /// Debugger proxy that shows the wrapped EntraId credential as Item instead of the hidden
        /// field.
        /// </summary>
        [SpecialName]
        internal class EntraIdCredentialsDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal EntraIdCredentials _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Credentials))]
            [DebuggerNonUserCode]
            public EntraIdCredentialsDebugView(EntraIdCredentials obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public BcCredentialManager.EntraIdCredentials Item => _obj.item;
        }
    }

    /// <summary>
    /// Connection details for one on-premises endpoint: whether it uses TLS, and an optional port.
    /// A port of ValueNone means the endpoint's default, which OnPremServiceInfo.BaseUrl fills in:
    /// 7048 for OData, 7049 for developer services, and 443 or 80 for the Application endpoint.
    /// Records order by the TLS flag first, false before true, then by port.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class EndPointInfo : IEquatable<EndPointInfo>, IStructuralEquatable, IComparable<EndPointInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool useSsl;

        /// <summary>
        /// Explicit port, or ValueNone for the endpoint's default; DefaultOf normalizes through
        /// ResolvePort so a spelled-out default is also stored as ValueNone.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<ushort> port;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public bool UseSsl => useSsl;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public FSharpValueOption<ushort> Port => port;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(EndPointInfo))]
        public EndPointInfo(bool useSsl, FSharpValueOption<ushort> port)
        {
            this.useSsl = useSsl;
            this.port = port;
        }

        /// <summary>
        /// Formats with the F# structured %+A printer, which shows field names along with their
        /// values.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EndPointInfo, string>>(new PrintfFormat<FSharpFunc<EndPointInfo, string>, Unit, string, string, EndPointInfo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by the TLS flag taken as 0 or 1, so plain endpoints sort before TLS ones, then by
        /// the port option with the generic comparer. The early returns make the first differing
        /// field decide the result.
        /// </summary>
        public int CompareTo(EndPointInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The flag difference is -1, 0 or 1; only 0 falls through to the port
                    // comparison.
                    var num = (useSsl ? 1 : 0) - (obj.useSsl ? 1 : 0);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var comparer = LanguagePrimitives.GenericComparer;
                    return port.CompareTo(obj.port, comparer);
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((EndPointInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var endPointInfo = (EndPointInfo)obj;
            if (this != null)
            {
                if ((EndPointInfo)obj != null)
                {
                    var num = (useSsl ? 1 : 0) - (endPointInfo.useSsl ? 1 : 0);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    return port.CompareTo(endPointInfo.port, comp);
                }
                return 1;
            }
            if ((EndPointInfo)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Combines the port first and the TLS flag second, using the same mixing step as the other
        /// records: add the field hash and the running value shifted left by 6 and right by 2, then
        /// add the fixed constant. Starting from 0, the first step is just the constant plus the
        /// port hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                var num2 = -1640531527;
                var value = port;
                num = num2 + (value.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((useSsl ? 1 : 0) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal when the TLS flags match and the port options are equal under the comparer. A null
        /// argument is unequal.
        /// </summary>
        public bool Equals(EndPointInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (useSsl == obj.useSsl)
                    {
                        var value = port;
                        var item = obj.port;
                        return value.Equals((object)item, comp);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as EndPointInfo;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// No TLS and ValueNone for the port, meaning the endpoint's default port. A new record is
        /// built on every read.
        /// </summary>
        public static EndPointInfo Default => new EndPointInfo(false, FSharpValueOption<ushort>.ValueNone);

        /// <summary>
        /// Builds endpoint details from optional overrides and normalizes the port through
        /// ResolvePort, so naming the default port is the same as omitting it. An omitted useSsl
        /// means false. For the Application endpoint the default depends on TLS:
        /// DefaultOf(Application, Some 443, Some true) stores ValueNone, while
        /// DefaultOf(Application, Some 443, None) stores ValueSome 443, because the default is then
        /// 80.
        /// </summary>
        public static EndPointInfo DefaultOf(ServiceEndPoint endPoint, [OptionalArgument] FSharpOption<ushort> port, [OptionalArgument] FSharpOption<bool> useSsl)
        {
            var flag = useSsl != null && useSsl.Value;
            FSharpValueOption<ushort> item;
            switch (endPoint.Tag)
            {
                // The OData default is 7048 whatever the TLS flag; the developer default below is
                // likewise fixed at 7049.
                case 1:
                    item = ResolvePort(port, 7048);
                    break;
                case 2:
                    item = ResolvePort(port, 7049);
                    break;
                default:
                    item = ResolvePort(port, flag ? (ushort)443 : (ushort)80);
                    break;
            }
            return new EndPointInfo(flag, item);
        }

        /// <summary>
        /// Uses the F# equality-relation comparison on the port options, the default equality for
        /// this record.
        /// </summary>
        public bool Equals(EndPointInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (useSsl == obj.useSsl)
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(port, obj.port);
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as EndPointInfo;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Describes an on-premises Business Central server: host, server instance, optional tenant,
    /// credential identifier and auth type, plus TLS and port settings for each of the three
    /// endpoints. BaseUrl turns these into endpoint roots. ServiceInfo.TryParse fills host,
    /// instance, tenant and the Application endpoint from a URL and takes everything else from
    /// Default. Ordering, equality and hashing cover every field.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class OnPremServiceInfo : IEquatable<OnPremServiceInfo>, IStructuralEquatable, IComparable<OnPremServiceInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string hostName;

        /// <summary>
        /// Server instance name. BaseUrl places it right after host and port, and TryParse takes it
        /// from the first path segment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string instance;

        /// <summary>
        /// Tenant name, or None. When present, makeUrl adds it to every URL as an escaped tenant=
        /// query parameter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> tenant;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BcCredentialManager.CredentialIdentifier identifier;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BcCredentialManager.AuthType authType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EndPointInfo applicationService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EndPointInfo oDataServices;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal EndPointInfo developerServices;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public string HostName => hostName;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public string Instance => instance;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public FSharpOption<string> Tenant => tenant;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        [DebuggerNonUserCode]
        public BcCredentialManager.CredentialIdentifier Identifier => identifier;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        [DebuggerNonUserCode]
        public BcCredentialManager.AuthType AuthType => authType;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        [DebuggerNonUserCode]
        public EndPointInfo ApplicationService => applicationService;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        [DebuggerNonUserCode]
        public EndPointInfo ODataServices => oDataServices;

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        [DebuggerNonUserCode]
        public EndPointInfo DeveloperServices => developerServices;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OnPremServiceInfo))]
        public OnPremServiceInfo(string hostName, string instance, FSharpOption<string> tenant, BcCredentialManager.CredentialIdentifier identifier, BcCredentialManager.AuthType authType, EndPointInfo applicationService, EndPointInfo oDataServices, EndPointInfo developerServices)
        {
            this.hostName = hostName;
            this.instance = instance;
            this.tenant = tenant;
            this.identifier = identifier;
            this.authType = authType;
            this.applicationService = applicationService;
            this.oDataServices = oDataServices;
            this.developerServices = developerServices;
        }

        /// <summary>
        /// Compares fields in declaration order and stops at the first difference. Host and
        /// instance are compared ordinally, the tenant option with the generic comparer, and then
        /// the identifier, the auth type and the three endpoint records in turn.
        /// </summary>
        public int CompareTo(OnPremServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var comparer = LanguagePrimitives.GenericComparer;
                    var num = string.CompareOrdinal(hostName, obj.hostName);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(instance, obj.instance);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    var num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tenant, obj.tenant);
                    if (num3 < 0)
                        return num3;
                    if (num3 > 0)
                        return num3;
                    var num4 = identifier.CompareTo(obj.identifier, comparer);
                    if (num4 < 0)
                        return num4;
                    if (num4 > 0)
                        return num4;
                    var num5 = authType.CompareTo(obj.authType, comparer);
                    if (num5 < 0)
                        return num5;
                    if (num5 > 0)
                        return num5;
                    var num6 = applicationService.CompareTo(obj.applicationService, comparer);
                    if (num6 < 0)
                        return num6;
                    if (num6 > 0)
                        return num6;
                    num6 = oDataServices.CompareTo(obj.oDataServices, comparer);
                    if (num6 < 0)
                        return num6;
                    if (num6 > 0)
                        return num6;
                    return developerServices.CompareTo(obj.developerServices, comparer);
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((OnPremServiceInfo)obj);
        }

        /// <summary>
        /// Same order as the single-argument CompareTo, with the supplied comparer used for the
        /// tenant and for every nested value.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var onPremServiceInfo = (OnPremServiceInfo)obj;
            if (this != null)
            {
                if ((OnPremServiceInfo)obj != null)
                {
                    var num = string.CompareOrdinal(hostName, onPremServiceInfo.hostName);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(instance, onPremServiceInfo.instance);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    var num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, tenant, onPremServiceInfo.tenant);
                    if (num3 < 0)
                        return num3;
                    if (num3 > 0)
                        return num3;
                    var num4 = identifier.CompareTo(onPremServiceInfo.identifier, comp);
                    if (num4 < 0)
                        return num4;
                    if (num4 > 0)
                        return num4;
                    var num5 = authType.CompareTo(onPremServiceInfo.authType, comp);
                    if (num5 < 0)
                        return num5;
                    if (num5 > 0)
                        return num5;
                    var num6 = applicationService.CompareTo(onPremServiceInfo.applicationService, comp);
                    if (num6 < 0)
                        return num6;
                    if (num6 > 0)
                        return num6;
                    num6 = oDataServices.CompareTo(onPremServiceInfo.oDataServices, comp);
                    if (num6 < 0)
                        return num6;
                    if (num6 > 0)
                        return num6;
                    return developerServices.CompareTo(onPremServiceInfo.developerServices, comp);
                }
                return 1;
            }
            if ((OnPremServiceInfo)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Hashes the fields in reverse declaration order, from developerServices back to hostName,
        /// with the shared mixing step. Null strings hash as 0, so an unset host or instance does
        /// not throw here.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (developerServices.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (oDataServices.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (applicationService.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                var num2 = -1640531527;
                var value = authType;
                num = num2 + (value.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (identifier.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, tenant) + ((num << 6) + (num >> 2)));
                var num3 = -1640531527;
                var text = instance;
                int num4;
                if (text == null)
                {
                    num4 = 0;
                }
                else
                {
                    num4 = ((object)text).GetHashCode();
                }
                num = num3 + (num4 + ((num << 6) + (num >> 2)));
                var num5 = -1640531527;
                text = hostName;
                int num6;
                if (text == null)
                {
                    num6 = 0;
                }
                else
                {
                    num6 = ((object)text).GetHashCode();
                }
                num = num5 + (num6 + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Field-by-field equality in declaration order. Host and instance use ordinal,
        /// case-sensitive string equality, so "BC" and "bc" differ.
        /// </summary>
        public bool Equals(OnPremServiceInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(hostName, obj.hostName))
                    {
                        if (string.Equals(instance, obj.instance))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, tenant, obj.tenant))
                            {
                                if (identifier.Equals(obj.identifier, comp))
                                {
                                    if (authType.Equals(obj.authType, comp))
                                    {
                                        if (applicationService.Equals(obj.applicationService, comp))
                                        {
                                            if (oDataServices.Equals(obj.oDataServices, comp))
                                                return developerServices.Equals(obj.developerServices, comp);
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as OnPremServiceInfo;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// Empty host and instance, no tenant, Windows identifier and auth type, and plain-HTTP,
        /// default-port endpoints. TryParse copies the identifier, the auth type and the OData and
        /// developer settings from here.
        /// </summary>
        public static OnPremServiceInfo Default => new OnPremServiceInfo("", "", null, BcCredentialManager.CredentialIdentifier.Windows, BcCredentialManager.AuthType.Windows, new EndPointInfo(false, FSharpValueOption<ushort>.ValueNone), new EndPointInfo(false, FSharpValueOption<ushort>.ValueNone), new EndPointInfo(false, FSharpValueOption<ushort>.ValueNone));

        public string BaseUrl(ServiceEndPoint endPoint)
        {
            bool useSsl;
            ushort num;
            switch (endPoint.Tag)
            {
                case 1:
                    useSsl = oDataServices.useSsl;
                    // A value option with tag 1 is ValueSome, so a stored port takes precedence
                    // over the default.
                    num = oDataServices.port.Tag == 1 ? oDataServices.port.Item : (ushort)7048;
                    break;
                case 2:
                    useSsl = developerServices.useSsl;
                    num = developerServices.port.Tag == 1 ? developerServices.port.Item : (ushort)7049;
                    break;
                default:
                    useSsl = applicationService.useSsl;
                    // Only the Application default depends on TLS: 443 with it, 80 without.
                    num = applicationService.port.Tag == 1
                        ? applicationService.port.Item
                        : applicationService.useSsl ? (ushort)443 : (ushort)80;
                    break;
            }
            var text = useSsl ? "https" : "http";
            var text2 = text + "://" + defaultHost(hostName) + ":" + num + "/";
            // Only the Application root lacks a trailing slash. The OData and developer roots end
            // in '/', so a relative path appended by makeUrl lands beneath them.
            switch (endPoint.Tag)
            {
                case 1:
                    return text2 + instance + "/api/microsoft/automation/v2.0/";
                case 2:
                    return text2 + instance + "/dev/";
                default:
                    return text2 + instance;
            }
        }

        /// <summary>
        /// Renders a compact identifier with the "on-prem:" prefix. It joins the scheme, host,
        /// Application port (empty when defaulted), instance, tenant, and the OData and developer
        /// port options with ':', and returns System.Uri's string form of the result. The tenant
        /// part carries its own leading ':' and is empty when there is no tenant.
        /// </summary>
        public override string ToString()
        {
            var scheme = applicationService.useSsl ? "https" : "http";
            var appPort = applicationService.port.Tag == 1 ? applicationService.port.Item.ToString() : "";
            var tenantPart = tenant != null ? ":" + tenant.Value : "";
            var oDataPort = oDataServices.port.ToString();
            var devPort = developerServices.port.ToString();
            var uri = new Uri("on-prem:" + scheme + ":" + hostName + ":" + appPort + ":" + instance + ":" + tenantPart + ":" + oDataPort + ":" + devPort);
            return uri.ToString();
        }

        public bool Equals(OnPremServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(hostName, obj.hostName))
                    {
                        if (string.Equals(instance, obj.instance))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tenant, obj.tenant))
                            {
                                if (identifier.Equals(obj.identifier))
                                {
                                    if (authType.Equals(obj.authType))
                                    {
                                        if (applicationService.Equals(obj.applicationService))
                                        {
                                            if (oDataServices.Equals(obj.oDataServices))
                                                return developerServices.Equals(obj.developerServices);
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as OnPremServiceInfo;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Identifies a cloud Business Central environment by environment name, tenant and account id.
    /// TryParse fills environment and tenant from the URL path and leaves accountId empty, and
    /// ServiceInfo.Identifier turns accountId into an EntraId credential identifier. All three
    /// fields compare ordinally, in declaration order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class CloudServiceInfo : IEquatable<CloudServiceInfo>, IStructuralEquatable, IComparable<CloudServiceInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string environment;

        /// <summary>
        /// Tenant id text, or empty when the URL named no tenant. BaseUrl puts it in front of the
        /// environment only when it is non-empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string tenant;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string accountId;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public string Environment => environment;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public string Tenant => tenant;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public string AccountId => accountId;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CloudServiceInfo))]
        public CloudServiceInfo(string environment, string tenant, string accountId)
        {
            this.environment = environment;
            this.tenant = tenant;
            this.accountId = accountId;
        }

        /// <summary>
        /// Ordinal comparison of environment, then tenant, then account id; the first field that
        /// differs decides.
        /// </summary>
        public int CompareTo(CloudServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = string.CompareOrdinal(environment, obj.environment);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(tenant, obj.tenant);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    return string.CompareOrdinal(accountId, obj.accountId);
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((CloudServiceInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var cloudServiceInfo = (CloudServiceInfo)obj;
            if (this != null)
            {
                if ((CloudServiceInfo)obj != null)
                {
                    var num = string.CompareOrdinal(environment, cloudServiceInfo.environment);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(tenant, cloudServiceInfo.tenant);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    return string.CompareOrdinal(accountId, cloudServiceInfo.accountId);
                }
                return 1;
            }
            if ((CloudServiceInfo)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Hashes accountId, tenant and environment in that order with the shared mixing step,
        /// treating null strings as 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                var num2 = -1640531527;
                var text = accountId;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = ((object)text).GetHashCode();
                }
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                var num4 = -1640531527;
                text = tenant;
                int num5;
                if (text == null)
                {
                    num5 = 0;
                }
                else
                {
                    num5 = ((object)text).GetHashCode();
                }
                num = num4 + (num5 + ((num << 6) + (num >> 2)));
                var num6 = -1640531527;
                text = environment;
                int num7;
                if (text == null)
                {
                    num7 = 0;
                }
                else
                {
                    num7 = ((object)text).GetHashCode();
                }
                num = num6 + (num7 + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ordinal equality of all three strings. The comparer is not needed because every field is
        /// a string.
        /// </summary>
        public bool Equals(CloudServiceInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(environment, obj.environment))
                    {
                        if (string.Equals(tenant, obj.tenant))
                            return string.Equals(accountId, obj.accountId);
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as CloudServiceInfo;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// All fields are empty strings, so the tenant length is 0 and BaseUrl uses the environment
        /// alone.
        /// </summary>
        public static CloudServiceInfo Default => new CloudServiceInfo("", "", "");

        public string BaseUrl(ServiceEndPoint endPoint)
        {
            string value;
            if (tenant.Length > 0)
            {
                value = tenant + "/" + environment;
            }
            else
            {
                var text = environment;
                // string.Equals against null is true only for a null environment, which becomes
                // the empty string.
                if (string.Equals(text, null))
                {
                    value = "";
                }
                else
                {
                    value = text;
                }
            }
            var text2 = value;
            switch (endPoint.Tag)
            {
                case 1:
                    return "https://" + cloudApiHostName + "/v2.0/" + text2 + "/api/microsoft/automation/v2.0/";
                case 2:
                    return "https://" + cloudApiHostName + "/v2.0/" + text2 + "/dev/";
                default:
                    return "https://" + CloudHostName + "/" + text2 + "/";
            }
        }

        /// <summary>
        /// Renders "cloud:" followed by tenant and environment through System.Uri. accountId is
        /// left out, so two values that differ only by account print the same.
        /// </summary>
        public override string ToString()
        {
            var uri = new Uri("cloud:" + tenant + ":" + environment);
            return uri.ToString();
        }

        public bool Equals(CloudServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(environment, obj.environment))
                    {
                        if (string.Equals(tenant, obj.tenant))
                            return string.Equals(accountId, obj.accountId);
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as CloudServiceInfo;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Identifies a CosmoAlpaca container by host, container path, tenant and credential
    /// identifier. BaseUrl always uses https on the default port and appends fixed suffixes after
    /// the container. makeUrl sends "default" when the tenant is empty. TryParse builds this when
    /// its caller passes cosmoAlpacaHint.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class CosmoAlpacaServiceInfo : IEquatable<CosmoAlpacaServiceInfo>, IStructuralEquatable, IComparable<CosmoAlpacaServiceInfo>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string hostName;

        /// <summary>
        /// Container path as taken from the URL. BaseUrl adds no slash between it and the suffixes
        /// it appends.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string container;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string tenant;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BcCredentialManager.CredentialIdentifier identifier;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public string HostName => hostName;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public string Container => container;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public string Tenant => tenant;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        [DebuggerNonUserCode]
        public BcCredentialManager.CredentialIdentifier Identifier => identifier;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CosmoAlpacaServiceInfo))]
        public CosmoAlpacaServiceInfo(string hostName, string container, string tenant, BcCredentialManager.CredentialIdentifier identifier)
        {
            this.hostName = hostName;
            this.container = container;
            this.tenant = tenant;
            this.identifier = identifier;
        }

        /// <summary>
        /// Ordinal comparison of host, container and tenant, then the identifier with the generic
        /// comparer; the first difference decides.
        /// </summary>
        public int CompareTo(CosmoAlpacaServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = string.CompareOrdinal(hostName, obj.hostName);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(container, obj.container);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    var num3 = string.CompareOrdinal(tenant, obj.tenant);
                    if (num3 < 0)
                        return num3;
                    if (num3 > 0)
                        return num3;
                    var comparer = LanguagePrimitives.GenericComparer;
                    return identifier.CompareTo(obj.identifier, comparer);
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((CosmoAlpacaServiceInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var cosmoAlpacaServiceInfo = (CosmoAlpacaServiceInfo)obj;
            if (this != null)
            {
                if ((CosmoAlpacaServiceInfo)obj != null)
                {
                    var num = string.CompareOrdinal(hostName, cosmoAlpacaServiceInfo.hostName);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    var num2 = string.CompareOrdinal(container, cosmoAlpacaServiceInfo.container);
                    if (num2 < 0)
                        return num2;
                    if (num2 > 0)
                        return num2;
                    var num3 = string.CompareOrdinal(tenant, cosmoAlpacaServiceInfo.tenant);
                    if (num3 < 0)
                        return num3;
                    if (num3 > 0)
                        return num3;
                    return identifier.CompareTo(cosmoAlpacaServiceInfo.identifier, comp);
                }
                return 1;
            }
            if ((CosmoAlpacaServiceInfo)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Hashes identifier, tenant, container and host in that order with the shared mixing step;
        /// null strings count as 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (identifier.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                var num2 = -1640531527;
                var text = tenant;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = ((object)text).GetHashCode();
                }
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                var num4 = -1640531527;
                text = container;
                int num5;
                if (text == null)
                {
                    num5 = 0;
                }
                else
                {
                    num5 = ((object)text).GetHashCode();
                }
                num = num4 + (num5 + ((num << 6) + (num >> 2)));
                var num6 = -1640531527;
                text = hostName;
                int num7;
                if (text == null)
                {
                    num7 = 0;
                }
                else
                {
                    num7 = ((object)text).GetHashCode();
                }
                num = num6 + (num7 + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ordinal equality of the three strings first; the identifier is compared with the
        /// comparer only when they all match.
        /// </summary>
        public bool Equals(CosmoAlpacaServiceInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(hostName, obj.hostName))
                    {
                        if (string.Equals(container, obj.container))
                        {
                            if (string.Equals(tenant, obj.tenant))
                            {
                                var value = identifier;
                                var item = obj.identifier;
                                return value.Equals(item, comp);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as CosmoAlpacaServiceInfo;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// Empty host and container, tenant "default", and a Basic identifier with an empty name.
        /// TryParse reuses only the identifier from here.
        /// </summary>
        public static CosmoAlpacaServiceInfo Default => new CosmoAlpacaServiceInfo("", "", "default", BcCredentialManager.CredentialIdentifier.NewBasic(""));

        public string BaseUrl(ServiceEndPoint endPoint)
        {
            var text = "https://" + defaultHost(hostName) + "/";
            switch (endPoint.Tag)
            {
                case 1:
                    return text + container + "rest/api/microsoft/automation/v2.0/";
                case 2:
                    return text + container + "dev/dev/";
                default:
                    return text + container;
            }
        }

        /// <summary>
        /// Renders "cosmo-alpaca:" followed by host, container and tenant, through System.Uri. The
        /// identifier is not included.
        /// </summary>
        public override string ToString()
        {
            var uri = new Uri("cosmo-alpaca:" + hostName + ":" + container + ":" + tenant);
            return uri.ToString();
        }

        public bool Equals(CosmoAlpacaServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(hostName, obj.hostName))
                    {
                        if (string.Equals(container, obj.container))
                        {
                            if (string.Equals(tenant, obj.tenant))
                                return identifier.Equals(obj.identifier);
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as CosmoAlpacaServiceInfo;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Pair of strings reported with telemetry: the service kind ("OnPrem", "Cloud" or
    /// "CosmoAlpaca") and the text of the auth type. ServiceInfo.TelemetryArgs builds it.
    /// Comparison, hashing and equality are ordinal over both fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class ServiceTelemetryArgs : IEquatable<ServiceTelemetryArgs>, IStructuralEquatable, IComparable<ServiceTelemetryArgs>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string serviceType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string authType;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public string ServiceType => serviceType;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public string AuthType => authType;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceTelemetryArgs))]
        public ServiceTelemetryArgs(string serviceType, string authType)
        {
            this.serviceType = serviceType;
            this.authType = authType;
        }

        /// <summary>
        /// Uses the F# %+A structured printer, so both field names appear in the text.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ServiceTelemetryArgs, string>>(new PrintfFormat<FSharpFunc<ServiceTelemetryArgs, string>, Unit, string, string, ServiceTelemetryArgs>("%+A")).Invoke(this);
        }

        public int CompareTo(ServiceTelemetryArgs obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = string.CompareOrdinal(serviceType, obj.serviceType);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    return string.CompareOrdinal(authType, obj.authType);
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ServiceTelemetryArgs)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var serviceTelemetryArgs = (ServiceTelemetryArgs)obj;
            if (this != null)
            {
                if ((ServiceTelemetryArgs)obj != null)
                {
                    var num = string.CompareOrdinal(serviceType, serviceTelemetryArgs.serviceType);
                    if (num < 0)
                        return num;
                    if (num > 0)
                        return num;
                    return string.CompareOrdinal(authType, serviceTelemetryArgs.authType);
                }
                return 1;
            }
            if ((ServiceTelemetryArgs)obj != null)
                return -1;
            return 0;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                var num2 = -1640531527;
                var text = authType;
                int num3;
                if (text == null)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = ((object)text).GetHashCode();
                }
                num = num2 + (num3 + ((num << 6) + (num >> 2)));
                var num4 = -1640531527;
                text = serviceType;
                int num5;
                if (text == null)
                {
                    num5 = 0;
                }
                else
                {
                    num5 = ((object)text).GetHashCode();
                }
                num = num4 + (num5 + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ServiceTelemetryArgs obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(serviceType, obj.serviceType))
                        return string.Equals(authType, obj.authType);
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as ServiceTelemetryArgs;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        public bool Equals(ServiceTelemetryArgs obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(serviceType, obj.serviceType))
                        return string.Equals(authType, obj.authType);
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as ServiceTelemetryArgs;
            if (other != null)
                return Equals(other);
            return false;
        }
    }

    /// <summary>
    /// Top-level description of a service: one of OnPrem (tag 0), Cloud (1) or CosmoAlpaca (2),
    /// each wrapping the matching record. Members that depend on the kind test the runtime type and
    /// forward to the wrapped record, and every URL property goes through makeUrl. TryParse is the
    /// entry point that produces a value from a connection string.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class ServiceInfo : IEquatable<ServiceInfo>, IStructuralEquatable, IComparable<ServiceInfo>, IComparable, IStructuralComparable
    {
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
        [DebuggerNonUserCode]
        internal ServiceInfo() { }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        public static ServiceInfo NewOnPrem(OnPremServiceInfo item)
        {
            return new OnPrem(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsOnPrem
        {
            [DebuggerNonUserCode]
            get
            {
                return this is OnPrem;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        public static ServiceInfo NewCloud(CloudServiceInfo item)
        {
            return new Cloud(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCloud
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Cloud;
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        public static ServiceInfo NewCosmoAlpaca(CosmoAlpacaServiceInfo item)
        {
            return new CosmoAlpaca(item);
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsCosmoAlpaca
        {
            [DebuggerNonUserCode]
            get
            {
                return this is CosmoAlpaca;
            }
        }

        /// <summary>
        /// Computed by type test, and anything that is neither CosmoAlpaca nor Cloud counts as
        /// OnPrem. The final branches of the members below cast to OnPrem on the same basis.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                int result;
                if (this is CosmoAlpaca)
                {
                    result = 2;
                }
                else if (this is Cloud)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ServiceInfo, string>>(new PrintfFormat<FSharpFunc<ServiceInfo, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case number first, OnPrem &lt; Cloud &lt; CosmoAlpaca, and returns the
        /// difference when the cases differ. When the cases match, it defers to the wrapped
        /// record's comparison, which walks that record's fields in order.
        /// </summary>
        public int CompareTo(ServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is CosmoAlpaca
                        ? 2
                        : this is Cloud
                            ? 1
                            : 0;
                    var num2 = obj is CosmoAlpaca
                        ? 2
                        : obj is Cloud
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        var comparer = LanguagePrimitives.GenericComparer;
                        if (this is Cloud)
                            return ((Cloud)this).item.CompareTo(((Cloud)obj).item, comparer);
                        if (this is CosmoAlpaca)
                            return ((CosmoAlpaca)this).item.CompareTo(((CosmoAlpaca)obj).item, comparer);
                        return ((OnPrem)this).item.CompareTo(((OnPrem)obj).item, comparer);
                    }
                    return num - num2;
                }
                return 1;
            }
            if (obj != null)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ServiceInfo)obj);
        }

        /// <summary>
        /// Same ordering as the single-argument CompareTo, with the supplied comparer passed to the
        /// wrapped record.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var serviceInfo = (ServiceInfo)obj;
            if (this != null)
            {
                if ((ServiceInfo)obj != null)
                {
                    var num = this is CosmoAlpaca
                        ? 2
                        : this is Cloud
                            ? 1
                            : 0;
                    var num2 = serviceInfo is CosmoAlpaca
                        ? 2
                        : serviceInfo is Cloud
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        if (this is Cloud)
                            return ((Cloud)this).item.CompareTo(((Cloud)serviceInfo).item, comp);
                        if (this is CosmoAlpaca)
                            return ((CosmoAlpaca)this).item.CompareTo(((CosmoAlpaca)serviceInfo).item, comp);
                        return ((OnPrem)this).item.CompareTo(((OnPrem)serviceInfo).item, comp);
                    }
                    return num - num2;
                }
                return 1;
            }
            if ((ServiceInfo)obj != null)
                return -1;
            return 0;
        }

        /// <summary>
        /// Mixes the case number with the wrapped record's hash. The shifted case number adds 0 for
        /// OnPrem, 64 for Cloud and 128 for CosmoAlpaca, so records in different cases whose hashes
        /// happen to match still produce different results.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num;
                if (this is Cloud)
                {
                    num = 1;
                    num = -1640531527 + (((Cloud)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                if (this is CosmoAlpaca)
                {
                    num = 2;
                    num = -1640531527 + (((CosmoAlpaca)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                    return num;
                }
                num = 0;
                num = -1640531527 + (((OnPrem)this).item.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when the cases match and the wrapped records are equal under the comparer.
        /// </summary>
        public bool Equals(ServiceInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is CosmoAlpaca
                        ? 2
                        : this is Cloud
                            ? 1
                            : 0;
                    var num2 = obj is CosmoAlpaca
                        ? 2
                        : obj is Cloud
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        if (this is Cloud)
                            return ((Cloud)this).item.Equals(((Cloud)obj).item, comp);
                        if (this is CosmoAlpaca)
                            return ((CosmoAlpaca)this).item.Equals(((CosmoAlpaca)obj).item, comp);
                        return ((OnPrem)this).item.Equals(((OnPrem)obj).item, comp);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as ServiceInfo;
            if (other != null)
                return Equals(other, comp);
            return false;
        }

        /// <summary>
        /// Builds a full URL for an endpoint. The kind's BaseUrl is parsed into a UriBuilder, path
        /// is appended to its path, and the query is rebuilt from an optional tenant parameter
        /// followed by the optional extra query. For an OnPrem value with tenant "t1", CompaniesUrl
        /// yields the OData root plus "companies/" with the query "tenant=t1&amp;$top=1". Without a
        /// tenant, the query is just "$top=1".
        /// </summary>
        internal Uri makeUrl(ServiceEndPoint endPoint, string path, [OptionalArgument] FSharpOption<string> query)
        {
            FSharpOption<UriBuilder> value;
            if (this is Cloud)
            {
                var item = ((Cloud)this).item;
                value = TryCreateUriBuilder(item.BaseUrl(endPoint));
            }
            else if (this is CosmoAlpaca)
            {
                var item2 = ((CosmoAlpaca)this).item;
                value = TryCreateUriBuilder(item2.BaseUrl(endPoint));
            }
            else
            {
                var item3 = ((OnPrem)this).item;
                value = TryCreateUriBuilder(item3.BaseUrl(endPoint));
            }
            // If BaseUrl produced a string UriBuilder cannot parse, a default UriBuilder takes its
            // place, so the method still returns a Uri instead of throwing.
            var uriBuilder = value == null ? new UriBuilder() : value.Value;

            // Plain string concatenation. A relative path becomes its own segment only because the
            // OData and developer roots end in '/'.
            uriBuilder.Path += path;

            FSharpOption<string> tenant;
            // CosmoAlpaca always sends a tenant and falls back to "default". Cloud never sends
            // one, because its tenant is in the path. OnPrem sends its optional tenant unchanged.
            if (this is CosmoAlpaca)
            {
                var cosmoAlpaca = ((CosmoAlpaca)this).item;
                tenant = cosmoAlpaca.tenant.Length == 0
                    ? FSharpOption<string>.Some("default")
                    : FSharpOption<string>.Some(cosmoAlpaca.tenant);
            }
            else if (this is Cloud)
            {
                tenant = null;
            }
            else
            {
                tenant = ((OnPrem)this).item.tenant;
            }

            // The tenant value is escaped so that characters such as '&' or spaces stay inside the
            // parameter.
            var option = tenant == null
                ? null
                : FSharpOption<string>.Some("tenant=" + Uri.EscapeDataString(tenant.Value));

            // The tenant part comes first, then the caller's query. Choose with OptionIdentity
            // drops None entries, NonEmptyFilter drops empty strings, and the rest are joined with
            // '&'. When both parts are absent, the query is empty.
            var parts = FSharpList<FSharpOption<string>>.Cons(option, FSharpList<FSharpOption<string>>.Cons(query, FSharpList<FSharpOption<string>>.Empty));
            uriBuilder.Query = StringModule.Concat("&",
                SeqModule.Filter<string>(NonEmptyFilter.NonEmptyInstance,
                    SeqModule.Choose<FSharpOption<string>, string>(OptionIdentity.OptionIdentityInstance, parts)));

            return uriBuilder.Uri;
        }

        /// <summary>
        /// Root of the web client, with no added path and only the tenant parameter if there is
        /// one.
        /// </summary>
        public Uri ApplicationUrl => makeUrl(ServiceEndPoint.Application, "", null);

        /// <summary>
        /// OData companies list, limited by $top=1 to a single entry.
        /// </summary>
        public Uri CompaniesUrl => makeUrl(ServiceEndPoint.ODataServices, "companies/", FSharpOption<string>.Some("$top=1"));

        /// <summary>
        /// companyId goes between the parentheses unescaped, so the caller supplies it in its final
        /// form.
        /// </summary>
        public Uri ExtensionsUrl(string companyId)
        {
            return makeUrl(ServiceEndPoint.ODataServices, "companies(" + companyId + ")/extensions/", null);
        }

        /// <summary>
        /// Developer metadata address, under the "/dev/" root of the chosen kind.
        /// </summary>
        public Uri DevMetadataUrl => makeUrl(ServiceEndPoint.DevServices, "metadata/", null);

        /// <summary>
        /// Developer packages address, under the same "/dev/" root.
        /// </summary>
        public Uri DevPackagesUrl => makeUrl(ServiceEndPoint.DevServices, "packages/", null);

        /// <summary>
        /// Bare endpoint root plus any tenant parameter, for callers that pick the endpoint at run
        /// time.
        /// </summary>
        public Uri EndPointUri(ServiceEndPoint endPoint)
        {
            return makeUrl(endPoint, "", null);
        }

        /// <summary>
        /// Host the service is reached on. For Cloud this is the web client host, even though the
        /// OData and developer URLs use the API host. For the other kinds it is the stored name,
        /// not the value returned by defaultHost.
        /// </summary>
        public string Host
        {
            get
            {
                if (this is CosmoAlpaca)
                    return ((CosmoAlpaca)this).item.hostName;
                if (this is Cloud)
                    return CloudHostName;
                return ((OnPrem)this).item.hostName;
            }
        }

        /// <summary>
        /// Parses a connection string into a ServiceInfo and the Credentials it implies, or returns
        /// ValueNone when no http or https URL can be formed. Cloud hosts give a Cloud value with
        /// empty EntraId credentials. Other hosts give OnPrem, or CosmoAlpaca when cosmoAlpacaHint
        /// is true, with credentials taken from the URL's user info. For "bc.local/BC" the result
        /// is OnPrem with host "bc.local", instance "BC", no tenant, the default Application port
        /// and Windows credentials.
        /// </summary>
        public static FSharpValueOption<Tuple<ServiceInfo, Credentials>> TryParse(string connectionString, bool cosmoAlpacaHint)
        {
            var parsed = TryParseHttpUri(connectionString);
            FSharpValueOption<Uri> uriOption;
            if (parsed.Tag != 0)
                uriOption = FSharpValueOption<Uri>.NewValueSome(parsed.Item);
            else if (connectionString.Contains("://"))
                uriOption = FSharpValueOption<Uri>.ValueNone;
            else
                uriOption = TryParseHttpUri("http://" + connectionString);

            // Tag 0 is ValueNone: neither attempt produced an http or https URL.
            if (uriOption.Tag == 0)
                return FSharpValueOption<Tuple<ServiceInfo, Credentials>>.ValueNone;

            var uri = uriOption.Item;
            var segments = uri.Segments;
            // Either cloud host, compared ignoring case, selects the cloud branch. User info and
            // query on such URLs are not read.
            if (uri.Host.Equals(CloudHostName, StringComparison.CurrentCultureIgnoreCase) || uri.Host.Equals(cloudApiHostName, StringComparison.CurrentCultureIgnoreCase))
            {
                var first = GetSegment(segments, 1);
                var second = GetSegment(segments, 2);
                // The first segment counts as a tenant only when it parses as a GUID and a second
                // segment follows it. "/<guid>/Production" gives that tenant and environment
                // "Production". "/Production" gives no tenant and environment "Production". A GUID
                // with nothing after it becomes the environment.
                var isTenantId = Guid.TryParse(first, out var tenantId);
                var hasEnvironment = second.Length > 0;
                string tenant;
                string environment;
                if (isTenantId && hasEnvironment)
                {
                    // Guid.ToString writes the lowercase, hyphenated form, so the stored tenant
                    // does not depend on how the URL spelled it.
                    tenant = tenantId.ToString();
                    environment = second;
                }
                else
                {
                    tenant = "";
                    environment = first;
                }
                var cloud = NewCloud(new CloudServiceInfo(environment, tenant, ""));
                // A cloud service is always paired with EntraId credentials, created here with all
                // four fields empty.
                var entraIdCredentials = Credentials.NewEntraIdCredentials(new BcCredentialManager.EntraIdCredentials("", "", "", ""));
                return FSharpValueOption<Tuple<ServiceInfo, Credentials>>.NewValueSome(new Tuple<ServiceInfo, Credentials>(cloud, entraIdCredentials));
            }

            Credentials credentials;
            // User info such as "user:p%40ss" becomes Basic credentials with each part unescaped,
            // so the password is "p@ss". The split stops at the first ':', so any later colons
            // stay in the password. User info without ':' is taken as a user name with an empty
            // password, and no user info at all means Windows credentials.
            if (uri.UserInfo.Length > 0)
            {
                BcCredentialManager.BasicCredentials basicCredentials;
                if (uri.UserInfo.Contains(':'))
                {
                    var userInfo = uri.UserInfo.Split(':', 2);
                    basicCredentials = new BcCredentialManager.BasicCredentials(Uri.UnescapeDataString(userInfo[0]), Uri.UnescapeDataString(userInfo[1]));
                }
                else
                {
                    basicCredentials = new BcCredentialManager.BasicCredentials(Uri.UnescapeDataString(uri.UserInfo), "");
                }
                credentials = Credentials.NewBasicCredentials(basicCredentials);
            }
            else
            {
                credentials = Credentials.WindowsCredentials;
            }

            // The tenant parameter name is matched ignoring case, and its value is already
            // unescaped.
            var tenantParameter = GetQueryParameter(uri, "tenant");
            var useSsl = string.Equals(uri.Scheme, "https");
            // Uri.Port reports 80 or 443 when the URL names no port, so DefaultOf stores ValueNone
            // in that case. A value that does not fit in ushort, such as -1, becomes 0, which
            // ResolvePort also treats as the default.
            var port = ushort.TryParse(uri.Port.ToString(), out var parsedPort) ? parsedPort : (ushort)0;
            // Only the Application endpoint takes its port and TLS flag from the URL; the OData
            // and developer settings come from OnPremServiceInfo.Default.
            var applicationService = EndPointInfo.DefaultOf(ServiceEndPoint.Application, FSharpOption<ushort>.Some(port), FSharpOption<bool>.Some(useSsl));

            ServiceInfo serviceInfo;
            if (cosmoAlpacaHint)
            {
                // The container comes from the first path segment, passed to
                // Typex_String.WithoutSuffix with "rest" when the segment ends in "rest" and with
                // "dev" otherwise.
                var container = GetSegment(segments, 1).EndsWith("rest")
                    ? Typex_String.WithoutSuffix(GetSegment(segments, 1), "rest")
                    : Typex_String.WithoutSuffix(GetSegment(segments, 1), "dev");
                var defaults = CosmoAlpacaServiceInfo.Default;
                var tenant = tenantParameter == null ? "" : tenantParameter.Value;
                // CosmoAlpaca keeps the tenant query value or an empty string, which makeUrl later
                // sends as "default". The identifier is the Basic one from
                // CosmoAlpacaServiceInfo.Default.
                serviceInfo = NewCosmoAlpaca(new CosmoAlpacaServiceInfo(uri.Host, container, tenant, defaults.identifier));
            }
            else
            {
                var defaults = OnPremServiceInfo.Default;
                // OnPrem keeps the tenant as an option, so a URL without the parameter leaves it
                // None and makeUrl adds no tenant to the query.
                serviceInfo = NewOnPrem(new OnPremServiceInfo(uri.Host, GetSegment(segments, 1), tenantParameter, defaults.identifier, defaults.authType, applicationService, defaults.oDataServices, defaults.developerServices));
            }
            return FSharpValueOption<Tuple<ServiceInfo, Credentials>>.NewValueSome(new Tuple<ServiceInfo, Credentials>(serviceInfo, credentials));
        }

        /// <summary>
        /// Returns the wrapped record when this is the OnPrem case and None otherwise, so callers
        /// can branch without type tests; TryCloud and TryCosmoAlpaca below work the same way.
        /// </summary>
        public FSharpOption<OnPremServiceInfo> TryOnPrem
        {
            get
            {
                if (this is OnPrem)
                    return FSharpOption<OnPremServiceInfo>.Some(((OnPrem)this).item);
                return null;
            }
        }

        public FSharpOption<CloudServiceInfo> TryCloud
        {
            get
            {
                if (this is Cloud)
                    return FSharpOption<CloudServiceInfo>.Some(((Cloud)this).item);
                return null;
            }
        }

        public FSharpOption<CosmoAlpacaServiceInfo> TryCosmoAlpaca
        {
            get
            {
                if (this is CosmoAlpaca)
                    return FSharpOption<CosmoAlpacaServiceInfo>.Some(((CosmoAlpaca)this).item);
                return null;
            }
        }

        /// <summary>
        /// Fixed label for each kind. TelemetryArgs produces the same three strings.
        /// </summary>
        public string ServiceType
        {
            get
            {
                if (this is CosmoAlpaca)
                    return "CosmoAlpaca";
                if (this is OnPrem)
                    return "OnPrem";
                return "Cloud";
            }
        }

        /// <summary>
        /// Credential lookup key for the service. Cloud derives an EntraId identifier from
        /// accountId, which TryParse leaves empty. The other kinds return their stored identifier.
        /// </summary>
        public BcCredentialManager.CredentialIdentifier Identifier
        {
            get
            {
                if (this is Cloud)
                    return BcCredentialManager.CredentialIdentifier.NewEntraId(((Cloud)this).item.accountId);
                if (this is CosmoAlpaca)
                    return ((CosmoAlpaca)this).item.identifier;
                return ((OnPrem)this).item.identifier;
            }
        }

        /// <summary>
        /// Cloud is always EntraId and CosmoAlpaca always Basic, whatever Credentials value
        /// TryParse paired with them. Only OnPrem reads its stored auth type.
        /// </summary>
        public BcCredentialManager.AuthType AuthType
        {
            get
            {
                if (this is Cloud)
                    return BcCredentialManager.AuthType.EntraId;
                if (this is CosmoAlpaca)
                    return BcCredentialManager.AuthType.Basic;
                return ((OnPrem)this).item.authType;
            }
        }

        /// <summary>
        /// Pairs the kind label with AuthType's ToString; a new record is built on each read.
        /// </summary>
        public ServiceTelemetryArgs TelemetryArgs
        {
            get
            {
                string serviceType;
                if (this is CosmoAlpaca)
                    serviceType = "CosmoAlpaca";
                else if (this is OnPrem)
                    serviceType = "OnPrem";
                else
                    serviceType = "Cloud";
                return new ServiceTelemetryArgs(serviceType, AuthType.ToString());
            }
        }

        /// <summary>
        /// Delegates to the wrapped record, so the text starts with "cosmo-alpaca:", "on-prem:" or
        /// "cloud:" according to the kind.
        /// </summary>
        public override string ToString()
        {
            if (this is CosmoAlpaca)
                return ((CosmoAlpaca)this).item.ToString();
            if (this is OnPrem)
                return ((OnPrem)this).item.ToString();
            return ((Cloud)this).item.ToString();
        }

        /// <summary>
        /// Same case-then-record rule as the comparer overload, using the records' default Equals.
        /// </summary>
        public bool Equals(ServiceInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    var num = this is CosmoAlpaca
                        ? 2
                        : this is Cloud
                            ? 1
                            : 0;
                    var num2 = obj is CosmoAlpaca
                        ? 2
                        : obj is Cloud
                            ? 1
                            : 0;
                    if (num == num2)
                    {
                        if (this is Cloud)
                            return ((Cloud)this).item.Equals(((Cloud)obj).item);
                        if (this is CosmoAlpaca)
                            return ((CosmoAlpaca)this).item.Equals(((CosmoAlpaca)obj).item);
                        return ((OnPrem)this).item.Equals(((OnPrem)obj).item);
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as ServiceInfo;
            if (other != null)
                return Equals(other);
            return false;
        }

        /// <summary>
        /// Case class for an on-premises service. Its constructor is internal, so callers outside
        /// the assembly use ServiceInfo.NewOnPrem.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(OnPremDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class OnPrem : ServiceInfo
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OnPremServiceInfo item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            internal OnPrem(OnPremServiceInfo item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public OnPremServiceInfo Item => item;
        }

        /// <summary>
        /// Case class for a cloud service, created through ServiceInfo.NewCloud.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CloudDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Cloud : ServiceInfo
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CloudServiceInfo item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            internal Cloud(CloudServiceInfo item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public CloudServiceInfo Item => item;
        }

        /// <summary>
        /// Case class for a CosmoAlpaca container, created through ServiceInfo.NewCosmoAlpaca.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(CosmoAlpacaDebugView))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class CosmoAlpaca : ServiceInfo
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly CosmoAlpacaServiceInfo item;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            internal CosmoAlpaca(CosmoAlpacaServiceInfo item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CosmoAlpacaServiceInfo Item => item;
        }

        /// <summary>
        /// Debugger proxy that shows the wrapped OnPrem record as Item.
        /// </summary>
        [SpecialName]
        internal class OnPremDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OnPrem _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            public OnPremDebugView(OnPrem obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public OnPremServiceInfo Item => _obj.item;
        }

        /// <summary>
        /// Debugger proxy that shows the wrapped Cloud record as Item.
        /// </summary>
        [SpecialName]
        internal class CloudDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Cloud _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            public CloudDebugView(Cloud obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public CloudServiceInfo Item => _obj.item;
        }

        /// <summary>
        /// Debugger proxy that shows the wrapped CosmoAlpaca record as Item.
        /// </summary>
        [SpecialName]
        internal class CosmoAlpacaDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CosmoAlpaca _obj;

            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ServiceInfo))]
            [DebuggerNonUserCode]
            public CosmoAlpacaDebugView(CosmoAlpaca obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public CosmoAlpacaServiceInfo Item => _obj.item;
        }
    }

    /// <summary>
    /// Identity function that makeUrl hands to SeqModule.Choose, which keeps the contents of Some
    /// entries and drops None. One shared instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class OptionIdentity : FSharpFunc<FSharpOption<string>, FSharpOption<string>>
    {
        internal static readonly OptionIdentity OptionIdentityInstance = new OptionIdentity();

        [DebuggerNonUserCode]
        internal OptionIdentity()
        {
        }

        public override FSharpOption<string> Invoke(FSharpOption<string> x)
        {
            return x;
        }
    }

    /// <summary>
    /// Predicate that keeps non-null, non-empty strings, so an empty query part adds no stray
    /// '&amp;' in makeUrl.
    /// </summary>
    [Serializable]
    internal sealed class NonEmptyFilter : FSharpFunc<string, bool>
    {
        internal static readonly NonEmptyFilter NonEmptyInstance = new NonEmptyFilter();

        [DebuggerNonUserCode]
        internal NonEmptyFilter()
        {
        }

        public override bool Invoke(string s)
        {
            return !string.IsNullOrEmpty(s);
        }
    }

    /// <summary>
    /// Predicate that GetQueryParameter uses to keep only query pieces containing '=', so a bare
    /// flag such as "debug" is skipped before the pieces are split into name and value.
    /// </summary>
    [Serializable]
    internal sealed class ContainsEqualsFilter : FSharpFunc<string, bool>
    {
        internal static readonly ContainsEqualsFilter ContainsEqualsInstance = new ContainsEqualsFilter();

        [DebuggerNonUserCode]
        internal ContainsEqualsFilter()
        {
        }

        public override bool Invoke(string _arg1)
        {
            return _arg1.Contains("=");
        }
    }
}
