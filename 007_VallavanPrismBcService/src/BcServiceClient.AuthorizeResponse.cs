/*
 * Defines the result types for authorizing and calling the BC service. The first is a five-case
 * union that holds either credentials or one of four kinds of failure: an HTTP response, a
 * timeout, a request exception or an MSAL service error. The second is a two-case union that holds
 * either an HttpClient or an HttpStatusCode. The third is an immutable record struct that
 * describes an extension by id, display name, publisher and version. Every payload sits in a
 * readonly field set once by an internal or public constructor, so equality, hashing and ordering
 * can read fields without locking. Equality and hashing check the case first and only then the
 * payload, and all printing goes through F# %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;
using Principal = Vallavan.Prism.BcService.BcServiceInfo.Credentials;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        [Serializable()]
        [RequireQualifiedAccess()]
        [CompilationMapping(SourceConstructFlags.SumType)]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public abstract partial class AuthorizeResponse : IEquatable<BcServiceClient.AuthorizeResponse>, IStructuralEquatable
        {
            /// <summary>
            /// Case number fixed at construction: 0 Success, 1 HttpFailure, 2 TimeoutFailure, 3
            /// RequestFailure, 4 MsalFailure. Tag and every Is* property read it, so a new case
            /// needs the next unused number here, in its factory and in its Is* check.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Internal so only this assembly can pick a tag. The DynamicDependency keeps fields,
            /// properties and nested case types from being trimmed, because %A printing reaches
            /// them through reflection.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.AuthorizeResponse))]
            [DebuggerNonUserCode()]
            internal AuthorizeResponse(int _tag)
            {
                // Stored once and never reassigned, so a value's case cannot change after it is
                // built.
                this._tag = _tag;
            }

            /// <summary>
            /// Builds the tag 0 case around a credentials value, the Principal alias. The return
            /// type is the base class, so callers branch on Tag or the Is* properties.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode()]
            public static AuthorizeResponse NewSuccess(Principal item)
            {
                return new AuthorizeResponse.Success(item);
            }

            [DebuggerNonUserCode()]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSuccess
            {
                [DebuggerNonUserCode()]
                get
                {
                    // True only for tag 0; the other four Is* properties differ only in the number
                    // they compare against.
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Tag 1 keeps the HttpResponseMessage itself, so the caller can still read the status
            /// and content of the failed response. Nothing here disposes it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode()]
            public static AuthorizeResponse NewHttpFailure(HttpResponseMessage item)
            {
                return new AuthorizeResponse.HttpFailure(item);
            }

            [DebuggerNonUserCode()]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsHttpFailure
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.Tag == 1;
                }
            }

            /// <summary>
            /// Tag 2 holds a TaskCanceledException, which HttpClient raises on timeout or
            /// cancellation, and keeps it apart from other request errors.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode()]
            public static AuthorizeResponse NewTimeoutFailure(TaskCanceledException item)
            {
                return new AuthorizeResponse.TimeoutFailure(item);
            }

            [DebuggerNonUserCode()]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTimeoutFailure
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.Tag == 2;
                }
            }

            /// <summary>
            /// Tag 3 holds an HttpRequestException, which HttpClient throws for transport-level
            /// problems such as connection failures rather than for a non-success status code.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            [DebuggerNonUserCode()]
            public static AuthorizeResponse NewRequestFailure(HttpRequestException item)
            {
                return new AuthorizeResponse.RequestFailure(item);
            }

            [DebuggerNonUserCode()]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsRequestFailure
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.Tag == 3;
                }
            }

            /// <summary>
            /// Tag 4 holds an MsalServiceException from Microsoft.Identity.Client, the error type
            /// for a failure reported by the identity service.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
            [DebuggerNonUserCode()]
            public static AuthorizeResponse NewMsalFailure(MsalServiceException item)
            {
                return new AuthorizeResponse.MsalFailure(item);
            }

            [DebuggerNonUserCode()]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsMsalFailure
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.Tag == 4;
                }
            }

            [SpecialName()]
            [DebuggerNonUserCode()]
            internal string __DebugDisplay()
            {
                // Backs the DebuggerDisplay attribute on the class. It uses the same structured F#
                // printing as ToString, with the extra 0.8 width and precision flags in the
                // pattern.
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AuthorizeResponse, string>, Unit, string, string>("%+0.8A")).Invoke(this);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [DebuggerNonUserCode()]
            public int Tag
            {
                [DebuggerNonUserCode()]
                get
                {
                    // Exposes the stored case number, 0 to 4 as listed on the field.
                    return this._tag;
                }
            }

            public override string ToString()
            {
                // Builds an F# printf formatter for the %+A pattern and applies it to this value,
                // giving the case name and its payload; the formatter is created anew on each
                // call.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AuthorizeResponse, string>>(new PrintfFormat<FSharpFunc<AuthorizeResponse, string>, Unit, string, string, AuthorizeResponse>("%+A")).Invoke(this);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    // Delegates the case-aware hash to BcServiceClient.HashAuthorizeOutcome and
                    // passes the caller's comparer through, so hashing follows the same comparer
                    // the caller uses for equality.
                    return BcServiceClient.HashAuthorizeOutcome(comp, this);
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                // Sealed so no case class can override it. Passes the F# generic equality
                // comparer, so plain GetHashCode and structural hashing with that comparer give
                // the same number.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
        }

        public abstract partial class AuthorizedClientResponse : IEquatable<BcServiceClient.AuthorizedClientResponse>, IStructuralEquatable
        {
            /// <summary>
            /// Hashes the case first, then the payload: the running hash starts at the case number,
            /// 0 for AuthorizedClient and 1 for NoClient, and one mixing step adds the payload
            /// hash. Example: NoClient(HttpStatusCode.NotFound) hashes the enum as 404, so the
            /// result is -1640531527 + 404 + ((1 &lt;&lt; 6) + (1 &gt;&gt; 2)) = -1640531527 + 468
            /// = -1640531059.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int hash = 0;
                    BcServiceClient.AuthorizedClientResponse.AuthorizedClient authorizedClient;

                    // The case is found by a runtime type test, because this union has no tag
                    // field. Anything that is not AuthorizedClient is cast to NoClient, so a third
                    // subclass would throw InvalidCastException here.
                    if (this is BcServiceClient.AuthorizedClientResponse.AuthorizedClient)
                    {
                        authorizedClient = (BcServiceClient.AuthorizedClientResponse.AuthorizedClient)this;
                        hash = 0;
                        // With the start value 0 the shift term is 0, so the result is the
                        // client's hash, computed through comp, plus -1640531527.
                        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<HttpClient>(comp, authorizedClient.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                    else
                    {
                        BcServiceClient.AuthorizedClientResponse.NoClient noClient = (BcServiceClient.AuthorizedClientResponse.NoClient)this;
                        hash = 1;
                        // The status code goes through the default generic hash, so comp plays no
                        // part for this case; the start value 1 adds 64 from the shift term.
                        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic<HttpStatusCode>(noClient.item) + ((hash << 6) + (hash >> 2)));
                        return hash;
                    }
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Structural equality under a supplied comparer. A null argument gives false,
            /// different cases give false before any payload is read, and matching cases compare
            /// their single payload.
            /// </summary>
            public bool Equals(BcServiceClient.AuthorizedClientResponse obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Tags are taken from the type, 1 for NoClient and 0 otherwise, the same
                        // numbering GetHashCode starts from, so equal values also hash alike.
                        int tagOfThis = this is BcServiceClient.AuthorizedClientResponse.NoClient ? 1 : 0;

                        int tagOfOther = obj is BcServiceClient.AuthorizedClientResponse.NoClient ? 1 : 0;

                        if (tagOfThis == tagOfOther)
                        {
                            if (this is BcServiceClient.AuthorizedClientResponse.AuthorizedClient)
                            {
                                BcServiceClient.AuthorizedClientResponse.AuthorizedClient objTag = (BcServiceClient.AuthorizedClientResponse.AuthorizedClient)this;

                                BcServiceClient.AuthorizedClientResponse.AuthorizedClient otherObjTag = (BcServiceClient.AuthorizedClientResponse.AuthorizedClient)obj;

                                // The HttpClient payloads are compared through comp, so the
                                // caller's comparer decides what counts as the same client.
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<HttpClient>(comp, objTag.item, otherObjTag.item);
                            }
                            else
                            {
                                BcServiceClient.AuthorizedClientResponse.NoClient objTag = (BcServiceClient.AuthorizedClientResponse.NoClient)this;

                                BcServiceClient.AuthorizedClientResponse.NoClient otherObjTag = (BcServiceClient.AuthorizedClientResponse.NoClient)obj;

                                // Status codes compare by enum value, so two separately built
                                // NoClient(HttpStatusCode.Forbidden) values are equal.
                                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<HttpStatusCode>(objTag.item, otherObjTag.item);
                            }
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
                else
                {
                    return (obj != null) ? false : true;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The as cast turns null or an object of another type into null, which returns
                // false instead of throwing.
                BcServiceClient.AuthorizedClientResponse objTag = obj as BcServiceClient.AuthorizedClientResponse;
                if (objTag != null)
                {
                    return this.Equals(objTag, comp);
                }
                return false;
            }

            /// <summary>
            /// IEquatable path: the same null, case and payload steps as the comparer overload, but
            /// with F# default equality and no caller-supplied comparer.
            /// </summary>
            public bool Equals(BcServiceClient.AuthorizedClientResponse obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tagOfThis = this is BcServiceClient.AuthorizedClientResponse.NoClient ? 1 : 0;

                        int tagOfOther = obj is BcServiceClient.AuthorizedClientResponse.NoClient ? 1 : 0;

                        if (tagOfThis == tagOfOther)
                        {
                            if (this is BcServiceClient.AuthorizedClientResponse.AuthorizedClient)
                            {
                                BcServiceClient.AuthorizedClientResponse.AuthorizedClient objTag = (BcServiceClient.AuthorizedClientResponse.AuthorizedClient)this;

                                BcServiceClient.AuthorizedClientResponse.AuthorizedClient otherObjTag = (BcServiceClient.AuthorizedClientResponse.AuthorizedClient)obj;

                                // F# ER equality on the client payload, the same form the F# =
                                // operator uses.
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<HttpClient>(objTag.item, otherObjTag.item);
                            }
                            else
                            {
                                BcServiceClient.AuthorizedClientResponse.NoClient objTag = (BcServiceClient.AuthorizedClientResponse.NoClient)this;

                                BcServiceClient.AuthorizedClientResponse.NoClient otherObjTag = (BcServiceClient.AuthorizedClientResponse.NoClient)obj;

                                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<HttpStatusCode>(objTag.item, otherObjTag.item);
                            }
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
                else
                {
                    return (obj != null) ? false : true;
                }
            }

            public sealed override bool Equals(object obj)
            {
                // Sealed so both cases share it. Routes object equality to the typed overload, so
                // collections and the F# = operator agree; null and unrelated objects give false.
                BcServiceClient.AuthorizedClientResponse objTag = obj as BcServiceClient.AuthorizedClientResponse;
                if (objTag != null)
                {
                    return this.Equals(objTag);
                }
                return false;
            }

            /// <summary>
            /// Case 0 holds an HttpClient; the debugger shows it through AuthorizedClientDebugView
            /// instead of its raw fields.
            /// </summary>
            [Serializable()]
            [SpecialName()]
            [DebuggerTypeProxy(typeof(BcServiceClient.AuthorizedClientResponse.AuthorizedClientDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class AuthorizedClient : BcServiceClient.AuthorizedClientResponse
            {
                /// <summary>
                /// Internal so the base class's equality and hashing can read it directly. Hidden
                /// in the debugger because Item and the debug view already show it.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly HttpClient item;

                /// <summary>
                /// Internal, so only code in this assembly can create this case. The
                /// DynamicDependency keeps the union's members from being trimmed.
                /// </summary>
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.AuthorizedClientResponse))]
                [DebuggerNonUserCode()]
                internal AuthorizedClient(HttpClient item)
                    : base()
                {
                    this.item = item;
                }

                /// <summary>
                /// Field mapping (0, 0) marks the first field of case 0. There is no setter, so a
                /// built value cannot be pointed at another client.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode()]
                public HttpClient Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Case 1 carries only an HttpStatusCode and no client; its debugger view is
            /// NoClientDebugView.
            /// </summary>
            [Serializable()]
            [SpecialName()]
            [DebuggerTypeProxy(typeof(BcServiceClient.AuthorizedClientResponse.NoClientDebugView))]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class NoClient : BcServiceClient.AuthorizedClientResponse
            {
                /// <summary>
                /// Held by value and compared and hashed as an enum.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly HttpStatusCode item;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.AuthorizedClientResponse))]
                [DebuggerNonUserCode()]
                internal NoClient(HttpStatusCode item)
                    : base()
                {
                    this.item = item;
                }

                /// <summary>
                /// Field mapping (1, 0) marks the first field of case 1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode()]
                public HttpStatusCode Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this.item;
                    }
                }
            }

            /// <summary>
            /// Debugger proxy for AuthorizedClient that exposes its one field as Item, so the
            /// inspector lists the client instead of internal members.
            /// </summary>
            [SpecialName()]
            internal class AuthorizedClientDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal BcServiceClient.AuthorizedClientResponse.AuthorizedClient _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.AuthorizedClientResponse))]
                [DebuggerNonUserCode()]
                public AuthorizedClientDebugView(BcServiceClient.AuthorizedClientResponse.AuthorizedClient obj)
                {
                    // Keeps a reference to the inspected case, and each Item read fetches the live
                    // field from it.
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode()]
                public HttpClient Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }

            /// <summary>
            /// Same proxy role for NoClient, showing the status code as Item.
            /// </summary>
            [SpecialName()]
            internal class NoClientDebugView
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal BcServiceClient.AuthorizedClientResponse.NoClient _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.AuthorizedClientResponse))]
                [DebuggerNonUserCode()]
                public NoClientDebugView(BcServiceClient.AuthorizedClientResponse.NoClient obj)
                {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode()]
                public HttpStatusCode Item
                {
                    [DebuggerNonUserCode()]
                    get
                    {
                        return this._obj.item;
                    }
                }
            }
        }

        /// <summary>
        /// Immutable value for one extension. Equality and ordering both walk id, name, publisher
        /// and version in that order, with ordinal, case-sensitive strings, so values that are
        /// Equals also compare as 0.
        /// </summary>
        [Serializable()]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public readonly struct ALExtension : IEquatable<BcServiceClient.ALExtension>, IStructuralEquatable, IComparable<BcServiceClient.ALExtension>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// First key in CompareTo and Equals, so two values with different ids never compare as
            /// 0, whatever their names.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Guid ExtensionId;

            /// <summary>
            /// Compared ordinally and case-sensitively, so "Sales" and "sales" are different names.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string ExtensionName;

            /// <summary>
            /// Third key, consulted only when the ids and names match.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string PublisherName;

            /// <summary>
            /// Last tie-breaker in CompareTo, read only when id, name and publisher all match.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Version ExtensionVersion;

            /// <summary>
            /// Parameters fill ExtensionId, ExtensionName, PublisherName and ExtensionVersion in
            /// that order. Nothing is checked, so null strings or a null version are stored as
            /// given.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(BcServiceClient.ALExtension))]
            public ALExtension(Guid id, string displayName, string publisher, Version version)
            {
                this.ExtensionId = id;
                this.ExtensionName = displayName;
                this.PublisherName = publisher;
                this.ExtensionVersion = version;
            }

            /// <summary>
            /// Field index 0; these indexes set the order in which F# reflection and %A printing
            /// list the four properties.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            [DebuggerNonUserCode()]
            public Guid Id
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.ExtensionId;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [DebuggerNonUserCode()]
            public string DisplayName
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.ExtensionName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            [DebuggerNonUserCode()]
            public string Publisher
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.PublisherName;
                }
            }

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            [DebuggerNonUserCode()]
            public Version Version
            {
                [DebuggerNonUserCode()]
                get
                {
                    return this.ExtensionVersion;
                }
            }

            public override string ToString()
            {
                // Prints the value as an F# record through %+A; the formatter is built anew on
                // each call.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ALExtension, string>>(new PrintfFormat<FSharpFunc<ALExtension, string>, Unit, string, string, ALExtension>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Lexicographic order: Guid, then name, then publisher by ordinal code units, then
            /// Version. The first nonzero result is returned as is, so only its sign carries
            /// meaning. Example: with equal ids, names "Base" and "base" give a negative result
            /// because 'B' (66) comes before 'b' (98), and publisher and version are never read.
            /// </summary>
            public int CompareTo(ALExtension obj)
            {
                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, this.ExtensionId, obj.ExtensionId);

                if (num < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                else
                {
                    // StringComparer.Ordinal puts null before any string, so a value with no name
                    // sorts first among those with the same id.
                    num = StringComparer.Ordinal.Compare(this.ExtensionName, obj.ExtensionName);

                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        num = StringComparer.Ordinal.Compare(this.PublisherName, obj.PublisherName);

                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            // Version goes through the F# generic comparer, which ends in
                            // Version's own IComparable.
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Version>(LanguagePrimitives.GenericComparer, this.ExtensionVersion, obj.ExtensionVersion);
                        }
                    }
                }
            }

            public int CompareTo(object obj)
            {
                // Unboxes with no type check: another type throws InvalidCastException, and null
                // throws NullReferenceException.
                return this.CompareTo((ALExtension)obj);
            }

            /// <summary>
            /// Same key order as the typed CompareTo, but the Guid and Version steps use the
            /// caller's comparer, while the two strings always compare ordinally.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ALExtension other = (ALExtension)obj;

                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, this.ExtensionId, other.ExtensionId);

                if (num < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                else
                {
                    num = StringComparer.Ordinal.Compare(this.ExtensionName, other.ExtensionName);

                    if (num < 0)
                    {
                        return num;
                    }
                    else if (num > 0)
                    {
                        return num;
                    }
                    else
                    {
                        num = StringComparer.Ordinal.Compare(this.PublisherName, other.PublisherName);

                        if (num < 0)
                        {
                            return num;
                        }
                        else if (num > 0)
                        {
                            return num;
                        }
                        else
                        {
                            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Version>(comp, this.ExtensionVersion, other.ExtensionVersion);
                        }
                    }
                }
            }

            /// <summary>
            /// Folds the fields in reverse record order, version first and id last, each step being
            /// num = -1640531527 + fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2). Example: if num
            /// is 4 after one step, the next adds 256 + 1 = 257 on top of the field hash and the
            /// constant. Strings are hashed without comp; the Guid and Version use it.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int num = 0;

                // First step: num is still 0, so the shift term is 0 and num becomes the constant
                // plus the version's hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Version>(comp, this.ExtensionVersion) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic<string>(this.PublisherName) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic<string>(this.ExtensionName) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, this.ExtensionId) + ((num << 6) + (num >> 2)));
                return num;
            }

            public override int GetHashCode()
            {
                // Uses the F# generic equality comparer, so two values that are Equals give the
                // same hash.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks id, name, publisher, then version, stopping at the first mismatch. The names
            /// and publishers use the ordinal static string.Equals, which also treats two nulls as
            /// equal.
            /// </summary>
            public bool Equals(ALExtension obj, IEqualityComparer comp)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.ExtensionId, obj.ExtensionId))
                {
                    if (string.Equals(this.ExtensionName, obj.ExtensionName))
                    {
                        if (string.Equals(this.PublisherName, obj.PublisherName))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Version>(comp, this.ExtensionVersion, obj.ExtensionVersion);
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
                else
                {
                    return false;
                }
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // The pattern match succeeds only for a boxed ALExtension; null or any other type
                // gives false.
                if (obj is ALExtension other)
                {
                    return this.Equals(other, comp);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Same field order and early exits as the comparer overload, but with F# ER equality
            /// for the Guid and Version instead of a supplied comparer.
            /// </summary>
            public bool Equals(ALExtension obj)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.ExtensionId, obj.ExtensionId))
                {
                    if (string.Equals(this.ExtensionName, obj.ExtensionName))
                    {
                        if (string.Equals(this.PublisherName, obj.PublisherName))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Version>(this.ExtensionVersion, obj.ExtensionVersion);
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
                else
                {
                    return false;
                }
            }

            public override bool Equals(object obj)
            {
                // Entry point for object.Equals and non-generic collections. It checks the boxed
                // type before unboxing, so null or a wrong type gives false rather than an
                // exception.
                if (obj is ALExtension)
                {
                    return this.Equals((ALExtension)obj);
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
