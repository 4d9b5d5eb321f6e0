/*
 * Defines three small closed sum types for the semantic layer. The first tags an identifier as
 * naming a page control or a page area, and the second as naming a page action or a page area. The
 * third, a value type, tells a procedure from a trigger. Each reference union has an abstract
 * base, one static New* factory per case, and nested case classes that each hold one readonly
 * Identifier; callers build values through the factories and branch on Tag, the Is* properties or
 * type tests. Identifier and NodeTypeName give access that does not depend on the case, and
 * ReturnKind keeps only an integer tag, from which its equality, hashing and ordering all follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics
{
    /// <summary>
    /// Abstract base of a two-case union: a node is either a Control or an Area, each wrapping one
    /// Identifier. The FSharp.Core attributes mark it as a sum type and require case names to be
    /// qualified with the type name, so callers write the type name before a case such as Area.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public abstract class PageControlOrAreaNode
    {
        /// <summary>
        /// The constructor is internal, so assemblies outside this one cannot add cases.
        /// DynamicDependency keeps fields, nested types and properties from being trimmed, because
        /// the structured printer behind ToString and the debugger display reads them by
        /// reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageControlOrAreaNode))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageControlOrAreaNode()
        {
        }

        /// <summary>
        /// Factory for case 0; the UnionCase index given here is the same number that Tag returns
        /// for a Control.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static PageControlOrAreaNode NewControl(Identifier item)
        {
            // The declared return type is the base, so callers see the union rather than the
            // concrete case class.
            return new PageControlOrAreaNode.Control(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsControl
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // A type test rather than a Tag comparison, so it gives the same answer as Tag ==
                // 0 only for the two cases defined here.
                bool flag = this is PageControlOrAreaNode.Control;
                bool result = flag;
                return result;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static PageControlOrAreaNode NewArea(Identifier item)
        {
            return new PageControlOrAreaNode.Area(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsArea
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                bool flag = this is PageControlOrAreaNode.Area;
                bool result = flag;
                return result;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                int result;
                // Only Area is tested, so every other instance yields 0. Example: NewArea(x).Tag
                // is 1 and NewControl(x).Tag is 0, matching the UnionCase indexes on the two
                // factories.
                if (this is PageControlOrAreaNode.Area)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // The class-level DebuggerDisplay attribute calls this. It formats the node with
            // FSharp.Core's structured printer using the "%+0.8A" specifier, so a watch window
            // shows the case together with its Identifier.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControlOrAreaNode, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageControlOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageControlOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Structured "%+A" printing writes the case name and its wrapped field, so two nodes
            // with the same identifier but different cases print differently.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControlOrAreaNode, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageControlOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageControlOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string, PageControlOrAreaNode>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Gives the wrapped identifier without the caller first checking the case. It reads the
        /// internal field directly rather than going through the case's Item property.
        /// </summary>
        public Identifier Identifier
        {
            get
            {
                Identifier result;
                // Anything that is not an Area takes the else branch and is cast to Control; an
                // instance of some other subclass would throw InvalidCastException there.
                if (this is PageControlOrAreaNode.Area)
                {
                    result = ((PageControlOrAreaNode.Area)this).item;
                }
                else
                {
                    result = ((PageControlOrAreaNode.Control)this).item;
                }
                return result;
            }
        }

        /// <summary>
        /// A fixed label for the case, "Area" or "Control", chosen by the same Area test that Tag
        /// uses, so the label and the tag always agree.
        /// </summary>
        public string NodeTypeName
        {
            get
            {
                string result;
                if (this is PageControlOrAreaNode.Area)
                {
                    result = "Area";
                }
                else
                {
                    result = "Control";
                }
                return result;
            }
        }

        /// <summary>
        /// Case 0 of the union. DebuggerTypeProxy swaps in ControlDebugTypeProxy, so the debugger
        /// lists Item instead of the hidden field.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(PageControlOrAreaNode.ControlDebugTypeProxy))]
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Control : PageControlOrAreaNode
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageControlOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Control(Identifier item)
            {
                // Set once here. The field is readonly, so the node cannot change after
                // construction and can be shared freely between callers.
                this.item = item;
            }

            /// <summary>
            /// Field 0 of case 0. FSharp.Core reflection and the printer use these two numbers to
            /// match Item to its case and its position.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Hidden from the debugger because the proxy already shows it as Item. It is internal
            /// so the base-class getters and the proxy can read it directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Identifier item;
        }

        /// <summary>
        /// Case 1. It has the same shape as Control and differs only in the tag and in the label
        /// NodeTypeName reports.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(PageControlOrAreaNode.AreaDebugTypeProxy))]
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Area : PageControlOrAreaNode
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageControlOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Area(Identifier item)
            {
                this.item = item;
            }

            /// <summary>
            /// The case index 1 here matches the Tag value 1 for Area.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Identifier item;
        }

        /// <summary>
        /// Debugger view for a Control: it wraps the inspected instance and shows its identifier
        /// under the name Item.
        /// </summary>
        internal class ControlDebugTypeProxy
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageControlOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ControlDebugTypeProxy(PageControlOrAreaNode.Control obj)
            {
                // Stores a reference to the node being inspected; Item reads through it each time
                // it is evaluated.
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly PageControlOrAreaNode.Control _obj;
        }

        /// <summary>
        /// The same role as ControlDebugTypeProxy, for the Area case.
        /// </summary>
        internal class AreaDebugTypeProxy
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageControlOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public AreaDebugTypeProxy(PageControlOrAreaNode.Area obj)
            {
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly PageControlOrAreaNode.Area _obj;
        }
    }

    /// <summary>
    /// A second union laid out like PageControlOrAreaNode, but pairing Action with Area. Its Area
    /// is a different nested type from the other union's Area, so the two are not interchangeable
    /// and a type test for one never matches the other.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public abstract class PageActionOrAreaNode
    {
        /// <summary>
        /// As in the first union, the internal constructor limits who can add cases, and
        /// DynamicDependency keeps the reflected members from being trimmed.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageActionOrAreaNode))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal PageActionOrAreaNode()
        {
        }

        /// <summary>
        /// Factory for case 0; a value made here reports Tag 0 and NodeTypeName "Action".
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static PageActionOrAreaNode NewAction(Identifier item)
        {
            return new PageActionOrAreaNode.Action(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsAction
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                bool flag = this is PageActionOrAreaNode.Action;
                bool result = flag;
                return result;
            }
        }

        /// <summary>
        /// Factory for case 1; a value made here reports Tag 1 and NodeTypeName "Area".
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static PageActionOrAreaNode NewArea(Identifier item)
        {
            return new PageActionOrAreaNode.Area(item);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsArea
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                bool flag = this is PageActionOrAreaNode.Area;
                bool result = flag;
                return result;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                int result;
                // Only Area is tested, so any Action yields 0. Example: NewAction(x).Tag is 0 and
                // NewArea(x).Tag is 1.
                if (this is PageActionOrAreaNode.Area)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // The DebuggerDisplay attribute calls this; it uses the same "%+0.8A" structured
            // printing as the first union.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActionOrAreaNode, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageActionOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageActionOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Prints the case name and its identifier with "%+A".
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActionOrAreaNode, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageActionOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageActionOrAreaNode, string>, global::Microsoft.FSharp.Core.Unit, string, string, PageActionOrAreaNode>("%+A")).Invoke(this);
        }

        public Identifier Identifier
        {
            get
            {
                Identifier result;
                // Non-Area values are cast to Action; for the two cases defined here the cast
                // always succeeds.
                if (this is PageActionOrAreaNode.Area)
                {
                    result = ((PageActionOrAreaNode.Area)this).item;
                }
                else
                {
                    result = ((PageActionOrAreaNode.Action)this).item;
                }
                return result;
            }
        }

        /// <summary>
        /// Label "Area" or "Action", from the same test Tag uses, so the label and the tag stay
        /// consistent.
        /// </summary>
        public string NodeTypeName
        {
            get
            {
                string result;
                if (this is PageActionOrAreaNode.Area)
                {
                    result = "Area";
                }
                else
                {
                    result = "Action";
                }
                return result;
            }
        }

        /// <summary>
        /// Case 0, wrapping one Identifier; its debugger proxy shows the field as Item.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(PageActionOrAreaNode.ActionDebugTypeProxy))]
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Action : PageActionOrAreaNode
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageActionOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Action(Identifier item)
            {
                // Assigned once; the readonly field keeps the node unchanged after construction.
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Internal so the base getters and ActionDebugTypeProxy can read it; hidden from the
            /// debugger in favour of Item.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Identifier item;
        }

        /// <summary>
        /// Case 1 of this union, separate from PageControlOrAreaNode.Area despite the shared name.
        /// </summary>
        [global::System.Diagnostics.DebuggerTypeProxy(typeof(PageActionOrAreaNode.AreaDebugTypeProxy))]
        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Area : PageActionOrAreaNode
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageActionOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal Area(Identifier item)
            {
                this.item = item;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }

            /// <summary>
            /// Read directly by the base Identifier getter and by AreaDebugTypeProxy.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Identifier item;
        }

        /// <summary>
        /// Debugger view for an Action, showing its identifier as Item.
        /// </summary>
        internal class ActionDebugTypeProxy
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageActionOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public ActionDebugTypeProxy(PageActionOrAreaNode.Action obj)
            {
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly PageActionOrAreaNode.Action _obj;
        }

        /// <summary>
        /// Debugger view for this union's Area case, built on the nested Area type rather than the
        /// first union's.
        /// </summary>
        internal class AreaDebugTypeProxy
        {
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageActionOrAreaNode))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public AreaDebugTypeProxy(PageActionOrAreaNode.Area obj)
            {
                this._obj = obj;
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public Identifier Item
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._obj.item;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly PageActionOrAreaNode.Area _obj;
        }
    }

    /// <summary>
    /// A value-type enumeration with two cases, Procedure (tag 0) and Trigger (tag 1), stored in
    /// one int. Equality, hashing and ordering all compare that int alone, so two separately built
    /// values with the same tag are indistinguishable.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.RequireQualifiedAccess]
    [global::Microsoft.FSharp.Core.Struct]
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    public readonly struct ReturnKind : IEquatable<ReturnKind>, IStructuralEquatable, IComparable<ReturnKind>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The only state. default(ReturnKind) has tag 0, so an uninitialised value equals
        /// Procedure and reports IsProcedure as true.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Internal, so code outside the assembly gets values only through Procedure and Trigger,
        /// which keeps their tags at 0 or 1.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReturnKind))]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnKind(int _tag)
        {
            this._tag = _tag;
        }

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
        /// Builds a new struct on every read. Because equality is by tag, two reads still compare
        /// equal and hash alike.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static ReturnKind Procedure
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
            get
            {
                return new ReturnKind(0);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsProcedure
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                // Compares tags, so default(ReturnKind) also counts as a procedure.
                bool result = this.Tag == 0;
                return result;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static ReturnKind Trigger
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
            get
            {
                // Tag 1, which is what makes Trigger sort after Procedure in CompareTo.
                return new ReturnKind(1);
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsTrigger
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                bool result = this.Tag == 1;
                return result;
            }
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Used by the DebuggerDisplay attribute to show the case name through FSharp.Core's
            // printer.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReturnKind, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReturnKind, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReturnKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // "%+A" prints the case name, for example Procedure or Trigger.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReturnKind, string>>((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReturnKind, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ReturnKind, string>, global::Microsoft.FSharp.Core.Unit, string, string, ReturnKind>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Ordering follows the tag, so Procedure sorts before Trigger. Example:
        /// Procedure.CompareTo(Trigger) gives 0 - 1 = -1, and Trigger.CompareTo(Procedure) gives 1.
        /// </summary>
        public int CompareTo(ReturnKind obj)
        {
            int tag = this._tag;
            int tag2 = obj._tag;
            int result;
            if (tag == tag2)
            {
                result = 0;
            }
            else
            {
                // With tags limited to 0 and 1, the difference is always -1 or 1 here, since equal
                // tags took the other branch.
                result = tag - tag2;
            }
            return result;
        }

        /// <summary>
        /// Unboxes obj before comparing. A null argument throws NullReferenceException and a boxed
        /// value of another type throws InvalidCastException, so this does not return a sign for
        /// mismatched input.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ReturnKind)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted; the result is the same tag difference as
        /// CompareTo(ReturnKind), and the cast throws on null or on another type.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            ReturnKind returnKind = (ReturnKind)obj;
            int tag = this._tag;
            int tag2 = returnKind._tag;
            int result;
            if (tag == tag2)
            {
                result = 0;
            }
            else
            {
                result = tag - tag2;
            }
            return result;
        }

        /// <summary>
        /// The hash is the tag itself, 0 for Procedure and 1 for Trigger. Equal values share a hash
        /// because Equals also compares only the tag.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            return this._tag;
        }

        public override int GetHashCode()
        {
            // Goes through the comparer overload, which ignores its argument, so the result is
            // still just the tag.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is not used; equality is a plain tag comparison.
        /// </summary>
        public bool Equals(ReturnKind obj, global::System.Collections.IEqualityComparer comp)
        {
            int tag = this._tag;
            int tag2 = obj._tag;
            bool result = tag == tag2;
            return result;
        }

        /// <summary>
        /// Returns false for null or for any object that is not a boxed ReturnKind, rather than
        /// throwing as CompareTo(object) does.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            bool result = false;
            if (obj is ReturnKind)
            {
                ReturnKind other = (ReturnKind)obj;
                result = this.Equals(other, comp);
            }
            return result;
        }

        /// <summary>
        /// The strongly typed overload for IEquatable, which avoids boxing and gives the same
        /// answer as the object overloads.
        /// </summary>
        public bool Equals(ReturnKind obj)
        {
            int tag = this._tag;
            int tag2 = obj._tag;
            bool result = tag == tag2;
            return result;
        }

        /// <summary>
        /// Unboxes only after the type check, so null or a different type gives false; otherwise it
        /// defers to the tag comparison above.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj is ReturnKind)
            {
                result = this.Equals((ReturnKind)obj);
            }
            return result;
        }
    }
}
