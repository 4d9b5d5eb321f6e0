/*
 * Gives ordering, equality and hashing for the four LabelToken cases. A Literal is compared by its
 * item string, and the other three cases first by _text, ordinally, then by their integer _index.
 * Each method switches on the tag of @this and casts both arguments to that case. GetTokenHashCode
 * mixes the same fields that the equality methods compare, so equal tokens hash alike. No method
 * reads its trailing Unit parameter.
 */
namespace Analysis
{
	using System;
	using Microsoft.FSharp.Core;
	using Vallavan.Services.WorkspaceQuery;

	internal static class LabelTokenOps
	{
		internal static int CompareTokens(LabelToken @this, LabelToken obj, Unit unitVar)
		{
			switch (@this.Tag)
			{
			case 0:
			{
				LabelToken.Literal literal3 = (LabelToken.Literal)(object)@this;
				LabelToken.Literal literal4 = (LabelToken.Literal)(object)obj;
				return string.CompareOrdinal(literal3.item, literal4.item);
			}
			case 1:
			{
				LabelToken.Placeholder placeholder3 = (LabelToken.Placeholder)(object)@this;
				LabelToken.Placeholder placeholder4 = (LabelToken.Placeholder)(object)obj;
				int num5 = string.CompareOrdinal(placeholder3._text, placeholder4._text);
				// A nonzero text comparison decides the order at once, so the index only breaks
				// ties between equal texts.
				if (num5 < 0)
				{
					return num5;
				}
				if (num5 > 0)
				{
					return num5;
				}
				int num6 = placeholder3._index;
				int num7 = placeholder4._index;
				// Yields exactly -1, 0 or 1 without subtracting the indexes, so extreme values
				// cannot overflow. For indexes 3 and 7 it gives 0 - 1 = -1.
				return ((num6 > num7) ? 1 : 0) - ((num6 < num7) ? 1 : 0);
			}
			case 2:
			{
				LabelToken.DialogField dialogField3 = (LabelToken.DialogField)(object)@this;
				LabelToken.DialogField dialogField4 = (LabelToken.DialogField)(object)obj;
				// Dialog fields use the same text-then-index order as placeholders.
				int num5 = string.CompareOrdinal(dialogField3._text, dialogField4._text);
				if (num5 < 0)
				{
					return num5;
				}
				if (num5 > 0)
				{
					return num5;
				}
				int num6 = dialogField3._index;
				int num7 = dialogField4._index;
				return ((num6 > num7) ? 1 : 0) - ((num6 < num7) ? 1 : 0);
			}
			case 3:
			{
				LabelToken.ProgressIndicator progressIndicator3 = (LabelToken.ProgressIndicator)(object)@this;
				LabelToken.ProgressIndicator progressIndicator4 = (LabelToken.ProgressIndicator)(object)obj;
				int num5 = string.CompareOrdinal(progressIndicator3._text, progressIndicator4._text);
				if (num5 < 0)
				{
					return num5;
				}
				if (num5 > 0)
				{
					return num5;
				}
				int num6 = progressIndicator3._index;
				int num7 = progressIndicator4._index;
				return ((num6 > num7) ? 1 : 0) - ((num6 < num7) ? 1 : 0);
			}
			}
			// A tag outside 0 to 3 has no fields to compare, so such tokens count as equal.
			return 0;
		}

