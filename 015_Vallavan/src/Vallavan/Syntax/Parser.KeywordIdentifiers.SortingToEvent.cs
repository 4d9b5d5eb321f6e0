/*
 * Supplies semantic actions for an FsYacc-style LR parser, each an F# function value from
 * IParseState to a boxed result. On a reduction, the parser calls Invoke on an action's shared
 * Instance. Invoke reads the string value of the rule's first right-hand symbol and passes it
 * through Typex_String.Intern. It returns a new Identifier paired with a TokenPosition built from
 * that symbol index, the parse state and a token name such as T_SORTING or T_TABLE. Every Invoke
 * here follows that pattern, and no action class declares instance fields, so one instance per
 * class serves all reductions.
 */
using System;
using System.Diagnostics;

namespace Vallavan.Syntax
{
	public static partial class Parser
	{
		internal sealed partial class EmptyParseAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			/// <summary>
			/// The parser engine calls this during a reduction and keeps the returned object as the
			/// semantic value of the rule's left-hand nonterminal, so any rule that consumes it
			/// must cast it back to Identifier.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// FsYacc numbers right-hand symbols from 1, so this reads the leftmost symbol's
				// value. The cast throws InvalidCastException if that value is not a string, while
				// a null value passes the cast unchanged.
				string text = (string)parseState.GetInput(1);
				// Text and position both use index 1, which keeps them on the same symbol. Trace:
				// if symbol 1 holds the string "Sorting", the result is an Identifier built from
				// Intern("Sorting") and TokenPosition.Of(1, "T_SORTING", parseState).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_SORTING", parseState));
			}

