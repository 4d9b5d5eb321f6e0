using System.Windows.Automation.Peers;

namespace Vallavan.Prism.Mvvm;

public partial class FlatTreeView
{
    private sealed partial class FlatTreeItemAutomationPeer
    {
        /// <summary>
        /// The peer of one row's item; <paramref name="listPeer"/> is the list's peer, which hands
        /// out the peers of the child rows.
        /// </summary>
        public FlatTreeItemAutomationPeer(object item, FlatTreeViewAutomationPeer listPeer)
            : base(item, listPeer)
        {
            this.listPeer = listPeer;
        }
    }
}
