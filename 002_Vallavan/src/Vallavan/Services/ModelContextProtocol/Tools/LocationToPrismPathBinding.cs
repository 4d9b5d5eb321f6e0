/*
 * Defines the request and result shapes for a tool that maps a file position to a Prism Path, plus
 * a binder that pairs a tool instance with a request. Request carries a file path, a character
 * offset and a PositionKind; Result carries one URI string. Both are immutable: constructors store
 * fields once, and get-only properties expose them under fixed JSON names and order. Equality,
 * hashing and ordering are all built from the same fields, so equal values hash alike and compare
 * as 0. Bind copies the tool and request into a state-machine value and returns a starter typed as
 * a function from CancellationToken to a Task of either a PrismPath or an McpError paired with an
 * optional string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using McpError = Vallavan.Services.ModelContextProtocol.Data.McpError;
using PositionKind = Vallavan.Services.ModelContextProtocol.Data.McpData.PositionKind;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// F# callers must name LocationToPrismPathMcpData when referring to Request or Result;
    /// unqualified access from an opened namespace is rejected.
    /// </summary>
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    public static class LocationToPrismPathMcpData
    {
        /// <summary>
        /// Immutable request value whose Equals, GetHashCode and CompareTo all read filePath,
        /// position and positionKind, so two requests that are Equals also hash alike and compare
        /// as 0.
        /// </summary>
        [Serializable]
        [Description("Request to convert a source location (file + character position) to a Prism Path.")]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// May hold null: hashing maps a null path to 0, ordinal comparison sorts null before
            /// any string, and string.Equals treats two nulls as equal.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string filePath;

            /// <summary>
            /// Stored exactly as given, with no range check, so negative offsets reach whatever
            /// consumes the request; its meaning depends on positionKind.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int position;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal PositionKind positionKind;

            /// <summary>
            /// Keeps this type's fields and properties from being trimmed whenever the constructor
            /// is kept, so reflection-based JSON handling still finds them in trimmed builds.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request))]
            public Request(string filePath, int position, PositionKind positionKind)
            {
                // No validation happens here; arguments are stored unchanged.
                this.filePath = filePath;
                this.position = position;
                this.positionKind = positionKind;
            }

            /// <summary>
            /// Serialized under the key "file" rather than the CLR name, and JsonPropertyOrder 0
            /// places it before position and positionKind in output.
            /// </summary>
            [Description("Absolute or workspace-relative path to an .al or .dal source file in the workspace.")]
            [JsonPropertyName("file")]
            [JsonPropertyOrder(0)]
            public string FilePath
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return filePath;
                }
            }

            [Description("0-based character offset into the file. Any offset inside a member's declaration — its signature, var block, or body — resolves to that member, so 'offsetInFile' + a declaration's 'startOffset' from get_source_code resolves that declaration. An offset on a parameter or local variable name resolves to that parameter or variable; a named return value resolves to its procedure. An offset inside the object but inside no member (the header line, whitespace between members) resolves to the object. In modules whose source is symbol metadata rather than AL text (sourceProvenance 'SymbolsUnavailable') members carry no span, so there the offset resolves only on the member's name. Use 'positionKind' to declare whether this is a file-relative or object-relative offset.")]
            [JsonPropertyName("position")]
            [JsonPropertyOrder(1)]
            public int Position
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return position;
                }
            }

            [Description("How 'position' is interpreted. Use 'absolute' (file-start offset, e.g. an editor cursor) for any file. Use 'relative' (object-start offset) only for files declaring a single AL object — see the 'positionKind' enum description for details.")]
            [JsonPropertyName("positionKind")]
            [JsonPropertyOrder(2)]
            public PositionKind PositionKind
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return positionKind;
                }
            }

            public override string ToString()
            {
                // A null file path prints as an empty segment, because string interpolation turns
                // null into an empty string.
                return $"Request {{ FilePath = {this.FilePath}, Position = {this.Position}, PositionKind = {this.PositionKind} }}";
            }

            /// <summary>
            /// Orders by filePath (ordinal), then position, then positionKind, moving on only when
            /// the earlier field ties; e.g. ("a.al", 3, k) against ("a.al", 9, k) ties on path and
            /// returns -1 from the position step.
            /// </summary>
            public int CompareTo(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request? obj)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        int num;
                        // CompareOrdinal compares UTF-16 code units, so case matters ("B.al" sorts
                        // before "a.al") and the result can be any negative or positive number,
                        // not only -1 or 1; callers must test the sign only.
                        num = string.CompareOrdinal(filePath, obj.filePath);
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
                            int num2;
                            int thisPosition = position;
                            int otherPosition = obj.position;
                            // Yields -1, 0 or 1 from two comparisons instead of subtracting, so
                            // opposite-sign extremes such as int.MinValue and 1 cannot overflow
                            // and flip the sign.
                            num2 = (thisPosition > otherPosition ? 1 : 0) - (thisPosition < otherPosition ? 1 : 0);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else if (num2 > 0)
                            {
                                return num2;
                            }
                            else
                            {
                                PositionKind thisKind = positionKind;
                                PositionKind otherKind = obj.positionKind;
                                // Compares the enum by its underlying numeric value, so the order
                                // among kinds follows their numeric values in PositionKind.
                                return (thisKind > otherKind ? 1 : 0) - (thisKind < otherKind ? 1 : 0);
                            }
                        }
                    }
                    else
                    {
                        // A non-null request sorts after a null one, matching the -1 returned in
                        // the mirrored branch below.
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public int CompareTo(object obj)
            {
                // The direct cast throws InvalidCastException for any argument that is not a
                // Request; null casts cleanly and reaches the null branch, giving 1.
                return CompareTo((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request)obj);
            }

            /// <summary>
            /// The comparer argument is never consulted; the result matches the typed CompareTo
            /// field for field.
            /// </summary>
            public int CompareTo(object? obj, global::System.Collections.IComparer comp)
            {
                // Casting before any null test means a wrong-typed argument throws here, while
                // null continues into the null-ordering branches.
                global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request other = (global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request)obj;

                if ((this) != null)
                {
                    if ((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request)obj != null)
                    {
                        int num;
                        num = string.CompareOrdinal(filePath, other.filePath);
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
                            int num2;
                            int thisPosition = position;
                            int otherPosition = other.position;
                            num2 = (thisPosition > otherPosition ? 1 : 0) - (thisPosition < otherPosition ? 1 : 0);
                            if (num2 < 0)
                            {
                                return num2;
                            }
                            else if (num2 > 0)
                            {
                                return num2;
                            }
                            else
                            {
                                PositionKind thisKind = positionKind;
                                PositionKind otherKind = other.positionKind;
                                return (thisKind > otherKind ? 1 : 0) - (thisKind < otherKind ? 1 : 0);
                            }
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if ((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request)obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// The comparer argument is ignored; fields are folded in the order positionKind,
            /// position, filePath, each step adding the fixed seed to the field's hash plus the
            /// running value shifted left 6 and right 2, so swapping field values changes the
            /// result.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    int num = 0;
                    // Starting from 0 the shifts contribute nothing, so this first step is just
                    // seed plus the kind's numeric value; a kind of 1 gives -1640531526.
                    num = -1640531527 + (((int)positionKind) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (position + ((num << 6) + (num >> 2)));
                    int seed = -1640531527;
                    string filePath = this.filePath;
                    int num2;
                    if (filePath != null)
                    {
                        // string.GetHashCode is randomized per process on .NET Core, so these hash
                        // codes must not be stored or compared across runs.
                        num2 = filePath.GetHashCode();
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = seed + (num2 + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                // Passes F#'s GenericEqualityComparer only to satisfy the overload, which ignores
                // it.
                return (this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request? obj, global::System.Collections.IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        // The two-string string.Equals is ordinal and case-sensitive, consistent
                        // with CompareOrdinal in CompareTo, so Equals returns true exactly when
                        // CompareTo returns 0.
                        if (string.Equals(filePath, obj.filePath))
                        {
                            if (position == obj.position)
                            {
                                return positionKind == obj.positionKind;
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
                else
                {
                    return obj is null;
                }
            }

            public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
            {
                global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request self = (this);

                // The as-cast turns any non-Request argument into null, which then yields false
                // rather than throwing.
                return self.Equals(obj as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request, comp);
            }

            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request? obj)
            {
                // Routes through the comparer overload; the comparer has no effect on the result.
                return (this).Equals(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            public sealed override bool Equals(object? obj)
            {
                // Unlike CompareTo(object), an argument of another type returns false here instead
                // of throwing.
                return ((this) as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request).Equals(obj as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request);
            }
        }

        /// <summary>
        /// Immutable single-field result; equality, hashing and ordering all rest on prismPathUri
        /// alone.
        /// </summary>
        [Serializable]
        [Description("The Prism Path a source location resolves to.")]
        public sealed class Result : IEquatable<Result>, IStructuralEquatable, IComparable<Result>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// May hold null; a null URI hashes to the bare seed and sorts before any non-null URI.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string prismPathUri;

            /// <summary>
            /// Keeps fields and properties reachable for reflection when trimming, as on Request.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result))]
            public Result(string prismPathUri)
            {
                this.prismPathUri = prismPathUri;
            }

            [Description("Prism Path URI for the declaration or object at that location.")]
            [JsonPropertyName("prismPathUri")]
            [JsonPropertyOrder(0)]
            public string PrismPathUri
            {
                [System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return prismPathUri;
                }
            }

            public override string ToString()
            {
                // As with Request, a null URI prints as an empty segment.
                return $"Result {{ PrismPathUri = {this.PrismPathUri} }}";
            }

            public int CompareTo(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result? obj)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        string thisUri = prismPathUri;
                        string otherUri = obj.prismPathUri;
                        // Ordinal, case-sensitive ordering; the raw CompareOrdinal value is
                        // returned, so only its sign is meaningful.
                        return string.CompareOrdinal(thisUri, otherUri);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public int CompareTo(object obj)
            {
                // A non-Result argument throws InvalidCastException at the cast; null goes to the
                // null branch and returns 1.
                return CompareTo((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result)obj);
            }

            /// <summary>
            /// The comparer parameter is unused; ordering is the same ordinal comparison as the
            /// typed overload.
            /// </summary>
            public int CompareTo(object? obj, global::System.Collections.IComparer comp)
            {
                global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result other = (global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result)obj;

                if ((this) != null)
                {
                    if ((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result)obj != null)
                    {
                        string thisUri = prismPathUri;
                        string otherUri = other.prismPathUri;
                        return string.CompareOrdinal(thisUri, otherUri);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if ((global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result)obj != null)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// With a single field the running value is still 0 when mixed, so the hash is seed
            /// plus the URI's string hash; a null URI gives -1640531527.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    int num = 0;
                    int seed = -1640531527;
                    string prismPathUri = this.prismPathUri;
                    int num2;
                    if (prismPathUri != null)
                    {
                        num2 = prismPathUri.GetHashCode();
                    }
                    else
                    {
                        num2 = 0;
                    }
                    num = seed + (num2 + ((num << 6) + (num >> 2)));
                    return num;
                }
                else
                {
                    return 0;
                }
            }

            public sealed override int GetHashCode()
            {
                // The F# comparer passed here is ignored by the overload.
                return (this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result? obj, global::System.Collections.IEqualityComparer comp)
            {
                if ((this) != null)
                {
                    if ((obj) != null)
                    {
                        string thisUri = prismPathUri;
                        string otherUri = obj.prismPathUri;
                        // Ordinal string equality, agreeing with the CompareOrdinal ordering, so
                        // Equals true matches CompareTo 0.
                        return string.Equals(thisUri, otherUri);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return obj is null;
                }
            }

            public bool Equals(object? obj, global::System.Collections.IEqualityComparer comp)
            {
                global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result self = (this);

                // A non-Result argument becomes null through the as-cast and compares unequal.
                return self.Equals(obj as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result, comp);
            }

            public bool Equals(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result? obj)
            {
                return (this).Equals(obj, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            public sealed override bool Equals(object? obj)
            {
                // Returns false for arguments of other types instead of throwing.
                return (((this) as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result).Equals(obj as global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Result));
            }
        }
    }
}

namespace Analysis
{
    /// <summary>
    /// Holds the entry point that links a LocationToPrismPathTool instance and a Request to the
    /// state machine that resolves them.
    /// </summary>
    internal static class LocationToPrismPathBinding
    {
        /// <summary>
        /// Resolves nothing itself: it only captures the tool and request; the caller receives a
        /// value that takes a CancellationToken and yields a Task holding either the PrismPath or
        /// an McpError with an optional string.
        /// </summary>
        internal static FSharpFunc<CancellationToken, Task<FSharpResult<Vallavan.Syntax.PrismPath.PrismPath, Tuple<McpError, FSharpOption<string>>>>> Bind(global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathTool @this, global::Vallavan.Services.ModelContextProtocol.Tools.LocationToPrismPathMcpData.Request location)
        {
            // Starts from the default value, so every field not set below keeps its type's
            // default.
            global::Telemetry.LocationToPrismPathClosures.LocationPathStateMachine _top;
            _top = default(global::Telemetry.LocationToPrismPathClosures.LocationPathStateMachine);

            // The ref local aliases _top itself, so the two assignments below write into _top
            // rather than into a copy.
            ref global::Telemetry.LocationToPrismPathClosures.LocationPathStateMachine _bottom = ref _top;

            // Both inputs must be in place before the starter is built on the next statement,
            // since _top is handed over only there.
            _bottom.@this = @this;
            _bottom.location = location;

            // Hands the populated state machine to the starter, whose instance is returned as the
            // function described on Bind.
            return new global::Telemetry.LocationToPrismPathClosures.StateMachineTaskStarter(_top);
        }
    }
}
