/*
 * Lists the before and after trigger events for insert, modify, delete, rename and validate,
 * stored as a byte: Before events are 0–4 and After events are 5–9.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum DatabaseTriggerEvent : byte
{
    OnBeforeInsertEvent = 0,
    OnBeforeModifyEvent = 1,
    OnBeforeDeleteEvent = 2,
    OnBeforeRenameEvent = 3,
    OnBeforeValidateEvent = 4,
    OnAfterInsertEvent = 5,
    OnAfterModifyEvent = 6,
    OnAfterDeleteEvent = 7,
    OnAfterRenameEvent = 8,
    OnAfterValidateEvent = 9
}
