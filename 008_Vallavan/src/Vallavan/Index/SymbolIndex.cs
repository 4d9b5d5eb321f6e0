/*
 * Defines three groups of types for symbol indexing. TopologicalDirection is a two-value F# union:
 * TopDown has tag 0 and BottomUp has tag 1. Its ordering, equality and hashing all reduce to
 * comparing that int tag. The SymbolIndexingException family carries failure details, and each
 * subclass that re-implements IPrismException writes its own report to an ILogWriter; the others
 * fall back to the base one, which writes Message. NamespaceSymbolIndexOptions is an immutable
 * record of ten frozen sets and dictionaries keyed by namespace. Part of its equality is checked
 * inline and the rest is handed to App.Comparison.NamespaceSymbolIndexOptionsEquality.
 */
namespace Vallavan.Index
{
    /// <summary>
    /// Only two instances are handed out, through the static TopDown and BottomUp properties.
    /// RequireQualifiedAccess makes F# callers write TopologicalDirection.TopDown rather than a
    /// bare case name. Equality and ordering compare the stored tag rather than references, so an
    /// instance made through the internal constructor with tag 0 still equals TopDown.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public sealed class TopologicalDirection
    : global::System.IEquatable<global::Vallavan.Index.TopologicalDirection>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Index.TopologicalDirection>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// This is the only instance state, and every Is* test, comparison, hash and equality check
        /// reads it. The shown singletons use 0 and 1, but the internal constructor accepts any
        /// int.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        
        /// <summary>
        /// DynamicDependency keeps this type's fields, properties and nested types when the
        /// constructor is kept in a trimmed build. Reflection-based formatting such as the %A used
        /// by ToString and __DebugDisplay relies on those members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.TopologicalDirection))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal TopologicalDirection(int _tag) => this._tag = _tag;
        
