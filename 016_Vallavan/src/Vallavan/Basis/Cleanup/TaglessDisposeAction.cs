/*
 * Turns a dispose action into a tagged action, with an optional synchronization context.
 */
namespace Vallavan.Basis.Cleanup;

using System.Threading;
using Microsoft.FSharp.Core;

[AutoOpen]
public static class TaglessDisposeAction
{
    public static TaggedDisposeAction<TTag> CreateTagged<TTag>(
        DisposeAction @this,
        TTag tag,
        [OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext)
    {
        // An absent F# option arrives as null, which gives no context.
        var context = synchronizationContext != null ? synchronizationContext.Value : null;

        return new TaggedDisposeAction<TTag>(tag, @this, context);
    }

    public static TaggedDisposeAction<Unit> CreateUntagged(DisposeAction action) =>
        CreateTagged<Unit>(action, null, null);
}
