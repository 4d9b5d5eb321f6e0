/*
 * Provides Serilog extensions for rendering objects as a text table and for logging an exception
 * with its full text. WriteTable checks the level first, so no table is built when that level is
 * off. ErrorSafely appends the exception text as a named property after the caller's template. If
 * that throws, it falls back to three plain Error calls.
 */
namespace Vallavan.Basis;


using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Tababular;

[global::Microsoft.FSharp.Core.AutoOpen()]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class Typex_ILogger {
	public static string FormatTable(IEnumerable<object> items, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<int> maxWidth) {
		// A None maxWidth arrives as null and falls back to a table width of 180.
		var width = maxWidth == null ? 180 : maxWidth.Value;
		var hints = new Hints();
		hints.MaxTableWidth = width;
		var table = new TableFormatter(hints);
		return table.FormatObjects(items);
	}
	
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 3 })]
	public static void WriteTable(ILogger @this, IEnumerable<object> items, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<int> maxWidth, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<LogEventLevel> level) {
		var effectiveLevel = level == null ? LogEventLevel.Information : level.Value;
		if (@this.IsEnabled(effectiveLevel)) {
			var table = Typex_ILogger.FormatTable(items, maxWidth);
			// The leading newline starts the table on a line of its own.
			@this.Write(effectiveLevel, (Environment.NewLine + table));
		} else {
			return;
		}
	}
	
	#nullable disable
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 3 })]
	public static void ErrorSafely(ILogger @this, Exception ex, string messageTemplate, params object[] parameters) {
		try {
			// With no parameters, the message is logged followed by the exception text.
			if (parameters == null || (parameters.Length == 0)) {
				// In this path the exception text goes in unindented, as the only argument for the
				// appended placeholder.
				@this.Error(messageTemplate + Environment.NewLine + "{SafeError_ExceptionToString}", ex.ToString());
			} else {
				var builder = Cysharp.Text.ZString.CreateUtf8StringBuilder();
				// One extra slot holds the indented exception text, matching the placeholder
				// appended after the caller's template. Rented arrays can be longer than
				// requested, so only the filled slots are passed on.
				var args = System.Buffers.ArrayPool<object>.Shared.Rent(parameters.Length+1);
				try {
					MemoryExtensions.CopyTo(parameters, args);
					var error = ex.ToString();
					{
						var indented = Cysharp.Text.ZString.CreateUtf8StringBuilder();
						try {
							var lines = MemoryExtensions.EnumerateLines(error.AsSpan());
							while (lines.MoveNext()) {
								// Each line, including the last, gets two leading spaces and a
								// line ending.
								indented.Append("  ");
								indented.AppendLine(lines.Current);
							}
							args[parameters.Length] = indented.ToString();
						} finally {
							indented.Dispose();
						}
					}
					
					builder.Append(messageTemplate);
					builder.Append(Environment.NewLine);
					builder.Append("{SafeError_ExceptionToString}");
					// With parameters ["a"] and the template "Failed {Name}", this logs "Failed
					// {Name}", a newline and "{SafeError_ExceptionToString}", with the arguments
					// ["a", indented text]. The range copies those slots into a new array before
					// the rented one is returned.
					@this.Error(builder.ToString(), args[..(parameters.Length + 1)]);
				} finally {
					System.Buffers.ArrayPool<object>.Shared.Return(args, false);
					builder.Dispose();
				}
			}
		} catch (Exception loggingError) {
			// The fallback logs the exception through Serilog's own overload, then its stack
			// trace, then the error raised while formatting.
			@this.Error(ex, messageTemplate, parameters);
			@this.Error(ex.StackTrace);
			@this.Error(loggingError, "Internal logging error");
		}
	}
}
