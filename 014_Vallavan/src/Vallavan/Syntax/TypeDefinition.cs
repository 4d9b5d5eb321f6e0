/*
 * Declares the TypeDefinition union cases numbered 95 through 126, 32 cases in all. Each case has
 * a static New factory that builds the nested case class and returns it typed as the base
 * TypeDefinition, and an Is property that compares Tag with that case's number. Every case here
 * except two carries an ImmutableArray of Position values; TypeGeneric carries a string name, and
 * TypeAny carries nothing and is reached through a static property instead of a factory. Callers
 * build values with the factories and later branch on them with the Is properties or by matching
 * on the nested classes.
 */
namespace Vallavan.Syntax
{
    public partial class TypeDefinition
    {
        /// <summary>
        /// Wraps the position array in a new TypeWebServiceActionContext and returns it as the base
        /// type, so the result fits anywhere a TypeDefinition is expected. The second
        /// CompilationMapping argument, 95, is the same number IsTypeWebServiceActionContext
        /// compares Tag against; if cases are renumbered, the attribute and the Is property must
        /// change together or the two will disagree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 95)]
        public static TypeDefinition NewTypeWebServiceActionContext(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeWebServiceActionContext(item);

        /// <summary>
        /// DebuggerBrowsable Never hides this property from the debugger's variable windows, and
        /// DebuggerNonUserCode lets the debugger step over it. The test is a single integer
        /// comparison with no type check or cast: a value whose Tag is 95 reports true, and any
        /// other Tag reports false.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeWebServiceActionContext => this.Tag == 95;

        /// <summary>
        /// The item array is passed to the case constructor as it stands. ImmutableArray is a
        /// struct, so a default, uninitialized array reaches the case object unchanged, and nothing
        /// in this factory rejects that or an empty array.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 96)]
        public static TypeDefinition NewTypeWebServiceActionResultCode(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeWebServiceActionResultCode(item);

        /// <summary>
        /// Testing this property before casting to the nested TypeWebServiceActionResultCode class
        /// keeps the cast from failing on values of other cases, since every value is typed only as
        /// TypeDefinition.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeWebServiceActionResultCode => this.Tag == 96;

        /// <summary>
        /// Each call allocates a new case object. Two calls with the same position array therefore
        /// give distinct references, and ReferenceEquals reports them as different.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 97)]
        public static TypeDefinition NewTypeObjectType(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeObjectType(item);

        /// <summary>
        /// True only when Tag is 97, the number given in the CompilationMapping attribute on
        /// NewTypeObjectType.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeObjectType => this.Tag == 97;

        /// <summary>
        /// Follows the same shape as the cases around it: one position array goes in, and a new
        /// TypeDefaultLayout comes out typed as TypeDefinition, with mapping number 98.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 98)]
        public static TypeDefinition NewTypeDefaultLayout(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeDefaultLayout(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeDefaultLayout => this.Tag == 98;

        /// <summary>
        /// The security filter case has number 99. It is the last factory before TypeAny, the first
        /// case in this part with no payload.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 99)]
        public static TypeDefinition NewTypeSecurityFilter(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeSecurityFilter(item);

        /// <summary>
        /// Compares Tag with 99. No other Is property in this part uses that number, so at most one
        /// of them can be true for a given Tag.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeSecurityFilter => this.Tag == 99;

        /// <summary>
        /// TypeAny carries no data, so it is exposed as a static property instead of a New factory.
        /// Each read returns whatever _unique_TypeAny holds and allocates nothing, so reads made
        /// while that field is unchanged yield the same reference.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public static TypeDefinition TypeAny
        {
            // The UnionCase mapping is placed on the getter because this case is reached through a
            // property. Its number, 100, is the value IsTypeAny checks.
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 100)]
            [System.Diagnostics.DebuggerNonUserCode]
            get => _unique_TypeAny;
        }

        /// <summary>
        /// Because TypeAny has no payload, this Tag comparison is the only thing that separates it
        /// from the other cases. Nothing here compares it to a stored instance.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeAny => this.Tag == 100;

        /// <summary>
        /// This is the only case in this part that takes a string. The name is handed to
        /// TypeGeneric unchanged, and nothing here rejects a null or empty name. For example,
        /// NewTypeGeneric("T") yields a value whose IsTypeGeneric test compares Tag with 101.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 101)]
        public static TypeDefinition NewTypeGeneric(string _genericName) =>
            new TypeDefinition.TypeGeneric(_genericName);

        /// <summary>
        /// A TypeGeneric value carries no positions, so code that reads positions from every case
        /// must check this property first and handle the generic name separately.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeGeneric => this.Tag == 101;

        /// <summary>
        /// Numbering stays consecutive after the two special cases: the data scope case has number
        /// 102 and takes a position array again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 102)]
        public static TypeDefinition NewTypeDataScope(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeDataScope(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeDataScope => this.Tag == 102;

        /// <summary>
        /// The error info case has number 103. It is distinct from TypeErrorType, number 104, even
        /// though both names begin alike; the two Is properties separate them by number alone.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 103)]
        public static TypeDefinition NewTypeErrorInfo(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeErrorInfo(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeErrorInfo => this.Tag == 103;

        /// <summary>
        /// Builds the error type case with number 104, kept apart from TypeErrorInfo only by its
        /// nested class and its number.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 104)]
        public static TypeDefinition NewTypeErrorType(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeErrorType(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeErrorType => this.Tag == 104;

        /// <summary>
        /// The execution context case has number 105 and the same position-array payload as its
        /// neighbours.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 105)]
        public static TypeDefinition NewTypeExecutionContext(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeExecutionContext(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeExecutionContext => this.Tag == 105;

        /// <summary>
        /// The field class case has number 106. It is followed directly by the field type case,
        /// number 107, so a reordering of the two must swap both attribute numbers and both Is
        /// comparisons.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 106)]
        public static TypeDefinition NewTypeFieldClass(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeFieldClass(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeFieldClass => this.Tag == 106;

        /// <summary>
        /// Builds the field type case with number 107, the partner of TypeFieldClass just above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 107)]
        public static TypeDefinition NewTypeFieldType(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeFieldType(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeFieldType => this.Tag == 107;

        /// <summary>
        /// The background task error level case has number 108. The long case name changes nothing
        /// in its shape: one position array in, a new case object out.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 108)]
        public static TypeDefinition NewTypePageBackgroundTaskErrorLevel(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypePageBackgroundTaskErrorLevel(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypePageBackgroundTaskErrorLevel => this.Tag == 108;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 109)]
        public static TypeDefinition NewTypeTransactionModel(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTransactionModel(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTransactionModel => this.Tag == 109;

        /// <summary>
        /// The telemetry scope case has number 110. Like every array-carrying factory here, it does
        /// not copy or inspect the positions it receives.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 110)]
        public static TypeDefinition NewTypeTelemetryScope(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTelemetryScope(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTelemetryScope => this.Tag == 110;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 111)]
        public static TypeDefinition NewTypeDataTransfer(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeDataTransfer(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeDataTransfer => this.Tag == 111;

        /// <summary>
        /// The isolation level case has number 112, one past the data transfer case at 111.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 112)]
        public static TypeDefinition NewTypeIsolationLevel(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeIsolationLevel(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeIsolationLevel => this.Tag == 112;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 113)]
        public static TypeDefinition NewTypePromptMode(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypePromptMode(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypePromptMode => this.Tag == 113;

        /// <summary>
        /// The file upload case has number 114. Its Is property below must keep comparing with 114
        /// for values built here to test true.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 114)]
        public static TypeDefinition NewTypeFileUpload(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeFileUpload(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeFileUpload => this.Tag == 114;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 115)]
        public static TypeDefinition NewTypeCookie(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeCookie(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeCookie => this.Tag == 115;

        /// <summary>
        /// The page style case has number 116. It sits between TypeCookie at 115 and
        /// TypeReportLayoutType at 117.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 116)]
        public static TypeDefinition NewTypePageStyle(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypePageStyle(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypePageStyle => this.Tag == 116;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 117)]
        public static TypeDefinition NewTypeReportLayoutType(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeReportLayoutType(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeReportLayoutType => this.Tag == 117;

        /// <summary>
        /// Starts a run of test-related cases: action 118, field 119, filter 120 and part 121. Each
        /// takes a position array, and each has its own number.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 118)]
        public static TypeDefinition NewTypeTestAction(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTestAction(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTestAction => this.Tag == 118;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 119)]
        public static TypeDefinition NewTypeTestField(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTestField(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTestField => this.Tag == 119;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 120)]
        public static TypeDefinition NewTypeTestFilter(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTestFilter(item);

        /// <summary>
        /// Compares Tag with 120. This separates the filter case from the other test cases, whose
        /// numbers are 118, 119 and 121.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTestFilter => this.Tag == 120;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 121)]
        public static TypeDefinition NewTypeTestPart(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTestPart(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTestPart => this.Tag == 121;

        /// <summary>
        /// The request page case has number 122, following the run of test cases.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 122)]
        public static TypeDefinition NewTypeRequestPage(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeRequestPage(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeRequestPage => this.Tag == 122;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 123)]
        public static TypeDefinition NewTypeSecurityOperationResult(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeSecurityOperationResult(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeSecurityOperationResult => this.Tag == 123;

        /// <summary>
        /// The audit category case has number 124, between the security operation result case at
        /// 123 and the data source context case at 125.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 124)]
        public static TypeDefinition NewTypeAuditCategory(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeAuditCategory(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeAuditCategory => this.Tag == 124;

        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 125)]
        public static TypeDefinition NewTypeDataSourceContext(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeDataSourceContext(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeDataSourceContext => this.Tag == 125;

        /// <summary>
        /// The last case in this part, with number 126, the top of the 95 to 126 range this part
        /// covers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 126)]
        public static TypeDefinition NewTypeTestHandlerContext(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> item) =>
            new TypeDefinition.TypeTestHandlerContext(item);

        /// <summary>
        /// Compares Tag with 126. Together with the properties above, it gives each number from 95
        /// to 126 exactly one Is property in this part.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public bool IsTypeTestHandlerContext => this.Tag == 126;
    }
}
