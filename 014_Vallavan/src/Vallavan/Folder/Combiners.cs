/*
 * Bundles the twelve callback sets that one fold needs into a single immutable value. Every set
 * shares the context type C and the result type A, so all callbacks in the fold agree on what they
 * receive and return. The record mapping attribute lets F# code treat the class as a record.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Folder;

/// <summary>The twelve callback sets of one fold, in the order the fold takes them.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Combiners<C, A>
{
    public StmtCombiners<C, A> StmtCombiners { get; }
    public ExpCombiners<C, A> ExpCombiners { get; }
    public CodeCombiners<C, A> CodeCombiners { get; }
    public PropertyCombiners<C, A> PropertyCombiners { get; }
    public PageCombiners<C, A> PageCombiners { get; }
    public ReportCombiners<C, A> ReportCombiners { get; }
    public TableCombiners<C, A> TableCombiners { get; }
    public QueryCombiners<C, A> QueryCombiners { get; }
    public XmlPortCombiners<C, A> XmlPortCombiners { get; }
    public EnumCombiners<C, A> EnumCombiners { get; }
    public DotNetCombiners<C, A> DotNetCombiners { get; }
    public ObjectCombiners<C, A> ObjectCombiners { get; }

    /// <summary>
    /// Each set is stored exactly as passed, with no checks, so a null set stays null. The getters
    /// never change after construction, so one instance can be shared by any number of folds.
    /// </summary>
    public Combiners(StmtCombiners<C, A> stmtCombiners, ExpCombiners<C, A> expCombiners, CodeCombiners<C, A> codeCombiners, PropertyCombiners<C, A> propertyCombiners, PageCombiners<C, A> pageCombiners, ReportCombiners<C, A> reportCombiners, TableCombiners<C, A> tableCombiners, QueryCombiners<C, A> queryCombiners, XmlPortCombiners<C, A> xmlPortCombiners, EnumCombiners<C, A> enumCombiners, DotNetCombiners<C, A> dotNetCombiners, ObjectCombiners<C, A> objectCombiners)
    {
        StmtCombiners = stmtCombiners;
        ExpCombiners = expCombiners;
        CodeCombiners = codeCombiners;
        PropertyCombiners = propertyCombiners;
        PageCombiners = pageCombiners;
        ReportCombiners = reportCombiners;
        TableCombiners = tableCombiners;
        QueryCombiners = queryCombiners;
        XmlPortCombiners = xmlPortCombiners;
        EnumCombiners = enumCombiners;
        DotNetCombiners = dotNetCombiners;
        ObjectCombiners = objectCombiners;
    }
}
