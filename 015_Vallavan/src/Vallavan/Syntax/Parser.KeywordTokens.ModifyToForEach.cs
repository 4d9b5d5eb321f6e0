    /*
     * Defines a run of nested token cases inside Parser.token, each holding one string and a fixed
     * case number, from 129 for T_MODIFY up to 149 for ForToken, which it passes to the base token
     * constructor. Each case is built only through an internal constructor that stores the string
     * in a readonly field. A read-only Item property returns that field, and its
     * CompilationMapping attribute records the same case number with field index 0, the F# mapping
     * of a union case field. Debugger attributes route display through __DebugDisplay and a
     * per-case view type. DynamicDependency asks trimming to keep token's fields and properties.
     */
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using global::System.Reflection;
    using global::Microsoft.FSharp.Core;
    using global::Microsoft.FSharp.Collections;
    using global::FSharp.Text.Lexing;
    using global::FSharp.Text.Parsing;

namespace Vallavan.Syntax
{
    public static partial class Parser
    {
        public partial class token :
          IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
        {

          public partial class T_MODIFY : token
          {
            /// <summary>
            /// Stores the given string and passes case number 129 to the token base constructor.
            /// DynamicDependency asks the trimmer to keep all public and non-public fields and
            /// properties of token whenever this constructor is kept, so reflection over token
            /// still finds them. The string is stored as given, with no null check here.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_MODIFY(string item) : base(129) => this.item = item;

            /// <summary>
            /// Both arms of the conditional read item from the same object, because the pattern
            /// variable is this when the type test matches. So Item returns the stored string for
            /// any instance. CompilationMapping marks it as field 0 of case 129, the same number
            /// the constructor passes to base.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 129, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_MODIFY tModify) ? this.item : tModify.item;
          }

          /// <summary>
          /// Serializable lets this case take part in runtime serialization. DebuggerDisplay shows
          /// the string from __DebugDisplay without quotes (nq). DebuggerTypeProxy makes the
          /// debugger show ModTokenView in place of the raw object.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.ModTokenView))]
          public class T_MOD : token
          {
            /// <summary>
            /// DebuggerBrowsable Never hides the field from the debugger's variable view, so its
            /// value shows through Item or the proxy. Being readonly, it is fixed once the
            /// constructor has run.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 130, one above T_MODIFY. Each later case in this file goes up by one,
            /// ending at 149.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_MOD(string item) : base(130) => this.item = item;

            /// <summary>
            /// Returns the field set by the constructor. The CompilationMapping number, 130,
            /// matches the value given to base, and index 0 marks it as the case's only field.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 130, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_MOD tMod) ? this.item : tMod.item;
          }

          /// <summary>
          /// Same attribute set as T_MOD, with MinTokenView as the debugger proxy, so debugging
          /// shows the string through that view.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.MinTokenView))]
          public class T_MIN : token
          {
            /// <summary>
            /// Holds the string passed to the constructor. It is hidden from the debugger and
            /// cannot change after construction.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// For example, new T_MIN("x") stores "x" and hands 131 to the base constructor. Item
            /// then returns "x".
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_MIN(string item) : base(131) => this.item = item;

            /// <summary>
            /// The mapping records case 131, field 0, in agreement with the constructor's
            /// base(131).
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 131, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_MIN tMin) ? this.item : tMin.item;
          }

          /// <summary>
          /// Debugger display and proxy follow the same pattern, here through MaxTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.MaxTokenView))]
          public class T_MAX : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 132. The internal constructor means other assemblies cannot create this
            /// case directly.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_MAX(string item) : base(132) => this.item = item;

