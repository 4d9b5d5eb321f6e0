/*
 * Defines three immutable request records: a file dialog request holding an optional file, a
 * window resize request of title, width and height, and a capture request with title, output file,
 * scale, crop, hide, collapse, text replacement, focus and anchor settings. Each record takes its
 * values once in the constructor and exposes them through read-only properties. Each record
 * implements structural equality, hashing and ordering. The plain overloads either do the work
 * inline or hand it to RequestComparison helpers, and the object overloads cast or test the
 * argument before forwarding to the typed ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Prism.Automation
{
    /// <summary>
    /// Record with a single optional file; its ordering, equality and hash depend only on that
    /// option.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FileDialogRequest : IEquatable<FileDialogRequest>, IStructuralEquatable, IComparable<FileDialogRequest>, IComparable, IStructuralComparable
    {
        internal readonly FSharpOption<string> file;

        /// <summary>
        /// The field index gives this property's position among the record's fields, which F#
        /// reflection and structured printing read to list fields in order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> File { get { return file; } }

        /// <summary>
        /// Tells the trimmer to keep every field and property of the type, so reflection over the
        /// record, such as the printer in ToString, still finds them after trimming.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileDialogRequest))]
        public FileDialogRequest(FSharpOption<string> @file) { this.file = @file; }

        /// <summary>
        /// Formats the record with F#'s %+A structured printer, which writes each field by name.
        /// </summary>
        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FileDialogRequest, string>>(new PrintfFormat<FSharpFunc<FileDialogRequest, string>, Unit, string, string, FileDialogRequest>("%+A")).Invoke(this); }
        /// <summary>
        /// A null argument gives 1, so an instance sorts after null. The options compare
        /// generically, with None ordering before any Some and two Some values ordered by their
        /// strings.
        /// </summary>
        public int CompareTo(FileDialogRequest obj) { return this != null ? obj != null ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, file, obj.file) : 1 : obj != null ? -1 : 0; }
        /// <summary>
        /// The cast throws InvalidCastException for an object of another type, while a null
        /// argument casts cleanly and yields 1.
        /// </summary>
        public int CompareTo(object obj) { return CompareTo((FileDialogRequest)obj); }
        /// <summary>
        /// Same ordering as the typed overload, but the caller's comparer is used for the wrapped
        /// string.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp) { var source = (FileDialogRequest)obj; return this != null ? source != null ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, file, source.file) : 1 : source != null ? -1 : 0; }
        /// <summary>
        /// The hash is a fixed offset plus the option's hash. A None file hashes as null, which
        /// gives 0, so it yields -1640531527. Equal requests therefore hash alike, as dictionary
        /// keys require.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) { return this != null ? -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, file) : 0; }
        public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
        public bool Equals(FileDialogRequest obj, global::System.Collections.IEqualityComparer comp) { return this != null ? obj != null ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, file, obj.file) : false : obj == null; }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) { var source = obj as FileDialogRequest; return source != null ? Equals(source, comp) : false; }
        /// <summary>
        /// Uses F#'s equivalence-relation equality for the option, so two None values are equal and
        /// two Some values are equal when their strings are.
        /// </summary>
        public bool Equals(FileDialogRequest obj) { return this != null ? obj != null ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(file, obj.file) : false : obj == null; }
        /// <summary>
        /// The as-cast makes null or any other type return false instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj) { var source = obj as FileDialogRequest; return source != null ? Equals(source) : false; }
    }

    /// <summary>
    /// Record naming a window by title together with a target width and height.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SetWindowSizeRequest : IEquatable<SetWindowSizeRequest>, IStructuralEquatable, IComparable<SetWindowSizeRequest>, IComparable, IStructuralComparable
    {
        internal readonly string windowTitle;
        internal readonly double width;
        internal readonly double height;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string WindowTitle { get { return windowTitle; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double Width { get { return width; } }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public double Height { get { return height; } }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SetWindowSizeRequest))]
        public SetWindowSizeRequest(string windowTitle, double width, double height) { this.windowTitle = windowTitle; this.width = width; this.height = height; }

        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SetWindowSizeRequest, string>>(new PrintfFormat<FSharpFunc<SetWindowSizeRequest, string>, Unit, string, string, SetWindowSizeRequest>("%+A")).Invoke(this); }
        /// <summary>
        /// Field-by-field ordering is left to RequestComparison.CompareSetWindowSize. Only the null
        /// cases are settled here: a null argument gives 1.
        /// </summary>
        public int CompareTo(SetWindowSizeRequest obj) { return this != null ? obj != null ? RequestComparison.CompareSetWindowSize(this, obj, null) : 1 : obj != null ? -1 : 0; }
        public int CompareTo(object obj) { return CompareTo((SetWindowSizeRequest)obj); }
        public int CompareTo(object obj, global::System.Collections.IComparer comp) { var source = (SetWindowSizeRequest)obj; return this != null ? source != null ? RequestComparison.CompareSetWindowSizeWith(comp, this, source, null) : 1 : source != null ? -1 : 0; }
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // Fields are folded in reverse order, height, width, then title, each step
                // computing offset plus field hash plus the shifted previous hash. On the first
                // step hash is 0, so both shifts add 0 and the result is just -1640531527 plus the
                // height's hash. In C#'s default unchecked context the sums wrap instead of
                // throwing.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, height) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, width) + ((hash << 6) + (hash >> 2)));
                // A null title contributes 0, and the title is hashed with string.GetHashCode
                // rather than through the supplied comparer.
                hash = -1640531527 + ((windowTitle == null ? 0 : windowTitle.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }
        public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Compares the title with string.Equals and the sizes with ==, stopping at the first
        /// mismatch. A NaN width therefore makes a request unequal even to itself under this
        /// overload.
        /// </summary>
        public bool Equals(SetWindowSizeRequest obj, global::System.Collections.IEqualityComparer comp) { return this != null ? obj != null ? string.Equals(windowTitle, obj.windowTitle) ? width == obj.width ? height == obj.height : false : false : false : obj == null; }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) { var source = obj as SetWindowSizeRequest; return source != null ? Equals(source, comp) : false; }
        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so two requests with NaN width are equal here
        /// although the comparer overload reports them unequal.
        /// </summary>
        public bool Equals(SetWindowSizeRequest obj) { return this != null ? obj != null ? string.Equals(windowTitle, obj.windowTitle) ? width.Equals(obj.width) ? height.Equals(obj.height) : false : false : false : obj == null; }
        public sealed override bool Equals(object obj) { var source = obj as SetWindowSizeRequest; return source != null ? Equals(source) : false; }
    }

    /// <summary>
    /// Record describing one capture: window title, output file and scale, followed by crop,
    /// element-hiding, text-replacement, focus and anchor options.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CaptureRequest : IEquatable<CaptureRequest>, IStructuralEquatable, IComparable<CaptureRequest>, IComparable, IStructuralComparable
    {
        internal readonly string windowTitle;
        internal readonly string file;
        internal readonly double scale;
        internal readonly bool includePopups;
        /// <summary>
        /// The crop target and the crop sizes below are F# options, so an absent value stays
        /// distinct from Some 0.0 or Some "".
        /// </summary>
        internal readonly FSharpOption<string> crop;
        internal readonly double cropMargin;
        internal readonly FSharpOption<string> cropFromSelectedIn;
        internal readonly double cropOffsetTop;
        internal readonly FSharpOption<double> cropHeight;
        internal readonly double cropOffsetLeft;
        internal readonly FSharpOption<double> cropWidth;
        internal readonly bool wholeText;
        internal readonly bool cropWithPopups;
        internal readonly bool cropCutOut;
        /// <summary>
        /// Hide, collapse and anchors are immutable F# lists, and replaceText is an immutable F#
        /// map keyed by string, so a stored request cannot be changed through these fields.
        /// </summary>
        internal readonly FSharpList<string> hide;
        internal readonly FSharpList<string> collapse;
        internal readonly FSharpMap<string, string> replaceText;
        internal readonly bool clearFocus;
        internal readonly FSharpList<string> anchors;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string WindowTitle { get { return windowTitle; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string File { get { return file; } }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public double Scale { get { return scale; } }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool IncludePopups { get { return includePopups; } }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<string> Crop { get { return crop; } }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public double CropMargin { get { return cropMargin; } }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> CropFromSelectedIn { get { return cropFromSelectedIn; } }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public double CropOffsetTop { get { return cropOffsetTop; } }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<double> CropHeight { get { return cropHeight; } }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public double CropOffsetLeft { get { return cropOffsetLeft; } }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public FSharpOption<double> CropWidth { get { return cropWidth; } }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public bool WholeText { get { return wholeText; } }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public bool CropWithPopups { get { return cropWithPopups; } }

        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public bool CropCutOut { get { return cropCutOut; } }

        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public FSharpList<string> Hide { get { return hide; } }

        [CompilationMapping(SourceConstructFlags.Field, 15)]
        public FSharpList<string> Collapse { get { return collapse; } }

        [CompilationMapping(SourceConstructFlags.Field, 16)]
        public FSharpMap<string, string> ReplaceText { get { return replaceText; } }

        [CompilationMapping(SourceConstructFlags.Field, 17)]
        public bool ClearFocus { get { return clearFocus; } }

        [CompilationMapping(SourceConstructFlags.Field, 18)]
        public FSharpList<string> Anchors { get { return anchors; } }

        /// <summary>
        /// Stores every argument unchanged and performs no validation, so any range or null rules
        /// must be enforced by callers.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CaptureRequest))]
        public CaptureRequest(string windowTitle, string @file, double scale, bool includePopups, FSharpOption<string> crop, double cropMargin, FSharpOption<string> cropFromSelectedIn, double cropOffsetTop, FSharpOption<double> cropHeight, double cropOffsetLeft, FSharpOption<double> cropWidth, bool wholeText, bool cropWithPopups, bool cropCutOut, FSharpList<string> hide, FSharpList<string> collapse, FSharpMap<string, string> replaceText, bool clearFocus, FSharpList<string> anchors) { this.windowTitle = windowTitle; this.file = @file; this.scale = scale; this.includePopups = includePopups; this.crop = crop; this.cropMargin = cropMargin; this.cropFromSelectedIn = cropFromSelectedIn; this.cropOffsetTop = cropOffsetTop; this.cropHeight = cropHeight; this.cropOffsetLeft = cropOffsetLeft; this.cropWidth = cropWidth; this.wholeText = wholeText; this.cropWithPopups = cropWithPopups; this.cropCutOut = cropCutOut; this.hide = hide; this.collapse = collapse; this.replaceText = replaceText; this.clearFocus = clearFocus; this.anchors = anchors; }
        public override string ToString() { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CaptureRequest, string>>(new PrintfFormat<FSharpFunc<CaptureRequest, string>, Unit, string, string, CaptureRequest>("%+A")).Invoke(this); }
        public int CompareTo(CaptureRequest obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // Titles are ordered ordinally first, with null sorting before any string. For
                    // example, "Editor" against "Main" returns a negative value at once, because
                    // 'E' precedes 'M'.
                    int titleResult = string.CompareOrdinal(windowTitle, obj.windowTitle);
                    if (titleResult != 0)
                    {
                        return titleResult;
                    }
                    // A negative file result returns straight away. A zero or positive result is
                    // passed on to CompareCaptureRest together with the value, which then decides
                    // the outcome from the remaining fields.
                    int fileResult = string.CompareOrdinal(file, obj.file);
                    if (fileResult < 0)
                    {
                        return fileResult;
                    }
                    return RequestComparison.CompareCaptureRest(this, obj, fileResult, null);
                }
                return 1;
            }
            return obj != null ? -1 : 0;
        }
        public int CompareTo(object obj) { return CompareTo((CaptureRequest)obj); }
        /// <summary>
        /// With a caller-supplied comparer the entire field-by-field comparison is delegated, and
        /// only null handling happens here.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp) { var source = (CaptureRequest)obj; return this != null ? source != null ? RequestComparison.CompareCaptureWith(comp, this, source, null) : 1 : source != null ? -1 : 0; }
        /// <summary>
        /// Hashing of the many fields is delegated to RequestComparison.HashCapture, while a null
        /// instance gives 0.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp) { return this != null ? RequestComparison.HashCapture(comp, this, null) : 0; }
        public sealed override int GetHashCode() { return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer); }
        /// <summary>
        /// Checks the cheap fields first, title, file and then scale using ==, and calls
        /// EqualsCaptureRestWith for the rest only when all three match.
        /// </summary>
        public bool Equals(CaptureRequest obj, global::System.Collections.IEqualityComparer comp) { return this != null ? obj != null ? string.Equals(windowTitle, obj.windowTitle) ? string.Equals(file, obj.file) ? scale == obj.scale ? RequestComparison.EqualsCaptureRestWith(this, obj, comp, null) : false : false : false : false : obj == null; }
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) { var source = obj as CaptureRequest; return source != null ? Equals(source, comp) : false; }
        /// <summary>
        /// Same short-circuit order as the comparer overload, but scale uses double.Equals, so a
        /// NaN scale matches a NaN scale here. The remaining fields go to EqualsCaptureRest.
        /// </summary>
        public bool Equals(CaptureRequest obj) { return this != null ? obj != null ? string.Equals(windowTitle, obj.windowTitle) ? string.Equals(file, obj.file) ? scale.Equals(obj.scale) ? RequestComparison.EqualsCaptureRest(this, obj, null) : false : false : false : false : obj == null; }
        public sealed override bool Equals(object obj) { var source = obj as CaptureRequest; return source != null ? Equals(source) : false; }
    }
}
