using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

public static class RimdOperationsModule
{
    /// <summary>The operation flag of an access label; ValueNone for labels that access no record.</summary>
    public static FSharpValueOption<RimdOperations> TryOf(NodeLabel label)
    {
        var operation = Typex_NodeLabel_Classification.RimdOperationOf(label);
        if (operation.IsNone) return FSharpValueOption<RimdOperations>.ValueNone;
        var op = operation.Item;
        return FSharpValueOption<RimdOperations>.NewValueSome(
            op.Equals(RimdPlus.Read) ? RimdOperations.Read
            : op.Equals(RimdPlus.Insert) ? RimdOperations.Insert
            : op.Equals(RimdPlus.Modify) ? RimdOperations.Modify
            : op.Equals(RimdPlus.Delete) ? RimdOperations.Delete
            : RimdOperations.Rename);
    }
}
