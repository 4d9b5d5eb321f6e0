using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    public static partial class Extensions
    {
        /// <summary>The value of the named property as written: an enum literal's name or a string's text.</summary>
        public static FSharpOption<string> TryFindValue(Property properties, string name) =>
            properties.TryEnumValue(name) ?? properties.TryStringValue(name);

        /// <summary>The controls of a control list in source order, without descending into groups.</summary>
        public static IEnumerable<ConcretePageControl> ConcreteControls(PageControl controls)
        {
            var pending = new Stack<PageControl>();
            pending.Push(controls);
            while (pending.Count > 0)
            {
                switch (pending.Pop())
                {
                    case PageControl.PageControlSequence s:
                        pending.Push(s.Item.Item2);
                        pending.Push(s.Item.Item1);
                        break;
                    case PageControl._PageControl c:
                        yield return c.Item.Item1;
                        break;
                }
            }
        }
    }
}
