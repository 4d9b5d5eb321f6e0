/*
 * Defines serializable single-bit flags that can be OR-combined into one value.
 */
using System;

namespace Vallavan.Semantics;

[Serializable]
[Flags]
public enum CodeUsageFlags
{
    /// <summary>
    /// Zero means no flag set; HasFlag(None) returns true for any value.
    /// </summary>
    None = 0,
    FieldTransfer = 0x01,
    AssignmentTarget = 0x02,
    MessageParameter = 0x04,
    Clear = 0x08,
    RecordTemporary = 0x10,
    ParameterByReference = 0x20,
    Reregistration = 0x40,
    Implicit = 0x80
}
