/*
 * Models the six built-in system fields of the syntax: a tagged struct naming each kind, an
 * immutable class pairing a kind with an index and a type definition, and a static class exposing
 * the shared instances. A kind is identified only by an integer tag from 0 to 5, and equality,
 * ordering, hashing and the display name all derive from that tag. SystemField.TryParse maps a
 * name, ignoring case, back to one of the shared instances held by Support.SystemFieldStore.
 * SystemFields returns those same instances and the lists built from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The only state is _tag, so default(SystemFieldKind) has tag 0 and behaves as RowVersion in every
/// member. The implemented interfaces provide equality and ordering, all computed from the tag.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[global::System.Diagnostics.DebuggerDisplayAttribute("{DebuggerDisplay}")]
[global::Microsoft.FSharp.Core.StructAttribute]
public struct SystemFieldKind : global::System.IEquatable<global::Vallavan.Syntax.SystemFieldKind>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Syntax.SystemFieldKind>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// Tags holds the values 0 to 5, and this field can only be set through the internal
    /// constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    
    /// <summary>
    /// Stores the tag as given, with no range check. Outside code can only get kinds through the
    /// six static case properties.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                                                        typeof(global::Vallavan.Syntax.SystemFieldKind))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SystemFieldKind(int _tag) 
    {
        this._tag = _tag;
    }
    
    // Tags
    public static class Tags
    {
        /// <summary>
        /// These constants equal the tags the case properties pass, so code can switch on Tag
        /// against them.
        /// </summary>
        public const int RowVersion = 0;
        public const int Id = 1;
        public const int CreatedAt = 2;
        public const int CreatedBy = 3;
        public const int ModifiedAt = 4;
        public const int ModifiedBy = 5;
    }

    /// <summary>
    /// Read-only view of _tag that Name switches on.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag => this._tag;

    /// <summary>
    /// Formats with the FSharp.Core %+A structured printer, so the text comes from that library and
    /// not from Name or DebuggerDisplay.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.SystemFieldKind,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.SystemFieldKind,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Syntax.SystemFieldKind>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by tag, so sorting gives declaration order: RowVersion (0) before Id (1), and so on
    /// up to ModifiedBy (5).
    /// </summary>
    public int CompareTo(global::Vallavan.Syntax.SystemFieldKind obj) => 
        this._tag.CompareTo(obj._tag);
    
    /// <summary>
    /// Unboxes the argument, so null throws NullReferenceException and any other type throws
    /// InvalidCastException rather than returning a result.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CompareTo(object obj)
    {
        return this.CompareTo((global::Vallavan.Syntax.SystemFieldKind)obj);
    }
    
    /// <summary>
    /// The comparer argument is never consulted. Equal tags return 0 early, and otherwise the
    /// result is the default int comparison, the same as CompareTo by tag. Null or another type
    /// throws as the overload above does.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        global::Vallavan.Syntax.SystemFieldKind obj2 = (global::Vallavan.Syntax.SystemFieldKind)obj;
        int tag = this._tag;
        int tag2 = obj2._tag;
        if (tag == tag2) 
        {
            return 0;
        }
        else
        {
            return global::System.Collections.Generic.Comparer<int>.Default.Compare(tag, tag2);
        }
    }
    
    /// <summary>
    /// Returns the raw tag, for example 3 for CreatedBy, and ignores comp.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) => 
        this._tag;
    
    /// <summary>
    /// Hashes the tag with the default int comparer, which gives the tag's own value. Both hash
    /// overloads therefore agree, and kinds that compare equal hash equally.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() => 
        global::System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this._tag);
    
    /// <summary>
    /// Compares tags only and ignores comp.
    /// </summary>
    public bool Equals(global::Vallavan.Syntax.SystemFieldKind obj, global::System.Collections.IEqualityComparer comp) => 
        this._tag == obj._tag;
    
    /// <summary>
    /// Null or a value of another type gives false instead of throwing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        if (obj is global::Vallavan.Syntax.SystemFieldKind)
        {
            global::Vallavan.Syntax.SystemFieldKind objTyped = ((global::Vallavan.Syntax.SystemFieldKind)obj);
            return this.Equals(objTyped, comp);
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Each case property builds a new struct from its constant tag. Equality is by tag, so two
    /// separate reads of RowVersion still compare equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind RowVersion
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(0);
        }
    }
    
    /// <summary>
    /// Each IsX property compares the tag with its case constant. For a tag from 0 to 5, exactly
    /// one of the six is true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsRowVersion
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 0);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind Id
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(1);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsId
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 1);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind CreatedAt
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(2);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCreatedAt
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 2);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind CreatedBy
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(3);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCreatedBy
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 3);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind ModifiedAt
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(4);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsModifiedAt
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 4);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static global::Vallavan.Syntax.SystemFieldKind ModifiedBy
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return new global::Vallavan.Syntax.SystemFieldKind(5);
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsModifiedBy
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return (this._tag == 5);
        }
    }
    
    /// <summary>
    /// Produces the exact strings that TryParse accepts. The default arm maps any tag outside 0 to
    /// 5 to SystemRowVersion, so Name never returns null.
    /// </summary>
    public string Name => 
        this.Tag switch
        {
            0 => "SystemRowVersion", 
            1 => "SystemId", 
            2 => "SystemCreatedAt", 
            3 => "SystemCreatedBy", 
            4 => "SystemModifiedAt", 
            5 => "SystemModifiedBy", 
            _ => "SystemRowVersion"
        };
    
    /// <summary>
    /// Used by the debugger display attribute on the struct. For example, tag 1 is shown as System
    /// Field: SystemId.
    /// </summary>
    public string DebuggerDisplay => $"System Field: {this.Name}";
    /// <summary>
    /// Strongly typed tag comparison that the object overload below delegates to.
    /// </summary>
    public bool Equals(global::Vallavan.Syntax.SystemFieldKind obj) => 
        this._tag == obj._tag;
    
    /// <summary>
    /// Null, or an object that is not a SystemFieldKind, gives false.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is global::Vallavan.Syntax.SystemFieldKind)
        {
            global::Vallavan.Syntax.SystemFieldKind objTyped = ((global::Vallavan.Syntax.SystemFieldKind)obj);
            return this.Equals(objTyped);
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Immutable record of one system field: its kind, an integer index and a type definition. Its
/// state is set only by the constructor and read through Kind, Index and Type.
/// </summary>
[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class SystemField
{
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.SystemFieldKind fieldKind;
    
    /// <summary>
    /// The shared instances use 0 for RowVersion and 2000000000 to 2000000004 for the other five.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int fieldIndex;
    
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly global::Vallavan.Syntax.TypeDefinition fieldType;
    
    /// <summary>
    /// Accepts any kind, index and type without checks. The shared instances are created by
    /// Support.SystemFieldStore.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
                                                                              global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                                                        typeof(global::Vallavan.Syntax.SystemField))]
    public SystemField(global::Vallavan.Syntax.SystemFieldKind kind, int index, global::Vallavan.Syntax.TypeDefinition type)
    {
        this.fieldKind = kind;
        this.fieldIndex = index;
        this.fieldType = type;
    }
    

    /// <summary>
    /// The three properties are mapped as record fields 0, 1 and 2, in the order kind, index, type.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Vallavan.Syntax.SystemFieldKind Kind => this.fieldKind;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Index => this.fieldIndex;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Vallavan.Syntax.TypeDefinition Type => this.fieldType;
    
    /// <summary>
    /// Applies the same %+A formatting as SystemFieldKind.ToString, here to the whole record.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.SystemField,string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.SystemField,string>,global::Microsoft.FSharp.Core.Unit,string,string,global::Vallavan.Syntax.SystemField>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Delegates to the kind, so SystemFields.CreatedAt.Name is SystemCreatedAt.
    /// </summary>
    public string Name => this.fieldKind.Name;
    
    /// <summary>
    /// Compares the name against the six names in tag order, ordinally and ignoring case, and
    /// returns the matching shared instance from SystemFields, not a new object. For example,
    /// systemmodifiedby fails the first five comparisons and gives
    /// ValueSome(SystemFields.ModifiedBy). Null, empty or unknown names, including names with
    /// surrounding spaces, give ValueNone.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField> TryParse(string name)
    {
        // These literals must stay equal to the strings in SystemFieldKind.Name, or a name would
        // no longer parse back to its own field.
        bool flag = global::System.String.Equals("SystemRowVersion", name, global::System.StringComparison.OrdinalIgnoreCase);
        
        if (flag) 
        {
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.RowVersion);
        }
        else
        {
            bool flag2 = global::System.String.Equals("SystemId", name, global::System.StringComparison.OrdinalIgnoreCase);
            
            if (flag2) 
            {
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.Id);
            }
            else
            {
                bool flag3 = global::System.String.Equals("SystemCreatedAt", name, global::System.StringComparison.OrdinalIgnoreCase);
                
                if (flag3) 
                {
                    return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.CreatedAt);
                }
                else
                {
                    bool flag4 = global::System.String.Equals("SystemCreatedBy", name, global::System.StringComparison.OrdinalIgnoreCase);
                    
                    if (flag4) 
                    {
                        return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.CreatedBy);
                    }
                    else
                    {
                        bool flag5 = global::System.String.Equals("SystemModifiedAt", name, global::System.StringComparison.OrdinalIgnoreCase);
                        
                        if (flag5) 
                        {
                            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.ModifiedAt);
                        }
                        else
                        {
                            bool flag6 = global::System.String.Equals("SystemModifiedBy", name, global::System.StringComparison.OrdinalIgnoreCase);
                            
                            if (flag6) 
                            {
                                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.NewValueSome(global::Vallavan.Syntax.SystemFields.ModifiedBy);
                            }
                            else
                            {
                                // Reached only when none of the six comparisons matched.
                                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.SystemField>.ValueNone;
                            }
                        }
                    }
                }
            }
        }
    }
}

/// <summary>
/// Qualified-access entry point to the shared descriptors. Every property returns a static field of
/// Support.SystemFieldStore, so repeated reads give the same reference.
/// </summary>
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class SystemFields
{
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField RowVersion => global::Support.SystemFieldStore.RowVersionField;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField Id => global::Support.SystemFieldStore.IdField;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField CreatedAt => global::Support.SystemFieldStore.CreatedAtField;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField CreatedBy => global::Support.SystemFieldStore.CreatedByField;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField ModifiedAt => global::Support.SystemFieldStore.ModifiedAtField;
    
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Vallavan.Syntax.SystemField ModifiedBy => global::Support.SystemFieldStore.ModifiedByField;
    
    /// <summary>
    /// Six fields in tag order, built once by the store and shared by every caller.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField> All => global::Support.SystemFieldStore.AllFields;
    
    /// <summary>
    /// Kinds 0 to 5, in the same order as All.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemFieldKind> AllKinds => global::Support.SystemFieldStore.AllKindsList;
    
    /// <summary>
    /// The shared empty list, whose length is 0.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.SystemField> None => global::Support.SystemFieldStore.NoFields;
}
