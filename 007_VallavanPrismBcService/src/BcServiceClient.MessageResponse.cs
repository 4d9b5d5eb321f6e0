/*
 * Models the outcome of an HTTP exchange as tagged unions, each a closed set of cases told apart
 * by an integer tag. StreamResponse separates three outcomes: success carrying the content headers
 * and a stream, an HTTP failure carrying the response, and a timeout carrying the cancellation
 * exception. MessageResponse separates four: success with the whole response, HTTP failure,
 * timeout, and a connection failure carrying the request exception. Callers build values only
 * through the NewX factories, which pass a fixed tag to the base constructor. They then test the
 * IsX properties, or read Tag, before casting to the matching nested case class to read its Item.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using IcedTasks;
using Microsoft.FSharp.Core;
using Vallavan.Prism;
using Vallavan.Prism.BcService;

namespace Vallavan.Prism.BcService;

public static partial class BcServiceClient
{
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [RequireQualifiedAccess]
  [CompilationMapping(SourceConstructFlags.SumType | SourceConstructFlags.NonPublicRepresentation)]
  internal abstract partial class StreamResponse
  {
    /// <summary>
    /// Case number fixed at construction and never changed afterwards; the IsX properties compare
    /// against it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerNonUserCode]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(StreamResponse))]
    internal StreamResponse(int _tag)
    {
        // The tag must agree with the case class being built, since IsSuccess, IsHttpFailure and
        // IsTimeoutFailure read only this number, not the runtime type.
        this._tag = _tag;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    internal static StreamResponse NewSuccess(HttpContentHeaders item1, Stream item2)
    {
        // Headers and stream are kept as two separate fields, so a caller can read the body stream
        // after the response object itself is out of reach.
        return new Success(item1, item2);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsSuccess
    {
        [DebuggerNonUserCode]
        get
        {
            // Success is case 0, so a value built by NewSuccess reports true here and false from
            // every other IsX check.
            return Tag == 0;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    internal static StreamResponse NewHttpFailure(HttpResponseMessage item)
    {
        // Case 1 keeps the whole response message, so status code and body stay available for
        // error reporting.
        return new HttpFailure(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsHttpFailure
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    internal static StreamResponse NewTimeoutFailure(TaskCanceledException item)
    {
        // Case 2 holds the TaskCanceledException, which HttpClient raises on a request timeout as
        // well as on explicit cancellation.
        return new TimeoutFailure(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsTimeoutFailure
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 2;
        }
    }
  }


  internal abstract partial class MessageResponse
  {
    /// <summary>
    /// Case 0 of MessageResponse; constructing it passes tag 0, the value IsSuccess checks for.
    /// </summary>
    [Serializable]
    internal class Success : MessageResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly HttpResponseMessage item;

        [DebuggerNonUserCode]
        internal Success(HttpResponseMessage item)
            : base(0)
        {
            // Stored as given; a null response is accepted without a check.
            this.item = item;
        }
        
        /// <summary>
        /// The Field mapping (case 0, field 0) exposes this as the first and only field of the
        /// Success case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        internal HttpResponseMessage Item => item;
    }

    /// <summary>
    /// Case 1 has the same payload type as Success, so only the tag, not the field type, tells a
    /// failed response from a good one.
    /// </summary>
    [Serializable]
    internal class HttpFailure : MessageResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly HttpResponseMessage item;

        [DebuggerNonUserCode]
        internal HttpFailure(HttpResponseMessage item)
            : base(1)
        {
            this.item = item;
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        internal HttpResponseMessage Item => item;
    }

    [Serializable]
    internal class TimeoutFailure : MessageResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly TaskCanceledException item;

        [DebuggerNonUserCode]
        internal TimeoutFailure(TaskCanceledException item)
            : base(2)
        {
            this.item = item;
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        internal TaskCanceledException Item => item;
    }

    /// <summary>
    /// Case 3 exists only in MessageResponse; StreamResponse has no connection-failure case, so it
    /// offers three outcomes instead of four.
    /// </summary>
    [Serializable]
    internal class ConnectionFailure : MessageResponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly HttpRequestException item;

        [DebuggerNonUserCode]
        internal ConnectionFailure(HttpRequestException item)
            : base(3)
        {
            this.item = item;
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode]
        internal HttpRequestException Item => item;
    }

    /// <summary>
    /// Callers can switch on this integer (0 to 3) instead of chaining the IsX properties, as long
    /// as the numbers stay in step with the case constructors.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal int Tag => _tag;

    /// <summary>
    /// Internal so that only the factories and nested cases can pick a tag; outside code cannot
    /// create a value with an unmatched number.
    /// </summary>
    [DebuggerNonUserCode]
    [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MessageResponse))]
    internal MessageResponse(int _tag)
    {
        this._tag = _tag;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    internal static MessageResponse NewSuccess(HttpResponseMessage item)
    {
        return new Success(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsSuccess
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 0;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    internal static MessageResponse NewHttpFailure(HttpResponseMessage item)
    {
        return new HttpFailure(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsHttpFailure
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    internal static MessageResponse NewTimeoutFailure(TaskCanceledException item)
    {
        return new TimeoutFailure(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsTimeoutFailure
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 2;
        }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    internal static MessageResponse NewConnectionFailure(HttpRequestException item)
    {
        // For example, catching an HttpRequestException while sending yields a value whose Tag is
        // 3 and whose IsConnectionFailure is true.
        return new ConnectionFailure(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal bool IsConnectionFailure
    {
        [DebuggerNonUserCode]
        get
        {
            // Tag 3 is the highest case; no value with another tag can be built through the
            // factories shown.
            return Tag == 3;
        }
    }
  }
}