			/// <summary>
			/// The class has no instance fields, so one static instance can serve every reduction
			/// that uses this action. Being static readonly, the reference is fixed once type
			/// initialization has run.
			/// </summary>
			internal static readonly global::Vallavan.Syntax.Parser.EmptyParseAction Instance = new global::Vallavan.Syntax.Parser.EmptyParseAction();
		}

		/// <summary>
		/// Serializable allows binary serialization of this function object wherever it is held;
		/// with no instance fields declared, there is no per-instance data to write.
		/// </summary>
		[global::System.Serializable]
		internal sealed class ProfileIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			/// <summary>
			/// DebuggerNonUserCode lets a debugger with Just My Code enabled step over this empty
			/// constructor. Internal access limits construction to this assembly, where Instance is
			/// the shared copy.
			/// </summary>
			[DebuggerNonUserCode]
			internal ProfileIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Only symbol 1 is read, so a rule bound to this action may have further
				// right-hand symbols after the keyword; their values are discarded by this
				// reduction.
				string text = (string)parseState.GetInput(1);
				// Differs from EmptyParseAction.Invoke only in the token name T_PROFILE given to
				// TokenPosition.Of; the text is still passed through Typex_String.Intern first.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROFILE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ProfileIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ProfileIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class TableElementIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal TableElementIdentifierAction()
			{
			}

			/// <summary>
			/// Each call allocates a new Identifier, so separate reductions yield distinct objects
			/// even when their text is the same.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The token name is a plain string literal that the compiler does not check
				// against anything, so renaming the token means editing T_TABLEELEMENT here by
				// hand.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLEELEMENT", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.TableElementIdentifierAction Instance = new global::Vallavan.Syntax.Parser.TableElementIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class LookupIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal LookupIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Arguments are evaluated left to right, so Typex_String.Intern runs before
				// TokenPosition.Of. The cast on the line above fails before either of them is
				// reached when the value is not a string.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_LOOKUP", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.LookupIdentifierAction Instance = new global::Vallavan.Syntax.Parser.LookupIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class AnalysisViewsIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal AnalysisViewsIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: a string "AnalysisViews" at symbol 1 becomes
				// Identifier(Intern("AnalysisViews"), Of(1, "T_ANALYSISVIEWS", parseState)), and
				// the parser receives that Identifier boxed as object.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ANALYSISVIEWS", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.AnalysisViewsIdentifierAction Instance = new global::Vallavan.Syntax.Parser.AnalysisViewsIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class TestPageIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal TestPageIdentifierAction()
			{
			}

			/// <summary>
			/// Invoke reads and writes no field of this class, so sharing Instance among parser
			/// runs adds no state of the class's own.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TESTPAGE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.TestPageIdentifierAction Instance = new global::Vallavan.Syntax.Parser.TestPageIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class GridIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal GridIdentifierAction()
			{
			}

			/// <summary>
			/// The 1 passed to TokenPosition.Of must match the GetInput index above. If a rule
			/// placed the keyword in a later slot, both numbers would have to change together, or
			/// the text and position would describe different symbols.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_GRID", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.GridIdentifierAction Instance = new global::Vallavan.Syntax.Parser.GridIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeFiltersIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeFiltersIdentifierAction()
			{
			}

			/// <summary>
			/// Property-type tokens take the same path as plain keywords, so the Identifier they
			/// yield has the same shape; only the name T_PROPERTYTYPE_FILTERS in its position
			/// differs.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_FILTERS", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeFiltersIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeFiltersIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeStyleExpressionIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeStyleExpressionIdentifierAction()
			{
			}

			/// <summary>
			/// Returning object rather than Identifier matches the FSharpFunc&lt;IParseState,
			/// object&gt; signature that all these action classes share.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_STYLEEXPRESSION", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeStyleExpressionIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeStyleExpressionIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class XmlPortIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal XmlPortIdentifierAction()
			{
			}

			/// <summary>
			/// This action assumes its rule has at least one right-hand symbol, since it reads
			/// index 1 with no check.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_XMLPORT", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.XmlPortIdentifierAction Instance = new global::Vallavan.Syntax.Parser.XmlPortIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class CodeUnitIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal CodeUnitIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// The cast is a reference conversion, not a ToString call, so a token carrying a
				// boxed number or any other non-string value fails instead of being converted to
				// text.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CODEUNIT", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.CodeUnitIdentifierAction Instance = new global::Vallavan.Syntax.Parser.CodeUnitIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeMultiLanguageIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeMultiLanguageIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Trace: "MultiLanguage" at symbol 1 yields an Identifier over
				// Intern("MultiLanguage") with a position from Of(1,
				// "T_PROPERTYTYPE_MULTILANGUAGE", parseState).
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MULTILANGUAGE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeMultiLanguageIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeMultiLanguageIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class SeparatorIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal SeparatorIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// No check is made on the text: an empty string at symbol 1 goes through Intern
				// and into the Identifier like any other value.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_SEPARATOR", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.SeparatorIdentifierAction Instance = new global::Vallavan.Syntax.Parser.SeparatorIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeTableFilterIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeTableFilterIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// GetInput returns object because the parse stack holds every semantic value
				// boxed; the cast to string recovers this token's value.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEFILTER", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeTableFilterIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeTableFilterIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class ViewIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal ViewIdentifierAction()
			{
			}

			/// <summary>
			/// Invoke overrides FSharpFunc.Invoke, so both the parser engine and any F# code that
			/// applies this function value end up here.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_VIEW", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ViewIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ViewIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class ColumnIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal ColumnIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// The cast is not guarded, so a T_COLUMN token whose lexer value is not a string
				// throws InvalidCastException out of the reduction.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_COLUMN", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ColumnIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ColumnIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class FilterIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal FilterIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Filter" at symbol 1 gives Identifier(Intern("Filter"), Of(1, "T_FILTER",
				// parseState)).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_FILTER", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.FilterIdentifierAction Instance = new global::Vallavan.Syntax.Parser.FilterIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeCommaSeparatedFieldsIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeCommaSeparatedFieldsIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// Symbol 1 may hold text that contains commas, but it is kept as one string here;
				// nothing in this action splits it.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDFIELDS", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedFieldsIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedFieldsIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class AddBeforeIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal AddBeforeIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				// The parse state is only read here: the value of symbol 1 and whatever
				// TokenPosition.Of takes from parseState. Nothing is pushed or stored by this
				// action itself.
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ADDBEFORE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.AddBeforeIdentifierAction Instance = new global::Vallavan.Syntax.Parser.AddBeforeIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class MaxIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal MaxIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// No limit or comparison is computed; the T_MAX token's string value is wrapped as
				// an Identifier like the other keywords.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_MAX", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.MaxIdentifierAction Instance = new global::Vallavan.Syntax.Parser.MaxIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PageCustomizationIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PageCustomizationIdentifierAction()
			{
			}

			/// <summary>
			/// Any rule ending in this action produces an Identifier, so a grammar rule that reads
			/// its value must expect an Identifier, not a token string.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PAGECUSTOMIZATION", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PageCustomizationIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PageCustomizationIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class UpperLimitIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal UpperLimitIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The text is not parsed as a number or bound; T_UPPERLIMIT only tags the position
				// attached to the Identifier.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_UPPERLIMIT", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.UpperLimitIdentifierAction Instance = new global::Vallavan.Syntax.Parser.UpperLimitIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypePageFieldReferenceIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypePageFieldReferenceIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The token name is fixed per class and does not depend on the string read;
				// T_PROPERTYTYPE_PAGEFIELDREFERENCE is used whatever text symbol 1 carries.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_PAGEFIELDREFERENCE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypePageFieldReferenceIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypePageFieldReferenceIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class CustomizesIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal CustomizesIdentifierAction()
			{
			}

			/// <summary>
			/// A non-string value at symbol 1 throws in the cast below, and then neither Intern nor
			/// TokenPosition.Of is called.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_CUSTOMIZES", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.CustomizesIdentifierAction Instance = new global::Vallavan.Syntax.Parser.CustomizesIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class ReportIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal ReportIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Report" at symbol 1 yields an Identifier over Intern("Report")
				// positioned by Of(1, "T_REPORT", parseState).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_REPORT", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ReportIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ReportIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class ActionIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal ActionIdentifierAction()
			{
			}

			/// <summary>
			/// The T_ACTION keyword's value is handled exactly as for the other keywords: read from
			/// symbol 1, passed through Intern, then wrapped with its position.
			/// </summary>
			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ACTION", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ActionIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ActionIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class RenderingIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal RenderingIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_RENDERING", parseState));
			}

			/// <summary>
			/// Keeping the instance in a static readonly field means this type is initialized
			/// before its first use, so the field is never null when read.
			/// </summary>
			internal static readonly global::Vallavan.Syntax.Parser.RenderingIdentifierAction Instance = new global::Vallavan.Syntax.Parser.RenderingIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeOptionValuesIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeOptionValuesIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Symbol 1's whole string is kept as a single name; no list of option values is
				// built from it here.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_OPTIONVALUES", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeOptionValuesIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeOptionValuesIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeCommaSeparatedEnumLiteralsIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeCommaSeparatedEnumLiteralsIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// As with the other comma-separated token, the text goes into a single Identifier
				// without being split.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_COMMASEPARATEDENUMLITERALS", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedEnumLiteralsIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeCommaSeparatedEnumLiteralsIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeLiteralIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeLiteralIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Literal" at symbol 1 becomes Identifier(Intern("Literal"), Of(1,
				// "T_PROPERTYTYPE_LITERAL", parseState)).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LITERAL", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeLiteralIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeLiteralIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class GroupIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal GroupIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Group" at symbol 1 becomes Identifier(Intern("Group"), Of(1, "T_GROUP",
				// parseState)).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_GROUP", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.GroupIdentifierAction Instance = new global::Vallavan.Syntax.Parser.GroupIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class TypeIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal TypeIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The T_TYPE token's value becomes a name, not a type reference; nothing here
				// resolves it.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TYPE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.TypeIdentifierAction Instance = new global::Vallavan.Syntax.Parser.TypeIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class WhereIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal WhereIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The T_WHERE value is wrapped as a name only; no condition is parsed from it in
				// this action.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_WHERE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.WhereIdentifierAction Instance = new global::Vallavan.Syntax.Parser.WhereIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeTableViewIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeTableViewIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_TABLEVIEW", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeTableViewIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeTableViewIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class RequestPageIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal RequestPageIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "RequestPage" at symbol 1 gives an Identifier over Intern("RequestPage")
				// with position Of(1, "T_REQUESTPAGE", parseState).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_REQUESTPAGE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.RequestPageIdentifierAction Instance = new global::Vallavan.Syntax.Parser.RequestPageIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class AssemblyIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal AssemblyIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// No assembly is loaded or looked up; the T_ASSEMBLY token's string value becomes
				// an Identifier.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ASSEMBLY", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.AssemblyIdentifierAction Instance = new global::Vallavan.Syntax.Parser.AssemblyIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class ArrayIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal ArrayIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// No array is created; the T_ARRAY token's text becomes an Identifier.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_ARRAY", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.ArrayIdentifierAction Instance = new global::Vallavan.Syntax.Parser.ArrayIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class TableIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal TableIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Table" at symbol 1 yields Identifier(Intern("Table"), Of(1, "T_TABLE",
				// parseState)).
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_TABLE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.TableIdentifierAction Instance = new global::Vallavan.Syntax.Parser.TableIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeMemberReferenceIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeMemberReferenceIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_MEMBERREFERENCE", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeMemberReferenceIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeMemberReferenceIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class SystemIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal SystemIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Both the token name T_SYSTEM and the text are passed along as strings; the class
				// name plays no role in the result.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_SYSTEM", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.SystemIdentifierAction Instance = new global::Vallavan.Syntax.Parser.SystemIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class PropertyTypeLabelOrEnumLiteralIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal PropertyTypeLabelOrEnumLiteralIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// The string's content does not decide between label and enum literal; the value
				// is kept as a single Identifier tagged T_PROPERTYTYPE_LABELORENUMLITERAL.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_PROPERTYTYPE_LABELORENUMLITERAL", parseState));
			}

			internal static readonly global::Vallavan.Syntax.Parser.PropertyTypeLabelOrEnumLiteralIdentifierAction Instance = new global::Vallavan.Syntax.Parser.PropertyTypeLabelOrEnumLiteralIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed class EventIdentifierAction : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			[DebuggerNonUserCode]
			internal EventIdentifierAction()
			{
			}

			public override object Invoke(global::FSharp.Text.Parsing.IParseState parseState)
			{
				string text = (string)parseState.GetInput(1);
				// Trace: "Event" at symbol 1 becomes Identifier(Intern("Event"), Of(1, "T_EVENT",
				// parseState)), returned boxed to the parser.
				return new Identifier(global::Vallavan.Basis.Typex_String.Intern(text), global::ParserHelper.TokenPosition.Of(1, "T_EVENT", parseState));
			}

			/// <summary>
			/// The shared instance for the T_EVENT action, created once when the type initializes.
			/// </summary>
			internal static readonly global::Vallavan.Syntax.Parser.EventIdentifierAction Instance = new global::Vallavan.Syntax.Parser.EventIdentifierAction();
		}

		[global::System.Serializable]
		internal sealed partial class PlaceholderParseAction2 : global::Microsoft.FSharp.Core.FSharpFunc<global::FSharp.Text.Parsing.IParseState, object>
		{
			/// <summary>
			/// This constructor takes no arguments and sets nothing, since the class declares no
			/// instance fields.
			/// </summary>
			[DebuggerNonUserCode]
			internal PlaceholderParseAction2()
			{
			}
		}
	}
}
