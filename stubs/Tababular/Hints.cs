// Stand-in for the Tababular package (not served here): formatting hints, written from the callers.
namespace Tababular;

public class Hints
{
    /// <summary>
    /// The widest a formatted table may be, borders included; wider cell texts are wrapped within their
    /// columns. Null leaves the width unlimited.
    /// </summary>
    public int? MaxTableWidth { get; set; }
}
