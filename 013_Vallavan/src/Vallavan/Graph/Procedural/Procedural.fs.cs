/*
 * Represents a value that is exactly one of six cases: a Guid (Id), a string (Name), two separate
 * Int32 cases (No and LocalKey), a Vallavan.Graph.ProcedureKind and a
 * Vallavan.Graph.CommitBehavior. The abstract base stores an integer tag, and each nested case
 * class stores one payload. Outside the assembly, values are built through the static NewX
 * factories, because every case constructor is internal. Callers inspect a value through Tag, the
 * IsX flags or a type test on the case class, then read Item. Ordering, equality and hashing
 * handle nulls and differing tags here and pass same-case pairs to
 * App.Comparison.ProceduralNodeComparisons.
 */
namespace Vallavan.Graph.Procedural
{
    #nullable enable
    /// <summary>
    /// Abstract base of the union. Its tag, from 0 to 5, names the case and sets the cross-case
    /// order in CompareTo. Equals and GetHashCode are sealed here, so every case class inherits one
    /// equality and hashing scheme.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class ProceduralNodeProperty : global::System.IEquatable<ProceduralNodeProperty>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ProceduralNodeProperty>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Case number, set once by the base constructor call of each case class: Id 0, Name 1, No
        /// 2, LocalKey 3, ProcedureKind 4, CommitBehavior 5. It must match the UnionCase index on
        /// the matching factory and the number tested in the matching IsX property, or case tests
        /// and ordering will disagree.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Asks the IL trimmer to keep this type's fields, properties and nested types, which may
        /// be reached only through reflection, such as the structured printing used by ToString and
        /// the debugger display.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ProceduralNodeProperty(global::System.Int32 _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Factories return the base type rather than the case class, so callers get the payload
        /// back by checking Tag or IsX, or by type-testing against the nested class and reading
        /// Item.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewId(global::System.Guid item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Id(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsId
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // Compares the tag instead of testing the runtime type, which keeps case checks
                // consistent with CompareTo, since ordering also looks only at the tag.
                return 0 == Tag;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewName(global::System.String item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Name(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsName
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return 1 == Tag;
            }
        }

        /// <summary>
        /// No and LocalKey both carry an Int32, and only the tag (2 versus 3) tells them apart.
        /// NewNo(5) and NewLocalKey(5) are therefore different values, and CompareTo orders them by
        /// tag without comparing the numbers.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewNo(global::System.Int32 item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@No(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsNo
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return 2 == Tag;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewLocalKey(global::System.Int32 item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@LocalKey(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsLocalKey
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return 3 == Tag;
            }
        }

