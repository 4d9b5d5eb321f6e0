/*
 * Supplies ordering, hashing and equality for EventPublisherDescriptor values by switching on the
 * descriptor's Tag and working on the payload of that one case. Cases 0 to 3 carry annotation
 * objects and pass the work to the payload's own CompareTo, Equals or GetHashCode together with a
 * comparer. Cases 4 and 5 carry enums, which are handled through their byte values. The two
 * compare methods differ only in their comparer: one always uses F#'s GenericComparer, the other
 * uses the one passed in.
 */
using Vallavan.Basis;
using Vallavan.Syntax;

#nullable disable

#pragma warning disable CS0660
#pragma warning disable CS0661
#pragma warning disable FS1182
#pragma warning disable FS3370
#pragma warning disable FS3534
namespace App.Comparison {

static internal class EventPublisherDescriptorComparison
{
internal static int CompareEventPublisherDescriptors(global::Vallavan.Index.EventPublisherDescriptor @this, global::Vallavan.Index.EventPublisherDescriptor obj, global::Microsoft.FSharp.Core.Unit unitVar1624) {
switch (@this.Tag)
{
case 0:

// The annotation's CompareTo receives F#'s GenericComparer for comparing its nested fields.
return ((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)obj).item, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
case 1:

return ((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)obj).item, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
case 2:

return ((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)obj).item, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
case 3:

return ((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)obj).item, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
case 4:

global::Vallavan.Index.DatabaseTriggerEvent item = ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)@this).item;
global::Vallavan.Index.DatabaseTriggerEvent item2 = ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)obj).item;
// Yields 1, 0 or -1 from two comparisons of the byte values: 2 against 5 gives 0 - 1 = -1, and 5
// against 5 gives 0 - 0 = 0.
return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
case 5:

global::Vallavan.Index.PageTriggerEvent item3 = ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)@this).item;
global::Vallavan.Index.PageTriggerEvent item4 = ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)obj).item;
return ((byte)item3 > (byte)item4 ? 1 : 0) - ((byte)item3 < (byte)item4 ? 1 : 0);
// A Tag outside 0 to 5 compares as equal.
default:
return 0;
}
}

/// <summary>
/// Uses the same per-case logic as CompareEventPublisherDescriptors, but the annotation cases
/// forward the caller's comparer, so nested fields are ordered by it; the enum cases ignore it.
/// </summary>
internal static int CompareEventPublisherDescriptorsWith(global::System.Collections.IComparer comp, global::Vallavan.Index.EventPublisherDescriptor @this, global::Vallavan.Index.EventPublisherDescriptor objTemp, global::Microsoft.FSharp.Core.Unit unitVar1633) {
switch (@this.Tag)
{
case 0:
return ((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)objTemp).item, comp);
case 1:
return ((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)objTemp).item, comp);
case 2:
return ((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)objTemp).item, comp);
case 3:
return ((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)@this).item.CompareTo((object)((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)objTemp).item, comp);
case 4:

global::Vallavan.Index.DatabaseTriggerEvent item = ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)@this).item;
global::Vallavan.Index.DatabaseTriggerEvent item2 = ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)objTemp).item;
return ((byte)item > (byte)item2 ? 1 : 0) - ((byte)item < (byte)item2 ? 1 : 0);
case 5:

global::Vallavan.Index.PageTriggerEvent item3 = ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)@this).item;
global::Vallavan.Index.PageTriggerEvent item4 = ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)objTemp).item;
return ((byte)item3 > (byte)item4 ? 1 : 0) - ((byte)item3 < (byte)item4 ? 1 : 0);
default:
return 0;
}
}

/// <summary>
/// Seeds num with the case's tag, then mixes it once with the payload hash as num = -1640531527 +
/// payloadHash + (num &lt;&lt; 6) + (num &gt;&gt; 2), wrapping on overflow inside unchecked.
/// Folding in the tag keeps two cases with equal payload hashes apart. Annotation payloads are
/// hashed with comp, while enum payloads use their byte value directly.
/// </summary>
internal static int GetEventPublisherDescriptorHashCode(global::System.Collections.IEqualityComparer comp, global::Vallavan.Index.EventPublisherDescriptor @this, global::Microsoft.FSharp.Core.Unit unitVar1642) {
int num = 0;
switch (@this.Tag)
{
case 0:

global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent busyEvent = (global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)@this;
num = 0;
// With tag 0 both shift terms are zero, so the result is just the constant plus the annotation's
// hash.
num = unchecked(-1640531527 + (((global::Vallavan.Syntax.BusinessEventAnnotation)busyEvent.item).GetHashCode(comp) + ((num << 6) + (num >> 2))));
return num;
case 1:

global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent externalBusyEvent = (global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)@this;
num = 1;
num = unchecked(-1640531527 + (((global::Vallavan.Syntax.ExternalBusinessEventAnnotation)externalBusyEvent.item).GetHashCode(comp) + ((num << 6) + (num >> 2))));
return num;
case 2:

global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent integrationEvent = (global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)@this;
num = 2;
num = unchecked(-1640531527 + (((global::Vallavan.Syntax.IntegrationEventAnnotation)integrationEvent.item).GetHashCode(comp) + ((num << 6) + (num >> 2))));
return num;
case 3:

global::Vallavan.Index.EventPublisherDescriptor.InternalEvent internalEvent = (global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)@this;
num = 3;
num = unchecked(-1640531527 + (((global::Vallavan.Syntax.InternalEventAnnotation)internalEvent.item).GetHashCode(comp) + ((num << 6) + (num >> 2))));
return num;
case 4:

global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent databaseTriggerEvent = (global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)@this;
num = 4;
// Example: tag 4 with byte value 3 gives 256 + 1 + 3 = 260, and adding the constant gives
// -1640531267.
num = unchecked(-1640531527 + ((byte)databaseTriggerEvent.item + ((num << 6) + (num >> 2))));
return num;
case 5:

global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent pageTriggerEvent = (global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)@this;
num = 5;
num = unchecked(-1640531527 + ((byte)pageTriggerEvent.item + ((num << 6) + (num >> 2))));
return num;
default:
// An unknown Tag hashes to 0.
return num;
}
}

internal static bool EventPublisherDescriptorsEqual(global::Vallavan.Index.EventPublisherDescriptor @this, global::Vallavan.Index.EventPublisherDescriptor obj, global::System.Collections.IEqualityComparer comp, global::Microsoft.FSharp.Core.Unit unitVar1651) {
switch (@this.Tag)
{
case 0:
return ((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)@this).item.Equals((object)((global::Vallavan.Index.EventPublisherDescriptor.BusinessEvent)(object)obj).item, comp);
case 1:
return ((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)@this).item.Equals((object)((global::Vallavan.Index.EventPublisherDescriptor.ExternalBusinessEvent)(object)obj).item, comp);
case 2:
return ((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)@this).item.Equals((object)((global::Vallavan.Index.EventPublisherDescriptor.IntegrationEvent)(object)obj).item, comp);
case 3:
return ((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)@this).item.Equals((object)((global::Vallavan.Index.EventPublisherDescriptor.InternalEvent)(object)obj).item, comp);
case 4:
// Enum payloads compare with ==, so comp plays no part here.
return ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)@this).item == ((global::Vallavan.Index.EventPublisherDescriptor.DatabaseTriggerEvent)(object)obj).item;
case 5:
return ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)@this).item == ((global::Vallavan.Index.EventPublisherDescriptor.PageTriggerEvent)(object)obj).item;
default:
// A Tag outside 0 to 5 is never equal, even to itself, whereas the compare methods return 0 for
// it.
return false;
}
}
}

}
