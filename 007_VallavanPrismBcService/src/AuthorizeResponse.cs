/*
 * Defines the five outcomes of an authorization attempt and the equality they use. A success holds
 * the resolved credentials; each of the four failures holds the HTTP response or exception behind
 * it. Each case passes a fixed tag from 0 to 4 to the base constructor. Payload maps that tag back
 * to the case's single field, so every Equals overload compares the tag first and then the
 * payload.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;
using Principal = Vallavan.Prism.BcService.BcServiceInfo.Credentials;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        /// <summary>
        /// The union cases of AuthorizeResponse and its structural equality; the tags, factories and
        /// hash are in BcServiceClient.AuthorizeResponse.cs.
        /// </summary>
        public abstract partial class AuthorizeResponse
        {
            public class Success : AuthorizeResponse
            {
                internal readonly Principal item;
                /// <summary>
                /// The tag numbers 0 to 4 must stay in step with the Payload switch, which casts by
                /// tag. A case given the wrong tag would fail that cast.
                /// </summary>
                internal Success(Principal item) : base(0) { this.item = item; }
                public Principal Item => item;
            }

            public class HttpFailure : AuthorizeResponse
            {
                internal readonly HttpResponseMessage item;
                internal HttpFailure(HttpResponseMessage item) : base(1) { this.item = item; }
                public HttpResponseMessage Item => item;
            }

            public class TimeoutFailure : AuthorizeResponse
            {
                internal readonly TaskCanceledException item;
                internal TimeoutFailure(TaskCanceledException item) : base(2) { this.item = item; }
                public TaskCanceledException Item => item;
            }

            public class RequestFailure : AuthorizeResponse
            {
                internal readonly HttpRequestException item;
                internal RequestFailure(HttpRequestException item) : base(3) { this.item = item; }
                public HttpRequestException Item => item;
            }

            public class MsalFailure : AuthorizeResponse
            {
                internal readonly MsalServiceException item;
                internal MsalFailure(MsalServiceException item) : base(4) { this.item = item; }
                public MsalServiceException Item => item;
            }

            /// <summary>
            /// Any tag outside 0 to 3 is treated as MsalFailure, so Payload relies on tags staying
            /// within 0 to 4.
            /// </summary>
            private object Payload => Tag switch
            {
                0 => ((Success)this).item,
                1 => ((HttpFailure)this).item,
                2 => ((TimeoutFailure)this).item,
                3 => ((RequestFailure)this).item,
                _ => ((MsalFailure)this).item,
            };

            public bool Equals(AuthorizeResponse obj, IEqualityComparer comp)
            {
                // Values of different cases are never equal; the payloads are compared with the
                // supplied comparer.
                return obj != null && _tag == obj._tag && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Payload, obj.Payload);
            }

            public bool Equals(object obj, IEqualityComparer comp) => obj is AuthorizeResponse other && Equals(other, comp);

            /// <summary>
            /// Uses F# equivalence-relation equality, under which NaN equals NaN. Exception and
            /// HttpResponseMessage payloads don't override Equals, so two failures match only when
            /// they hold the same object.
            /// </summary>
            public bool Equals(AuthorizeResponse obj) => obj != null && _tag == obj._tag && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Payload, obj.Payload);

            /// <summary>
            /// Sealed, so a case class cannot change equality. Any argument that is not an
            /// AuthorizeResponse, null included, gives false.
            /// </summary>
            public sealed override bool Equals(object obj) => obj is AuthorizeResponse other && Equals(other);
        }
    }
}
