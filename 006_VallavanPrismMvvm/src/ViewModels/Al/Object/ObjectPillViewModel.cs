/*
 * Immutable text, tooltip and accent for one pill; it raises no change notifications because
 * nothing changes after construction.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

public sealed class ObjectPillViewModel
{
    public ObjectPillViewModel (string text, string toolTip, PillAccent accent)
    {
        Text    = text;
        ToolTip = toolTip;
        Accent  = accent;
    }

    public string Text    { get; }
    public string ToolTip { get; }

    public PillAccent Accent { get; }
}
