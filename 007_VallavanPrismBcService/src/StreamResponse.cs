/*
 * Defines the cases of a tagged result for a streamed HTTP call. Success carries the content
 * headers and the body stream, and each failure case holds the one object that ended the request.
 * Each case passes a fixed number to the base constructor, and Tag exposes that number so callers
 * can branch on it without type tests.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        /// <summary>
        /// The cases of StreamResponse; its tag and the first factories are in BcServiceClient.MessageResponse.cs.
        /// </summary>
        internal abstract partial class StreamResponse
        {
            /// <summary>
            /// Returns the number fixed by the case: 0 for Success, 1 for HttpFailure, 2 for
            /// TimeoutFailure and 3 for ConnectionFailure.
            /// </summary>
            internal int Tag => _tag;

            internal static StreamResponse NewConnectionFailure(HttpRequestException item) => new ConnectionFailure(item);

            internal class Success : StreamResponse
            {
                internal readonly HttpContentHeaders item1;
                /// <summary>
                /// The body stream is stored as given; nothing in this case reads, copies or
                /// disposes it.
                /// </summary>
                internal readonly Stream item2;
                internal Success(HttpContentHeaders item1, Stream item2) : base(0)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
            }

            internal class HttpFailure : StreamResponse
            {
                /// <summary>
                /// Keeps the whole response message, so its status and content stay reachable by
                /// whoever handles the failure.
                /// </summary>
                internal readonly HttpResponseMessage item;
                internal HttpFailure(HttpResponseMessage item) : base(1) { this.item = item; }
                internal HttpResponseMessage Item => item;
            }

            internal class TimeoutFailure : StreamResponse
            {
                internal readonly TaskCanceledException item;
                internal TimeoutFailure(TaskCanceledException item) : base(2) { this.item = item; }
                internal TaskCanceledException Item => item;
            }

            internal class ConnectionFailure : StreamResponse
            {
                internal readonly HttpRequestException item;
                internal ConnectionFailure(HttpRequestException item) : base(3) { this.item = item; }
                internal HttpRequestException Item => item;
            }
        }

        internal abstract partial class MessageResponse
        {
            /// <summary>
            /// Readonly, so a response's case number cannot change after construction.
            /// </summary>
            internal readonly int _tag;
        }
    }
}
