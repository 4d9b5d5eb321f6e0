/*
 * Defines twenty token cases, each a subclass of token that carries one string payload and passes
 * a fixed case number to the token base constructor, from 47 for T_PROPERTYTYPE_LABELORENUMLITERAL
 * up to 66 for T_XOR. Every case follows the same path: an internal constructor stores the string
 * in a readonly field, and the public Item property hands back that same reference unchanged. The
 * FSharp.Core CompilationMapping attribute on each Item ties it to a union case by the same
 * number, so the base argument, the mapping number and the summary number must agree whenever a
 * case is added or renumbered. Debugger attributes hide the raw field and send display through
 * members of token.
 */
namespace Vallavan.Syntax
{
    using System;
    using System.Collections;
    using Microsoft.FSharp.Core;

    public static partial class Parser
    {
        ///<summary>Tokens</summary>
        public partial class token : IEquatable<token>, IStructuralEquatable, IComparable<token>, IComparable, IStructuralComparable
        {
            /// <summary>String Node 47</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.LabelOrEnumLiteralProxy))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_LABELORENUMLITERAL : token
            {
                /// <summary>
                /// Hidden from debugger variable windows, so the payload is seen through Item or
                /// the proxy type named on the class rather than shown twice.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Internal, so only code in this assembly can create the case. The
                /// DynamicDependency attribute asks the trimmer to keep every public and non-public
                /// field and property of token, so reflection over this case can still reach them
                /// after trimming.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_LABELORENUMLITERAL(string item) : base(47)
                {
                    // Stored as given with no check: a null or empty string is kept and later
                    // returned by Item as is. Because the field is readonly, the payload cannot
                    // change after construction.
                    this.item = item;
                }
                /// <summary>
                /// Maps Item to field 0 of union case 47. For example, new
                /// T_PROPERTYTYPE_LABELORENUMLITERAL("abc") passes 47 to the token constructor, and
                /// Item then yields "abc".
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 47, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    // Marked as non-user code, so a debugger set to Just My Code steps over this
                    // getter.
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the same string reference that was passed to the constructor,
                        // with no copying or trimming.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 48</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.LabelToken))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_LABEL : token
            {
                /// <summary>
                /// As in every case here, the field stays hidden in the debugger and the proxy type
                /// named on the class decides what is shown.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(48) fixes this case's number. It must stay equal to the 48 in the
                /// CompilationMapping below, or the case and its Item mapping disagree.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_LABEL(string item) : base(48)
                {
                    // The only assignment of the readonly field; nothing else writes it, so
                    // repeated reads of Item always see the same value.
                    this.item = item;
                }
                /// <summary>
                /// Case 48, field index 0: the string is the only field this case has.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 48, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Plain read of the stored field, null included.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 49</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.InterfaceImplementationsToken))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS : token
            {
                /// <summary>
                /// Not excluded from serialization, so the payload travels with the object when the
                /// Serializable case is serialized.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(49) hands this case's number to token. Any number-based handling in token
                /// relies on it matching the 49 in the mapping attribute.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_INTERFACEIMPLEMENTATIONS(string item) : base(49)
                {
                    // Keeps the caller's string exactly. Validation of its content, if any, has to
                    // happen before construction, because nothing here checks it.
                    this.item = item;
                }
                /// <summary>
                /// Union case 49, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 49, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Gives back the constructor argument unchanged.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 50</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.IntegerExpressionCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_INTEGEREXPRESSION : token
            {
                /// <summary>
                /// Raw storage for the payload; Item is the public way to read it.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// The case classes declare no equality or comparison members of their own. Any
                /// comparison between tokens therefore goes through the interfaces that token
                /// itself lists, and this constructor contributes only the number 50 and the
                /// string.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_INTEGEREXPRESSION(string item) : base(50)
                {
                    // Single write, which makes each instance immutable once built.
                    this.item = item;
                }
                /// <summary>
                /// Union case 50, field 0: keep this number in step with base(50).
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 50, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored string, even if it is empty.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 51</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.Int32LiteralCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_INT32LITERAL : token
            {
                /// <summary>
                /// Kept out of the debugger's member list, like the other payload fields in this
                /// file.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 51 to token. Numbers rise by one per class in this file, so a case
                /// inserted in the middle would shift the numbers used by every later class.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_INT32LITERAL(string item) : base(51)
                {
                    // Assigned once; a null argument is accepted and is returned later by Item.
                    this.item = item;
                }
                /// <summary>
                /// Mapping for case 51, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 51, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Reads the readonly field, so the result cannot change between calls.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 52</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.ImageCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_IMAGE : token
            {
                /// <summary>
                /// Hidden from the debugger so the proxy and the DebuggerDisplay text built by
                /// __DebugDisplay are what users see.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(52) fixes this case's number; the trimming hint keeps token's fields and
                /// properties alive for reflection.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_IMAGE(string item) : base(52)
                {
                    // Stores the payload without trimming or copying it.
                    this.item = item;
                }
                /// <summary>
                /// Case 52, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 52, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Same reference out as came in.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 53</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.FiltersCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_FILTERS : token
            {
                /// <summary>
                /// Payload field for case 53; it is readable only through Item outside the
                /// assembly.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Internal constructor passing 53 to token; callers outside this assembly cannot
                /// create this case directly.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_FILTERS(string item) : base(53)
                {
                    // The only place the payload is set.
                    this.item = item;
                }
                /// <summary>
                /// Union case 53, field 0: the value the mapping refers to is the string returned
                /// by Item.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 53, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored string as is.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 54</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.EnumLiteralCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_ENUMLITERAL : token
            {
                /// <summary>
                /// Hidden raw field, shown instead through the proxy type named on this class.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(54): this case's number, which must match the 54 in the mapping attribute
                /// below.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_ENUMLITERAL(string item) : base(54)
                {
                    // Readonly assignment; an empty string is kept as empty and is not turned into
                    // null.
                    this.item = item;
                }
                /// <summary>
                /// Case 54, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 54, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Plain getter over the stored payload.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 55</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.DecimalPlacesCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_DECIMALPLACES : token
            {
                /// <summary>
                /// Field for case 55, kept out of debugger views.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 55 to token. For example, new T_PROPERTYTYPE_DECIMALPLACES("2") carries
                /// 55 and the string "2"; the text is not parsed into a number here.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_DECIMALPLACES(string item) : base(55)
                {
                    // Keeps the text form, so turning it into any other type is left to code that
                    // reads Item.
                    this.item = item;
                }
                /// <summary>
                /// Case 55, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 55, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored text unchanged.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 56</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.DataItemLinkCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_DATAITEMLINK : token
            {
                /// <summary>
                /// Payload field for case 56, hidden from the debugger.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(56) fixes the case number for this class.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_DATAITEMLINK(string item) : base(56)
                {
                    // Assigned once, with no null check.
                    this.item = item;
                }
                /// <summary>
                /// Mapping for union case 56, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 56, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Gives back the constructor's string.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 57</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedStringsCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDSTRINGS : token
            {
                /// <summary>
                /// Holds the whole payload as one string; nothing in this class splits it at
                /// commas.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 57 to token; the trimming hint covers token's fields and properties.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDSTRINGS(string item) : base(57)
                {
                    // Stores the string as received, so any list structure inside it stays in its
                    // raw text form.
                    this.item = item;
                }
                /// <summary>
                /// Case 57, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 57, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the unsplit string.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 58</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedReferencesCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDREFERENCES : token
            {
                /// <summary>
                /// Payload for case 58, again a single string field.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(58): keep this number equal to the 58 in the mapping attribute.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDREFERENCES(string item) : base(58)
                {
                    // Single assignment of the readonly field.
                    this.item = item;
                }
                /// <summary>
                /// Union case 58, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 58, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored reference.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 59</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedIdentifierOrLiteralCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL : token
            {
                /// <summary>
                /// Hidden raw field for case 59.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 59 to token; constructible only from inside this assembly.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIERORLITERAL(string item) : base(59)
                {
                    // Kept verbatim; null and empty values pass through.
                    this.item = item;
                }
                /// <summary>
                /// Case 59, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 59, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Reads back the constructor argument.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 60</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedIdentifierEqualsStringListCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST : token
            {
                /// <summary>
                /// Payload field for case 60, hidden from debugger windows.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(60) ties this class to case number 60.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDIDENTIFIEREQUALSSTRINGLIST(string item) : base(60)
                {
                    // The one write to the payload.
                    this.item = item;
                }
                /// <summary>
                /// Mapping for case 60, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 60, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the string unchanged.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 61</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedFieldsCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDFIELDS : token
            {
                /// <summary>
                /// Field for case 61, exposed only via Item.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 61 to token.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDFIELDS(string item) : base(61)
                {
                    // Stored without inspection or change.
                    this.item = item;
                }
                /// <summary>
                /// Case 61, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 61, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Same string out as in.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 62</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CommaSeparatedEnumLiteralsCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS : token
            {
                /// <summary>
                /// Hidden payload of case 62.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(62): must agree with the 62 in the attribute on Item.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS(string item) : base(62)
                {
                    // Readonly, set only here.
                    this.item = item;
                }
                /// <summary>
                /// Union case 62, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 62, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Plain read of the payload.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 63</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.ClientSideBooleanExpressionCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION : token
            {
                /// <summary>
                /// Payload for case 63, held as text; no expression is built or evaluated in this
                /// class.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 63 to token.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_CLIENTSIDEBOOLEANEXPRESSION(string item) : base(63)
                {
                    // Stores the text as given.
                    this.item = item;
                }
                /// <summary>
                /// Case 63, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 63, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the raw text.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 64</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.CalcFormulaCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_CALCFORMULA : token
            {
                /// <summary>
                /// Text payload for case 64, hidden in the debugger.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(64) fixes the case number.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_CALCFORMULA(string item) : base(64)
                {
                    // Assigned once, never changed.
                    this.item = item;
                }
                /// <summary>
                /// Mapping for case 64, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 64, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored text.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 65</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.BooleanCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_PROPERTYTYPE_BOOLEAN : token
            {
                /// <summary>
                /// The payload is a string, not a bool; this class does not convert it.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// Passes 65 to token. For example, new T_PROPERTYTYPE_BOOLEAN("true") keeps the
                /// string "true", and no boolean value is created here.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_PROPERTYTYPE_BOOLEAN(string item) : base(65)
                {
                    // Stores the text as received.
                    this.item = item;
                }
                /// <summary>
                /// Case 65, field 0.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 65, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the stored string, not a parsed value.
                        return this.item;
                    }
                }
            }
            /// <summary>String Node 66</summary>
            [Serializable]
            [global::System.Diagnostics.DebuggerTypeProxy(typeof(token.XorCase))]
            [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
            public class T_XOR : token
            {
                /// <summary>
                /// Payload of the last case in this file, 66, hidden like the others.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal readonly string item;
                /// <summary>
                /// base(66) is the highest number used here. A new case appended after this one
                /// would continue from it, and its mapping attribute would need the same number.
                /// </summary>
                [global::System.Diagnostics.DebuggerNonUserCode]
                [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(token))]
                internal T_XOR(string item) : base(66)
                {
                    // Single assignment; the instance is immutable afterwards.
                    this.item = item;
                }
                /// <summary>
                /// Union case 66, field 0, matching base(66).
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 66, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string Item
                {
                    [global::System.Diagnostics.DebuggerNonUserCode]
                    get
                    {
                        // Returns the string given to the constructor.
                        return this.item;
                    }
                }
            }
        }
    }
}
