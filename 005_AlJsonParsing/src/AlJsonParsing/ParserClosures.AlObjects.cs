/*
 * Builds a report object from its JSON form by walking the object's properties once and keeping
 * the value of each recognised key in a local slot, then packing those slots into the nested tuple
 * that AlObject.NewReport takes. Keys are compared case-insensitively, and a repeated key
 * overwrites the earlier value. Value options gathered during the walk are turned into F# options,
 * where None is null, before the tuple is built. DataItemParser adapts the parser's per-element
 * method to an F# function so ParseArray can call it, and ReportExtensionBuilder holds a parser
 * and an element in the same closure shape.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;

namespace AlJsonParsing
{
  internal static partial class ParserClosures
  {
    internal sealed partial class AlObjectThunk :
      FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
      public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
      {
        // Every slot starts empty or None, so a key that never appears leaves a neutral default in
        // the report rather than an unset value.
        FSharpValueOption<int> c = FSharpValueOption<int>.ValueNone;
        FSharpValueOption<string> d = FSharpValueOption<string>.ValueNone;
        Vallavan.Syntax.Property i = Vallavan.Syntax.Property.PropertyEmpty;
        FSharpList<VariableDeclarations> m = FSharpList<VariableDeclarations>.Empty;
        ProcedureDeclaration r = ProcedureDeclaration.ProcedureDeclarationEmpty;
        // Request page slot; it has the same shape as the request page part of the report tuple,
        // so a ValueSome can be rewrapped as Some unchanged.
        FSharpValueOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> t = FSharpValueOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.ValueNone;
        ReportDataItems x = ReportDataItems.ReportDataItemsEmpty;
        FSharpValueOption<Rendering> y = FSharpValueOption<Rendering>.ValueNone;
        FSharpValueOption<Labels> @as = FSharpValueOption<Labels>.ValueNone;
        ImmutableArray<JsonPositionedProperty> by = element.EnumerateObject();
        // One pass in document order; if a key occurs twice, the later value is the one used.
        foreach (JsonPositionedProperty @do in by)
        {
          string id = @do.Name;
          // OrdinalIgnoreCase means "id", "ID" and "Id" all match this branch.
          bool @if = string.Equals("Id", id, StringComparison.OrdinalIgnoreCase);
          if (@if)
          {
            // GetInt32 reads the value as a number.
            c = FSharpValueOption<int>.NewValueSome(@do.Value.GetInt32());
          }
          else
          {
            bool @in = string.Equals("Name", id, StringComparison.OrdinalIgnoreCase);
            if (@in)
            {
              d = FSharpValueOption<string>.NewValueSome(@do.Value.GetString());
            }
            else
            {
              bool @is = string.Equals("Properties", id, StringComparison.OrdinalIgnoreCase);
              if (@is)
              {
                // Properties are parsed as a whole; a second Properties key replaces the first
                // result instead of merging with it.
                i = @this.ParseProperties(@do.Value);
              }
              else
              {
                bool mc = string.Equals("Variables", id, StringComparison.OrdinalIgnoreCase);
                if (mc)
                {
                  m = @this.ParseVariables(@do.Value);
                }
                else
                {
                  bool mn = string.Equals("Methods", id, StringComparison.OrdinalIgnoreCase);
                  if (mn)
                  {
                    // The method list can hold more than procedures; SelectProcedures keeps only
                    // the procedures, and the report's event slot is filled empty further down.
                    FSharpList<MethodChoice> mo = @this.ParseMethods(@do.Value);
                    System.Collections.Generic.IEnumerable<MethodChoice> mp = mo;
                    r = Extensions.ToProcedureDeclarationSequence(MethodChoice.SelectProcedures(mp));
                  }
                  else
                  {
                    bool mq = string.Equals("RequestPage", id, StringComparison.OrdinalIgnoreCase);
                    if (mq)
                    {
                      // The key's position goes along with the value so the request page can
                      // record where it was declared.
                      t = @this.ParseRequestPage(@do.Value, @do.PositionedName);
                    }
                    else
                    {
                      bool mr = string.Equals("DataItems", id, StringComparison.OrdinalIgnoreCase);
                      if (mr)
                      {
                        // DataItemParser turns each array element into a ReportDataItem through
                        // ParseReportDataItem, and the results are gathered into a ReportDataItems
                        // sequence.
                        x = Extensions.ToReportDataItemsSequence(@this.ParseArray<ReportDataItem>(@do.Value, new DataItemParser(@this)));
                      }
                      else
                      {
                        bool ms = string.Equals("Layouts", id, StringComparison.OrdinalIgnoreCase);
                        if (ms)
                        {
                          y = FSharpValueOption<Rendering>.NewValueSome(@this.ParseReportLayouts(@do.Value));
                        }
                        else
                        {
                          bool mt = string.Equals("Labels", id, StringComparison.OrdinalIgnoreCase);
                          if (mt)
                          {
                            @as = FSharpValueOption<Labels>.NewValueSome(@this.ParseReportLabels(@do.Value));
                          }
                          else
                          {
                            // This key is matched so that it does not go to the unhandled report,
                            // and its value is ignored.
                            bool mu = string.Equals("ReferenceSourceFileName", id, StringComparison.OrdinalIgnoreCase);
                            if (mu)
                            {
                              continue;
                            }
                            else
                            {
                              // Any other key, such as "Triggers", is passed to unhandledProperty
                              // with the "Report" context, and the loop goes on with the next
                              // property.
                              @this.unhandledProperty("Report", @do);
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
        FSharpList<VariableDeclarations> mv = m;
        ProcedureDeclaration mw = r;
        // The report's own variable and procedure section carries no events and no positions; only
        // m and r come from the JSON.
        EventDeclaration mx = EventDeclaration.EventDeclarationEmpty;
        ImmutableArray<Position> my = ImmutableArray<Position>.Empty;
        Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> mz = new Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>(mv, mw, mx, my);
        FSharpOption<DataSet> nj;
        // A DataSet is wrapped only when data items were found; otherwise the data set slot is
        // None (null).
        if (x.IsReportDataItemsEmpty)
        {
          nj = null;
        }
        else
        {
          // The DataSet gets an empty position array, since no positions are stored for the data
          // items key.
          nj = FSharpOption<DataSet>.Some(DataSet.NewDataSet(new ValueTuple<ReportDataItems, ImmutableArray<Position>>(x, ImmutableArray<Position>.Empty)));
        }
        FSharpOption<DataSet> na = nj;
        Vallavan.Syntax.Property nb = i;
        FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> nc;
        FSharpValueOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> nd = t;
        FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> nk;
        // ValueSome becomes Some with the same tuple, and ValueNone becomes null, which is F#
        // None.
        if (nd.Tag == FSharpValueOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.Tags.ValueSome)
        {
          nk = FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.Some(nd.Item);
        }
        else
        {
          nk = null;
        }
        nc = nk;
        FSharpOption<Rendering> ne;
        FSharpValueOption<Rendering> nf = y;
        FSharpOption<Rendering> nl;
        // The layouts and labels conversions below follow the same ValueOption to Option rule.
        if (nf.Tag == FSharpValueOption<Rendering>.Tags.ValueSome)
        {
          nl = FSharpOption<Rendering>.Some(nf.Item);
        }
        else
        {
          nl = null;
        }
        ne = nl;
        FSharpOption<Labels> ng;
        FSharpValueOption<Labels> nh = @as;
        FSharpOption<Labels> nm;
        if (nh.Tag == FSharpValueOption<Labels>.Tags.ValueSome)
        {
          nm = FSharpOption<Labels>.Some(nh.Item);
        }
        else
        {
          nm = null;
        }
        ng = nm;
        // Tuple order: properties, data set, request page, layouts, labels, then the variables and
        // procedures section.
        Tuple<Vallavan.Syntax.Property, FSharpOption<DataSet>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>> ni = new Tuple<Vallavan.Syntax.Property, FSharpOption<DataSet>, FSharpOption<Tuple<Vallavan.Syntax.Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, FSharpOption<Rendering>, FSharpOption<Labels>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>(nb, na, nc, ne, ng, mz);
        // Id and Name are read with Value, so the report expects both keys to be present;
        // positions come from the whole element, not from any single property.
        return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewReport(c.Value, d.Value, ni, Typex_Json_Al.ElementPositions(element)));
      }
    }

    /// <summary>
    /// Closure object that lets ParseArray call ParseReportDataItem on each array element.
    /// </summary>
    [Serializable]
    internal sealed class DataItemParser :
      FSharpFunc<JsonPositionedElement, ReportDataItem>
    {
      /// <summary>
      /// The parser that each element is forwarded to.
      /// </summary>
      public JsonSymbolObjectAstParser @this;
      internal DataItemParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }

      public override ReportDataItem Invoke(JsonPositionedElement element)
      {
        // Parsing is done entirely by the parser; this wrapper adds no state or checks.
        return @this.ParseReportDataItem(element);
      }
    }

    [Serializable]
    internal sealed partial class ReportExtensionBuilder :
      FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
      /// <summary>
      /// Parser captured when the closure is constructed.
      /// </summary>
      public JsonSymbolObjectAstParser @this;

      /// <summary>
      /// JSON element captured together with the parser.
      /// </summary>
      public JsonPositionedElement element;
      internal ReportExtensionBuilder(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
    }
  }
}
