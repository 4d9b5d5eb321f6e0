using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// Holds a service's status and raises statusChanged, with the failure if there is one, each
    /// time it is set.
    /// </summary>
    public sealed class CodeGraphStatusRelay
    {
        internal CodeGraphStatus status = CodeGraphStatus.Inactive;
        internal readonly FSharpEvent<CodeGraphStatusChangedEvent> statusChanged = new FSharpEvent<CodeGraphStatusChangedEvent>();

        /// <summary>
        /// Sets the status; the timestamp defaults to now.
        /// </summary>
        public void Set(CodeGraphStatus newStatus, FSharpOption<Exception> exception, FSharpOption<DateTimeOffset> timestamp)
        {
            status = newStatus;
            var exceptions = exception is null ? FSharpList<Exception>.Empty : FSharpList<Exception>.Cons(exception.Value, FSharpList<Exception>.Empty);
            statusChanged.Trigger(new CodeGraphStatusChangedEvent(newStatus, timestamp is null ? DateTimeOffset.Now : timestamp.Value, exceptions));
        }

        /// <summary>
        /// Reports an exception under the current status, which stays as it is.
        /// </summary>
        public void addException(Exception exception) =>
            statusChanged.Trigger(new CodeGraphStatusChangedEvent(status, DateTimeOffset.Now, FSharpList<Exception>.Cons(exception, FSharpList<Exception>.Empty)));
    }
}
