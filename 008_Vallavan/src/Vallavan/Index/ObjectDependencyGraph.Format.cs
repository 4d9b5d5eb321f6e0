using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index
{
  public sealed partial class ObjectDependencyGraph
  {
    /// <summary>
    /// One line per edge, in the order of Triples: the source and the target through the options'
    /// node formatter and formatReference, the kind by its name, combined by format.
    /// </summary>
    public string FormatDependencyGraphAs(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> format, FSharpFunc<IFormattableObjectReference, string> formatReference)
    {
      var text = new StringBuilder();
      foreach (ObjectGraphTriple triple in usingsTriples)
      {
        string source = formatReference.Invoke(options.nodeFormatter.Invoke(System.Tuple.Create(ObjectGraphNode.NewSymbolic(triple.Source), (FSharpOption<bool>)null)));
        string target = formatReference.Invoke(options.nodeFormatter.Invoke(System.Tuple.Create(triple.Target, (FSharpOption<bool>)null)));
        text.AppendLine(format.Invoke(source).Invoke(triple.Dependency.ToString()).Invoke(target));
      }
      return text.ToString();
    }
  }

  public sealed partial class ObjectGraphUsingEqualityComparer
  {
    /// <summary>Compares the targets with the given node comparer, by default the nodes' own equality.</summary>
    public ObjectGraphUsingEqualityComparer(FSharpOption<IEqualityComparer<ObjectGraphNode>> nodeEqualityComparer)
    {
      nodeComparer = nodeEqualityComparer != null ? nodeEqualityComparer.Value : EqualityComparer<ObjectGraphNode>.Default;
    }
  }
}