        /// <summary>
        /// Cached once per type, so every read of TopDown returns this same object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static global::Vallavan.Index.TopologicalDirection _unique_TopDown = new TopologicalDirection(0);
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static global::Vallavan.Index.TopologicalDirection TopDown
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            
            get => _unique_TopDown;
        }
        
        /// <summary>
        /// Tests the tag, not the reference, so any instance built with tag 0 answers true.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsTopDown
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => Tag == 0;
        }
        /// <summary>
        /// Cached instance with tag 1, returned by every read of BottomUp.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly static global::Vallavan.Index.TopologicalDirection _unique_BottomUp = new TopologicalDirection(1);
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public static global::Vallavan.Index.TopologicalDirection BottomUp
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            
            get => _unique_BottomUp;
        }
        
        /// <summary>
        /// Like IsTopDown, this is a tag test: true for any instance whose tag is 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsBottomUp
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => Tag == 1;
        }
        /// <summary>
        /// Exposes the raw tag. Ordering follows it, so TopDown (0) sorts before BottomUp (1).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => _tag;
        }
        /// <summary>
        /// The DebuggerDisplay attribute on the type calls this, and its nq flag drops the
        /// surrounding quotes in the debugger view. The text comes from F# structured printf
        /// formatting of this value.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal object __DebugDisplay() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.TopologicalDirection, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.TopologicalDirection, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        /// <summary>
        /// The %A format prints a union case that has no fields as its case name, so
        /// TopDown.ToString() returns "TopDown".
        /// </summary>
        public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.TopologicalDirection, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.TopologicalDirection, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Index.TopologicalDirection>("%+A")).Invoke(this);
        /// <summary>
        /// Orders by subtracting tags, so the sign of the result is what matters. A null argument
        /// sorts before any instance, and equal tags give 0.
        /// </summary>
        public int CompareTo(global::Vallavan.Index.TopologicalDirection obj)
        {
            int objectTag;
            if (this is not null)
            {
                if (obj is not null)
                {
                    int objectTag1;
                    objectTag = this._tag;
                    objectTag1 = obj._tag;
                    // When the tags are equal the result is 0 without subtracting.
                    if (objectTag == objectTag1)
                    {
                        return 0;
                    }
                    else
                    {
                        // Example: TopDown.CompareTo(BottomUp) is 0 - 1 = -1 and
                        // BottomUp.CompareTo(TopDown) is 1 - 0 = 1. With tags of only 0 and 1 the
                        // subtraction cannot overflow.
                        return objectTag - objectTag1;
                    }
                }
                else
                {
                    // A non-null instance compared with a null argument is greater.
                    return 1;
                }
            }
            else
            {
                if (obj is not null)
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
        /// The cast accepts null, which then goes to the typed overload and yields 1. A non-null
        /// object of any other type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((global::Vallavan.Index.TopologicalDirection)obj);
        /// <summary>
        /// Used by F# structural comparison. The comparer argument is not consulted, because the
        /// result depends only on the two tags, exactly as in the typed CompareTo.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::Vallavan.Index.TopologicalDirection obj1;
            // The explicit cast throws InvalidCastException for a non-null object of another type,
            // before any tag is read.
            obj1 = (global::Vallavan.Index.TopologicalDirection)obj;
            if (this is not null)
            {
                int objectTag1;
                int objectTag2;
                if (obj1 is not null)
                {
                    objectTag1 = this._tag;
                    objectTag2 = obj1._tag;
                    if (objectTag1 == objectTag2)
                    {
                        return 0;
                    }
                    else
                    {
                        return objectTag1 - objectTag2;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj1 is not null)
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
        /// The hash is the tag itself: 0 for TopDown and 1 for BottomUp. The comparer is ignored
        /// because there are no fields to hash.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is not null)
            {
                return this._tag;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Goes through the F# generic equality comparer overload, so the result is still just the
        /// tag.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Structural equality is tag equality; the comparer is unused. Two instances with the same
        /// tag are equal even if they are different objects.
        /// </summary>
        public bool Equals(global::Vallavan.Index.TopologicalDirection obj, global::System.Collections.IEqualityComparer comp)
        {
            int objectTag;
            int objectTag1;
            if (this is not null)
            {
                if (obj is not null)
                {
                    objectTag1 = this._tag;
                    objectTag = obj._tag;
                    
                    return objectTag1 == objectTag;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj is not null);
            }
        }
        /// <summary>
        /// Returns false for null or for any object that is not a TopologicalDirection, before the
        /// tags are compared.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Vallavan.Index.TopologicalDirection obj1 = this;
            global::Vallavan.Index.TopologicalDirection obj2 = obj as global::Vallavan.Index.TopologicalDirection;
            if (obj2 is not null)
            {
                
                return obj1.Equals(obj2, comp);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// IEquatable implementation with the same rule as the comparer overload: equal exactly
        /// when the tags match, and false for a null argument.
        /// </summary>
        public bool Equals(global::Vallavan.Index.TopologicalDirection obj)
        {
            int objectTag;
            int objectTag1;
            if (this is not null)
            {
                if (obj is not null)
                {
                    objectTag1 = this._tag;
                    objectTag = obj._tag;
                    
                    return objectTag1 == objectTag;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj is not null);
            }
        }
        /// <summary>
        /// A failed "as" cast, whether from null or another type, yields false instead of throwing,
        /// unlike CompareTo(object).
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Vallavan.Index.TopologicalDirection obj1 = obj as global::Vallavan.Index.TopologicalDirection;
            if (obj1 is not null)
            {
                
                return Equals(obj1);
            }
            else
            {
                return false;
            }
        }
    }

}

namespace Vallavan.Index.Symbol
{
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public partial class SymbolIndexingException
    : global::System.Exception, global::Vallavan.Basis.IPrismException
    {
        internal string message;
        /// <summary>
        /// The base report writes Message as plain text. Subclasses that re-declare IPrismException
        /// below replace it with their own layout. CompilationUnitSymbolIndexingException does not
        /// re-declare the interface, so the language maps it to this implementation.
        /// </summary>
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer) => writer.Text(this.Message);
        /// <summary>
        /// Turns a list of failures into at most one summary string. An empty list gives no
        /// message, one failure gives its own Message, and two or more give only a count.
        /// </summary>
        public static global::Microsoft.FSharp.Core.FSharpOption<string> ToMessage(global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.SymbolIndexingException> exceptions)
        {
            int length;
            length = exceptions.Length;
            // Returning null here is how FSharpOption represents None, so F# callers see an empty
            // option rather than a null string.
            if (length == 0)
            {
                return null;
            }
            else
            {
                if (length == 1)
                {
                    // With exactly one failure its own text is shown in full, rather than a count
                    // of 1.
                    return global::Microsoft.FSharp.Core.FSharpOption<string>.Some(exceptions.Head.Message);
                }
                else
                {
                    // Formats with the invariant culture so the count does not depend on the
                    // machine's locale. Example: a list of 3 failures gives Some("3 errors.").
                    return global::Microsoft.FSharp.Core.FSharpOption<string>.Some(length.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture) + " errors.");
                }
            }
        }
    }

    /// <summary>
    /// Reports a module-level indexing failure that it ties, in its message, to a parse error in
    /// one file. The file path is its only field.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class ModuleFileSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException, global::Vallavan.Basis.IPrismException
    {
        /// <summary>
        /// Only this path's Name reaches the report.
        /// </summary>
        internal global::Vallavan.FileSystem.FilePath path;
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer)
        {
            // Writes a single line: fixed text, the file name under the variable name "path", then
            // a closing period.
            global::Vallavan.Basis.Typex_ILogWriter.AppendLine(writer, new global::Vallavan.Basis.LogInstr[] { global::Vallavan.Basis.LogInstr.NewText("Module indexing error for module with parse error in file "), global::Vallavan.Basis.LogVar.Of("path", this.path.Name), global::Vallavan.Basis.LogInstr.NewText(".") });
        }
    }

    /// <summary>
    /// Reports an indexing failure for one module, carrying both the file path and the module
    /// definition whose publisher, name and version appear in the report.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class ModuleSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException, global::Vallavan.Basis.IPrismException
    {
        internal global::Vallavan.FileSystem.FilePath path;
        /// <summary>
        /// Its Publisher, Name and Version are each logged as separate named variables.
        /// </summary>
        internal global::Vallavan.Workspace.Module definition;
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer)
        {
            {
                // The header line ends with a colon, because further output follows under it.
                global::Vallavan.Basis.Typex_ILogWriter.AppendLine(writer, new global::Vallavan.Basis.LogInstr[] { global::Vallavan.Basis.LogInstr.NewText("Module indexing error in file "), global::Vallavan.Basis.LogVar.Of("path", this.path.Name), global::Vallavan.Basis.LogInstr.NewText(" for "), global::Vallavan.Basis.LogVar.Of("publisher", this.definition.Publisher), global::Vallavan.Basis.LogInstr.NewText(" "), global::Vallavan.Basis.LogVar.Of("name", this.definition.Name), global::Vallavan.Basis.LogInstr.NewText(" "), global::Vallavan.Basis.LogVar.Of("version", this.definition.Version), global::Vallavan.Basis.LogInstr.NewText(":") });
                
                // Passes this exception and the writer to a DetailsWriter, and hands that to
                // WithIndent. Whatever DetailsWriter writes is therefore produced under the header
                // line through the indent helper.
                global::Vallavan.Basis.Typex_ILogWriter.WithIndent(writer, new global::App.NameResolution.ReportWriters.DetailsWriter(this, writer));
            }
        }
    }

    /// <summary>
    /// Groups the failures collected for one compilation unit. It adds no report of its own, so
    /// logging it writes only Message through the base implementation.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class CompilationUnitSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException
    {
        /// <summary>
        /// Can be passed straight to SymbolIndexingException.ToMessage to get a one-line summary of
        /// the collected failures.
        /// </summary>
        internal global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.SymbolIndexingException> objectErrors;
        public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.SymbolIndexingException> ObjectExceptions
        {
            get => this.objectErrors;
        }
    }

    /// <summary>
    /// Reports a failed snapshot for one AL object, identified through the object's name reference.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class SnapshotSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException, global::Vallavan.Basis.IPrismException
    {
        internal global::Vallavan.Syntax.AlObject alObject;
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer)
        {
            // Writes the fixed text followed by two named variables. This method does not call
            // AppendLine, unlike the module exceptions.
            writer.Text("Snapshot indexing failed for ");
            
            // The type name is taken from the object's NameReference, the same reference that
            // supplies the name or id below.
            writer.Var("objectType", global::Vallavan.Syntax.Typex_ObjectReference.ObjectTypeName(this.alObject.NameReference));
            {
                string objectNameOrId;
                global::Vallavan.Syntax.ObjectReference matchValue;
                matchValue = this.alObject.NameReference;
                // NameOrId is applied to the inner Reference of the NameReference. Its result is
                // logged under "objectNameOrId".
                objectNameOrId = global::Vallavan.Syntax.Typex_Reference.NameOrId(matchValue.Reference);
                
                writer.Var("objectNameOrId", objectNameOrId);
            }
        }
    }

    /// <summary>
    /// Same report shape as SnapshotSymbolIndexingException, differing only in the leading text.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class DeclarationSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException, global::Vallavan.Basis.IPrismException
    {
        internal global::Vallavan.Syntax.AlObject alObject;
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer)
        {
            // Writes the fixed text, then the object type and the name or id as separate
            // variables, with no line end added here.
            writer.Text("Declaration indexing failed for ");
            
            writer.Var("objectType", global::Vallavan.Syntax.Typex_ObjectReference.ObjectTypeName(this.alObject.NameReference));
            {
                string objectNameOrId;
                global::Vallavan.Syntax.ObjectReference matchValue;
                matchValue = this.alObject.NameReference;
                // Reads the name or id through the NameReference's inner Reference, as the
                // snapshot exception does.
                objectNameOrId = global::Vallavan.Syntax.Typex_Reference.NameOrId(matchValue.Reference);
                
                writer.Var("objectNameOrId", objectNameOrId);
            }
        }
    }

    /// <summary>
    /// Reports one AL object found in two compilation units. The first location comes from the
    /// stored object info's filestamp and the second from redundantPath.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class RedundantObjectSymbolIndexingException
    : global::Vallavan.Index.Symbol.SymbolIndexingException, global::Vallavan.Basis.IPrismException
    {
        internal global::Vallavan.FileSystem.FilePath redundantPath;
        internal global::Vallavan.Workspace.AlObjectInfo alObjectInfo;
        /// <summary>
        /// Reads the first location through alObjectInfo.Filestamp.Path, so it reports wherever the
        /// stored object info was stamped.
        /// </summary>
        public string FirstObjectPathName
        {
            get
            {
                global::Vallavan.FileSystem.FilePath matchValue;
                matchValue = this.alObjectInfo.Filestamp.Path;
                return matchValue.Name;
            }
        }
        /// <summary>
        /// The second location is the separately stored redundantPath, not taken from the object
        /// info.
        /// </summary>
        public string SecondObjectPathName
        {
            get => this.redundantPath.Name;
        }
        void global::Vallavan.Basis.IPrismException.Write(global::Vallavan.Basis.ILogWriter writer)
        {
            {
                // The array has a fixed size of four, matching the four slots filled below. Adding
                // a part to the header line means growing this size too.
                global::Vallavan.Basis.LogInstr[] instructions = new global::Vallavan.Basis.LogInstr[4];
                instructions[0] = global::Vallavan.Basis.LogInstr.NewText("Redundant ");
                
                // The type name comes from the object info's NameReference, the same reference
                // used for the name or id.
                instructions[1] = global::Vallavan.Basis.LogVar.Of("objectType", global::Vallavan.Syntax.Typex_ObjectReference.ObjectTypeName(this.alObjectInfo.NameReference));
                {
                    string objectNameOrId;
                    global::Vallavan.Syntax.ObjectReference matchValue;
                    matchValue = this.alObjectInfo.NameReference;
                    objectNameOrId = global::Vallavan.Syntax.Typex_Reference.NameOrId(matchValue.Reference);
                    
                    instructions[2] = global::Vallavan.Basis.LogVar.Of("objectNameOrId", objectNameOrId);
                }
                // The header ends with a colon, and the two paths follow indented beneath it.
                instructions[3] = global::Vallavan.Basis.LogInstr.NewText(" found in two compilation units:");
                
                global::Vallavan.Basis.Typex_ILogWriter.AppendLine(writer, instructions);
                
                // A RedundantPathWriter built from this exception and the writer is run through
                // WithIndent. It has access to FirstObjectPathName and SecondObjectPathName
                // through the exception.
                global::Vallavan.Basis.Typex_ILogWriter.WithIndent(writer, new global::App.NameResolution.ReportWriters.RedundantPathWriter(this, writer));
            }
        }
    }

    /// <summary>
    /// An immutable F# record of ten frozen collections describing namespaces and the modules and
    /// objects tied to them. FrozenSet and FrozenDictionary cannot be changed after creation, so an
    /// instance can be shared without copying. Equality and hashing are handed partly to
    /// App.Comparison.NamespaceSymbolIndexOptionsEquality.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class NamespaceSymbolIndexOptions
    : global::System.IEquatable<global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions>, global::System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Record field 0, returned by All. Together with declaredNamespaces it is compared
        /// directly in the comparer-taking Equals.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> allNamespaces;
        /// <summary>
        /// Arguments are stored positionally, and the parameter names differ from the property
        /// names (all to All, objects to Objects, and so on). Several parameters share a type, such
        /// as all, declared and roots, or objects and globalObjects. Swapping two of them still
        /// compiles but silently puts sets under the wrong property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions))]
        public NamespaceSymbolIndexOptions(global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> all, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> declared, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> roots, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName>> children, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceNameSegment>> unqualifiedChildren, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::System.Guid>> modules, global::System.Collections.Frozen.FrozenSet<int> objects, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<int>> localObjects, global::System.Collections.Frozen.FrozenSet<int> globalObjects, global::System.Collections.Frozen.FrozenSet<global::System.Guid> globalModules)
        {
            this.allNamespaces = all;
            this.declaredNamespaces = declared;
            this.rootNamespaces = roots;
            this.childNamespaces = children;
            this.unqualifiedChildNamespaces = unqualifiedChildren;
            this.namespaceModules = modules;
            this.objectIds = objects;
            this.localObjectIds = localObjects;
            this.globalObjectIds = globalObjects;
            this.globalModuleIds = globalModules;
        }
        
        /// <summary>
        /// The Field index attributes, 0 through 9, give the order F# uses for this record's
        /// fields, and it matches the constructor's parameter order.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> All
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.allNamespaces;
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> declaredNamespaces;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> Declared
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.declaredNamespaces;
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> rootNamespaces;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName> Roots
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.rootNamespaces;
        }
        /// <summary>
        /// Maps each namespace to a set of full NamespaceName values, whereas
        /// unqualifiedChildNamespaces maps to single NamespaceNameSegment values.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName>> childNamespaces;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceName>> Children
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.childNamespaces;
        }
        /// <summary>
        /// Keys are full namespace names, but the values are single segments rather than qualified
        /// names.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceNameSegment>> unqualifiedChildNamespaces;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Syntax.NamespaceNameSegment>> UnqualifiedChildren
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.unqualifiedChildNamespaces;
        }
        /// <summary>
        /// Maps a namespace to the Guid values of its modules. globalModuleIds holds a separate set
        /// of Guids that is not keyed by namespace.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::System.Guid>> namespaceModules;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<global::System.Guid>> Modules
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.namespaceModules;
        }
        /// <summary>
        /// A flat set of int values. localObjectIds splits int values by namespace, and
        /// globalObjectIds is a separate flat set.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<int> objectIds;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public global::System.Collections.Frozen.FrozenSet<int> Objects
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.objectIds;
        }
        /// <summary>
        /// The per-namespace counterpart of the flat int sets, keyed the same way as Children and
        /// Modules.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<int>> localObjectIds;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.NamespaceName, global::System.Collections.Frozen.FrozenSet<int>> LocalObjects
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.localObjectIds;
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<int> globalObjectIds;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public global::System.Collections.Frozen.FrozenSet<int> GlobalObjects
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.globalObjectIds;
        }
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal global::System.Collections.Frozen.FrozenSet<global::System.Guid> globalModuleIds;
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
        public global::System.Collections.Frozen.FrozenSet<global::System.Guid> GlobalModules
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            
            get => this.globalModuleIds;
        }
        /// <summary>
        /// Formats with %+A, which prints every record field by name, including the full contents
        /// of each frozen collection.
        /// </summary>
        public override string ToString() => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions>("%+A")).Invoke(this);
        /// <summary>
        /// The hash is computed by NamespaceSymbolIndexOptionsEquality.GetOptionsHashCode with the
        /// given comparer and a null third argument, not from the fields here.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is not null)
            {
                
                return global::App.Comparison.NamespaceSymbolIndexOptionsEquality.GetOptionsHashCode(comp, this, null);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Uses the F# generic equality comparer, so the parameterless hash also comes from
        /// GetOptionsHashCode.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Compares allNamespaces first and then declaredNamespaces using F# generic equality under
        /// the given comparer. It returns false at the first mismatch, and only then hands the rest
        /// of the comparison to OptionsEqualsWithComparer.
        /// </summary>
        public bool Equals(global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions obj, global::System.Collections.IEqualityComparer comp)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.allNamespaces, obj.allNamespaces))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.declaredNamespaces, obj.declaredNamespaces))
                        {
                            
                            // Reached only when both All and Declared already match under the
                            // comparer.
                            return global::App.Comparison.NamespaceSymbolIndexOptionsEquality.OptionsEqualsWithComparer(this, obj, comp, null);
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
                return !(obj is not null);
            }
        }
        /// <summary>
        /// A null argument or one of another type returns false. Otherwise it reaches the typed
        /// comparer overload with its two direct field checks.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions obj1 = obj as global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions;
            if (obj1 is not null)
            {
                
                return Equals(obj1, comp);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Unlike the comparer-taking overload, this hands the whole comparison to OptionsEquals
        /// without checking All or Declared first. Changes to which fields count for equality must
        /// keep both routes in agreement.
        /// </summary>
        public bool Equals(global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions obj)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    
                    return global::App.Comparison.NamespaceSymbolIndexOptionsEquality.OptionsEquals(this, obj, null);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj is not null);
            }
        }
        /// <summary>
        /// A failed "as" cast gives false. Otherwise it goes to the IEquatable overload, and so to
        /// OptionsEquals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions obj1 = obj as global::Vallavan.Index.Symbol.NamespaceSymbolIndexOptions;
            if (obj1 is not null)
            {
                
                return Equals(obj1);
            }
            else
            {
                return false;
            }
        }
    }

}
