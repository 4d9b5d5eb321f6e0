/*
 * Turns a parsed property list into optional label attributes by picking out three known
 * properties by name and value kind, and renders an expression back to AL source text through
 * AlCode.formatExpression.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Extensions
    {
        /// <summary>
        /// The attributes written after the text of a label (Comment, Locked, MaxLength); none when
        /// the list is empty.
        /// </summary>
        public static FSharpOption<LabelAttributes> ToLabelAttributes(FSharpList<Property> properties)
        {
            // A null FSharpOption is F#'s None, so an empty list gives no attributes at all, which
            // differs from the all-None record a non-empty list can produce.
            if (properties.IsEmpty)
            {
                return null;
            }
            FSharpOption<string> comment = null;
            FSharpOption<bool> locked = null;
            FSharpOption<int> maxLength = null;
            // A later occurrence overwrites an earlier one, so for a repeated name the last value
            // wins.
            foreach (var property in properties)
            {
                switch (property)
                {
                    // Names match ignoring case. A known name with the wrong value kind, such as a
                    // Comment written as a BooleanProperty, matches no case and is skipped like
                    // any unknown property.
                    case Property.StringProperty p when string.Equals(p.Item.Item1.Name, "Comment", StringComparison.OrdinalIgnoreCase):
                        comment = FSharpOption<string>.Some(p.Item.Item2);
                        break;
                    case Property.BooleanProperty p when string.Equals(p.Item.Item1.Name, "Locked", StringComparison.OrdinalIgnoreCase):
                        locked = FSharpOption<bool>.Some(p.Item.Item2);
                        break;
                    case Property.IntProperty p when string.Equals(p.Item.Item1.Name, "MaxLength", StringComparison.OrdinalIgnoreCase):
                        maxLength = FSharpOption<int>.Some(p.Item.Item2);
                        break;
                }
            }
            // Any non-empty list yields Some, even when nothing matched, giving
            // LabelAttributes(None, None, None).
            return FSharpOption<LabelAttributes>.Some(new LabelAttributes(comment, locked, maxLength));
        }

        /// <summary>The expression as AL source text.</summary>
        public static string ToSourceText(Expression expression) => AlCode.formatExpression(expression);
    }
}
