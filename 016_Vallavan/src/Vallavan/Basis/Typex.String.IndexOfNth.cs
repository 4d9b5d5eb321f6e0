namespace Vallavan.Basis;

public static partial class Typex_String
{
    /// <summary>The index of the n-th (1-based) occurrence of the character in the text; -1 when there are fewer.</summary>
    public static int IndexOfNth(string text, char c, int n)
    {
        int index = -1;
        for (int i = 0; i < n; i++)
        {
            index = text.IndexOf(c, index + 1);
            if (index < 0)
                return -1;
        }
        return index;
    }
}