		internal static int CompareTokensOrdinal(LabelToken @this, LabelToken objTemp0, Unit unitVar)
		{
			switch (@this.Tag)
			{
			case 0:
			{
				LabelToken.Literal literal3 = (LabelToken.Literal)(object)@this;
				LabelToken.Literal literal4 = (LabelToken.Literal)(object)objTemp0;
				return string.CompareOrdinal(literal3.item, literal4.item);
			}
			case 1:
			{
				LabelToken.Placeholder placeholder3 = (LabelToken.Placeholder)(object)@this;
				LabelToken.Placeholder placeholder4 = (LabelToken.Placeholder)(object)objTemp0;
				int num2 = string.CompareOrdinal(placeholder3._text, placeholder4._text);
				if (num2 < 0)
				{
					return num2;
				}
				if (num2 > 0)
				{
					return num2;
				}
				int num3 = placeholder3._index;
				int num4 = placeholder4._index;
				return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
			}
			case 2:
			{
				LabelToken.DialogField dialogField3 = (LabelToken.DialogField)(object)@this;
				LabelToken.DialogField dialogField4 = (LabelToken.DialogField)(object)objTemp0;
				int num2 = string.CompareOrdinal(dialogField3._text, dialogField4._text);
				if (num2 < 0)
				{
					return num2;
				}
				if (num2 > 0)
				{
					return num2;
				}
				int num3 = dialogField3._index;
				int num4 = dialogField4._index;
				return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
			}
			case 3:
			{
				LabelToken.ProgressIndicator progressIndicator3 = (LabelToken.ProgressIndicator)(object)@this;
				LabelToken.ProgressIndicator progressIndicator4 = (LabelToken.ProgressIndicator)(object)objTemp0;
				int num2 = string.CompareOrdinal(progressIndicator3._text, progressIndicator4._text);
				if (num2 < 0)
				{
					return num2;
				}
				if (num2 > 0)
				{
					return num2;
				}
				int num3 = progressIndicator3._index;
				int num4 = progressIndicator4._index;
				// This is the last tie-break for progress indicators with equal text: indexes 5
				// and 5 give 0.
				return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
			}
			}
			return 0;
		}

		/// <summary>
		/// Seeds with the tag, folds in the index and then the text hash, each step computing K +
		/// (value + (h &lt;&lt; 6) + (h &gt;&gt; 2)) with the fixed constant K. string.GetHashCode
		/// is randomized per process, so these hashes differ between runs and must not be
		/// persisted.
		/// </summary>
		internal static int GetTokenHashCode(LabelToken @this, Unit unitVar)
		{
			int num = 0;
			switch (@this.Tag)
			{
			case 0:
			{
				LabelToken.Literal literal = (LabelToken.Literal)(object)@this;
				// A Literal seeds with 0, and (0 << 6) and (0 >> 2) add nothing, so its hash is
				// the constant plus the item's hash.
				num = 0;
				int num2 = -1640531527;
				string item = literal.item;
				int hashCode;
				// A null string contributes 0 instead of throwing.
				if (item == null)
				{
					hashCode = 0;
				}
				else
				{
					string s = item;
					hashCode = s.GetHashCode();
				}
				num = num2 + (hashCode + ((num << 6) + (num >> 2)));
				return num;
			}
			case 1:
			{
				LabelToken.Placeholder placeholder = (LabelToken.Placeholder)(object)@this;
				num = 1;
				// For index 5, h starts at 1 and becomes K + (5 + 64 + 0) = K + 69 before the text
				// hash is folded in.
				num = -1640531527 + (placeholder._index + ((num << 6) + (num >> 2)));
				int num3 = -1640531527;
				string text = placeholder._text;
				int num4;
				if (text == null)
				{
					num4 = 0;
				}
				else
				{
					string s2 = text;
					num4 = s2.GetHashCode();
				}
				num = num3 + (num4 + ((num << 6) + (num >> 2)));
				return num;
			}
			case 2:
			{
				LabelToken.DialogField dialogField = (LabelToken.DialogField)(object)@this;
				// The seed is the tag, 2 here, so a dialog field and a placeholder with the same
				// text and index still start from different values.
				num = 2;
				num = -1640531527 + (dialogField._index + ((num << 6) + (num >> 2)));
				int num3 = -1640531527;
				string text = dialogField._text;
				int num5;
				if (text == null)
				{
					num5 = 0;
				}
				else
				{
					string s3 = text;
					num5 = s3.GetHashCode();
				}
				num = num3 + (num5 + ((num << 6) + (num >> 2)));
				return num;
			}
			case 3:
			{
				LabelToken.ProgressIndicator progressIndicator = (LabelToken.ProgressIndicator)(object)@this;
				num = 3;
				num = -1640531527 + (progressIndicator._index + ((num << 6) + (num >> 2)));
				int num3 = -1640531527;
				string text = progressIndicator._text;
				int num6;
				if (text == null)
				{
					num6 = 0;
				}
				else
				{
					string s4 = text;
					num6 = s4.GetHashCode();
				}
				num = num3 + (num6 + ((num << 6) + (num >> 2)));
				return num;
			}
			}
			// Reached only for a tag outside 0 to 3, and then the tag itself is the hash.
			return @this._tag;
		}

