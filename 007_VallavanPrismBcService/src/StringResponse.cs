/*
 * Holds the case number of a string-result HTTP response and the factory methods for each case,
 * which return the base type so callers branch on Tag.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        /// <summary>
        /// The tag and factories of StringResponse; its cases and equality are in BcClient.cs.
        /// </summary>
        internal abstract partial class StringResponse
        {
            internal readonly int _tag;

            /// <summary>
            /// Each case's constructor passes its own fixed number here, and readonly keeps it
            /// fixed afterwards.
            /// </summary>
            internal StringResponse(int _tag)
            {
                this._tag = _tag;
            }

            internal int Tag => _tag;

            internal static StringResponse NewSuccess(string item) => new Success(item);

            internal static StringResponse NewHttpFailure(HttpResponseMessage item) => new HttpFailure(item);

            internal static StringResponse NewTimeoutFailure(TaskCanceledException item) => new TimeoutFailure(item);

            internal static StringResponse NewConnectionFailure(HttpRequestException item) => new ConnectionFailure(item);
        }
    }
}
