/*
 * Holds small syntax-tree types: wrapper classes for cases of TypeDefinition, plus three readonly
 * record structs for typed identifiers and annotations. Each wrapper class takes one
 * TypeDefinition case object in its constructor and exposes that object's item, an ImmutableArray
 * of Position, through a read-only Item property. CompilationMapping attributes tell FSharp.Core
 * reflection which union case and field each member corresponds to. The structs pair an Identifier
 * with a required type, an optional type, or an annotation's argument expression and positions,
 * and format themselves with the "%+A" structured printer.
 */
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace Vallavan.Syntax;

/// <summary>
/// A data type.
/// </summary>
public partial class TypeDefinition
{
    internal partial class DataTransferCase
    {
        /// <summary>
        /// The mapping labels Item as field 0 of union case 111; each wrapper below uses the next
        /// case number, 112 through 126, and field index 0 because each exposes a single field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 111, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                // Returns the wrapped object's item field directly; copying an ImmutableArray
                // copies only the struct, which still shares the same underlying array.
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wraps a TypeIsolationLevel case so that its position array can be read through the same Item
    /// shape as the other wrappers.
    /// </summary>
    [SpecialName]
    internal class IsolationLevelCase
    {
        /// <summary>
        /// Hidden from debugger variable windows, so the debugger shows Item rather than the raw
        /// wrapped object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeIsolationLevel _obj;

        /// <summary>
        /// When trimming keeps this constructor, DynamicDependency also keeps TypeDefinition's
        /// public and non-public fields and properties, so reflection over the type still finds
        /// them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public IsolationLevelCase(TypeDefinition.TypeIsolationLevel obj)
        {
            // Stored without any checks; Item reads from whatever object was passed in here.
            _obj = obj;
        }

        /// <summary>
        /// Union case 112, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 112, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                // The result is exactly the wrapped case's own array, so its Length and order are
                // whatever that case was built with.
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypePromptMode case, with the same shape as the isolation-level wrapper.
    /// </summary>
    [SpecialName]
    internal class PromptModeCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypePromptMode _obj;

        /// <summary>
        /// Same trimming hint as the other wrappers, so the union's members survive for reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public PromptModeCase(TypeDefinition.TypePromptMode obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 113, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 113, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                // Reads through to the stored case on every access, so nothing is cached in the
                // wrapper.
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeFileUpload case, exposing its position array.
    /// </summary>
    [SpecialName]
    internal class FileUploadCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeFileUpload _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public FileUploadCase(TypeDefinition.TypeFileUpload obj)
        {
            // Keeps the case object for later reads through Item.
            _obj = obj;
        }