		/// <summary>
		/// Unlike the comparisons, this checks the tags first, so tokens of different cases are
		/// unequal without being cast.
		/// </summary>
		internal static bool TokenEquals(LabelToken @this, LabelToken obj, Unit unitVar)
		{
			int tag = @this._tag;
			int tag2 = obj._tag;
			if (tag != tag2)
			{
				return false;
			}
			switch (@this.Tag)
			{
			case 0:
			{
				LabelToken.Literal literal = (LabelToken.Literal)(object)@this;
				LabelToken.Literal literal2 = (LabelToken.Literal)(object)obj;
				// Static string.Equals compares ordinally and treats two nulls as equal, which
				// matches CompareOrdinal returning 0 for them.
				return string.Equals(literal.item, literal2.item);
			}
			case 1:
			{
				LabelToken.Placeholder placeholder = (LabelToken.Placeholder)(object)@this;
				LabelToken.Placeholder placeholder2 = (LabelToken.Placeholder)(object)obj;
				// Both text and index must match, and the index is read only once the texts agree.
				if (string.Equals(placeholder._text, placeholder2._text))
				{
					return placeholder._index == placeholder2._index;
				}
				return false;
			}
			case 2:
			{
				LabelToken.DialogField dialogField = (LabelToken.DialogField)(object)@this;
				LabelToken.DialogField dialogField2 = (LabelToken.DialogField)(object)obj;
				if (string.Equals(dialogField._text, dialogField2._text))
				{
					return dialogField._index == dialogField2._index;
				}
				return false;
			}
			case 3:
			{
				LabelToken.ProgressIndicator progressIndicator = (LabelToken.ProgressIndicator)(object)@this;
				LabelToken.ProgressIndicator progressIndicator2 = (LabelToken.ProgressIndicator)(object)obj;
				if (string.Equals(progressIndicator._text, progressIndicator2._text))
				{
					return progressIndicator._index == progressIndicator2._index;
				}
				return false;
			}
			}
			// Tokens sharing a tag outside 0 to 3 are equal, as in CompareTokens.
			return true;
		}

		/// <summary>
		/// Answers the same as TokenEquals for every pair, including the tag check.
		/// </summary>
		internal static bool TokenValueEquals(LabelToken @this, LabelToken obj, Unit unitVar)
		{
			int tag = @this._tag;
			int tag2 = obj._tag;
			if (tag != tag2)
			{
				return false;
			}
			switch (@this.Tag)
			{
			case 0:
			{
				LabelToken.Literal literal = (LabelToken.Literal)(object)@this;
				LabelToken.Literal literal2 = (LabelToken.Literal)(object)obj;
				return string.Equals(literal.item, literal2.item);
			}
			case 1:
			{
				LabelToken.Placeholder placeholder = (LabelToken.Placeholder)(object)@this;
				LabelToken.Placeholder placeholder2 = (LabelToken.Placeholder)(object)obj;
				if (string.Equals(placeholder._text, placeholder2._text))
				{
					return placeholder._index == placeholder2._index;
				}
				return false;
			}
			case 2:
			{
				LabelToken.DialogField dialogField = (LabelToken.DialogField)(object)@this;
				LabelToken.DialogField dialogField2 = (LabelToken.DialogField)(object)obj;
				if (string.Equals(dialogField._text, dialogField2._text))
				{
					return dialogField._index == dialogField2._index;
				}
				return false;
			}
			case 3:
			{
				LabelToken.ProgressIndicator progressIndicator = (LabelToken.ProgressIndicator)(object)@this;
				LabelToken.ProgressIndicator progressIndicator2 = (LabelToken.ProgressIndicator)(object)obj;
				if (string.Equals(progressIndicator._text, progressIndicator2._text))
				{
					return progressIndicator._index == progressIndicator2._index;
				}
				return false;
			}
			}
			return true;
		}
	}
}
