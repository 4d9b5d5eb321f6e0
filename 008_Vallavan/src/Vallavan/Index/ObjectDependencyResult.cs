/*
 * Models a dependency result as a tagged union of five cases. Callers build values through the
 * static New* factories. Each factory constructs a nested subclass whose constructor passes a
 * fixed integer tag to the base, and the Is* properties and Tag read that tag back, so callers can
 * branch on the case without type tests. Each case keeps its payload in readonly fields exposed
 * through getters, so an instance does not change after construction. In the debugger, each case
 * shows a DebuggerDisplay string and a matching internal view class that surfaces its payload.
 */
namespace Vallavan.Index;

using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System;
using System.Diagnostics;

[Serializable]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ObjectDependencyResult
{
    /// <summary>
    /// Set once by the base constructor. The values 0 to 4 map in order to Dependency,
    /// TableRelation, PotentialEnumReference, ObjectsUsingPageRun0 and DotNetType, and each Is*
    /// property compares against one of them, so a new case needs a number no other case uses.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Being internal, this constructor keeps types outside this assembly from deriving new cases,
    /// so the five tags stay the full set seen by outside callers.
    /// </summary>
    [DebuggerNonUserCode]
    internal ObjectDependencyResult(int tag)
    {
        this._tag = tag;
    }

    /// <summary>
    /// Returns the base type, so callers see a general result and test IsDependency or Tag before
    /// casting; _field may be ValueNone when no field name applies.
    /// </summary>
    public static ObjectDependencyResult NewDependency(ObjectGraphDependency item1, FSharpValueOption<string> _field) => new Dependency(item1, _field);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDependency => this._tag == 0;

    public static ObjectDependencyResult NewTableRelation(QualifiedName _tableOrField) => new TableRelation(_tableOrField);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTableRelation => this._tag == 1;

    public static ObjectDependencyResult NewPotentialEnumReference(string item) => new PotentialEnumReference(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPotentialEnumReference => this._tag == 2;

    public static ObjectDependencyResult NewObjectsUsingPageRun0(ObjectReference item) => new ObjectsUsingPageRun0(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsObjectsUsingPageRun0 => this._tag == 3;

    public static ObjectDependencyResult NewDotNetType(QualifiedName _alias, ObjectDependencyKind _kind) => new DotNetType(_alias, _kind);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetType => this._tag == 4;

    /// <summary>
    /// Exposes the raw number for switching; for example, NewTableRelation(name).Tag is 1 and
    /// NewDotNetType(alias, kind).Tag is 4.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this._tag;

    /// <summary>
    /// Builds an F# format from "%+0.8A" and applies it to this instance to get structured text of
    /// the case and its payload; DebuggerDisplay calls it with nq so the text shows without
    /// surrounding quotes.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() =>
        ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<ObjectDependencyResult, string>, Unit, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"ObjectDependencyResult.{this.GetType().Name}";

    /// <summary>
    /// Case with tag 0, pairing an object graph dependency with an optional field name.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(DependencyDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Dependency : ObjectDependencyResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectGraphDependency item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpValueOption<string> _field;

        [DebuggerNonUserCode]
        internal Dependency(
            ObjectGraphDependency item1,
            FSharpValueOption<string> _field
        ) : base(0)
        {
            this.item1 = item1;
            this._field = _field;
        }

        [DebuggerNonUserCode]
        public ObjectGraphDependency Item1 => this.item1;

        /// <summary>
        /// The @ prefix lets the keyword-like name be used as an identifier, so the public property
        /// is named field.
        /// </summary>
        [DebuggerNonUserCode]
        public FSharpValueOption<string> @field => this._field;
    }

    /// <summary>
    /// Case with tag 1, holding one qualified name for a table or a field.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(TableRelationDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class TableRelation : ObjectDependencyResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QualifiedName _tableOrField;

        [DebuggerNonUserCode]
        internal TableRelation(
            QualifiedName _tableOrField
        ) : base(1)
        {
            this._tableOrField = _tableOrField;
        }

        [DebuggerNonUserCode]
        public QualifiedName tableOrField => this._tableOrField;
    }

    /// <summary>
    /// Case with tag 2, holding a plain string name rather than a resolved reference.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(PotentialEnumReferenceDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PotentialEnumReference : ObjectDependencyResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [DebuggerNonUserCode]
        internal PotentialEnumReference(
            string item
        ) : base(2)
        {
            this.item = item;
        }

        [DebuggerNonUserCode]
        public string Item => this.item;
    }

    /// <summary>
    /// Case with tag 3, holding an object reference; its debugger view class is
    /// ObjectsUsingPageDebugView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(ObjectsUsingPageDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ObjectsUsingPageRun0 : ObjectDependencyResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectReference item;

        [DebuggerNonUserCode]
        internal ObjectsUsingPageRun0(
            ObjectReference item
        ) : base(3)
        {
            this.item = item;
        }

        [DebuggerNonUserCode]
        public ObjectReference Item => this.item;
    }

    /// <summary>
    /// Case with tag 4, pairing a qualified alias name with a dependency kind.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(DotNetTypeDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DotNetType : ObjectDependencyResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly QualifiedName _alias;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ObjectDependencyKind _kind;

        [DebuggerNonUserCode]
        internal DotNetType(
            QualifiedName _alias,
            ObjectDependencyKind _kind
        ) : base(4)
        {
            this._alias = _alias;
            this._kind = _kind;
        }

        [DebuggerNonUserCode]
        public QualifiedName alias => this._alias;

        [DebuggerNonUserCode]
        public ObjectDependencyKind kind => this._kind;
    }

    /// <summary>
    /// The debugger builds this proxy from a Dependency instance and lists the proxy's public
    /// properties in place of the object's own members; it reads the internal fields directly,
    /// since the nested class can reach them.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class DependencyDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectDependencyResult.Dependency _obj;

        [DebuggerNonUserCode]
        public DependencyDebugView(ObjectDependencyResult.Dependency obj)
        {
            this._obj = obj;
        }

        [DebuggerNonUserCode]
        public ObjectGraphDependency Item1 => this._obj.item1;

        [DebuggerNonUserCode]
        public FSharpValueOption<string> @field => this._obj._field;
    }

    /// <summary>
    /// Debugger proxy for TableRelation; it shows the single qualified name under tableOrField.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class TableRelationDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectDependencyResult.TableRelation _obj;

        [DebuggerNonUserCode]
        public TableRelationDebugView(ObjectDependencyResult.TableRelation obj)
        {
            this._obj = obj;
        }

        [DebuggerNonUserCode]
        public QualifiedName tableOrField => this._obj._tableOrField;
    }

    /// <summary>
    /// Debugger proxy for PotentialEnumReference; it shows the stored string under Item.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class PotentialEnumReferenceDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectDependencyResult.PotentialEnumReference _obj;

        [DebuggerNonUserCode]
        public PotentialEnumReferenceDebugView(ObjectDependencyResult.PotentialEnumReference obj)
        {
            this._obj = obj;
        }

        [DebuggerNonUserCode]
        public string Item => this._obj.item;
    }

    /// <summary>
    /// Debugger proxy for the ObjectsUsingPageRun0 case, bound to it through the DebuggerTypeProxy
    /// attribute on that class.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ObjectsUsingPageDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectDependencyResult.ObjectsUsingPageRun0 _obj;

        [DebuggerNonUserCode]
        public ObjectsUsingPageDebugView(ObjectDependencyResult.ObjectsUsingPageRun0 obj)
        {
            this._obj = obj;
        }

        [DebuggerNonUserCode]
        public ObjectReference Item => this._obj.item;
    }

    /// <summary>
    /// Debugger proxy for DotNetType; it shows both the alias and the kind, in the same order as
    /// the constructor takes them.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class DotNetTypeDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ObjectDependencyResult.DotNetType _obj;

        [DebuggerNonUserCode]
        public DotNetTypeDebugView(ObjectDependencyResult.DotNetType obj)
        {
            this._obj = obj;
        }

        [DebuggerNonUserCode]
        public QualifiedName alias => this._obj._alias;

        [DebuggerNonUserCode]
        public ObjectDependencyKind kind => this._obj._kind;
    }
}