        /// <summary>
        /// Inside this class the bare name ProcedureKind would refer to the nested case class, so
        /// the parameter type is written with global:: to mean the outer Vallavan.Graph type.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewProcedureKind(global::Vallavan.Graph.@ProcedureKind item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@ProcedureKind(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsProcedureKind
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return 4 == Tag;
            }
        }

        /// <summary>
        /// Same naming clash as ProcedureKind: the global:: path picks
        /// Vallavan.Graph.CommitBehavior instead of the nested case class of the same name.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::Vallavan.Graph.Procedural.@ProceduralNodeProperty NewCommitBehavior(global::Vallavan.Graph.@CommitBehavior item)
        {
            return new global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@CommitBehavior(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsCommitBehavior
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return 5 == Tag;
            }
        }

        /// <summary>
        /// Public read of _tag. Its values run from 0 to 5, and every IsX property reads it. Code
        /// that branches on these numbers must change together with the case classes' base calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Called by the DebuggerDisplay attribute on the base and on every case class. It formats
        /// the value with FSharp.Core's structured %A printing under the given flags, and the nq in
        /// the attribute keeps the debugger from wrapping the result in quotes.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Procedural.@ProceduralNodeProperty, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Procedural.ProceduralNodeProperty, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::System.String>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Formats with FSharp.Core's %+A structured printer, which writes the case name followed
        /// by its payload. Renaming a case class therefore changes the text of ToString.
        /// </summary>
        public override global::System.String ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Procedural.ProceduralNodeProperty, global::System.String>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Procedural.ProceduralNodeProperty, global::System.String>, global::Microsoft.FSharp.Core.Unit, global::System.String, global::System.String, global::Vallavan.Graph.Procedural.@ProceduralNodeProperty>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering rule: a null argument sorts before any value, values of different cases order
        /// by tag alone, and only same-case pairs reach
        /// ProceduralNodeComparisons.CompareProperties, which is given null as its third argument.
        /// </summary>
        public global::System.Int32 CompareTo(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty obj)
        {
            if ((object)(this) != null)
            {
                if ((object)(obj) != null)
                {
                    global::System.Int32 tag1 = _tag;
                    global::System.Int32 tag2 = obj._tag;
                    // Same case: payload ordering is whatever CompareProperties returns for the
                    // two values.
                    if (tag1 == tag2)
                    {
                        return global::App.Comparison.ProceduralNodeComparisons.CompareProperties(this, obj, null);
                    }
                    // Different cases: the sign of the tag difference decides. For example, Name
                    // (1) against LocalKey (3) gives 1 - 3 = -2, so Name sorts first. With tags
                    // limited to 0 through 5 the subtraction cannot overflow. Callers should test
                    // the sign rather than expect exactly -1 or 1.
                    return tag1 - tag2;
                }
                // A non-null value sorts after a null argument.
                return 1;
            }
            else
            {
                if ((object)(obj) != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Non-generic IComparable entry. The hard cast throws InvalidCastException when obj is
        /// some other type, whereas Equals(object) returns false in that case. A null obj casts to
        /// null, so a non-null value returns 1.
        /// </summary>
        public global::System.Int32 CompareTo(global::System.Object obj)
        {
            return this.CompareTo((global::Vallavan.Graph.Procedural.@ProceduralNodeProperty)obj);
        }

        /// <summary>
        /// IStructuralComparable entry with the same null and tag rules as the typed CompareTo. For
        /// a same-case pair, comp is passed as the first argument to ComparePropertiesWithComparer.
        /// </summary>
        public global::System.Int32 CompareTo(global::System.Object obj, global::System.Collections.IComparer comp)
        {
            // The cast runs before any null check, so an obj of the wrong type throws here, while
            // a null obj passes through as null and is handled by the branches below.
            global::Vallavan.Graph.Procedural.@ProceduralNodeProperty objTyped = (global::Vallavan.Graph.Procedural.@ProceduralNodeProperty)obj;
            if ((object)(this) != null)
            {
                if ((object)((global::Vallavan.Graph.Procedural.@ProceduralNodeProperty)obj) != null)
                {
                    global::System.Int32 tag1 = _tag;
                    global::System.Int32 tag2 = objTyped._tag;
                    if (tag1 == tag2)
                    {
                        return global::App.Comparison.ProceduralNodeComparisons.ComparePropertiesWithComparer(comp, this, objTyped, null);
                    }
                    // The supplied comparer is not consulted across cases; the tag difference
                    // alone decides, as in the typed overload.
                    return tag1 - tag2;
                }
                return 1;
            }
            else
            {
                if ((object)((global::Vallavan.Graph.Procedural.@ProceduralNodeProperty)obj) != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Delegates to ProceduralNodeComparisons.GetPropertyHash, passing the supplied comparer
        /// first, this value second and null third. The hash is whatever that helper computes for
        /// this value.
        /// </summary>
        public global::System.Int32 GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((object)(this) != null)
            {
                return global::App.Comparison.ProceduralNodeComparisons.GetPropertyHash(comp, this, null);
            }
            return 0;
        }

        /// <summary>
        /// Sealed, so case classes cannot replace it. The parameterless form goes through the
        /// comparer overload with FSharp.Core's GenericEqualityComparer, so both hash entry points
        /// share a single computation.
        /// </summary>
        public sealed override global::System.Int32 GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equality with an explicit comparer: a non-null value does not equal a null argument, and
        /// otherwise PropertiesEqualWithComparer decides. Its argument order differs from
        /// ComparePropertiesWithComparer: here the two values come first and the comparer third.
        /// </summary>
        public global::System.Boolean Equals(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((object)(this) != null)
            {
                if ((object)(obj) != null)
                {
                    return global::App.Comparison.ProceduralNodeComparisons.PropertiesEqualWithComparer(this, obj, comp, null);
                }
                return false;
            }
            else
            {
                return !((object)(obj) != null);
            }
        }

        /// <summary>
        /// IStructuralEquatable entry. The as-cast turns both a null obj and an obj of another type
        /// into a false result instead of an exception.
        /// </summary>
        public global::System.Boolean Equals(global::System.Object obj, global::System.Collections.IEqualityComparer comp)
        {
            global::Vallavan.Graph.Procedural.@ProceduralNodeProperty objTyped = obj as global::Vallavan.Graph.Procedural.@ProceduralNodeProperty;
            if ((object)(objTyped) != null)
            {
                return this.Equals(objTyped, comp);
            }
            return false;
        }

        /// <summary>
        /// Typed IEquatable equality. Unlike the comparer overload, obj is passed to
        /// PropertiesEqual without a null check, so the result for a null argument is whatever that
        /// helper returns.
        /// </summary>
        public global::System.Boolean Equals(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty obj)
        {
            if ((object)(this) != null)
            {
                return global::App.Comparison.ProceduralNodeComparisons.PropertiesEqual(this, obj, null);
            }
            else
            {
                return !((object)(obj) != null);
            }
        }

        /// <summary>
        /// Sealed override that object.Equals callers and hash-based collections reach. After the
        /// as-cast it forwards to the typed Equals, so it uses PropertiesEqual rather than the
        /// comparer-based helper, and it returns false for null or for any other type.
        /// </summary>
        public sealed override global::System.Boolean Equals(global::System.Object obj)
        {
            global::Vallavan.Graph.Procedural.@ProceduralNodeProperty objTyped = obj as global::Vallavan.Graph.Procedural.@ProceduralNodeProperty;
            if ((object)(objTyped) != null)
            {
                return this.Equals(objTyped);
            }
            return false;
        }

        /// <summary>
        /// Case 0, holding one Guid. The class is public so callers can type-test for it, but its
        /// constructor is internal, which leaves NewId as the way to create one from outside the
        /// assembly.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@IdDebugProxy))]
        public class Id : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            /// <summary>
            /// Payload, readonly and assigned only in the constructor, so an Id keeps the same Guid
            /// for its lifetime. The debug proxy reads this field directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::System.Guid item;

            /// <summary>
            /// base(0) sets the tag, and it must agree with the UnionCase index 0 on NewId and with
            /// the check in IsId.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Id(global::System.Guid item) : 
                    base(0)
            {
                this.item = item;
            }

            /// <summary>
            /// Marks Item as field 0 of case 0, which lets FSharp.Core reflection, including %A
            /// printing, locate the payload.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Guid Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 1, holding a string. The constructor stores whatever reference it is given without
        /// a check, so a Name may carry null or an empty string.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@NameDebugProxy))]
        public class Name : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::System.String item;

            /// <summary>
            /// base(1) ties this class to NewName and IsName. Changing the number alone would move
            /// every Name to a different place in the ordering.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Name(global::System.String item) : 
                    base(1)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.String Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 2, an Int32 payload that differs from LocalKey only by its tag.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@NoDebugProxy))]
        public class No : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::System.Int32 item;

            /// <summary>
            /// base(2) places every No value after every Id and Name value and before every
            /// LocalKey value, whatever the numbers are.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal No(global::System.Int32 item) : 
                    base(2)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Int32 Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 3, also an Int32. Because its tag is 3, LocalKey(0) still sorts after No(1000).
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@LocalKeyDebugProxy))]
        public class LocalKey : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::System.Int32 item;

            /// <summary>
            /// base(3) must stay in step with the UnionCase index 3 on NewLocalKey and the check in
            /// IsLocalKey.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocalKey(global::System.Int32 item) : 
                    base(3)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Int32 Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 4, wrapping a Vallavan.Graph.ProcedureKind. Inside this class the bare name would
        /// mean the class itself, which is why the field and parameter types use global::.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@ProcedureKindDebugProxy))]
        public class ProcedureKind : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Vallavan.Graph.@ProcedureKind item;

            /// <summary>
            /// base(4) sets the tag that IsProcedureKind tests and that CompareTo uses to order
            /// this case.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ProcedureKind(global::Vallavan.Graph.@ProcedureKind item) : 
                    base(4)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Graph.@ProcedureKind Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Case 5, the highest tag, so it sorts after every other case. It wraps a
        /// Vallavan.Graph.CommitBehavior.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@CommitBehaviorDebugProxy))]
        public class CommitBehavior : global::Vallavan.Graph.Procedural.@ProceduralNodeProperty
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly global::Vallavan.Graph.@CommitBehavior item;

            /// <summary>
            /// base(5) pairs with the UnionCase index 5 on NewCommitBehavior and the check in
            /// IsCommitBehavior.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CommitBehavior(global::Vallavan.Graph.@CommitBehavior item) : 
                    base(5)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Graph.@CommitBehavior Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Id values, connected by the DebuggerTypeProxy attribute on the Id
        /// class. The debugger constructs it with the inspected value and shows its Item property
        /// in place of the raw fields.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @IdDebugProxy
        {
            /// <summary>
            /// Hidden from the debugger so that the view lists only Item and not the wrapped object
            /// a second time.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Id _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public IdDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Id obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Guid Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Reads the internal item field directly rather than the case's Item property,
                    // which yields the same value.
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for Name values. Item shows the stored string, null included.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @NameDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Name _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public NameDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@Name obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.String Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for No values, shown in the debugger's variable windows through the
        /// attribute on the No class.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @NoDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@No _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public NoDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@No obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Int32 Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for LocalKey values. The proxy holds the value only while the debugger
        /// displays it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @LocalKeyDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@LocalKey _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public LocalKeyDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@LocalKey obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::System.Int32 Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for ProcedureKind values. Its Item is typed with the outer
        /// Vallavan.Graph.ProcedureKind, matching the case payload.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @ProcedureKindDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@ProcedureKind _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ProcedureKindDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@ProcedureKind obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Graph.@ProcedureKind Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger view for CommitBehavior values. Item returns the wrapped
        /// Vallavan.Graph.CommitBehavior exactly as stored.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        internal class @CommitBehaviorDebugProxy
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@CommitBehavior _obj;

            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Procedural.@ProceduralNodeProperty))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public CommitBehaviorDebugProxy(global::Vallavan.Graph.Procedural.ProceduralNodeProperty.@CommitBehavior obj)
            {
                _obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Vallavan.Graph.@CommitBehavior Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
    }
    #nullable disable
}
