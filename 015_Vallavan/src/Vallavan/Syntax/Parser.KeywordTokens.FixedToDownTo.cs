/*
 * Defines twenty-one nested subclasses of token, each holding one string and passing a distinct
 * integer from 150 to 170 to the base constructor, so a value's case is fixed when it is created.
 * Constructors are internal, so only code in this assembly builds these tokens. Outside code reads
 * the text through Item, whose CompilationMapping attribute repeats the class's number and marks
 * the string as field 0 of that case. The numbers rise while the class names run backward through
 * the alphabet, from T_FIXED at 150 to T_DOWNTO at 170. Debugger attributes hide the raw field and
 * route display through __DebugDisplay and a per-class view type.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;



namespace Vallavan.Syntax
{
  public static partial class Parser
  {
    public partial class token : global::System.IEquatable<token>, global::System.Collections.IStructuralEquatable, global::System.IComparable<token>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Serializable lets instances go through binary serialization together with their readonly
      /// item. DebuggerTypeProxy shows FixedTokenView in place of the object when it is inspected.
      /// The nq in DebuggerDisplay drops the quotes around the string that __DebugDisplay returns.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FixedTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIXED : token
      {
        /// <summary>
        /// Hidden from the debugger so the proxy view is shown instead of a duplicate raw string.
        /// Because the field is readonly, the text cannot change after the constructor runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Only code in this assembly can create a T_FIXED. The 150 passed to base matches the 150
        /// in the CompilationMapping attribute on Item below; changing one without the other leaves
        /// the case number and the field mapping out of step.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIXED(string item) : base(150)
        {
          // Stored as given, with no null or empty check, so new T_FIXED(null) yields a token
          // whose Item returns null.
          this.item = item;
        }

        /// <summary>
        /// Field, 150, 0 records that this string is the first and only field of the case numbered
        /// 150. DebuggerNonUserCode on the getter lets the debugger step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 150, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Same shape as T_FIXED, with the next number, 151; each class below adds one, so no two
      /// classes in this file share a number.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FilterTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FILTER : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes 151 to base. Whatever text is passed here comes back from Item unchanged; for
        /// example, constructing with "abc" makes Item return "abc".
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FILTER(string item) : base(151)
        {
          this.item = item;
        }

        /// <summary>
        /// Case 151, index 0 ties this getter to T_FILTER only; the neighbouring classes carry 150
        /// and 152.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 151, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 152. The view type named here belongs to this class alone, so each case gets its
      /// own debugger display.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FileuploadactionTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FILEUPLOADACTION : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes 152 to base, and the same 152 appears on Item below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FILEUPLOADACTION(string item) : base(152)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 152, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// T_FIELDS (153) and T_FIELD (158) are separate cases with separate numbers, so the plural
      /// and singular forms are told apart by type and number, not by the text they carry.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldsTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELDS : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELDS(string item) : base(153)
        {
          this.item = item;
        }

        /// <summary>
        /// Case 153, index 0 points only at T_FIELDS; T_FIELD's getter carries 158.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 153, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// T_FIELDGROUPS takes 154 and T_FIELDGROUP directly below takes 155, the same
      /// plural-then-singular pairing as T_FIELDS and T_FIELD.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldgroupsTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELDGROUPS : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes 154 to base, one above T_FIELDS at 153.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELDGROUPS(string item) : base(154)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 154, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 155, one past its plural form T_FIELDGROUPS.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldgroupTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELDGROUP : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELDGROUP(string item) : base(155)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 155, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 156; the order continues backward by name, so T_FIELDELEMENT comes before
      /// T_FIELDATTRIBUTE (157).
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldelementTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELDELEMENT : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELDELEMENT(string item) : base(156)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 156, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 157; its Item attribute below carries the same 157.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldattributeTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELDATTRIBUTE : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELDATTRIBUTE(string item) : base(157)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 157, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 158, placed after the longer names that start with FIELD, so T_FIELD does not sit
      /// next to T_FIELDS.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FieldTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FIELD : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Passes 158 to base. This case keeps its own text in item like the others, so two T_FIELD
        /// values can differ only by that string.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FIELD(string item) : base(158)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 158, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 159. Like the other classes, the case carries a string in item and does not hold a
      /// bool.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(FalseTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_FALSE : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_FALSE(string item) : base(159)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 159, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 160, the first of the classes whose names start with EX.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExtendsTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_EXTENDS : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_EXTENDS(string item) : base(160)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 160, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// T_EXIT (161) and T_EXIST (162) differ by one letter in name but are distinct cases with
      /// distinct numbers.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExitTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_EXIT : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_EXIT(string item) : base(161)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 161, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 162, one above T_EXIT.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(ExistTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_EXIST : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_EXIST(string item) : base(162)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 162, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 163, between T_EXIST at 162 and T_ENUMEXTENSION at 164.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(EventTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_EVENT : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_EVENT(string item) : base(163)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 163, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// T_ENUMEXTENSION takes 164 and T_ENUM directly below takes 165, the same longer-name-first
      /// order seen with T_FIELDS and T_FIELD.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(EnumextensionTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_ENUMEXTENSION : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_ENUMEXTENSION(string item) : base(164)
        {
          this.item = item;
        }

        /// <summary>
        /// Case 164, index 0 ties this getter to T_ENUMEXTENSION only, not to T_ENUM at 165.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 164, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 165, one past T_ENUMEXTENSION.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(EnumTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_ENUM : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_ENUM(string item) : base(165)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 165, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 166, between T_ENUM and T_END.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(EntitlementTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_ENTITLEMENT : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_ENTITLEMENT(string item) : base(166)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 166, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 167. The class stores its text like the others, so it takes any string passed to
      /// its constructor.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(EndTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_END : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_END(string item) : base(167)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 167, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 168, between T_END at 167 and T_ELEMENTS at 169.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(ElseTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_ELSE : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_ELSE(string item) : base(168)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 168, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      /// <summary>
      /// Number 169, the last class here that has an Item property with a CompilationMapping
      /// attribute.
      /// </summary>
      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(ElementsTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class T_ELEMENTS : token
      {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_ELEMENTS(string item) : base(169)
        {
          this.item = item;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 169, 0)]
        public string Item { [global::System.Diagnostics.DebuggerNonUserCode] get => item; }
      }

      [global::System.Serializable]
      [global::System.Diagnostics.DebuggerTypeProxy(typeof(DowntoTokenView))]
      [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
      public partial class T_DOWNTO : token
      {
        /// <summary>
        /// Same hidden readonly field as the other cases. T_DOWNTO is the one class here declared
        /// partial and the one without an Item property in this declaration, so in this file item
        /// is reachable only from inside the assembly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// 170 is the highest number in this file, one past T_ELEMENTS; the numbers run without
        /// gaps from 150 to 170.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal T_DOWNTO(string item) : base(170)
        {
          // Stored as given, with no check, exactly as in the other constructors.
          this.item = item;
        }
      }
    }
  }
}
