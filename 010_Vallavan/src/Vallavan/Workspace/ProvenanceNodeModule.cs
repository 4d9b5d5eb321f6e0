/*
 * Builds a provenance tree that records how a property value was derived, then queries and prints
 * it. build makes the root for a property value, and buildSegmentNode turns each evaluated segment
 * into a literal or variable node, recursing into a variable's definition found in originalVars.
 * inputKinds collects the set of property and variable sources in the tree. explain renders the
 * tree as text, indented two more spaces per level. The mapper classes are function objects that
 * carry the dictionaries or the indent into those recursive calls.
 */
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class ProvenanceNodeModule {
  /// <summary>
  /// A literal becomes a Literal node, and a free variable becomes a VariableRef with source
  /// Variable and no children. A bound variable becomes a VariableRef whose children trace its
  /// value.
  /// </summary>
  internal static ProvenanceNode buildSegmentNode(AppExpressionSegment segment, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars) {
    if ((!(segment is AppExpressionSegment.Var))) {
      var @literal = (AppExpressionSegment.Literal)segment;
      return ProvenanceNode.NewLiteral(literal.item);
    }
    else
    {
      var v = ((AppExpressionSegment.Var)segment);
      if (v.item is { IsFree: true } ) {
        return ProvenanceNode.NewVariableRef(v.item.item, AppVariableSource.Variable, FSharpList<ProvenanceNode>.Empty);
      }
      else
      {
        var _source = v.item._source;
        var _name = v.item._name;
        // The lookup is by name alone, whatever the bound source; a found definition is evaluated
        // against evaluatedVars, and each resulting segment is mapped recursively. Example: if
        // URL's definition evaluates to [bound HOST, Literal "/api"], URL's children are a
        // VariableRef for HOST and a Literal "/api".
        if ((originalVars.TryGetValue(_name, out var origExpr))) {
          var expr = origExpr;
          var resolvedSegments = AppExpressionEvaluator.evaluatePropertyExpression(expr, evaluatedVars).Segments;
          var deps = ListModule.Map<AppExpressionSegment, ProvenanceNode>(new VariableSegmentMapper(originalVars, evaluatedVars), SeqModule.ToList<AppExpressionSegment>(resolvedSegments));
          return ProvenanceNode.NewVariableRef(_name, _source, deps);
        }
        else
        {
          // Without a definition, the bound value becomes the single Literal child, which ends the
          // recursion on this branch.
          var litVal = v.item.Value.Value;
          var deps = FSharpList<ProvenanceNode>.Cons(ProvenanceNode.NewLiteral(litVal), FSharpList<ProvenanceNode>.Empty);
          return ProvenanceNode.NewVariableRef(_name, _source, deps);
        }
      }
    }
  }

  public static ProvenanceNode build(AppPropertySource source, AppPropertyValue<System.Text.Json.JsonElement> propValue, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars) {
    if ((!(propValue is AppPropertyValue<System.Text.Json.JsonElement>.Expression  @expression))) {
      // A raw JSON element has no expression, so its ToString text is both the expression and the
      // evaluated value, with one Literal child; explain therefore prints it on one line. For a
      // JSON string element, the text is the unquoted value.
      var e = (AppPropertyValue<System.Text.Json.JsonElement>.Element)propValue;
      string str;
      var _1 = e.item;
      str = _1.ToString();
      var deps = FSharpList<ProvenanceNode>.Cons(ProvenanceNode.NewLiteral(str), FSharpList<ProvenanceNode>.Empty);
      return ProvenanceNode.NewPropertyValue(source, str, str, deps);
    }
    else
    {
      var expr = @expression.item;
      // Keeps the original text beside the evaluated string so explain can show both. Example:
      // "$(HOST):80" with HOST bound to "localhost" gives expression "$(HOST):80" and value
      // "localhost:80".
      var evaluated = AppExpressionEvaluator.evaluatePropertyExpression(expr, evaluatedVars);
      var deps = ListModule.Map<AppExpressionSegment, ProvenanceNode>(new ExpressionSegmentMapper(originalVars, evaluatedVars), SeqModule.ToList<AppExpressionSegment>(evaluated.Segments));
      return ProvenanceNode.NewPropertyValue(source, expr.Text, evaluated.ToEvaluatedString(), deps);
    }
  }

  /// <summary>
  /// A VariableRef adds (ValueNone, its variable source), a PropertyValue adds (its property
  /// source, ValueNone), and a Literal adds nothing. Children are folded in by set union, so
  /// repeats collapse. Example: a property whose children are an env-var reference to HOST and a
  /// literal yields two pairs, one for the property's source and one for EnvironmentVariable.
  /// </summary>
  public static FSharpSet<System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppPropertySource>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppVariableSource>>> inputKinds(ProvenanceNode node) {
    switch (node) {
      case ProvenanceNode.VariableRef { _source: var kind0, _resolved: var nodes0 }: {
        var acc0 = SetModule.Singleton<System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppPropertySource>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppVariableSource>>>((new System.ValueTuple<FSharpValueOption<AppPropertySource>, FSharpValueOption<AppVariableSource>>(FSharpValueOption<AppPropertySource>.ValueNone, FSharpValueOption<AppVariableSource>.NewValueSome(kind0))));
        var acc = acc0;
        // Starts from this node's own pair and unions in each child's set; the final lambda
        // returns the total unchanged.
        return nodes0.Aggregate((acc), static (acc_1, node_1) => {
          return (acc_1 + ProvenanceNodeModule.inputKinds(node_1));
        }, static (_arg1) => {
          return _arg1;
        });
      }
      case ProvenanceNode.PropertyValue { _source: var kind, _parts: var nodes }: {
        var acc0 = SetModule.Singleton<System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppPropertySource>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppVariableSource>>>((new System.ValueTuple<FSharpValueOption<AppPropertySource>, FSharpValueOption<AppVariableSource>>(FSharpValueOption<AppPropertySource>.NewValueSome(kind), FSharpValueOption<AppVariableSource>.ValueNone)));
        var acc = acc0;
        return nodes.Aggregate((acc), static (acc_2, node_2) => {
          return (acc_2 + ProvenanceNodeModule.inputKinds(node_2));
        }, static (_arg2) => {
          return _arg2;
        });
      }
      default: {
        return SetModule.Empty<System.ValueTuple<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppPropertySource>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.AppVariableSource>>>();
      }
    }
  }

  public static string explain(int indent, ProvenanceNode node) {
    var pad = new string(' ', indent);
    switch (node) {
      case ProvenanceNode.Literal { _value: var value }: {
        return pad + "\"" + value + "\"";
      }
      case ProvenanceNode.VariableRef { _source: var kind0, _name: var var0, _resolved: var nodes0 }: {
        string kindLabel;
        // Only IsEnvironmentVariable sources print as "env var"; every other variable source
        // prints as "variable".
        switch (kind0) {
          case { IsEnvironmentVariable: true }: {
            kindLabel = "env var";
            break;
          }
          default: {
            kindLabel = "variable";
            break;
          }
        }
        var myString = pad + "$(" + var0 + ") [" + kindLabel + "]";
        // With no children the reference is one line; otherwise each child follows on its own line
        // at indent + 2.
        if (nodes0.IsEmpty) {
          return (myString);
        }
        else
        {
          var myString_217 = myString;
          var myString_221 = myString_217 + "\n";
          int nodeIndent_66 = indent + 2;
          return string.Concat(myString_221, StringModule.Concat("\n", ListModule.Map<ProvenanceNode, string>(new ExplainIndentMapper(nodeIndent_66), nodes0)));
        }
      }
      default: {
        var kind = ((ProvenanceNode.PropertyValue)node)._source;
        var expr = ((ProvenanceNode.PropertyValue)node)._expression;
        var evaluated = ((ProvenanceNode.PropertyValue)node)._evaluatedValue;
        var nodes = ((ProvenanceNode.PropertyValue)node)._parts;
        string kindLabel;
        // IsDirectoryAppProps sources print as Directory.App.Props.json; any other property source
        // prints as app.json.
        switch (kind) {
          case { IsDirectoryAppProps: true }: {
            kindLabel = "Directory.App.Props.json";
            break;
          }
          default: {
            kindLabel = "app.json";
            break;
          }
        }
        var myString = pad + "[" + kindLabel + "] \"" + expr + "\" => \"" + evaluated + "\"";
        // True only when the children are exactly one Literal node.
        bool resolvesToLiteral;
        int piped1_6;
        if ((nodes.IsEmpty)) {
          resolvesToLiteral = false;
        }
        else
        {
          var piped1_5 = nodes;
          if ((piped1_5.HeadOrDefault is ProvenanceNode.Literal)) {
            var xs_24 = piped1_5;
            var piped1_4 = xs_24.TailOrNull;
            piped1_6 = ((piped1_4.IsEmpty ? 1 : 0));
          }
          else
          {
            piped1_6 = 0;
          }
          resolvesToLiteral = piped1_6 != 0;
        }
        bool matchResult_4;
        // Children are hidden only when the value resolves to a single literal and the expression
        // text equals the evaluated text by ordinal comparison, as for a raw element from build.
        // Otherwise a newline and the children follow, even when the child list is empty.
        if ((!resolvesToLiteral)) {
          matchResult_4 = true;
        }
        else
        {
          if ((string.Equals(expr, evaluated))) {
            matchResult_4 = false;
          }
          else
          {
            matchResult_4 = true;
          }
        }
        if ((matchResult_4 is false)) {
          return (myString);
        }
        else
        {
          var myString_218 = myString;
          var myString_221 = myString_218 + "\n";
          int nodeIndent_65 = indent + 2;
          // Example at indent 0 for "$(HOST):80": the header line comes first, then $(HOST) [env
          // var] at two spaces, its quoted literal "localhost" at four, and the quoted ":80" at
          // two.
          return string.Concat(myString_221, StringModule.Concat("\n", ListModule.Map<ProvenanceNode, string>(new ExplainChildMapper(nodeIndent_65), nodes)));
        }
      }
    }
  }

  /// <summary>
  /// Used by buildSegmentNode to recurse into a definition's segments with the same two
  /// dictionaries.
  /// </summary>
  internal sealed class VariableSegmentMapper : FSharpFunc<AppExpressionSegment, ProvenanceNode> {
    public System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars;
    public System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars;

    internal VariableSegmentMapper(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars) {
      this.originalVars = originalVars;
      this.evaluatedVars = evaluatedVars;
    }

    public override ProvenanceNode Invoke(AppExpressionSegment seg) {
      return ProvenanceNodeModule.buildSegmentNode(seg, originalVars, evaluatedVars);
    }
  }

  /// <summary>
  /// Used by build to map the property's evaluated segments; it has the same body as
  /// VariableSegmentMapper.
  /// </summary>
  internal sealed class ExpressionSegmentMapper : FSharpFunc<AppExpressionSegment, ProvenanceNode> {
    public System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars;
    public System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars;

    internal ExpressionSegmentMapper(System.Collections.Immutable.ImmutableDictionary<string, AppExpression> originalVars, System.Collections.Immutable.ImmutableDictionary<string, AppExpression> evaluatedVars) {
      this.originalVars = originalVars;
      this.evaluatedVars = evaluatedVars;
    }

    public override ProvenanceNode Invoke(AppExpressionSegment seg) {
      return ProvenanceNodeModule.buildSegmentNode(seg, originalVars, evaluatedVars);
    }
  }

  /// <summary>
  /// Carries the child indent into explain for a VariableRef's children.
  /// </summary>
  internal sealed class ExplainIndentMapper : FSharpFunc<ProvenanceNode, string> {
    public int indent;

    internal ExplainIndentMapper(int indent) {
      this.indent = indent;
    }

    public override string Invoke(ProvenanceNode node) {
      return ProvenanceNodeModule.explain(indent, node);
    }
  }

  /// <summary>
  /// Carries the child indent into explain for a PropertyValue's children.
  /// </summary>
  internal sealed class ExplainChildMapper : FSharpFunc<ProvenanceNode, string> {
    public int indent;

    internal ExplainChildMapper(int indent) {
      this.indent = indent;
    }

    public override string Invoke(ProvenanceNode node) {
      return ProvenanceNodeModule.explain(indent, node);
    }
  }
}
