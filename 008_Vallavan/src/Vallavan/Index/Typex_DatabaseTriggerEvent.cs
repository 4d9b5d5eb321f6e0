/*
 * Converts DatabaseTriggerEvent values to names and back. ToBaseName is the central mapping;
 * ToEventName, DispatchName and BaseName build on it by adding suffixes. TryParseEvent and
 * TryParseOtherEvent read the full event names back case-insensitively, and ParseEvent turns a
 * miss into an exception.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

[global::Microsoft.FSharp.Core.AutoOpen]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Typex_DatabaseTriggerEvent
{
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static string ToEventName(DatabaseTriggerEvent self)
	{
		// For example, OnAfterInsertEvent gives "OnAfterInsert" + "Event" = "OnAfterInsertEvent",
		// which is the same text TryParseEvent accepts.
		return ToBaseName(self) + "Event";
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static string ToBaseName(DatabaseTriggerEvent self)
	{
		// Each of the ten cases drops the Event suffix; a value outside these cases throws
		// MatchFailureException.
		return self switch
		{
			DatabaseTriggerEvent.OnBeforeInsertEvent => "OnBeforeInsert", 
			DatabaseTriggerEvent.OnBeforeModifyEvent => "OnBeforeModify", 
			DatabaseTriggerEvent.OnBeforeDeleteEvent => "OnBeforeDelete", 
			DatabaseTriggerEvent.OnBeforeRenameEvent => "OnBeforeRename", 
			DatabaseTriggerEvent.OnBeforeValidateEvent => "OnBeforeValidate", 
			DatabaseTriggerEvent.OnAfterInsertEvent => "OnAfterInsert", 
			DatabaseTriggerEvent.OnAfterModifyEvent => "OnAfterModify", 
			DatabaseTriggerEvent.OnAfterDeleteEvent => "OnAfterDelete", 
			DatabaseTriggerEvent.OnAfterRenameEvent => "OnAfterRename", 
			DatabaseTriggerEvent.OnAfterValidateEvent => "OnAfterValidate", 
			_ => throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Index\\DatabaseTriggerEvent.fs", 25, 18), 
		};
	}

	public static FSharpValueOption<DatabaseTriggerEvent> TryParseEvent(string name)
	{
		// Matching is ordinal and ignores case, so "onbeforeinsertevent" matches. A null name
		// equals none of the strings and yields ValueNone.
		bool flag = string.Equals("OnBeforeInsertEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeInsertEvent);
		}
		// The other nine names are checked in TryParseOtherEvent; null is passed as the F# unit
		// argument.
		return TryParseOtherEvent(name, null);
	}

	public static DatabaseTriggerEvent ParseEvent(string name)
	{
		FSharpValueOption<DatabaseTriggerEvent> val = TryParseEvent(name);
		// A non-zero tag is ValueSome.
		if (val.Tag != 0)
		{
			return val.Value;
		}
		// Formats the message with the name and throws, so a caller gets an exception rather than
		// ValueNone.
		return PrintfModule.PrintFormatToStringThenFail<DatabaseTriggerEvent, DatabaseTriggerEvent>((PrintfFormat<DatabaseTriggerEvent, Unit, string, DatabaseTriggerEvent>)new PrintfFormat<DatabaseTriggerEvent, Unit, string, DatabaseTriggerEvent, string>("No such database trigger event: %s%P()", new object[1] { name }, (Type[])null));
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static bool IsValidateEvent(DatabaseTriggerEvent self)
	{
		// Only the two validate events return true.
		return self switch
		{
			DatabaseTriggerEvent.OnBeforeValidateEvent => true, 
			DatabaseTriggerEvent.OnAfterValidateEvent => true, 
			_ => false, 
		};
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static string DispatchName(DatabaseTriggerEvent self)
	{
		// Validate events get a different suffix. OnAfterValidateEvent gives
		// "OnAfterValidateDatabaseEventDispatch", while OnBeforeInsertEvent gives
		// "OnBeforeInsertEventDispatch".
		if (!IsValidateEvent(self))
		{
			return ToBaseName(self) + "EventDispatch";
		}
		return ToBaseName(self) + "DatabaseEventDispatch";
	}

	/// <summary>
	/// Needs the full name including the Event suffix: "OnAfterDelete" alone matches nothing and
	/// returns ValueNone.
	/// </summary>
	internal static FSharpValueOption<DatabaseTriggerEvent> TryParseOtherEvent(string name, Unit unitVar)
	{
		bool flag = string.Equals("OnBeforeModifyEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeModifyEvent);
		}
		bool flag2 = string.Equals("OnBeforeDeleteEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag2)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeDeleteEvent);
		}
		bool flag3 = string.Equals("OnBeforeRenameEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag3)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeRenameEvent);
		}
		bool flag4 = string.Equals("OnBeforeValidateEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag4)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeValidateEvent);
		}
		bool flag5 = string.Equals("OnAfterInsertEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag5)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterInsertEvent);
		}
		bool flag6 = string.Equals("OnAfterModifyEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag6)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterModifyEvent);
		}
		bool flag7 = string.Equals("OnAfterDeleteEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag7)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterDeleteEvent);
		}
		bool flag8 = string.Equals("OnAfterRenameEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag8)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterRenameEvent);
		}
		bool flag9 = string.Equals("OnAfterValidateEvent", name, global::System.StringComparison.OrdinalIgnoreCase);
		if (flag9)
		{
			return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterValidateEvent);
		}
		// No name matched, in any casing.
		return FSharpValueOption<DatabaseTriggerEvent>.ValueNone;
	}

	/// <summary>The trigger's base name, e.g. "OnAfterInsert" (outline member keys append "Event").</summary>
	public static string BaseName(DatabaseTriggerEvent self) => ToBaseName(self);

	/// <summary>True for the field-level validate events, which the outline lists under their field.</summary>
	public static bool IsFieldValidateEvent(DatabaseTriggerEvent self) => IsValidateEvent(self);
}
