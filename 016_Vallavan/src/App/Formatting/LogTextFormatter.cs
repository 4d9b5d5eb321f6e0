/*
 * Renders log instructions as text with named placeholders. Every RenderInstruction call takes the
 * same StringBuilder, the same placeholder counter map and two refs, which carry the indentation
 * level and whether output sits at a line start from one call to the next. Variables become
 * placeholders numbered by NextPlaceholder. GetBaseName supplies the label printed before an
 * operator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Core;

namespace App.Formatting;


internal static class LogTextFormatter {
	/// <summary>
	/// Returns the text before the first colon only when the colon has text on both sides.
	/// "count:N0" gives "count", while ":x" and "a:" come back whole.
	/// </summary>
	internal static string GetBaseName(string id) {
		var i = id.IndexOf(":");
		if (i > 0 && i < id.Length-1) {
			return id.Substring(0, i);
		}
		return id;
	}
	
	/// <summary>
	/// The first use of an id records 1 and yields "{id}". Each later use bumps the count and puts
	/// it before any colon suffix, so a second "count:N0" yields "{count2:N0}". Counts are keyed by
	/// the whole id, suffix included.
	/// </summary>
	internal static string NextPlaceholder(Dictionary<string,int> vars, string id) {
		var pos = 0;
		if (vars.TryGetValue(id, out pos)) {
			var next = pos + 1;
			vars[id] = next;
			var i = id.IndexOf(":");
			if (i > 0 && i < id.Length-1) {
				var pre = id.Substring(0, i);
				var post = id.Substring(i);
				return "{" + pre + next.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + post + "}";
			}
			return "{" + id + next.ToString(null, System.Globalization.CultureInfo.InvariantCulture) + "}";
		} else {
			vars[id] = 1;
			return "{" + id + "}";
		}
	}
	
	internal static void RenderInstruction(StringBuilder sb, Dictionary<string,int> vars, FSharpRef<int> indent, FSharpRef<bool> lastNewline, Vallavan.Basis.LogInstr instr) {
		// The loop repeats only for tag 3, which becomes a newline when output is mid-line. Every
		// other branch returns.
		while (true) {
			if (instr.Tag == 0) {
				var text = ((Vallavan.Basis.LogInstr.Text)instr).item;
				// Text containing line breaks is split, and each line is rendered as text plus a
				// newline, so "a", newline, "b" ends on a fresh indented line after b.
				if (text.Contains(Environment.NewLine)) {
					var lines = MemoryExtensions.EnumerateLines(text.AsSpan());
					while (lines.MoveNext()) {
						var x = lines.Current.ToString();
						LogTextFormatter.RenderInstruction(sb, vars, indent, lastNewline, Vallavan.Basis.LogInstr.NewText(x));
						LogTextFormatter.RenderInstruction(sb, vars, indent, lastNewline, Vallavan.Basis.LogInstr.Newline);
					}
					return;
				} else {
					var x = sb.Append(text);
					lastNewline.contents = false;
					return;
				}
			} else if (instr.Tag == 1) {
				var v = ((Vallavan.Basis.LogInstr.Var)instr).item;
				var id = v.id;
				if (v.op.Tag == 1) {
					var op = v.op.Item;
					var x = LogTextFormatter.GetBaseName(id);
					sb.Append(x);
					sb.Append(op);
				}
				var placeholder = LogTextFormatter.NextPlaceholder(vars, id);
				sb.Append(placeholder);
				lastNewline.contents = false;
				return;
			} else if (instr.Tag == 2) {
				var x = sb.AppendLine();
				sb.Append(Vallavan.Basis.Indentation.At(indent.contents * 4));
				lastNewline.contents = true;
				return;
			} else if (instr.Tag == 3) {
				if (lastNewline.contents) {
					break;
				} else {
					instr = Vallavan.Basis.LogInstr.Newline;
				}
			} else if (instr.Tag == 5) {
				indent.contents = indent.contents + 1;
				if (lastNewline.contents) {
					var x = sb.Append(Vallavan.Basis.Indentation.At(4));
					return;
				} else {
					return;
				}
			} else if (instr.Tag == 7) {
				if (indent.contents > 0) {
					indent.contents = indent.contents - 1;
					if (lastNewline.contents) {
						// At a line start, this removes the four characters that Indentation.At(4)
						// adds when indenting at a line start, so the pending line drops one
						// level.
						var x = sb.Remove(sb.Length - 4, 4);
						return;
					} else {
						return;
					}
				} else {
					return;
				}
			} else if (instr.Tag == 8) {
				indent.contents = 0;
				return;
			} else if (instr.Tag == 4) {
				var x = sb.Append(" ");
				lastNewline.contents = false;
				return;
			} else {
				var x = sb.Append("\t");
				lastNewline.contents = false;
				return;
			}
		}
		return;
	}
}
