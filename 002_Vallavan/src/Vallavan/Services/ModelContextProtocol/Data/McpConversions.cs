/*
 * Translates between the tagged values of the syntax layer (CalcMethod, ProcedureScope,
 * ObsoleteState, FieldClass) and the MCP data enums. Each kind has one static module, with toData
 * going outward and ofData coming back. Each conversion is a plain switch that ends in a default
 * returning a fixed fallback instead of throwing, so an unlisted tag or unmatched value still
 * converts. ProcedureScope has only the outward direction.
 */
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Data;

public static class McpCalcMethodModule
{
    /// <summary>
    /// Converts CalcMethod to the MCP data shape.
    /// </summary>
    public static McpCalcMethod toData(CalcMethod cm)
    {
        // Dispatches on Tag. Exist has no case here, so it and any other unlisted tag reach the
        // default.
        switch (cm.Tag)
        {
            case CalcMethod.Tags.Count:
                return McpCalcMethod.Count;
            case CalcMethod.Tags.Sum:
                return McpCalcMethod.Sum;
            case CalcMethod.Tags.Average:
                return McpCalcMethod.Average;
            case CalcMethod.Tags.Min:
                return McpCalcMethod.Min;
            case CalcMethod.Tags.Max:
                return McpCalcMethod.Max;
            case CalcMethod.Tags.Lookup:
                return McpCalcMethod.Lookup;
            // The default yields Exist, which is why Exist needs no case of its own on this side.
            default:
                return McpCalcMethod.Exist;
        }
    }

    /// <summary>
    /// Converts CalcMethod from the MCP data shape.
    /// </summary>
    public static CalcMethod ofData(McpCalcMethod k)
    {
        // Every named MCP member has a case, so only a value matching none of them reaches the
        // default.
        switch (k)
        {
            case McpCalcMethod.Exist:
                return CalcMethod.Exist;
            case McpCalcMethod.Count:
                return CalcMethod.Count;
            case McpCalcMethod.Sum:
                return CalcMethod.Sum;
            case McpCalcMethod.Average:
                return CalcMethod.Average;
            case McpCalcMethod.Min:
                return CalcMethod.Min;
            case McpCalcMethod.Max:
                return CalcMethod.Max;
            case McpCalcMethod.Lookup:
                return CalcMethod.Lookup;
            // Unmatched input becomes Exist rather than raising an error, the same fallback toData
            // uses.
            default:
                return CalcMethod.Exist;
        }
    }
}

public static class McpProcedureAccessModule
{
    /// <summary>
    /// Converts ProcedureScope to the MCP data shape.
    /// </summary>
    public static McpProcedureAccess toData(ProcedureScope scope)
    {
        // Only Internal, Protected and Global are matched by tag; any other tag becomes Local.
        switch (scope.Tag)
        {
            case ProcedureScope.Tags.Internal:
                return McpProcedureAccess.Internal;
            case ProcedureScope.Tags.Protected:
                return McpProcedureAccess.Protected;
            case ProcedureScope.Tags.Global:
                return McpProcedureAccess.Global;
            // Local is produced solely through this default, so a new scope tag would also surface
            // as Local.
            default:
                return McpProcedureAccess.Local;
        }
    }
}

public static class McpObsoleteStateModule
{
    /// <summary>
    /// Converts ObsoleteState domain type to the MCP data shape.
    /// </summary>
    public static McpObsoleteState toData(ObsoleteState os)
    {
        // The four listed tags map by name; any other tag, including whatever tag No carries,
        // becomes No.
        switch (os.Tag)
        {
            case ObsoleteState.Tags.Moved:
                return McpObsoleteState.Moved;
            case ObsoleteState.Tags.Pending:
                return McpObsoleteState.Pending;
            case ObsoleteState.Tags.PendingMove:
                return McpObsoleteState.PendingMove;
            case ObsoleteState.Tags.Removed:
                return McpObsoleteState.Removed;
            default:
                return McpObsoleteState.No;
        }
    }

    /// <summary>
    /// Converts ObsoleteState from MCP data shape to domain type.
    /// </summary>
    public static ObsoleteState ofData(McpObsoleteState k)
    {
        switch (k)
        {
            case McpObsoleteState.No:
                return ObsoleteState.No;
            case McpObsoleteState.Moved:
                return ObsoleteState.Moved;
            case McpObsoleteState.Pending:
                return ObsoleteState.Pending;
            case McpObsoleteState.PendingMove:
                return ObsoleteState.PendingMove;
            case McpObsoleteState.Removed:
                return ObsoleteState.Removed;
            // Falls back to No, the same state toData uses for unlisted tags, so such values
            // settle on No both ways.
            default:
                return ObsoleteState.No;
        }
    }
}

public static class McpFieldClassModule
{
    /// <summary>
    /// Converts FieldClass to the MCP data shape.
    /// </summary>
    public static McpFieldClass toData(FieldClass fc)
    {
        // Only the two flow kinds are matched; any other tag becomes Normal.
        switch (fc.Tag)
        {
            case FieldClass.Tags.FlowField:
                return McpFieldClass.FlowField;
            case FieldClass.Tags.FlowFilter:
                return McpFieldClass.FlowFilter;
            default:
                return McpFieldClass.Normal;
        }
    }

    /// <summary>
    /// Converts FieldClass from the MCP data shape.
    /// </summary>
    public static FieldClass ofData(McpFieldClass k)
    {
        switch (k)
        {
            case McpFieldClass.Normal:
                return FieldClass.Normal;
            case McpFieldClass.FlowField:
                return FieldClass.FlowField;
            case McpFieldClass.FlowFilter:
                return FieldClass.FlowFilter;
            // Falls back to Normal, matching toData's default, so unmatched input converts to
            // Normal in either direction.
            default:
                return FieldClass.Normal;
        }
    }
}
