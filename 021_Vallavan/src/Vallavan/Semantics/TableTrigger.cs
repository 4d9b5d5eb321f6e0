/*
 * Represents the four table trigger kinds (insert, modify, delete, rename) as a fixed set of
 * shared instances, each identified by an integer tag from 0 to 3. That tag drives equality,
 * ordering, hashing and the case name. Callers map a trigger name such as "OnModify", or a record
 * function name such as "ModifyAll", to a case through the TryOf methods, both case-insensitively,
 * and get None (null) for anything unknown. Once a case is known, CorrespondsToFunctionName checks
 * a call against it, and RunTriggerArg picks which call argument, if any, serves as the trigger
 * argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using Vallavan.Syntax;

namespace Vallavan.Semantics
{
[CompilationMapping(SourceConstructFlags.SumType)]
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class TableTrigger : IEquatable<TableTrigger>, IStructuralEquatable, IComparable<TableTrigger>, IComparable, IStructuralComparable
{
	/// <summary>
	/// The case number: 0 is OnInsert, 1 OnModify, 2 OnDelete and 3 OnRename. It is the only
	/// instance state, so every comparison, hash and name is derived from it.
	/// </summary>
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal readonly int _tag;

	/// <summary>
	/// There is one shared instance per case, and the public static getters return these, so
	/// getting the same case twice yields the same object.
	/// </summary>
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly TableTrigger _unique_OnInsert = new TableTrigger(0);

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly TableTrigger _unique_OnModify = new TableTrigger(1);

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly TableTrigger _unique_OnDelete = new TableTrigger(2);

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static readonly TableTrigger _unique_OnRename = new TableTrigger(3);

	/// <summary>
	/// Stores the tag as given. The shared instances above are built with tags 0 to 3.
	/// </summary>
	[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TableTrigger))]
	[DebuggerNonUserCode]
	internal TableTrigger(int _tag)
	{
		this._tag = _tag;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static TableTrigger OnInsert
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_OnInsert;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsOnInsert
	{
		[DebuggerNonUserCode]
		get
		{
			return this.Tag == 0;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static TableTrigger OnModify
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_OnModify;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsOnModify
	{
		[DebuggerNonUserCode]
		get
		{
			return this.Tag == 1;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static TableTrigger OnDelete
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_OnDelete;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsOnDelete
	{
		[DebuggerNonUserCode]
		get
		{
			return this.Tag == 2;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public static TableTrigger OnRename
	{
		[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
		[DebuggerNonUserCode]
		get
		{
			return _unique_OnRename;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public bool IsOnRename
	{
		[DebuggerNonUserCode]
		get
		{
			return this.Tag == 3;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[DebuggerNonUserCode]
	public int Tag
	{
		[DebuggerNonUserCode]
		get
		{
			return this._tag;
		}
	}

	[DebuggerNonUserCode]
	internal object __DebugDisplay()
	{
		// The debugger display uses F# structured formatting, so it shows the case name rather
		// than the type name.
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableTrigger, string>>(
			new PrintfFormat<FSharpFunc<TableTrigger, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
	}

	public override string ToString()
	{
		// Formats with %A, which prints the case name, for example "OnDelete".
		return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableTrigger, string>>(
			new PrintfFormat<FSharpFunc<TableTrigger, string>, Unit, string, string, TableTrigger>("%+A")).Invoke(this);
	}

	public int CompareTo(TableTrigger obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int thisTag = this._tag;
				int thatTag = obj._tag;

				// If the tags are equal, the objects are equal
				if (thisTag == thatTag)
				{
					return 0;
				}

				// Returns the tag difference, so cases sort in tag order. For example, OnDelete
				// (2) compared with OnInsert (0) gives 2. Tags are 0 to 3, so the subtraction
				// cannot overflow.
				return thisTag - thatTag;
			}
			else
			{
				// A non-null value sorts after null.
				return 1;
			}
		}
		else if (obj != null)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}

	public int CompareTo(object obj)
	{
		// The cast throws InvalidCastException when obj is not a TableTrigger. A null obj passes
		// the cast and sorts before this instance.
		return this.CompareTo((TableTrigger)obj);
	}

	public int CompareTo(object obj, IComparer comp)
	{
		// Orders the same way as CompareTo(TableTrigger): null sorts first, otherwise by tag
		// difference. The cast throws when obj has another type.
		TableTrigger other = (TableTrigger)obj;
		
		if (this != null)
		{
			if ((TableTrigger)obj != null)
			{
				int thisTag = this._tag;
				int thatTag = other._tag;

				// If the tags are equal, the objects are equal
				if (thisTag == thatTag)
				{
					return 0;
				}

				return thisTag - thatTag;
			}
			else
			{
				return 1;
			}
		}
		else if ((TableTrigger)obj != null)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}

	public int GetHashCode(IEqualityComparer comp)
	{
		if (this != null)
		{
			// The hash is the tag itself, so equal cases hash equally and the four cases get 0 to
			// 3.
			int h = this._tag;
			return h;
		}
		else
		{
			return 0;
		}
	}

	public sealed override int GetHashCode()
	{
		// Goes through the F# generic equality comparer and yields the same tag value.
		return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	public bool Equals(TableTrigger obj, IEqualityComparer comp)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int thisTag = this._tag;
				int thatTag = obj._tag;

				// If the tags are equal, the objects are equal
				return thisTag == thatTag;
			}
			else
			{
				return false;
			}
		}
		else
		{
			// Two nulls count as equal.
			return obj == null;
		}
	}

	public bool Equals(object obj, IEqualityComparer comp)
	{
		TableTrigger that = this;

		// A null obj, or an object of any other type, gives false.
		if (obj is TableTrigger temp0000)
		{
			return that.Equals(temp0000, comp);
		}

		return false;
	}

	public string Name
	{
		get
		{
			// Any tag other than 1, 2 or 3 falls to "OnInsert", and that includes tag 0.
			return (this.Tag) switch
			{
				3 => "OnRename",
				1 => "OnModify",
				2 => "OnDelete",
				_ => "OnInsert",
			};
		}
	}

	public bool CorrespondsToFunctionName(string functionName)
	{
		// Modify and Delete also accept their "All" forms, compared case-insensitively. For
		// example, OnDelete.CorrespondsToFunctionName("deleteall") is true. This is the inverse of
		// TryOfFunctionName.
		return (this.Tag) switch
		{
			3 => string.Equals("Rename", functionName, StringComparison.OrdinalIgnoreCase),
			1 => string.Equals("Modify", functionName, StringComparison.OrdinalIgnoreCase) || string.Equals("ModifyAll", functionName, StringComparison.OrdinalIgnoreCase),
			2 => string.Equals("Delete", functionName, StringComparison.OrdinalIgnoreCase) || string.Equals("DeleteAll", functionName, StringComparison.OrdinalIgnoreCase),
			_ => string.Equals("Insert", functionName, StringComparison.OrdinalIgnoreCase),
		};
	}

	public FSharpOption<Expression> RunTriggerArg(string sf, IEnumerable<Expression> args)
	{
		// The choice depends only on sf, not on this instance's case. With ModifyAll and arguments
		// (a, b, c), it skips two and returns Some c. With fewer than three arguments, it returns
		// None.
		if (string.Equals("MODIFYALL", sf, StringComparison.OrdinalIgnoreCase))
		{
			return SeqModule.TryHead(Enumerable.Skip(args, 2));
		}
		else if (string.Equals("RENAME", sf, StringComparison.OrdinalIgnoreCase))
		{
			// Null is F#'s None here, so a Rename call yields no trigger argument.
			return null;
		}
		else
		{
			// For every other function, this is the first argument, or None when args is empty.
			return SeqModule.TryHead(args);
		}
	}

	public static FSharpOption<TableTrigger> TryOfName(string name)
	{
		// The match ignores case, so "oninsert" gives OnInsert. These names are the same strings
		// that Name returns.
		if (string.Equals("OnInsert", name, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnInsert);
		}
		else if (string.Equals("OnModify", name, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnModify);
		}
		else if (string.Equals("OnDelete", name, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnDelete);
		}
		else if (string.Equals("OnRename", name, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnRename);
		}
		else
		{
			// Returns None for any unrecognised name, including null.
			return null;
		}
	}

	public static TableTrigger OfName(string name)
	{
		FSharpOption<TableTrigger> opt = TableTrigger.TryOfName(name);

		if (opt != null)
		{
			return opt.Value;
		}

		// When the name is unknown, this raises an exception whose message includes the given name
		// in quotes. It never returns a value in that case.
		return PrintfModule.PrintFormatToStringThenFail<TableTrigger, TableTrigger>(
			new PrintfFormat<TableTrigger, Unit, string, TableTrigger, string>("Invalid name of table trigger: '%s%P()'", new object[] { name }, null));
	}

	public static FSharpOption<TableTrigger> TryOfFunctionName(string functionName)
	{
		// The upper-case literals make no difference because of OrdinalIgnoreCase. ModifyAll maps
		// to OnModify and DeleteAll maps to OnDelete, mirroring CorrespondsToFunctionName.
		if (string.Equals("INSERT", functionName, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnInsert);
		}
		else if (string.Equals("RENAME", functionName, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnRename);
		}
		else if (string.Equals("MODIFY", functionName, StringComparison.OrdinalIgnoreCase) || string.Equals("MODIFYALL", functionName, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnModify);
		}
		else if (string.Equals("DELETE", functionName, StringComparison.OrdinalIgnoreCase) || string.Equals("DELETEALL", functionName, StringComparison.OrdinalIgnoreCase))
		{
			return FSharpOption<TableTrigger>.Some(TableTrigger.OnDelete);
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Two cases are equal exactly when their tags match. A null obj is unequal to a non-null
	/// instance.
	/// </summary>
	public bool Equals(TableTrigger obj)
	{
		if (this != null)
		{
			if (obj != null)
			{
				int thisTag = this._tag;
				int thatTag = obj._tag;

				// If the tags are equal, the objects are equal
				return thisTag == thatTag;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return obj == null;
		}
	}

	public sealed override bool Equals(object obj)
	{
		// Any non-TableTrigger object, or null, gives false. Otherwise this defers to the tag
		// comparison in Equals(TableTrigger).
		if (obj is TableTrigger temp0000)
		{
			return this.Equals(temp0000);
		}

		return false;
	}
}
}
