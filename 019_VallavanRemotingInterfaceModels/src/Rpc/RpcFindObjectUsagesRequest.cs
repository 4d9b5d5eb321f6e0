namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Wire form: every field is a plain string; URI strings may be percent-escaped and are decoded on
/// read.
/// </summary>
public sealed class RpcFindObjectUsagesRequest
{
    /// <summary>
    /// A blank value is read as the URI "empty:".
    /// </summary>
    public string Workspace { get; set; }

    public string File { get; set; }

    /// <summary>
    ///     Module ID for extension objects. Empty for standard BC objects.
    /// </summary>
    public string ModuleId { get; set; }

    /// <summary>
    ///     AL object type name e.g. "Table", "Codeunit", "Enum", "EnumExtension".
    /// </summary>
    public string ObjectTypeName { get; set; }

    /// <summary>
    ///     AL object name e.g. "DimensionValue", "MyTable".
    /// </summary>
    public string ObjectName { get; set; }
}
