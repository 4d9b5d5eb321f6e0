/*
 * Holds an outline as an immutable tree of nodes, laid out as an F# union with nineteen cases
 * under one abstract OutlineTree base that stores an integer tag. Thirteen cases (Field through
 * GlobalVars) carry one payload value. The other six (Section, Action, ControlGroup, FieldBlock,
 * DataItem, ChangeSection) also carry a list of child OutlineTree nodes, which is what makes the
 * structure a tree. Code outside this assembly builds nodes only through the static New factories,
 * because every case constructor is internal. To read a node, callers switch on Tag against the
 * Tags constants, or test an Is property, then cast to the nested case class to reach its fields.
 * Debugger proxies and the F# %A printer supply the views shown in the debugger and by ToString.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Services.WorkspaceQuery {
    /// <summary>
    /// NoEquality and NoComparison make F# code reject = and compare on these nodes, and
    /// RequireQualifiedAccess makes F# code write OutlineTree.Field rather than a bare case name.
    /// Equals and GetHashCode are not overridden anywhere in this type, so from C# two nodes with
    /// identical contents are unequal unless they are the same object. Any lookup or de-duplication
    /// has to key on a chosen payload value, not on the node. The DebuggerDisplay text comes from
    /// __DebugDisplay.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [Microsoft.FSharp.Core.RequireQualifiedAccess]
    [Microsoft.FSharp.Core.NoEquality]
    [Microsoft.FSharp.Core.NoComparison]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract class OutlineTree {
        /// <summary>
        /// Case number, fixed by the constructor of each nested case class: 0 for Field up to 18
        /// for ChangeSection. Tag and every Is property read only this value. Because it is
        /// readonly, a node's case is settled at construction and never changes afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Internal, so only code in this assembly can choose a tag, and here each nested case
        /// class passes its own fixed number through base(n). A number that disagreed with the
        /// subclass would make Tag-based branches and casts to the case class contradict each
        /// other. DynamicDependency tells the trimmer to keep OutlineTree's fields, properties and
        /// nested types, which the F# %A printer reads by reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
        [DebuggerNonUserCode()]
        internal OutlineTree(int _tag) {
            this._tag = _tag;
        }
        /// <summary>
        /// Case 0 factory: wraps a single field description in a Field node with tag 0. The
        /// UnionCase index 0 in the attribute must stay equal to the tag that Field's constructor
        /// passes and to Tags.Field. No null check is made, so a null item is stored as it is.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewField(OutlineFieldInfo item) {
            return new OutlineTree.Field(item);
        }
        /// <summary>
        /// Tests the stored tag instead of the runtime type, so it costs one int compare. It is
        /// true exactly when Tag is 0, and among the classes here only Field passes 0 to the base
        /// constructor.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsField {
            [DebuggerNonUserCode()]
            get {return this.Tag == 0;}
        }
        /// <summary>
        /// Case 1 factory: wraps a key description in a Key node. Like every factory here it
        /// returns the base type, so a caller must cast to OutlineTree.Key before it can read Item.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewKey(OutlineKeyInfo item) {
            return new OutlineTree.Key(item);
        }
        /// <summary>
        /// True only for Key nodes, because Key's constructor is the only one that passes 1. It is
        /// equivalent to Tag == Tags.Key.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsKey {
            [DebuggerNonUserCode()]
            get {return this.Tag == 1;}
        }
        /// <summary>
        /// Case 2 factory: wraps a procedure description. The payload type here is OutlineProcInfo,
        /// while the case and its class are named Procedure.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewProcedure(OutlineProcInfo item) {
            return new OutlineTree.Procedure(item);
        }
        /// <summary>
        /// True only for Procedure nodes, tag 2. Check it before casting to OutlineTree.Procedure,
        /// or the cast throws InvalidCastException on any other case.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProcedure {
            [DebuggerNonUserCode()]
            get {return this.Tag == 2;}
        }
        /// <summary>
        /// Case 3 factory: wraps an event description. It is separate from TriggerEvent (case 11),
        /// which carries a different payload type, so code that gathers both kinds of event must
        /// handle both tags.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewEvent(OutlineEventInfo item) {
            return new OutlineTree.Event(item);
        }
        /// <summary>
        /// True only for tag 3. Event and TriggerEvent are distinct cases, so this returns false
        /// for a TriggerEvent node.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEvent {
            [DebuggerNonUserCode()]
            get {return this.Tag == 3;}
        }
        /// <summary>
        /// Case 4 factory: wraps one enum value description in a leaf node with no children.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewEnumValue(OutlineEnumValueInfo item) {
            return new OutlineTree.EnumValue(item);
        }
        /// <summary>
        /// True only for EnumValue nodes, tag 4.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEnumValue {
            [DebuggerNonUserCode()]
            get {return this.Tag == 4;}
        }
        /// <summary>
        /// Case 5 factory: wraps a single control description. Grouped controls use ControlGroup
        /// (case 15) instead, whose children list can hold Control nodes or any other case.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewControl(OutlineControlInfo item) {
            return new OutlineTree.Control(item);
        }
        /// <summary>
        /// True only for a single Control node, tag 5. A ControlGroup, tag 15, returns false here
        /// even though it may contain controls.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsControl {
            [DebuggerNonUserCode()]
            get {return this.Tag == 5;}
        }
        /// <summary>
        /// Case 6 factory: wraps a query column description in a leaf node.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewQueryColumn(OutlineQueryColumnInfo item) {
            return new OutlineTree.QueryColumn(item);
        }
        /// <summary>
        /// True only for QueryColumn nodes, tag 6. It is not the same case as ReportColumn, tag 8.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsQueryColumn {
            [DebuggerNonUserCode()]
            get {return this.Tag == 6;}
        }
        /// <summary>
        /// Case 7 factory: wraps a field group description. All of the group's data sits in its
        /// payload record; unlike FieldBlock it has no child list.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewFieldGroup(OutlineFieldGroupInfo item) {
            return new OutlineTree.FieldGroup(item);
        }
        /// <summary>
        /// True only for FieldGroup nodes, tag 7.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFieldGroup {
            [DebuggerNonUserCode()]
            get {return this.Tag == 7;}
        }
        /// <summary>
        /// Case 8 factory: wraps a report column description in a leaf node.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewReportColumn(OutlineReportColumnInfo item) {
            return new OutlineTree.ReportColumn(item);
        }
        /// <summary>
        /// True only for ReportColumn nodes, tag 8.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsReportColumn {
            [DebuggerNonUserCode()]
            get {return this.Tag == 8;}
        }
        /// <summary>
        /// Case 9 factory: wraps a view description in a leaf node.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewView(OutlineViewInfo item) {
            return new OutlineTree.View(item);
        }
        /// <summary>
        /// True only for View nodes, tag 9.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsView {
            [DebuggerNonUserCode()]
            get {return this.Tag == 9;}
        }
        /// <summary>
        /// Case 10 factory: wraps a permission description in a leaf node.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewPermission(OutlinePermissionInfo item) {
            return new OutlineTree.Permission(item);
        }
        /// <summary>
        /// True only for Permission nodes, tag 10.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsPermission {
            [DebuggerNonUserCode()]
            get {return this.Tag == 10;}
        }
        /// <summary>
        /// Case 11 factory: wraps a trigger event description, a payload type distinct from the one
        /// the Event case uses.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 11)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewTriggerEvent(OutlineTriggerEventInfo item) {
            return new OutlineTree.TriggerEvent(item);
        }
        /// <summary>
        /// True only for TriggerEvent nodes, tag 11.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsTriggerEvent {
            [DebuggerNonUserCode()]
            get {return this.Tag == 11;}
        }
        /// <summary>
        /// Case 12 factory: the only single-payload case that holds a list, here an FSharpList of
        /// string pairs, instead of an info record. FSharpList is immutable, so the node can keep
        /// the caller's list without copying it. An empty list still produces a valid node with
        /// nothing inside.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 12)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewGlobalVars(FSharpList<Tuple<string, string>> item) {
            return new OutlineTree.GlobalVars(item);
        }
        /// <summary>
        /// True only for GlobalVars nodes, tag 12.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsGlobalVars {
            [DebuggerNonUserCode()]
            get {return this.Tag == 12;}
        }
        /// <summary>
        /// Case 13 factory and the first case with children: pairs a SectionKind with child nodes.
        /// The children may themselves be sections or any other case, so depth is limited only by
        /// what the caller builds. The children keep the order they had in the list passed in.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 13)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewSection(SectionKind _kind, FSharpList<OutlineTree> _children) {
            return new OutlineTree.Section(_kind, _children);
        }
        /// <summary>
        /// True only for Section nodes, tag 13.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSection {
            [DebuggerNonUserCode()]
            get {return this.Tag == 13;}
        }
        /// <summary>
        /// Case 14 factory: a named node with an ActionShape, child nodes and an optional int
        /// source. At runtime an F# option's None is null, so a C# caller passes null or
        /// FSharpOption&lt;int&gt;.None when there is no source. Readers must check IsSome before
        /// using Value.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 14)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewAction(string _name, ActionShape _shape, FSharpList<OutlineTree> _children, FSharpOption<int> _source) {
            return new OutlineTree.Action(_name, _shape, _children, _source);
        }
        /// <summary>
        /// True only for Action nodes, tag 14.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsAction {
            [DebuggerNonUserCode()]
            get {return this.Tag == 14;}
        }
        /// <summary>
        /// Case 15 factory: like Action, but it holds a free-form groupKind string in place of an
        /// ActionShape. Nothing here checks that string, so any text, including empty or null, is
        /// stored unchanged.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 15)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewControlGroup(string _name, string _groupKind, FSharpList<OutlineTree> _children, FSharpOption<int> _source) {
            return new OutlineTree.ControlGroup(_name, _groupKind, _children, _source);
        }
        /// <summary>
        /// True only for ControlGroup nodes, tag 15.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsControlGroup {
            [DebuggerNonUserCode()]
            get {return this.Tag == 15;}
        }
        /// <summary>
        /// Case 16 factory: pairs a field description with child nodes. Case 0 holds the same
        /// OutlineFieldInfo type but no children. Code that wants every field description in a tree
        /// therefore has to look at both Field.Item and FieldBlock.field.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 16)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewFieldBlock(OutlineFieldInfo _field, FSharpList<OutlineTree> _children) {
            return new OutlineTree.FieldBlock(_field, _children);
        }
        /// <summary>
        /// True only for FieldBlock nodes, tag 16. It returns false for a plain Field node, even
        /// though both carry an OutlineFieldInfo.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsFieldBlock {
            [DebuggerNonUserCode()]
            get {return this.Tag == 16;}
        }
        /// <summary>
        /// Case 17 factory: a named node with an optional table name, child nodes and an optional
        /// source. A None table name is null at runtime and differs from Some of an empty string.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 17)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewDataItem(string _name, FSharpOption<string> _tableName, FSharpList<OutlineTree> _children, FSharpOption<int> _source) {
            return new OutlineTree.DataItem(_name, _tableName, _children, _source);
        }
        /// <summary>
        /// True only for DataItem nodes, tag 17.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDataItem {
            [DebuggerNonUserCode()]
            get {return this.Tag == 17;}
        }
        /// <summary>
        /// Case 18 factory: a ChangeVerb, an optional anchor string, child nodes and an optional
        /// source. Both options may be None (null at runtime) independently of each other.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 18)]
        [DebuggerNonUserCode()]
        public static OutlineTree NewChangeSection(ChangeVerb _verb, FSharpOption<string> _anchor, FSharpList<OutlineTree> _children, FSharpOption<int> _source) {
            return new OutlineTree.ChangeSection(_verb, _anchor, _children, _source);
        }
        /// <summary>
        /// True only for ChangeSection nodes, tag 18, the highest tag in use.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsChangeSection {
            [DebuggerNonUserCode()]
            get {return this.Tag == 18;}
        }
        /// <summary>
        /// Public read of the stored tag, so callers can switch on it against the Tags constants
        /// and avoid a chain of type tests. Its values run from 0 to 18 with no gaps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode()]
        public int Tag {
            [DebuggerNonUserCode()]
            get {
                return this._tag;
            }
        }
        /// <summary>
        /// Feeds the DebuggerDisplay attribute on the base class and on each case class. It formats
        /// the node with F#'s structured %A printer, which walks into child lists, so its cost
        /// grows with the size of the subtree below the node.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerNonUserCode()]
        internal object __DebugDisplay() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OutlineTree,string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<OutlineTree, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        /// <summary>
        /// Prints the whole node, nested children included, through the F# %A printer. The layout
        /// therefore comes from that printer, not from code here, and output length and time grow
        /// with the subtree. Code that needs fixed text should not parse this result.
        /// </summary>
        public override string ToString() {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OutlineTree,string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<OutlineTree, string>, Microsoft.FSharp.Core.Unit, string, string, OutlineTree>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Named copies of the tag numbers, in the same order as the factories. The base(n) calls
        /// in the case constructors, the Is properties and these constants all encode one mapping,
        /// so changing a number means changing all three. Since these are const, other assemblies
        /// copy the values when they are built and must be rebuilt after any renumbering.
        /// </summary>
        public static class Tags {
            public const int Field = 0;
            public const int Key = 1;
            public const int Procedure = 2;
            public const int Event = 3;
            public const int EnumValue = 4;
            public const int Control = 5;
            public const int QueryColumn = 6;
            public const int FieldGroup = 7;
            public const int ReportColumn = 8;
            public const int View = 9;
            public const int Permission = 10;
            public const int TriggerEvent = 11;
            public const int GlobalVars = 12;
            public const int Section = 13;
            public const int Action = 14;
            public const int ControlGroup = 15;
            public const int FieldBlock = 16;
            public const int DataItem = 17;
            public const int ChangeSection = 18;
        }

        /// <summary>
        /// Case class for tag 0. Its constructor is internal and passes 0 to the base, so code
        /// outside this assembly gets instances only from NewField. DebuggerTypeProxy makes the
        /// debugger show FieldDebugProxy in place of the raw fields.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.FieldDebugProxy))]
        public class Field : OutlineTree {
            /// <summary>
            /// Readonly payload, set once in the constructor. It is hidden from the debugger
            /// because the proxy already shows it as Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineFieldInfo item;
            /// <summary>
            /// Passes tag 0 to the base constructor. DynamicDependency again keeps OutlineTree's
            /// members, so trimming does not break reflection-based printing of this case.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Field(OutlineFieldInfo item) : base(0) {
                this.item = item;
            }
            /// <summary>
            /// Marks this as field 0 of case 0 for F# reflection and the %A printer. These numbers
            /// must match the case's tag and the payload's position.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 1, holding one OutlineKeyInfo. The only way to reach the payload from
        /// C# is to cast to this type and read Item.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.KeyDebugProxy))]
        public class Key : OutlineTree {
            /// <summary>
            /// Readonly key payload, set once by the constructor and never changed.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineKeyInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Key(OutlineKeyInfo item) : base(1) {
                this.item = item;
            }
            /// <summary>
            /// Field 0 of case 1. The debug proxy's Item property carries the same mapping numbers,
            /// so the two stay consistent.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public OutlineKeyInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 2, holding one OutlineProcInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ProcedureDebugProxy))]
        public class Procedure : OutlineTree {
            /// <summary>
            /// Readonly procedure payload. KeyDebugProxy and the other proxies read their case's
            /// internal field in the same way, so renaming this field also means updating
            /// ProcedureDebugProxy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineProcInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Procedure(OutlineProcInfo item) : base(2) {
                this.item = item;
            }
            /// <summary>
            /// Field 0 of case 2. It is the public read of the procedure payload.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public OutlineProcInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 3, holding one OutlineEventInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.EventDebugProxy))]
        public class Event : OutlineTree {
            /// <summary>
            /// Readonly event payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineEventInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Event(OutlineEventInfo item) : base(3) {
                this.item = item;
            }
            /// <summary>
            /// Field 0 of case 3. It returns whatever was stored, null included.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode()]
            public OutlineEventInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 4, holding one OutlineEnumValueInfo in a leaf node.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.EnumValueDebugProxy))]
        public class EnumValue : OutlineTree {
            /// <summary>
            /// Readonly enum value payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineEnumValueInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal EnumValue(OutlineEnumValueInfo item) : base(4) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode()]
            public OutlineEnumValueInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 5, holding one OutlineControlInfo. A leaf node, unlike ControlGroup.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ControlDebugProxy))]
        public class Control : OutlineTree {
            /// <summary>
            /// Readonly control payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineControlInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Control(OutlineControlInfo item) : base(5) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode()]
            public OutlineControlInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 6, holding one OutlineQueryColumnInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.QueryColumnDebugProxy))]
        public class QueryColumn : OutlineTree {
            /// <summary>
            /// Readonly query column payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineQueryColumnInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal QueryColumn(OutlineQueryColumnInfo item) : base(6) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode()]
            public OutlineQueryColumnInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 7, holding one OutlineFieldGroupInfo with no children list.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.FieldGroupDebugProxy))]
        public class FieldGroup : OutlineTree {
            /// <summary>
            /// Readonly field group payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineFieldGroupInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal FieldGroup(OutlineFieldGroupInfo item) : base(7) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldGroupInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 8, holding one OutlineReportColumnInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ReportColumnDebugProxy))]
        public class ReportColumn : OutlineTree {
            /// <summary>
            /// Readonly report column payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineReportColumnInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal ReportColumn(OutlineReportColumnInfo item) : base(8) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode()]
            public OutlineReportColumnInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 9, holding one OutlineViewInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ViewDebugProxy))]
        public class View : OutlineTree {
            /// <summary>
            /// Readonly view payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineViewInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal View(OutlineViewInfo item) : base(9) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode()]
            public OutlineViewInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 10, holding one OutlinePermissionInfo.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.PermissionDebugProxy))]
        public class Permission : OutlineTree {
            /// <summary>
            /// Readonly permission payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlinePermissionInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Permission(OutlinePermissionInfo item) : base(10) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode()]
            public OutlinePermissionInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 11, holding one OutlineTriggerEventInfo. It is separate from Event at
        /// tag 3.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.TriggerEventDebugProxy))]
        public class TriggerEvent : OutlineTree {
            /// <summary>
            /// Readonly trigger event payload, set once in the constructor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineTriggerEventInfo item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal TriggerEvent(OutlineTriggerEventInfo item) : base(11) {
                this.item = item;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode()]
            public OutlineTriggerEventInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 12. Its payload is an immutable list of string pairs, not an info
        /// record.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.GlobalVarsDebugProxy))]
        public class GlobalVars : OutlineTree {
            /// <summary>
            /// Holds the caller's list as given. It cannot change afterwards, because FSharpList
            /// has no mutating members.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<Tuple<string, string>> item;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal GlobalVars(FSharpList<Tuple<string, string>> item) : base(12) {
                this.item = item;
            }
            /// <summary>
            /// Field 0 of case 12. Each element is a Tuple&lt;string, string&gt;, so C# callers
            /// read Item1 and Item2.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode()]
            public FSharpList<Tuple<string, string>> Item {
                [DebuggerNonUserCode()]
                get {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// Case class for tag 13. Together with FieldBlock it is one of the two child-bearing cases
        /// that carry no source option.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.SectionDebugProxy))]
        public class Section : OutlineTree {
            /// <summary>
            /// The section's kind, fixed at construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly SectionKind _kind;
            /// <summary>
            /// Child nodes in the order the caller gave them. An empty FSharpList is a valid
            /// section with no entries. Because the list is immutable, two nodes can share it
            /// without one changing under the other.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Section(SectionKind _kind, FSharpList<OutlineTree> _children) : base(13) {
                this._kind = _kind;
                this._children = _children;
            }
            /// <summary>
            /// The lowercase property name mirrors the F# field name. This is field 0 of case 13.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode()]
            public SectionKind kind {
                [DebuggerNonUserCode()]
                get {
                    return this._kind;
                }
            }
            /// <summary>
            /// Field 1 of case 13. Recursive walkers descend through this list.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 1)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
        }
        /// <summary>
        /// Case class for tag 14: name, shape, children and optional source, each stored once and
        /// readonly.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ActionDebugProxy))]
        public class Action : OutlineTree {
            /// <summary>
            /// Action name, stored as passed. Nothing checks it for null or empty text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ActionShape _shape;
            /// <summary>
            /// Child nodes of the action, in caller order. The list may be empty.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            /// <summary>
            /// Optional integer source. None is stored as null, so a C# reader must check for it
            /// before using Value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> _source;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal Action(string _name, ActionShape _shape, FSharpList<OutlineTree> _children, FSharpOption<int> _source) : base(14) {
                this._name = _name;
                this._shape = _shape;
                this._children = _children;
                this._source = _source;
            }
            /// <summary>
            /// Field 0 of case 14. The F# field names give the lowercase properties on this and the
            /// later case classes.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._name;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 1)]
            [DebuggerNonUserCode()]
            public ActionShape shape {
                [DebuggerNonUserCode()]
                get {
                    return this._shape;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
            /// <summary>
            /// Field 3 of case 14. It returns the option itself, which may be null for None.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._source;
                }
            }
        }
        /// <summary>
        /// Case class for tag 15. It has the same shape as Action, except that groupKind is a plain
        /// string instead of an ActionShape.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ControlGroupDebugProxy))]
        public class ControlGroup : OutlineTree {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _name;
            /// <summary>
            /// Group kind text, stored unchecked. Comparisons on it are up to the caller, because
            /// the value here is just a string.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _groupKind;
            /// <summary>
            /// Children of the group, in caller order. They may be Control nodes or any other case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> _source;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal ControlGroup(string _name, string _groupKind, FSharpList<OutlineTree> _children, FSharpOption<int> _source) : base(15) {
                this._name = _name;
                this._groupKind = _groupKind;
                this._children = _children;
                this._source = _source;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._name;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 1)]
            [DebuggerNonUserCode()]
            public string groupKind {
                [DebuggerNonUserCode()]
                get {
                    return this._groupKind;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
            /// <summary>
            /// Field 3 of case 15. None arrives as null.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._source;
                }
            }
        }
        /// <summary>
        /// Case class for tag 16: a field description together with child nodes.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.FieldBlockDebugProxy))]
        public class FieldBlock : OutlineTree {
            /// <summary>
            /// The field description this block wraps. It has the same type as the payload of the
            /// plain Field case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly OutlineFieldInfo _field;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal FieldBlock(OutlineFieldInfo _field, FSharpList<OutlineTree> _children) : base(16) {
                this._field = _field;
                this._children = _children;
            }
            /// <summary>
            /// The @ prefix only escapes the identifier. The property is named field, to match the
            /// F# field name, and C# callers read node.field.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldInfo @field {
                [DebuggerNonUserCode()]
                get {
                    return this._field;
                }
            }
            /// <summary>
            /// Field 1 of case 16. These are the nodes nested under the field.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 1)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
        }
        /// <summary>
        /// Case class for tag 17: name, optional table name, children and optional source.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.DataItemDebugProxy))]
        public class DataItem : OutlineTree {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string _name;
            /// <summary>
            /// Optional table name. None (null) and Some("") are different values and should not be
            /// confused when reading.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<string> _tableName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> _source;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal DataItem(string _name, FSharpOption<string> _tableName, FSharpList<OutlineTree> _children, FSharpOption<int> _source) : base(17) {
                this._name = _name;
                this._tableName = _tableName;
                this._children = _children;
                this._source = _source;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._name;
                }
            }
            /// <summary>
            /// Field 1 of case 17. It returns the option, not the string, so callers must unwrap
            /// it.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 1)]
            [DebuggerNonUserCode()]
            public FSharpOption<string> tableName {
                [DebuggerNonUserCode()]
                get {
                    return this._tableName;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._source;
                }
            }
        }
        /// <summary>
        /// Case class for tag 18: a ChangeVerb, an optional anchor, children and an optional
        /// source.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(OutlineTree.ChangeSectionDebugProxy))]
        public class ChangeSection : OutlineTree {
            /// <summary>
            /// The change verb, fixed at construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ChangeVerb _verb;
            /// <summary>
            /// Optional anchor text. It is null at runtime when None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<string> _anchor;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<OutlineTree> _children;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<int> _source;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            internal ChangeSection(ChangeVerb _verb, FSharpOption<string> _anchor, FSharpList<OutlineTree> _children, FSharpOption<int> _source) : base(18) {
                this._verb = _verb;
                this._anchor = _anchor;
                this._children = _children;
                this._source = _source;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 0)]
            [DebuggerNonUserCode()]
            public ChangeVerb verb {
                [DebuggerNonUserCode()]
                get {
                    return this._verb;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 1)]
            [DebuggerNonUserCode()]
            public FSharpOption<string> anchor {
                [DebuggerNonUserCode()]
                get {
                    return this._anchor;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._children;
                }
            }
            /// <summary>
            /// Field 3 of case 18, the last field of the last case.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._source;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Field node: the debugger builds the proxy with the node and shows the
        /// proxy's public properties instead of the node's raw fields. It reads the node's internal
        /// item directly rather than through the public property.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FieldDebugProxy {
            /// <summary>
            /// The node being shown. It is hidden so the debugger lists only the proxy's
            /// properties.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Field _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public FieldDebugProxy(OutlineTree.Field obj) {
                this._obj = obj;
            }
            /// <summary>
            /// Carries the same case and field numbers as Field.Item, so the debugger labels match
            /// the F# names.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Key node. It exposes the internal key payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class KeyDebugProxy {
            /// <summary>
            /// The Key node being inspected, supplied by the debugger.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Key _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public KeyDebugProxy(OutlineTree.Key obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode()]
            public OutlineKeyInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Procedure node. It exposes the procedure payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ProcedureDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Procedure _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ProcedureDebugProxy(OutlineTree.Procedure obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode()]
            public OutlineProcInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of an Event node. It exposes the event payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class EventDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Event _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public EventDebugProxy(OutlineTree.Event obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode()]
            public OutlineEventInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of an EnumValue node. It exposes the enum value payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class EnumValueDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.EnumValue _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public EnumValueDebugProxy(OutlineTree.EnumValue obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode()]
            public OutlineEnumValueInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Control node. It exposes the control payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ControlDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Control _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ControlDebugProxy(OutlineTree.Control obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode()]
            public OutlineControlInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a QueryColumn node. It exposes the query column payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class QueryColumnDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.QueryColumn _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public QueryColumnDebugProxy(OutlineTree.QueryColumn obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode()]
            public OutlineQueryColumnInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a FieldGroup node. It exposes the field group payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FieldGroupDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.FieldGroup _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public FieldGroupDebugProxy(OutlineTree.FieldGroup obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldGroupInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a ReportColumn node. It exposes the report column payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ReportColumnDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.ReportColumn _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ReportColumnDebugProxy(OutlineTree.ReportColumn obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8, 0)]
            [DebuggerNonUserCode()]
            public OutlineReportColumnInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a View node. It exposes the view payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ViewDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.View _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ViewDebugProxy(OutlineTree.View obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9, 0)]
            [DebuggerNonUserCode()]
            public OutlineViewInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Permission node. It exposes the permission payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class PermissionDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Permission _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public PermissionDebugProxy(OutlineTree.Permission obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 10, 0)]
            [DebuggerNonUserCode()]
            public OutlinePermissionInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a TriggerEvent node. It exposes the trigger event payload as Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class TriggerEventDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.TriggerEvent _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public TriggerEventDebugProxy(OutlineTree.TriggerEvent obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 11, 0)]
            [DebuggerNonUserCode()]
            public OutlineTriggerEventInfo Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a GlobalVars node. It shows the list of string pairs, which the
        /// debugger can expand element by element.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class GlobalVarsDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.GlobalVars _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public GlobalVarsDebugProxy(OutlineTree.GlobalVars obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 12, 0)]
            [DebuggerNonUserCode()]
            public FSharpList<Tuple<string, string>> Item {
                [DebuggerNonUserCode()]
                get {
                    return this._obj.item;
                }
            }
        }
        /// <summary>
        /// Debugger view of a Section node. It shows kind and children, so a tree can be expanded
        /// in the debugger one level at a time.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class SectionDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Section _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public SectionDebugProxy(OutlineTree.Section obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 0)]
            [DebuggerNonUserCode()]
            public SectionKind kind {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._kind;
                }
            }
            /// <summary>
            /// Returns the section's children. Each child is an OutlineTree, shown through its own
            /// case's proxy.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 13, 1)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
        }
        /// <summary>
        /// Debugger view of an Action node. It mirrors the four fields, reading the internal fields
        /// directly.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ActionDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.Action _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ActionDebugProxy(OutlineTree.Action obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._name;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 1)]
            [DebuggerNonUserCode()]
            public ActionShape shape {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._shape;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 14, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    // Shows the raw option, so a missing source appears as null in the debugger.
                    return this._obj._source;
                }
            }
        }
        /// <summary>
        /// Debugger view of a ControlGroup node. It mirrors name, groupKind, children and source.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ControlGroupDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.ControlGroup _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ControlGroupDebugProxy(OutlineTree.ControlGroup obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._name;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 1)]
            [DebuggerNonUserCode()]
            public string groupKind {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._groupKind;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 15, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._source;
                }
            }
        }
        /// <summary>
        /// Debugger view of a FieldBlock node. It mirrors the wrapped field description and its
        /// children.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class FieldBlockDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.FieldBlock _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public FieldBlockDebugProxy(OutlineTree.FieldBlock obj) {
                this._obj = obj;
            }
            /// <summary>
            /// Escaped with @ in the same way as FieldBlock.field, so the debugger shows the label
            /// field.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 0)]
            [DebuggerNonUserCode()]
            public OutlineFieldInfo @field {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._field;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 16, 1)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
        }
        /// <summary>
        /// Debugger view of a DataItem node. It mirrors name, the optional table name, children and
        /// source.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class DataItemDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.DataItem _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public DataItemDebugProxy(OutlineTree.DataItem obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 0)]
            [DebuggerNonUserCode()]
            public string name {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._name;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 1)]
            [DebuggerNonUserCode()]
            public FSharpOption<string> tableName {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._tableName;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 17, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._source;
                }
            }
        }
        /// <summary>
        /// Debugger view of a ChangeSection node. It mirrors verb, anchor, children and source.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class ChangeSectionDebugProxy {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal OutlineTree.ChangeSection _obj;
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineTree))]
            [DebuggerNonUserCode()]
            public ChangeSectionDebugProxy(OutlineTree.ChangeSection obj) {
                this._obj = obj;
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 0)]
            [DebuggerNonUserCode()]
            public ChangeVerb verb {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._verb;
                }
            }
            /// <summary>
            /// Shows the anchor option as stored, so None appears as null.
            /// </summary>
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 1)]
            [DebuggerNonUserCode()]
            public FSharpOption<string> anchor {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._anchor;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 2)]
            [DebuggerNonUserCode()]
            public FSharpList<OutlineTree> children {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._children;
                }
            }
            [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 18, 3)]
            [DebuggerNonUserCode()]
            public FSharpOption<int> source {
                [DebuggerNonUserCode()]
                get {
                    return this._obj._source;
                }
            }
        }
    }
}
