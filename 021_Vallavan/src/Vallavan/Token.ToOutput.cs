/*
 * Formats a tag and a position as "tag:start/stop", for example tag "id" with indices 3 and 9
 * giving "id:3/9".
 */
using System;
using System.Globalization;

namespace Vallavan
{
    static class JsonToLSPConversion
    {
        public static string toOutputKeyDepiction(string tag, Vallavan.Syntax.Position pos)
        {
            string[] array = new string[5];
            array[0] = tag;
            array[1] = ":";
            string[] array2 = array;
            int num = 2;
            int num2 = pos.StartIndex;
            // The invariant culture keeps the digits the same whatever the current locale is.
            array2[num] = num2.ToString((IFormatProvider)CultureInfo.InvariantCulture);
            array[3] = "/";
            string[] array3 = array;
            int num3 = 4;
            num2 = pos.StopIndex;
            array3[num3] = num2.ToString((IFormatProvider)CultureInfo.InvariantCulture);
            return string.Concat(array);
        }
    }
}
