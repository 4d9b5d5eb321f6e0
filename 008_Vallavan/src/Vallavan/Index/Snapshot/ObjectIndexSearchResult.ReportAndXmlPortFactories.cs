/*
 * Each static factory wraps one report, query or XmlPort index node in its matching case of this
 * search-result union, and each paired Is property tests for that case by comparing the shared Tag
 * with a fixed number. Callers build a result with a New method, then branch on Tag or on an Is
 * property rather than on a type check. The debug display turns the whole value into text with F#
 * structured printing.
 */
namespace Vallavan.Index.Snapshot;

public abstract partial class ObjectIndexSearchResult<c> : System.IEquatable<ObjectIndexSearchResult<c>>, System.Collections.IStructuralEquatable
{
    public static ObjectIndexSearchResult<c> NewReportLayoutIndex(ReportLayoutIndexNode<c> item) { return new ReportLayoutIndex(item); }
    /// <summary>
    /// Tags in this part run from 31 to 42, one per factory in declaration order, so a result whose
    /// Tag is 38 answers true to IsXmlPortTableElementIndex and false to every other Is property
    /// shown here.
    /// </summary>
    public bool IsReportLayoutIndex { get { return Tag == 31; } }

    public static ObjectIndexSearchResult<c> NewReportLabelIndex(ReportLabelIndexNode<c> item) { return new ReportLabelIndex(item); }
    public bool IsReportLabelIndex { get { return Tag == 32; } }

    public static ObjectIndexSearchResult<c> NewReportChangeIndex(ReportChangeIndexNode<c> item) { return new ReportChangeIndex(item); }
    public bool IsReportChangeIndex { get { return Tag == 33; } }

    public static ObjectIndexSearchResult<c> NewReportColumnIndex(ReportColumnIndexNode<c> item) { return new ReportColumnIndex(item); }
    public bool IsReportColumnIndex { get { return Tag == 34; } }

    public static ObjectIndexSearchResult<c> NewQueryDataItemIndex(QueryDataItemIndexNode<c> item) { return new QueryDataItemIndex(item); }
    public bool IsQueryDataItemIndex { get { return Tag == 35; } }

    public static ObjectIndexSearchResult<c> NewQueryColumnIndex(QueryColumnIndexNode<c> item) { return new QueryColumnIndex(item); }
    public bool IsQueryColumnIndex { get { return Tag == 36; } }

    public static ObjectIndexSearchResult<c> NewQueryFilterIndex(QueryFilterIndexNode<c> item) { return new QueryFilterIndex(item); }
    public bool IsQueryFilterIndex { get { return Tag == 37; } }

    public static ObjectIndexSearchResult<c> NewXmlPortTableElementIndex(XmlPortTableElementIndexNode<c> item) { return new XmlPortTableElementIndex(item); }
    public bool IsXmlPortTableElementIndex { get { return Tag == 38; } }

    public static ObjectIndexSearchResult<c> NewXmlPortTextElementIndex(XmlPortTextElementIndexNode<c> item) { return new XmlPortTextElementIndex(item); }
    public bool IsXmlPortTextElementIndex { get { return Tag == 39; } }

    public static ObjectIndexSearchResult<c> NewXmlPortFieldElementIndex(XmlPortFieldElementIndexNode<c> item) { return new XmlPortFieldElementIndex(item); }
    public bool IsXmlPortFieldElementIndex { get { return Tag == 40; } }

    public static ObjectIndexSearchResult<c> NewXmlPortTextAttributeIndex(XmlPortTextAttributeIndexNode<c> item) { return new XmlPortTextAttributeIndex(item); }
    public bool IsXmlPortTextAttributeIndex { get { return Tag == 41; } }

    public static ObjectIndexSearchResult<c> NewXmlPortFieldAttributeIndex(XmlPortFieldAttributeIndexNode<c> item) { return new XmlPortFieldAttributeIndex(item); }
    public bool IsXmlPortFieldAttributeIndex { get { return Tag == 42; } }

    /// <summary>
    /// Every Is property reads _tag through this getter, so renumbering a case means changing its
    /// Is comparison to the same number.
    /// </summary>
    public int Tag { get { return _tag; } }

    internal object __DebugDisplay()
    {
        // The format string selects F# structured "%A" printing, with a flag and a precision that
        // adjust its output.
        var format = new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ObjectIndexSearchResult<c>, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A");
        // PrintFormatToString turns the format into a function from a search result to a string,
        // and Invoke applies it to this instance.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(format).Invoke(this);
    }
}