        /// <summary>
        /// Union case 114, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 114, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeCookie case.
    /// </summary>
    [SpecialName]
    internal class CookieCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeCookie _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public CookieCase(TypeDefinition.TypeCookie obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 115, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 115, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                // Same pass-through read as the other wrappers.
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypePageStyle case.
    /// </summary>
    [SpecialName]
    internal class PageStyleCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypePageStyle _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public PageStyleCase(TypeDefinition.TypePageStyle obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 116, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 116, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// The class name and the wrapped type name differ here: this wrapper holds a
    /// TypeReportLayoutType case.
    /// </summary>
    [SpecialName]
    internal class ReportLayoutCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeReportLayoutType _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public ReportLayoutCase(TypeDefinition.TypeReportLayoutType obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 117, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 117, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeTestAction case.
    /// </summary>
    [SpecialName]
    internal class TestActionCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeTestAction _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public TestActionCase(TypeDefinition.TypeTestAction obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 118, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 118, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeTestField case.
    /// </summary>
    [SpecialName]
    internal class TestFieldCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeTestField _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public TestFieldCase(TypeDefinition.TypeTestField obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 119, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 119, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeTestFilter case.
    /// </summary>
    [SpecialName]
    internal class TestFilterCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeTestFilter _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public TestFilterCase(TypeDefinition.TypeTestFilter obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 120, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 120, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeTestPart case.
    /// </summary>
    [SpecialName]
    internal class TestPartCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeTestPart _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public TestPartCase(TypeDefinition.TypeTestPart obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 121, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 121, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeRequestPage case.
    /// </summary>
    [SpecialName]
    internal class RequestPageCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeRequestPage _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public RequestPageCase(TypeDefinition.TypeRequestPage obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 122, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 122, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// The name is shortened here: this wrapper holds a TypeSecurityOperationResult case.
    /// </summary>
    [SpecialName]
    internal class SecurityResultCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeSecurityOperationResult _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public SecurityResultCase(TypeDefinition.TypeSecurityOperationResult obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 123, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 123, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeAuditCategory case.
    /// </summary>
    [SpecialName]
    internal class AuditCategoryCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeAuditCategory _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public AuditCategoryCase(TypeDefinition.TypeAuditCategory obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 124, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 124, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeDataSourceContext case.
    /// </summary>
    [SpecialName]
    internal class DataSourceContextCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeDataSourceContext _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public DataSourceContextCase(TypeDefinition.TypeDataSourceContext obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 125, field 0.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 125, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Wrapper for a TypeTestHandlerContext case, the last in the numbered run.
    /// </summary>
    [SpecialName]
    internal class TestHandlerContextCase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TypeDefinition.TypeTestHandlerContext _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypeDefinition))]
        [DebuggerNonUserCode]
        public TestHandlerContextCase(TypeDefinition.TypeTestHandlerContext obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Union case 126, field 0, closing the run that started at 111.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 126, 0)]
        [DebuggerNonUserCode]
        public ImmutableArray<Position> Item
        {
            [DebuggerNonUserCode]
            get
            {
                return _obj.item;
            }
        }
    }
}
    
/// <summary>
/// A typed identifier.
/// </summary>
[Serializable]
[DebuggerDisplay("{Identifier}: {Type}")]
[NoEquality]
[NoComparison]
[Struct]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct TypedIdentifier
{
    /// <summary>
    /// Backing field for Identifier; because it is readonly, a constructed value never changes and
    /// every copy of the struct carries the same pair.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    /// <summary>
    /// Backing field for Type; TypeDefinition is a class, so in default(TypedIdentifier), where no
    /// constructor runs, this is null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly TypeDefinition typeRef;

    /// <summary>
    /// Record field 0 in FSharp.Core metadata, matching the constructor's first parameter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    /// <summary>
    /// Record field 1, matching the constructor's second parameter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public TypeDefinition Type
    {
        [DebuggerNonUserCode]
        get
        {
            return this.typeRef;
        }
    }

    /// <summary>
    /// Trimming hint that keeps this struct's own fields and properties available to reflection,
    /// which the "%+A" printer depends on.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TypedIdentifier))]
    public TypedIdentifier(Identifier identifier, TypeDefinition type)
    {
        // Both fields are assigned as given, with no validation, so a null type is accepted.
        this.identifier = identifier;
        this.typeRef = type;
    }

    public override string ToString()
    {
        // Builds a new "%+A" format on each call and applies the resulting function to this,
        // giving FSharp.Core's structured text of the record with its field names; the debugger
        // uses the DebuggerDisplay pattern instead of this method.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TypedIdentifier, string>>(new PrintfFormat<FSharpFunc<TypedIdentifier, string>, Unit, string, string, TypedIdentifier>("%+A")).Invoke(this);
    }
}

/// <summary>
/// An optionally typed identifier.
/// </summary>
[Serializable]
[DebuggerDisplay("{Identifier}: {Type}")]
[NoEquality]
[NoComparison]
[Struct]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct OptionallyTypedIdentifier
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    /// <summary>
    /// FSharpValueOption is a struct, so an absent type is stored inline without an allocation;
    /// readers must check for ValueSome before using the TypeDefinition.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpValueOption<TypeDefinition> optionalType;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    /// <summary>
    /// Record field 1; unlike TypedIdentifier.Type, this returns an option that callers must
    /// unwrap.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpValueOption<TypeDefinition> Type
    {
        [DebuggerNonUserCode]
        get
        {
            return this.optionalType;
        }
    }

    /// <summary>
    /// Trimming hint that keeps this struct's members for reflection-based printing.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OptionallyTypedIdentifier))]
    public OptionallyTypedIdentifier(Identifier identifier, FSharpValueOption<TypeDefinition> type)
    {
        // The option is stored as passed; passing ValueNone is how a caller records an identifier
        // that has no type.
        this.identifier = identifier;
        this.optionalType = type;
    }

    public override string ToString()
    {
        // Same per-call "%+A" formatting as TypedIdentifier, so an absent type appears in the text
        // as the option's none case.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OptionallyTypedIdentifier, string>>(new PrintfFormat<FSharpFunc<OptionallyTypedIdentifier, string>, Unit, string, string, OptionallyTypedIdentifier>("%+A")).Invoke(this);
    }
}

/// <summary>
/// An annotation declaration.
/// </summary>
[Serializable]
[DebuggerDisplay("{Identifier}")]
[NoEquality]
[NoComparison]
[Struct]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct Annotation
{
    /// <summary>
    /// Backing field naming the annotation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier identifier;
    /// <summary>
    /// The arguments are kept as a single Expression value rather than as a collection.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Expression arguments;
    /// <summary>
    /// In default(Annotation) this is an uninitialized ImmutableArray whose IsDefault is true, and
    /// reading its Length or enumerating it throws.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Identifier
    {
        [DebuggerNonUserCode]
        get
        {
            return this.identifier;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Expression Arguments
    {
        [DebuggerNonUserCode]
        get
        {
            return this.arguments;
        }
    }

    /// <summary>
    /// Record field 2; the array is returned by value, but the copy shares its storage with the
    /// stored field.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ImmutableArray<Position> Positions
    {
        [DebuggerNonUserCode]
        get
        {
            return this.positions;
        }
    }

    /// <summary>
    /// Trimming hint that keeps Annotation's fields and properties for reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Annotation))]
    public Annotation(Identifier identifier, Expression arguments, ImmutableArray<Position> positions)
    {
        // Assigns identifier, arguments and positions in parameter order, with no checks on any of
        // them.
        this.identifier = identifier;
        this.arguments = arguments;
        this.positions = positions;
    }

    public override string ToString()
    {
        // Formats the three fields with "%+A" each time it is called; the debugger display shows
        // only the Identifier.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Annotation, string>>(new PrintfFormat<FSharpFunc<Annotation, string>, Unit, string, string, Annotation>("%+A")).Invoke(this);
    }
}
