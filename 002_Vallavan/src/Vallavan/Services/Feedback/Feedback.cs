/*
 * Defines a feedback record of nine values and an exception type that carries no fields. Feedback
 * receives all its values once through the constructor and exposes them only through get-only
 * properties. Its ordering, hashing and equality are handed to FeedbackComparer rather than worked
 * out here. Because FeedbackSizeExceededException holds no data, every instance compares equal to
 * every other and all share one hash code. Both types print themselves with the structured %+A
 * format.
 */
namespace Vallavan.Services.Feedback {
    [System.Serializable]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Exception)]
    public class FeedbackSizeExceededException : System.Exception, System.Collections.IStructuralEquatable {
        public FeedbackSizeExceededException() {
        }
        /// <summary>
        /// Serialization constructor: only the base Exception state is restored, because the type
        /// adds nothing of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        protected FeedbackSizeExceededException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
        public override string Message {
            get {
                // Builds the message on each read by printing the instance with %+A, rather than
                // returning a stored string.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<FeedbackSizeExceededException, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<FeedbackSizeExceededException, string>, Microsoft.FSharp.Core.Unit, string, string, FeedbackSizeExceededException>("%+A")).Invoke(this);
            }
        }
        /// <summary>
        /// Both branches return 0, so every instance gets the same code. This matches Equals, which
        /// treats all instances of this type as equal.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// Goes through the comparer overload with F#'s generic equality comparer, so the result is
        /// still 0.
        /// </summary>
        public override int GetHashCode() {
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Returns true for any other FeedbackSizeExceededException, including a subclass, and
        /// false for null or any other exception type; the comparer argument is never consulted.
        /// </summary>
        public bool Equals(System.Exception obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    if (obj is FeedbackSizeExceededException) {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Anything that is not an Exception, including null, is unequal; other exceptions go to
        /// the typed overload, which checks the type.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            FeedbackSizeExceededException b = this;
            System.Exception a = obj as System.Exception;
            if (a != null) {
                return b.Equals(a, comp);
            }
            return false;
        }
        /// <summary>
        /// Same rule as the comparer overload: the type alone decides.
        /// </summary>
        public bool Equals(System.Exception obj) {
            if (this != null) {
                if (obj != null) {
                    if (obj is FeedbackSizeExceededException) {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Routes exceptions to the typed Equals; any other object and null give false.
        /// </summary>
        public override bool Equals(object obj) {
            FeedbackSizeExceededException b = this;
            System.Exception a = obj as System.Exception;
            if (a != null) {
                return b.Equals(a);
            }
            return false;
        }
    }
    /// <summary>
    /// Immutable record: fields are set only in the constructor and read through get-only
    /// properties.
    /// </summary>
    [System.Serializable]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class Feedback : System.IEquatable<Feedback>, System.Collections.IStructuralEquatable, System.IComparable<Feedback>, System.IComparable, System.Collections.IStructuralComparable {
        /// <summary>
        /// Backing fields are hidden from the debugger, so the debugger shows the properties below
        /// instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string productName;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string productVersion;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string description;
        /// <summary>
        /// Byte payloads are stored as ImmutableArray, so holders of a Feedback cannot change them
        /// after construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal System.Collections.Immutable.ImmutableArray<byte> log;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string attachmentFilePath;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal System.Collections.Immutable.ImmutableArray<byte> imageAttachmentData;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal System.Collections.Immutable.ImmutableArray<byte> diagnostics;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string fromEmail;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string licenseHash;
        /// <summary>
        /// The index in each CompilationMapping attribute gives the field's position, 0 through 8,
        /// in the same order as the constructor's parameters.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public string ProductName {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return productName;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string ProductVersion {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return productVersion;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public string Description {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return description;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public System.Collections.Immutable.ImmutableArray<byte> Log {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return log;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public string AttachmentFilePath {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return attachmentFilePath;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public System.Collections.Immutable.ImmutableArray<byte> ImageAttachmentData {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return imageAttachmentData;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public System.Collections.Immutable.ImmutableArray<byte> Diagnostics {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return diagnostics;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public string FromEmail {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return fromEmail;
            }
        }
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public string LicenseHash {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get {
                return licenseHash;
            }
        }
        /// <summary>
        /// The dynamic dependency keeps all public and non-public fields and properties of Feedback
        /// during trimming, so reflection-based code such as the %+A printer still finds them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Feedback))]
        public Feedback(string productName, string productVersion, string description, System.Collections.Immutable.ImmutableArray<byte> log, string attachmentFilePath, System.Collections.Immutable.ImmutableArray<byte> imageAttachmentData, System.Collections.Immutable.ImmutableArray<byte> diagnostics, string fromEmail, string licenseHash) {
            // Values are stored exactly as passed, with no null, empty or size checks.
            this.productName = productName;
            this.productVersion = productVersion;
            this.description = description;
            this.log = log;
            this.attachmentFilePath = attachmentFilePath;
            this.imageAttachmentData = imageAttachmentData;
            this.diagnostics = diagnostics;
            this.fromEmail = fromEmail;
            this.licenseHash = licenseHash;
        }
        public override string ToString() {
            // Prints the record with %+A, which shows each field with its name.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<Feedback, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Feedback, string>, Microsoft.FSharp.Core.Unit, string, string, Feedback>("%+A")).Invoke(this);
        }
        public int CompareTo(Feedback obj) {
            if (this != null) {
                // Ordering is delegated to FeedbackComparer; a null argument is passed on to it
                // unchanged.
                return global::Analysis.FeedbackComparer.CompareIdentityFields(this, obj, null);
            }
            if (obj != null) {
                return -1;
            }
            return 0;
        }
        public int CompareTo(object obj) {
            // The cast throws InvalidCastException for a non-Feedback argument; null casts to null
            // and goes on to the typed overload.
            return CompareTo((Feedback)obj);
        }
        public int CompareTo(object obj, System.Collections.IComparer comp) {
            Feedback a = (Feedback)obj;
            if (this != null) {
                // Passes both the raw object and its cast form, together with the supplied
                // IComparer, to the comparer-aware helper.
                return global::Analysis.FeedbackComparer.CompareIdentityFieldsWithComparer(comp, this, obj, a, null);
            }
            if (a != null) {
                return -1;
            }
            return 0;
        }
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this != null) {
                // The hash comes from FeedbackComparer using the supplied comparer.
                return global::Analysis.FeedbackComparer.GetFeedbackHashCode(comp, this, null);
            }
            return 0;
        }
        public sealed override int GetHashCode() {
            // Uses F#'s generic equality comparer, so the parameterless hash goes through the same
            // helper as the comparer-aware overload.
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// A null argument is unequal without calling the helper; otherwise FeedbackComparer
        /// decides, using the given comparer.
        /// </summary>
        public bool Equals(Feedback obj, System.Collections.IEqualityComparer comp) {
            if (this != null) {
                if (obj != null) {
                    return global::Analysis.FeedbackComparer.EqualsWithComparer(this, obj, comp, null);
                }
                return false;
            }
            return !(obj != null);
        }
        /// <summary>
        /// Non-Feedback objects and null give false before any field comparison takes place.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            Feedback b = this;
            Feedback a = obj as Feedback;
            if (a != null) {
                return b.Equals(a, comp);
            }
            return false;
        }
        /// <summary>
        /// Unlike the comparer overload, this one does not screen out null; it passes null on to
        /// EqualsDefault.
        /// </summary>
        public bool Equals(Feedback obj) {
            if (this != null) {
                return global::Analysis.FeedbackComparer.EqualsDefault(this, obj, null);
            }
            return !(obj != null);
        }
        /// <summary>
        /// Sends any Feedback to the typed Equals; other types and null give false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            Feedback a = obj as Feedback;
            if (a != null) {
                return Equals(a);
            }
            return false;
        }
    }
}
