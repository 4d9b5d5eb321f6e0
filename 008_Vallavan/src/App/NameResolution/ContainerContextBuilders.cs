using Microsoft.FSharp.Core;
using Vallavan.Folder.ContextBuilder;
using Vallavan.Index;
using Vallavan.Syntax;

namespace App.NameResolution;

/// <summary>The context builders of the object symbol indexer, over container levels.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class ContainerContextBuilders
{
    /// <summary>
    /// The object itself is at the top level; everything inside a control, an action, a data item,
    /// an xmlport node, a query element or a request page is at the lower level.
    /// </summary>
    internal static ContextBuilder<ContainerLevel> ContainerContextBuilder { get; } = new Levels();

    /// <summary>Keeps the starting level everywhere.</summary>
    internal static ContextBuilder<ContainerLevel> IdentityContextBuilder { get; } = new Unchanged();

    sealed class Levels : ContextBuilder<ContainerLevel>
    {
        public ContainerLevel Object(AlObject node, ContainerLevel ctx) => ContainerLevel.Top;
        public ContainerLevel PageControl(ConcretePageControl node, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel PageControlArea(Identifier name, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel PageAction(ConcretePageAction node, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel PageActionArea(Identifier name, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel RequestPage(Identifier keyword, Microsoft.FSharp.Collections.FSharpList<VariableDeclarations> variables, Property properties, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel ReportDataItem(Identifier name, ObjectReference table, Property properties, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel XmlPortNode(AbstractXmlPortNode node, ContainerLevel ctx) => ContainerLevel.Lower;
        public ContainerLevel QueryElement(AbstractQueryElement node, ContainerLevel ctx) => ContainerLevel.Lower;
    }

    sealed class Unchanged : ContextBuilder<ContainerLevel>
    {
    }
}
