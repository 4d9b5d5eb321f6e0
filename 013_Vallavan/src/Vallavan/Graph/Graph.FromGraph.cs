/*
 * Converts between the TableManipulation enum and the table and table-extension trigger types. It
 * also exposes the list of all manipulations and the Insert/Modify/Delete subset.
 * Trigger-to-manipulation conversions never fail, because anything they do not match falls back to
 * Rename. Manipulation-to-trigger conversions fail with an F# formatted exception for any
 * manipulation they do not list.
 */
#nullable enable

using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Graph
{
	[CompilationMapping(SourceConstructFlags.Module)]
	public static class TableManipulationModule
	{
		/// <summary>
		/// Contains the five members, Insert, Modify, Delete, Rename and Truncate, in that order.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Value)]
		public static FSharpList<TableManipulation> all
		{
			get
			{
				// Enum.GetValues returns the members in ascending order of their underlying
				// values, and each get builds a new F# list.
				return ListModule.OfArray(Enum.GetValues<TableManipulation>());
			}
		}
		[CompilationMapping(SourceConstructFlags.Value)]
		public static FSharpList<TableManipulation> createUpdateDelete
		{
			get
			{
				// Built anew on each access; the order is Insert, Modify, Delete.
				return ListModule.OfArray(new[] { TableManipulation.Insert, TableManipulation.Modify, TableManipulation.Delete });
			}
		}
		/// <summary>
		/// Convert TableManipulation to TableTrigger
		/// </summary>
		public static Vallavan.Semantics.TableTrigger toTableTrigger(TableManipulation manipulation)
		{
			// Only Insert, Modify, Delete and Rename have a trigger; any other value reaches the
			// default branch.
			switch (manipulation)
			{
				case TableManipulation.Insert:
					return Vallavan.Semantics.TableTrigger.OnInsert;
				case TableManipulation.Modify:
					return Vallavan.Semantics.TableTrigger.OnModify;
				case TableManipulation.Delete:
					return Vallavan.Semantics.TableTrigger.OnDelete;
				case TableManipulation.Rename:
					return Vallavan.Semantics.TableTrigger.OnRename;
				default:
					// Formats the value with %A into the message and throws, so no trigger is
					// returned for that value.
					return PrintfModule.PrintFormatToStringThenFail<Vallavan.Semantics.TableTrigger, Vallavan.Semantics.TableTrigger>(new PrintfFormat<Vallavan.Semantics.TableTrigger, Microsoft.FSharp.Core.Unit, string, Vallavan.Semantics.TableTrigger, TableManipulation>("Unexpected discriminator: %A%P()", new object[]{manipulation}, new Type[]{typeof(TableManipulation)}));
			}
		}
		/// <summary>
		/// Convert TableTrigger to TableManipulation.
		/// </summary>
		public static TableManipulation ofTableTrigger(Vallavan.Semantics.TableTrigger trigger)
		{
			// The checks run in order, so any trigger that is not insert, modify or delete becomes
			// Rename.
			if (trigger.IsOnInsert)
			{
				return TableManipulation.Insert;
			}
			else
			{
				if (trigger.IsOnModify)
				{
					return TableManipulation.Modify;
				}
				else
				{
					if (trigger.IsOnDelete)
					{
						return TableManipulation.Delete;
					}
					else
					{
						return TableManipulation.Rename;
					}
				}
			}
		}
		/// <summary>
		/// Convert TableExtensionTrigger to TableManipulation.
		/// </summary>
		public static TableManipulation ofTableExtensionTrigger(Vallavan.Semantics.TableExtensionTrigger trigger)
		{
			// Before and after triggers map to the same manipulation, so the timing is lost; an
			// after-rename trigger, or any case not tested, ends at the final Rename branch.
			if (trigger.IsOnBeforeInsert)
			{
				return TableManipulation.Insert;
			}
			else
			{
				if (trigger.IsOnAfterInsert)
				{
					return TableManipulation.Insert;
				}
				else
				{
					if (trigger.IsOnBeforeModify)
					{
						return TableManipulation.Modify;
					}
					else
					{
						if (trigger.IsOnAfterModify)
						{
							return TableManipulation.Modify;
						}
						else
						{
							if (trigger.IsOnBeforeDelete)
							{
								return TableManipulation.Delete;
							}
							else
							{
								if (trigger.IsOnAfterDelete)
								{
									return TableManipulation.Delete;
								}
								else
								{
									if (trigger.IsOnBeforeRename)
									{
										return TableManipulation.Rename;
									}
									else
									{
										return TableManipulation.Rename;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Insert, Modify, Delete and Rename each have before and after forms: IsAfter picks the
		/// after form and any other timing picks the before form, for example Delete with an after
		/// timing gives OnAfterDelete.
		/// </summary>
		public static Vallavan.Semantics.TableExtensionTrigger toTableExtensionTrigger(TableManipulation manipulation, TableTriggerTiming timing)
		{
			switch (manipulation)
			{
				case TableManipulation.Insert:
					if (timing.IsAfter)
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnAfterInsert;
					}
					else
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnBeforeInsert;
					}
				case TableManipulation.Modify:
					if (timing.IsAfter)
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnAfterModify;
					}
					else
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnBeforeModify;
					}
				case TableManipulation.Delete:
					if (timing.IsAfter)
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnAfterDelete;
					}
					else
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnBeforeDelete;
					}
				case TableManipulation.Rename:
					if (timing.IsAfter)
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnAfterRename;
					}
					else
					{
						return Vallavan.Semantics.TableExtensionTrigger.OnBeforeRename;
					}
				// Any manipulation not listed above throws rather than returning a trigger.
				default:
					return PrintfModule.PrintFormatToStringThenFail<Vallavan.Semantics.TableExtensionTrigger, Vallavan.Semantics.TableExtensionTrigger>(new PrintfFormat<Vallavan.Semantics.TableExtensionTrigger, Microsoft.FSharp.Core.Unit, string, Vallavan.Semantics.TableExtensionTrigger, TableManipulation>("Unexpected discriminator: %A%P()", new object[]{manipulation}, new Type[]{typeof(TableManipulation)}));
			}
		}
	}
}
