/*
 * Defines a closed set of three compilation unit kinds, AlSource, SymbolReference and
 * SymbolReferenceObject, identified by the integer tags 0, 1 and 2. Each kind is one shared
 * instance held in a static field and returned by its static property, and each Is property tests
 * the tag. Equality, hashing and ordering all look only at the tag, so two instances with the same
 * tag are equal even if they are different objects. Kinds sort by tag in the order AlSource,
 * SymbolReference, SymbolReferenceObject. IsSymbolSource groups the two symbol kinds together
 * against AlSource.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;


namespace Vallavan.Workspace{
    /// <summary>
    /// RequireQualifiedAccess makes F# callers write CompilationUnitType.AlSource rather than
    /// AlSource alone.
    /// </summary>
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class CompilationUnitType : IEquatable<CompilationUnitType>, IStructuralEquatable, IComparable<CompilationUnitType>, IComparable, IStructuralComparable{
        /// <summary>
        /// Set to 0, 1 or 2 by the three shared instances. Because the constructor is internal,
        /// code outside this assembly gets values only through the static properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Each static field is created once, when the type is initialised, and its case property
        /// returns that same instance on every call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CompilationUnitType _unique_Al = new CompilationUnitType(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CompilationUnitType _unique_SymbolReference = new CompilationUnitType(1);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly CompilationUnitType _unique_SymbolReferenceObject = new CompilationUnitType(2);
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.CompilationUnitType))]
        [DebuggerNonUserCode]
        internal CompilationUnitType(int _tag){
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CompilationUnitType AlSource{
            [DebuggerNonUserCode][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get{
                return _unique_Al;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsAlSource{
            [DebuggerNonUserCode]
            get{
                return (Tag) == (0);
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CompilationUnitType SymbolReference{
            [DebuggerNonUserCode][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get{
                return _unique_SymbolReference;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSymbolReference{
            [DebuggerNonUserCode]
            get{
                return (Tag) == (1);
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static CompilationUnitType SymbolReferenceObject{
            [DebuggerNonUserCode][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
            get{
                return _unique_SymbolReferenceObject;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSymbolReferenceObject{
            [DebuggerNonUserCode]
            get{
                return (Tag) == (2);
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag{ [DebuggerNonUserCode]get{ return _tag; } }

        /// <summary>
        /// Supplies the text for the DebuggerDisplay attribute. Its nq specifier shows that text
        /// without quotes, which for these field-less cases is the case name.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName][DebuggerNonUserCode]
        internal object __DebugDisplay(){
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitType, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        public override string ToString(){
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitType, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Workspace.CompilationUnitType, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Workspace.CompilationUnitType>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by subtracting tags, so only the sign is meaningful. For example, AlSource (0)
        /// against SymbolReferenceObject (2) returns 0 - 2 = -2. A null argument returns 1, which
        /// places any instance after null.
        /// </summary>
        public int CompareTo(CompilationUnitType obj){
            if(this is null){
                if((obj is null)){
                    return 0;
                }
                return -1;
            }
            else if((obj is null)){
                return 1;
            }
            CompilationUnitType objTyped = (global::Vallavan.Workspace.CompilationUnitType)obj;
            int tag1 = _tag;
            int tag2 = objTyped._tag;
            if((tag1) == (tag2)){
                return 0;
            }
            return tag1 - tag2;
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException for an object of another type. A null
        /// object passes the cast and takes the null branch of the typed overload.
        /// </summary>
        public int CompareTo(object obj){
            return CompareTo((global::Vallavan.Workspace.CompilationUnitType)obj);
        }
        /// <summary>
        /// Takes the comparer only to meet IStructuralComparable and never uses it, so the result
        /// matches the typed CompareTo, including the cast exception for a foreign type.
        /// </summary>
        public int CompareTo(object obj,IComparer comp){
            CompilationUnitType objTyped = (global::Vallavan.Workspace.CompilationUnitType)obj;
            if(this is null){
                if((objTyped is null)){
                    return 0;
                }
                return -1;
            }
            else if((objTyped is null)){
                return 1;
            }
            int tag1 = _tag;
            int tag2 = objTyped._tag;
            if((tag1) == (tag2)){
                return 0;
            }
            return tag1 - tag2;
        }

        /// <summary>
        /// The hash is the tag itself, 0, 1 or 2, which keeps it consistent with tag-based
        /// equality. The comparer is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp){
            if(this is null){
                return 0;
            }
            int tag = _tag;
            return tag;
        }
        /// <summary>
        /// Passes F#'s generic equality comparer to the structural overload, which ignores it, so
        /// the hash equals the tag.
        /// </summary>
        public override sealed int GetHashCode(){
            return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is ignored, and the result depends only on whether the two tags are equal.
        /// </summary>
        public bool Equals(CompilationUnitType obj,IEqualityComparer comp){
            if(this is null){
                if((obj is null)){
                    return true;
                }
                return false;
            }
            else if((obj is null)){
                return false;
            }
            CompilationUnitType objTyped = (global::Vallavan.Workspace.CompilationUnitType)obj;
            int tag1 = _tag;
            int tag2 = objTyped._tag;
            return (tag1) == (tag2);
        }
        /// <summary>
        /// Uses as rather than a cast, so null or an object of another type returns false instead
        /// of throwing.
        /// </summary>
        public bool Equals(object obj,IEqualityComparer comp){
            CompilationUnitType objTyped = obj as global::Vallavan.Workspace.CompilationUnitType;
            if((objTyped is null)){
                return false;
            }
            return this.Equals(objTyped, comp);
        }
        /// <summary>
        /// True for SymbolReference (tag 1) and SymbolReferenceObject (tag 2), and false for
        /// AlSource (tag 0).
        /// </summary>
        public bool IsSymbolSource{
            get{
                return ((Tag) == (1)) ? (true) : (((Tag) == (2)) ? (true) : false);
            }
        }

        /// <summary>
        /// Compares tags directly. SymbolReference against SymbolReference gives 1 == 1, which is
        /// true, and against AlSource gives 1 == 0, which is false.
        /// </summary>
        public bool Equals(CompilationUnitType obj){
            if(this is null){
                if((obj is null)){
                    return true;
                }
                return false;
            }
            else if((obj is null)){
                return false;
            }
            int tag1 = _tag;
            int tag2 = obj._tag;
            return (tag1) == (tag2);
        }
        /// <summary>
        /// Sealed together with GetHashCode, so hash-based collections see the same tag-only
        /// equality that the typed Equals gives.
        /// </summary>
        public override sealed bool Equals(object obj){
            CompilationUnitType objTyped = obj as global::Vallavan.Workspace.CompilationUnitType;
            if((objTyped is null)){
                return false;
            }
            return this.Equals(objTyped);
        }
    }
}
