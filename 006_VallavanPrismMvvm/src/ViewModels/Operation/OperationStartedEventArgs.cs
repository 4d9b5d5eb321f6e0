/*
 * Carries a started operation's task and a flag saying whether the operation is visible to
 * listeners of an operation-start event.
 */
using System;
using System.Threading.Tasks;

namespace Vallavan.Prism.Mvvm.ViewModels.Operation;

public sealed
class OperationStartedEventArgs : EventArgs
{
    private Task    task;
    private Boolean isVisible;
    public OperationStartedEventArgs(Task task, Boolean isVisible)
    {
        this.task       = task;
        this.isVisible  = isVisible;
    }

    public Task    Task        => task;
    public Boolean IsVisible   => isVisible;
}