            /// <summary>
            /// Returns item unchanged. Case 132 in the mapping pairs with base(132).
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 132, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_MAX tMax) ? this.item : tMax.item;
          }

          /// <summary>
          /// Debugger display uses __DebugDisplay, and the proxy type is LookupTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.LookupTokenView))]
          public class T_LOOKUP : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Passes 133 to base and keeps the string as given.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_LOOKUP(string item) : base(133) => this.item = item;

            /// <summary>
            /// Field 0 of case 133, read straight from the readonly field.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 133, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_LOOKUP tLookup) ? this.item : tLookup.item;
          }

          /// <summary>
          /// Same shape as the cases above; the debugger proxy is LocalTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.LocalTokenView))]
          public class T_LOCAL : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 134 goes to the base constructor. The DynamicDependency target is token,
            /// the shared base, not this subclass.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (token))]
            [DebuggerNonUserCode]
            internal T_LOCAL(string item) : base(134) => this.item = item;

            /// <summary>
            /// Reads the stored string. The mapping number, 134, must stay equal to the one passed
            /// to base for the two to describe the same case.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 134, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_LOCAL tLocal) ? this.item : tLocal.item;
          }

          /// <summary>
          /// Debugger proxy LayoutTokenView. Serializable and SpecialName are set as on every case
          /// in this file.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.LayoutTokenView))]
          public class T_LAYOUT : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Stores the string and passes 135 to base.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_LAYOUT(string item) : base(135) => this.item = item;

            /// <summary>
            /// Returns the string given at construction; the mapping names case 135, field 0.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 135, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_LAYOUT tLayout) ? this.item : tLayout.item;
          }

          /// <summary>
          /// The proxy here is LabelsTokenView. T_LABEL just below is a separate case with its own
          /// number.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.LabelsTokenView))]
          public class T_LABELS : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 136, one below T_LABEL's 137.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_LABELS(string item) : base(136) => this.item = item;

            /// <summary>
            /// Field 0 of case 136, returned unchanged.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 136, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_LABELS tLabels) ? this.item : tLabels.item;
          }

          /// <summary>
          /// Debugger proxy LabelTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.LabelTokenView))]
          public class T_LABEL : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 137 goes to base.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_LABEL(string item) : base(137) => this.item = item;

            /// <summary>
            /// Both arms of the conditional yield the same field, so the result is the
            /// constructor's argument.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 137, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_LABEL tLabel) ? this.item : tLabel.item;
          }

          /// <summary>
          /// Debugger proxy KeysTokenView; this is a separate case from T_KEY below.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.KeysTokenView))]
          public class T_KEYS : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 138.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_KEYS(string item) : base(138) => this.item = item;

            /// <summary>
            /// Maps to case 138, field 0.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 138, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_KEYS tKeys) ? this.item : tKeys.item;
          }

          /// <summary>
          /// Debugger proxy KeyTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.KeyTokenView))]
          public class T_KEY : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 139 goes to base, and the string is kept as given.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_KEY(string item) : base(139) => this.item = item;

            /// <summary>
            /// Returns the stored string for case 139.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 139, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_KEY tKey) ? this.item : tKey.item;
          }

          /// <summary>
          /// This case breaks the T_ naming pattern but has the same layout, with IsTokenView as
          /// its proxy.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.IsTokenView))]
          public class IsToken : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 140, continuing the sequence from T_KEY's 139.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal IsToken(string item) : base(140) => this.item = item;

            /// <summary>
            /// Field 0 of case 140. The pattern variable tIs refers to this same instance.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 140, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.IsToken tIs) ? this.item : tIs.item;
          }

          /// <summary>
          /// Debugger proxy InternalTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.InternalTokenView))]
          public class T_INTERNAL : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 141.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_INTERNAL(string item) : base(141) => this.item = item;

            /// <summary>
            /// Returns the field for case 141.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 141, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_INTERNAL tInternal) ? this.item : tInternal.item;
          }

          /// <summary>
          /// Debugger proxy InterfaceTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.InterfaceTokenView))]
          public class T_INTERFACE : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 142 goes to base.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_INTERFACE(string item) : base(142) => this.item = item;

            /// <summary>
            /// Mapping and constructor agree on 142.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 142, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_INTERFACE tInterface) ? this.item : tInterface.item;
          }

          /// <summary>
          /// Named like IsToken without the T_ prefix. Its proxy is InTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.InTokenView))]
          public class InToken : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 143.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal InToken(string item) : base(143) => this.item = item;

            /// <summary>
            /// Field 0 of case 143, read from the readonly field.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 143, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.InToken tIn) ? this.item : tIn.item;
          }

          /// <summary>
          /// Debugger proxy ImplementsTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.ImplementsTokenView))]
          public class T_IMPLEMENTS : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 144.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_IMPLEMENTS(string item) : base(144) => this.item = item;

            /// <summary>
            /// Returns the stored string for case 144.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 144, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_IMPLEMENTS tImplements) ? this.item : tImplements.item;
          }

          /// <summary>
          /// Debugger proxy IfTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.IfTokenView))]
          public class IfToken : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 145; for example, new IfToken("y") reports 145 to base and Item gives
            /// "y".
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal IfToken(string item) : base(145) => this.item = item;

            /// <summary>
            /// Mapping records case 145, field 0.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 145, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.IfToken tIf) ? this.item : tIf.item;
          }

          /// <summary>
          /// Debugger proxy GroupTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.GroupTokenView))]
          public class T_GROUP : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 146.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_GROUP(string item) : base(146) => this.item = item;

            /// <summary>
            /// Returns the string stored for case 146.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 146, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_GROUP tGroup) ? this.item : tGroup.item;
          }

          /// <summary>
          /// Debugger proxy GridTokenView.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.GridTokenView))]
          public class T_GRID : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 147 goes to base.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_GRID(string item) : base(147) => this.item = item;

            /// <summary>
            /// Field 0 of case 147.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 147, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_GRID tGrid) ? this.item : tGrid.item;
          }

          /// <summary>
          /// Debugger proxy ForeachTokenView. ForToken below is a separate case with the next
          /// number.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.ForeachTokenView))]
          public class T_FOREACH : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 148.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal T_FOREACH(string item) : base(148) => this.item = item;

            /// <summary>
            /// Returns the stored string; the mapping names case 148.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 148, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.T_FOREACH tForeach) ? this.item : tForeach.item;
          }

          /// <summary>
          /// Last case in this file, with ForTokenView as its debugger proxy.
          /// </summary>
          [global::System.Serializable]
          [global::System.Runtime.CompilerServices.SpecialName]
          [DebuggerDisplay("{__DebugDisplay(),nq}")]
          [DebuggerTypeProxy(typeof(token.ForTokenView))]
          public class ForToken : token
          {
            [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            /// <summary>
            /// Case number 149, the highest in this file's run from 129.
            /// </summary>
            [DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
            [DebuggerNonUserCode]
            internal ForToken(string item) : base(149) => this.item = item;

            /// <summary>
            /// Field 0 of case 149, matching base(149). Item returns whatever string the
            /// constructor received, null included.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.Field, 149, 0)]
            [DebuggerNonUserCode]
            public string Item => !(this is token.ForToken tFor) ? this.item : tFor.item;
          }
        }
    }
}
