using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ClosedXML.Excel;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace Vallavan.Prism.Reporting
{
    public static partial class FlowResultsExcelReport
    {
        /// <summary>
        /// The "Flows" sheet: one heading row with every column's header at its index, then one
        /// row per flow in the order the options give them. An AL object context fills the module
        /// and object columns, a data type context the data type column; an unresolved context
        /// leaves them empty.
        /// </summary>
        internal static void WriteFlowsSheet(XLWorkbook workbook, FlowResultsExcelReport.Options options, Unit unitVar0)
        {
            IXLWorksheet worksheet = workbook.AddWorksheet("Flows");
            FlowColumn[] columns = { FlowColumn.ModulePublisher, FlowColumn.ModuleName, FlowColumn.ObjectType, FlowColumn.ObjectName, FlowColumn.DataType, FlowColumn.NodePath, FlowColumn.Notes };
            foreach (FlowColumn column in columns)
                worksheet.Cell(1, column.Index).SetValue(column.Header);
            int row = 1;
            foreach (FlowRow flow in options.Flows)
            {
                row++;
                switch (flow.Context)
                {
                    case FlowContext.AlObject alObject:
                        worksheet.Cell(row, FlowColumn.ModulePublisher.Index).SetValue(alObject.publisher);
                        worksheet.Cell(row, FlowColumn.ModuleName.Index).SetValue(alObject.moduleName);
                        worksheet.Cell(row, FlowColumn.ObjectType.Index).SetValue(alObject.objectType.ToString());
                        worksheet.Cell(row, FlowColumn.ObjectName.Index).SetValue(alObject.objectName);
                        break;
                    case FlowContext.DataType dataType:
                        worksheet.Cell(row, FlowColumn.DataType.Index).SetValue(dataType.name);
                        break;
                }
                worksheet.Cell(row, FlowColumn.NodePath.Index).SetValue(flow.NodePath);
                worksheet.Cell(row, FlowColumn.Notes.Index).SetValue(flow.Notes);
            }
            worksheet.Range(1, 1, row, columns.Length).SetAutoFilter();
            worksheet.Columns(1, columns.Length).AdjustToContents();
        }

        /// <summary>
        /// Rows 7 to 11 of the generator sheet for a shortest path: the scenario, then the source's
        /// and the target's Prism path and descriptor.
        /// </summary>
        internal static void WriteShortestPathScenario(FlowResultsExcelReport.Options options, IXLWorksheet worksheet, FlowResultsExcelReport.FlowScenario scenario, Unit unitVar0)
        {
            var shortestPath = (FlowScenario.ShortestPath)scenario;
            worksheet.Cell(7, 1).SetValue("Scenario");
            worksheet.Cell(7, 2).SetValue("Shortest path");
            WriteNodeDescriptor(options, worksheet, 8, "Source", shortestPath.source);
            WriteNodeDescriptor(options, worksheet, 10, "Target", shortestPath.target);
        }

        /// <summary>
        /// A node's Prism path and descriptor on two rows. A node known only in the graph gets its
        /// path in the graph (module ▸ object ▸ …) as descriptor and its node id as path.
        /// </summary>
        internal static void WriteNodeDescriptor(FlowResultsExcelReport.Options options, IXLWorksheet worksheet, int row, string role, NodeDescriptor node)
        {
            worksheet.Cell(row, 1).SetValue(role + " Prism Path");
            worksheet.Cell(row + 1, 1).SetValue(role + " Descriptor");
            if (node.Path != null)
            {
                worksheet.Cell(row, 2).SetValue(node.Path.Value.UriString);
                worksheet.Cell(row + 1, 2).SetValue(node.Path.Value.PrettyPrint());
                return;
            }
            worksheet.Cell(row, 2).SetValue(node.Id.ToString(CultureInfo.InvariantCulture));
            if (node.Context != null && node.Context.Value.Nodes.TryGetValue(node.Id, out GraphNode step))
            {
                StringBuilder sb = new StringBuilder();
                AppendGraphPath(options, sb, node.Context.Value, step);
                worksheet.Cell(row + 1, 2).SetValue(sb.ToString());
            }
        }

        /// <summary>
        /// Rows 7 to 10 of the generator sheet for the reachable-rimding scenario: the scenario,
        /// the source's Prism path and descriptor, and the table with its descriptor when the
        /// scenario holds one.
        /// </summary>
        internal static void WriteReachableRimdingScenario(FlowResultsExcelReport.Options options, IXLWorksheet worksheet, FlowResultsExcelReport.FlowScenario scenario, Unit unitVar0)
        {
            var rimding = (FlowScenario.ReachableRimding)scenario;
            worksheet.Cell(7, 1).SetValue("Scenario");
            worksheet.Cell(7, 2).SetValue("Reachable rimding");
            worksheet.Cell(8, 1).SetValue("Source Prism Path");
            worksheet.Cell(8, 2).SetValue(rimding.source.UriString);
            worksheet.Cell(9, 1).SetValue("Source Descriptor");
            worksheet.Cell(9, 2).SetValue(rimding.source.PrettyPrint());
            worksheet.Cell(10, 1).SetValue("Table");
            worksheet.Cell(10, 2).SetValue(rimding.descriptors != null && rimding.descriptors.TryGetValue(rimding.table, out object descriptor)
                ? rimding.table.ToString(CultureInfo.InvariantCulture) + " " + descriptor
                : rimding.table.ToString(CultureInfo.InvariantCulture));
        }
    }
}
