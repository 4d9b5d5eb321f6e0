/*
 * Defines the request and response records for a tool that returns an AL object's source text,
 * optionally as a window of lines, along with compilation-unit metadata the response can carry.
 * Each of the three sealed classes stores its constructor arguments in internal fields and exposes
 * them through read-only properties named and ordered for JSON. Each also implements equality,
 * hashing and ordering field by field. Response hands most of that work to static helpers on the
 * outer class, which take the two records plus a Unit argument passed as null. Optional values are
 * F# options, and F# generic comparison and hashing handle them, the string lists and the nested
 * records.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Vallavan.Services.ModelContextProtocol.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Range = System.ComponentModel.DataAnnotations.RangeAttribute;

[RequireQualifiedAccess]
public static partial class ObjectToSourceMcpData
{
    /// <summary>
    /// A compile-time constant equal to the default that the MaxLines description promises; neither
    /// Request nor Response applies it.
    /// </summary>
    [Literal]
    public const int DefaultMaxLines = 400;

    /// <summary>
    /// Folds all ten Response fields into one int, starting from zero and going from moreAvailable
    /// back to sourceText. Each step adds the field's hash to the running value shifted left by six
    /// plus the running value shifted right by two, then adds -1640531527. In the default unchecked
    /// context overflow wraps instead of throwing. Example: from 0 with moreAvailable true, the
    /// first step gives 1 + 0 - 1640531527 = -1640531526.
    /// </summary>
    internal static int ComputeResponseHash(IEqualityComparer comp, Response @this, Unit unitVar)
    {
        int hash = 0;
        hash = -1640531527 + ((@this.moreAvailable ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((@this.isTruncated ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (@this.windowStart + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (@this.returnedLineCount + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (@this.lineTotal + ((hash << 6) + (hash >> 2)));
        // The enum contributes its underlying numeric value.
        hash = -1640531527 + ((int)@this.provenance + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.hintText) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.unitInfo) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.fileOffset) + ((hash << 6) + (hash >> 2)));
        // The text is hashed with string.GetHashCode instead of through comp, which matches the
        // ordinal string.Equals both equality paths use for the text; a null text contributes 0.
        int textHash = @this.sourceText == null ? 0 : @this.sourceText.GetHashCode();
        hash = -1640531527 + (textHash + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Backs Response.Equals(Response): compares all ten fields with default F# equality, starting
    /// with the text and stopping at the first mismatch. Two options are equal when both are None
    /// or both hold equal values, and unitInfo recurses into CompilationUnitSourceInfo's own
    /// equality.
    /// </summary>
    internal static bool ResponseFieldsEqual(Response @this, Response obj, Unit unitVar)
    {
        return string.Equals(@this.sourceText, obj.sourceText)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fileOffset, obj.fileOffset)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.unitInfo, obj.unitInfo)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.hintText, obj.hintText)
            && @this.provenance == obj.provenance
            && @this.lineTotal == obj.lineTotal
            && @this.returnedLineCount == obj.returnedLineCount
            && @this.windowStart == obj.windowStart
            && @this.isTruncated == obj.isTruncated
            && @this.moreAvailable == obj.moreAvailable;
    }

    /// <summary>
    /// The fields after the text, compared through <paramref name="comp"/> (the text itself is
    /// compared ordinally by the caller).
    /// </summary>
    internal static bool ResponseRestEqualWith(Response @this, Response obj, IEqualityComparer comp, Unit unitVar)
    {
        // Checks the same nine non-text fields in the same order as ResponseFieldsEqual, but the
        // options go through comp, so a caller's comparer also reaches the nested record and its
        // lists.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fileOffset, obj.fileOffset)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.unitInfo, obj.unitInfo)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.hintText, obj.hintText)
            && @this.provenance == obj.provenance
            && @this.lineTotal == obj.lineTotal
            && @this.returnedLineCount == obj.returnedLineCount
            && @this.windowStart == obj.windowStart
            && @this.isTruncated == obj.isTruncated
            && @this.moreAvailable == obj.moreAvailable;
    }

    /// <summary>
    /// Carries the tool's arguments: which object to read, whether to include metadata, and the
    /// optional line window. Equality, hashing and ordering all use the same four fields, so equal
    /// requests hash equally.
    /// </summary>
    [Description("Request data for the tool.")]
    [Serializable]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        internal Data.McpObjectAddress objectAddress;
        /// <summary>
        /// For the three options, None means the caller left the argument out. The constructor
        /// stores them as given, so this type applies none of the described defaults or Range
        /// bounds.
        /// </summary>
        internal FSharpOption<bool> metadataFlag;
        internal FSharpOption<int> startLine;
        internal FSharpOption<int> lineLimit;

        /// <summary>
        /// Tells the trimmer to keep every public and non-public field and property of Request
        /// whenever this constructor is kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
        public Request(Data.McpObjectAddress @object, FSharpOption<bool> includeMetadata, FSharpOption<int> startFromLine, FSharpOption<int> maxLines)
        {
            objectAddress = @object;
            metadataFlag = includeMetadata;
            startLine = startFromLine;
            lineLimit = maxLines;
        }

        /// <summary>
        /// JsonPropertyName sets the wire name and JsonPropertyOrder fixes the position, 0 to 3, in
        /// serialized output.
        /// </summary>
        [JsonPropertyName("object")]
        [JsonPropertyOrder(0)]
        [Description("Address of the AL object to retrieve source for.")]
        public Data.McpObjectAddress Object => objectAddress;

        [JsonPropertyName("includeMetadata")]
        [JsonPropertyOrder(1)]
        [Description("Optional: whether to include metadata (file offset, namespace, usings, preprocessor symbols) in the response. Default is true; a call that names startFromLine or maxLines gets usingCount without the object-wide usings list unless it passes true explicitly.")]
        public FSharpOption<bool> IncludeMetadata => metadataFlag;

        /// <summary>
        /// Range takes effect only where DataAnnotations validation is run; the property itself
        /// returns whatever the constructor stored, negatives included.
        /// </summary>
        [JsonPropertyName("startFromLine")]
        [JsonPropertyOrder(2)]
        [Description("Optional: 0-based first line of the object's source to return, relative to the object header. Default is 0. A value at or past the object's line count returns an empty sourceCode plus a hint, not an error.")]
        [Range(0, Int32.MaxValue)]
        public FSharpOption<int> StartFromLine => startLine;

        [JsonPropertyName("maxLines")]
        [JsonPropertyOrder(3)]
        [Description("Optional: maximum number of lines to return, counting from startFromLine. Default is 400, and an explicit value is honoured as written — pass a large one to opt out of the cap entirely.")]
        [Range(1, Int32.MaxValue)]
        public FSharpOption<int> MaxLines => lineLimit;

        /// <summary>
        /// Uses F# generic comparison for the nested address and the options.
        /// </summary>
        public int CompareTo(Request obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A non-Request argument throws InvalidCastException. A null argument casts to a null
        /// Request, which compares as 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((Request)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((Request)obj, comp);
        }

        /// <summary>
        /// Orders by objectAddress, then metadataFlag, startLine and lineLimit, returning the first
        /// nonzero result. A null other sorts before this instance. F# comparison puts None before
        /// any Some, so a request with startLine None precedes one with Some 0 when the earlier
        /// fields tie.
        /// </summary>
        private int CompareTo(Request other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            // The cast to object selects the overload that takes comp, so the caller's comparer
            // reaches into the address.
            int result = objectAddress.CompareTo((object)other.objectAddress, comp);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, metadataFlag, other.metadataFlag);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, startLine, other.startLine);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, lineLimit, other.lineLimit);
        }

        /// <summary>
        /// Applies the same shift-and-add step as ComputeResponseHash in reverse declaration order,
        /// lineLimit first and objectAddress last, over exactly the fields Equals compares.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, lineLimit) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, startLine) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, metadataFlag) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (objectAddress.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument gives false. Otherwise the check short-circuits at the first differing
        /// field, with comp used for the address and all three options.
        /// </summary>
        public bool Equals(Request obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return objectAddress.Equals(obj.objectAddress, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, metadataFlag, obj.metadataFlag)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, startLine, obj.startLine)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, lineLimit, obj.lineLimit);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is Request other && Equals(other, comp);
        }

        /// <summary>
        /// Uses the address's own Equals and F# equality for the options, without any
        /// caller-supplied comparer.
        /// </summary>
        public bool Equals(Request obj)
        {
            if (obj == null)
            {
                return false;
            }

            return objectAddress.Equals(obj.objectAddress)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(metadataFlag, obj.metadataFlag)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(startLine, obj.startLine)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(lineLimit, obj.lineLimit);
        }

        /// <summary>
        /// The type pattern fails for null or any other type, so those give false without a cast
        /// exception.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Request other && Equals(other);
        }
    }

    /// <summary>
    /// Holds one window of an object's text with its position and counts. The constructor stores
    /// the counts as given and checks none of the relations the property descriptions state.
    /// Example: totalLines 1000, startFromLine 400 and returnedLines 400 mean truncated is true and
    /// hasMore is true (800 &lt; 1000). The follow-up call at startFromLine 800 that returns 200
    /// lines gives hasMore false while truncated stays true.
    /// </summary>
    [Description("Response data for the tool.")]
    [Serializable]
    public sealed class Response : IEquatable<Response>, IStructuralEquatable, IComparable<Response>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Not checked for null. Hashing maps a null text to 0, and ordinal comparison sorts null
        /// before any string.
        /// </summary>
        internal string sourceText;
        internal FSharpOption<int> fileOffset;
        internal FSharpOption<CompilationUnitSourceInfo> unitInfo;
        internal FSharpOption<string> hintText;
        /// <summary>
        /// Not optional, so it is always serialized, whatever includeMetadata says.
        /// </summary>
        internal McpData.SourceProvenance provenance;
        internal int lineTotal;
        internal int returnedLineCount;
        internal int windowStart;
        internal bool isTruncated;
        internal bool moreAvailable;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Response))]
        public Response(string sourceCode, FSharpOption<int> offsetInFile, FSharpOption<CompilationUnitSourceInfo> compilationUnit, FSharpOption<string> hint, McpData.SourceProvenance sourceProvenance, int totalLines, int returnedLines, int startFromLine, bool truncated, bool hasMore)
        {
            sourceText = sourceCode;
            fileOffset = offsetInFile;
            unitInfo = compilationUnit;
            hintText = hint;
            provenance = sourceProvenance;
            lineTotal = totalLines;
            returnedLineCount = returnedLines;
            windowStart = startFromLine;
            isTruncated = truncated;
            moreAvailable = hasMore;
        }

        [JsonPropertyName("sourceCode")]
        [JsonPropertyOrder(0)]
        [Description("The actual text backing the object, byte-for-byte from the file (original line endings preserved, nothing added or normalized). This is AL source code only when sourceProvenance is AlSource — otherwise it is the package's symbol-metadata JSON fragment, which carries declarations and signatures but no procedure bodies. When a line range is requested, the returned text is a plain slice of that text, so consecutive ranges concatenate back to the whole of it.")]
        public string SourceCode => sourceText;

        [JsonPropertyName("offsetInFile")]
        [JsonPropertyOrder(1)]
        [Description("Optional: Position of the object's source code within the file.")]
        public FSharpOption<int> OffsetInFile => fileOffset;

        [JsonPropertyName("compilationUnit")]
        [JsonPropertyOrder(2)]
        [Description("Optional: Compilation unit metadata.")]
        public FSharpOption<CompilationUnitSourceInfo> CompilationUnit => unitInfo;

        [JsonPropertyName("hint")]
        [JsonPropertyOrder(3)]
        [Description("Optional hint, present when lines remain unread, when the usings list was left out, or when sourceCode is symbol metadata rather than AL. Carries the follow-up call to make.")]
        public FSharpOption<string> Hint => hintText;

        [JsonPropertyName("sourceProvenance")]
        [JsonPropertyOrder(4)]
        [Description("Whether sourceCode is real AL source or symbol metadata extracted from a package. Always present, and independent of includeMetadata. When this is not AlSource, sourceCode is a symbol-metadata JSON fragment: declarations and signatures are present but procedure bodies are not, so an empty body means 'unavailable here', not 'does nothing'.")]
        public McpData.SourceProvenance SourceProvenance => provenance;

        [JsonPropertyName("totalLines")]
        [JsonPropertyOrder(5)]
        [Description("Total number of lines in the whole object, independent of the window returned.")]
        public int TotalLines => lineTotal;

        [JsonPropertyName("returnedLines")]
        [JsonPropertyOrder(6)]
        [Description("Number of lines actually returned in sourceCode.")]
        public int ReturnedLines => returnedLineCount;

        [JsonPropertyName("startFromLine")]
        [JsonPropertyOrder(7)]
        [Description("The effective 0-based line offset within the object that sourceCode starts at, after clamping.")]
        public int StartFromLine => windowStart;

        [JsonPropertyName("truncated")]
        [JsonPropertyOrder(8)]
        [Description("True when sourceCode is a window rather than the whole object (returnedLines < totalLines).")]
        public bool Truncated => isTruncated;

        [JsonPropertyName("hasMore")]
        [JsonPropertyOrder(9)]
        [Description("True when lines remain after this window (startFromLine + returnedLines < totalLines) — the signal to read on, by re-calling with startFromLine advanced by returnedLines.")]
        public bool HasMore => moreAvailable;

        /// <summary>
        /// Orders by text ordinally, then by file offset with the generic comparer, then by the
        /// remaining fields via CompareResponseRest. The null passed there is the Unit argument. A
        /// null obj sorts before this instance.
        /// </summary>
        public int CompareTo(Response obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // Ordinal comparison goes by char codes, so "B" sorts before "a" because 66 < 97.
            int result = string.CompareOrdinal(sourceText, obj.sourceText);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, fileOffset, obj.fileOffset);
            if (result != 0)
            {
                return result;
            }

            return ObjectToSourceMcpData.CompareResponseRest(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((Response)obj);
        }

        /// <summary>
        /// Follows the same order as CompareTo(Response) but passes the caller's comparer to the
        /// file offset and the remaining fields; the text is still compared ordinally, whatever
        /// comp is.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Response)obj;
            if (other == null)
            {
                return 1;
            }

            int result = string.CompareOrdinal(sourceText, other.sourceText);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, fileOffset, other.fileOffset);
            if (result != 0)
            {
                return result;
            }

            return ObjectToSourceMcpData.CompareResponseRestWith(comp, this, other, null);
        }

        /// <summary>
        /// The text part of the hash ignores comp, which matches Equals(Response, comp) comparing
        /// the text ordinally.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return ObjectToSourceMcpData.ComputeResponseHash(comp, this, null);
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument gives false, and a text mismatch returns false before any option is
        /// compared.
        /// </summary>
        public bool Equals(Response obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return string.Equals(sourceText, obj.sourceText)
                && ObjectToSourceMcpData.ResponseRestEqualWith(this, obj, comp, null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is Response other && Equals(other, comp);
        }

        /// <summary>
        /// Default equality over all ten fields, with no comparer passed in.
        /// </summary>
        public bool Equals(Response obj)
        {
            if (obj == null)
            {
                return false;
            }

            return ObjectToSourceMcpData.ResponseFieldsEqual(this, obj, null);
        }

        public override bool Equals(object obj)
        {
            return obj is Response other && Equals(other);
        }
    }

    /// <summary>
    /// usingTotal is stored apart from usingList, so the count can be reported while the list is
    /// None. Equality, hashing and ordering include both, so two infos with the same count differ
    /// when only one carries the list.
    /// </summary>
    [Description("Compilation unit metadata.")]
    [Serializable]
    public sealed class CompilationUnitSourceInfo : IEquatable<CompilationUnitSourceInfo>, IStructuralEquatable, IComparable<CompilationUnitSourceInfo>, IComparable, IStructuralComparable
    {
        internal FSharpOption<string> namespaceName;
        internal int usingTotal;
        internal FSharpOption<FSharpList<string>> usingList;
        internal FSharpOption<FSharpList<string>> symbolList;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CompilationUnitSourceInfo))]
        public CompilationUnitSourceInfo(FSharpOption<string> @namespace, int usingCount, FSharpOption<FSharpList<string>> usings, FSharpOption<FSharpList<string>> preprocessorSymbols)
        {
            namespaceName = @namespace;
            usingTotal = usingCount;
            usingList = usings;
            symbolList = preprocessorSymbols;
        }

        [JsonPropertyName("namespaceName")]
        [JsonPropertyOrder(0)]
        [Description("Optional: Namespace of the compilation unit.")]
        public FSharpOption<string> Namespace => namespaceName;

        [JsonPropertyName("usingCount")]
        [JsonPropertyOrder(1)]
        [Description("Number of the compilation unit's namespace usings, present whether or not the usings list is.")]
        public int UsingCount => usingTotal;

        [JsonPropertyName("usings")]
        [JsonPropertyOrder(2)]
        [Description("Optional: List of namespace usings defined in the compilation unit. Omitted, leaving usingCount alone, on a call that sized its own read without asking for metadata: object_to_source on a call that names a window, get_source_code on a declaration-level path.")]
        public FSharpOption<FSharpList<string>> Usings => usingList;

        [JsonPropertyName("preprocessorSymbols")]
        [JsonPropertyOrder(3)]
        [Description("Optional: List of preprocessor symbols defined in the compilation unit.")]
        public FSharpOption<FSharpList<string>> PreprocessorSymbols => symbolList;

        public int CompareTo(CompilationUnitSourceInfo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((CompilationUnitSourceInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((CompilationUnitSourceInfo)obj, comp);
        }

        /// <summary>
        /// Orders by namespace, then using count, then the usings list, then the symbol list. A
        /// null other sorts first. F# compares strings ordinally and lists element by element, so
        /// ["a"] precedes ["a"; "b"].
        /// </summary>
        private int CompareTo(CompilationUnitSourceInfo other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, namespaceName, other.namespaceName);
            if (result != 0)
            {
                return result;
            }

            // Yields -1, 0 or 1 without subtracting, so extreme counts such as int.MinValue
            // against 1 cannot overflow. Example: 3 against 5 gives 0 - 1 = -1.
            result = (usingTotal > other.usingTotal ? 1 : 0) - (usingTotal < other.usingTotal ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, usingList, other.usingList);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, symbolList, other.symbolList);
        }

        /// <summary>
        /// Runs in reverse declaration order, symbolList first and namespaceName last, using the
        /// same combining step as the other hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, symbolList) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, usingList) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (usingTotal + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, namespaceName) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Stops at the first differing field; comp reaches the namespace option and both list
        /// options, while the count is compared directly.
        /// </summary>
        public bool Equals(CompilationUnitSourceInfo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, namespaceName, obj.namespaceName)
                && usingTotal == obj.usingTotal
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, usingList, obj.usingList)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, symbolList, obj.symbolList);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is CompilationUnitSourceInfo other && Equals(other, comp);
        }

        /// <summary>
        /// Same field order as the comparer overload, but uses default F# equality for the options
        /// and lists.
        /// </summary>
        public bool Equals(CompilationUnitSourceInfo obj)
        {
            if (obj == null)
            {
                return false;
            }

            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(namespaceName, obj.namespaceName)
                && usingTotal == obj.usingTotal
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(usingList, obj.usingList)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(symbolList, obj.symbolList);
        }

        /// <summary>
        /// Gives false for null or any non-CompilationUnitSourceInfo argument, without throwing.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is CompilationUnitSourceInfo other && Equals(other);
        }
    }
}
