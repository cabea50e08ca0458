/*
 * A ListView that reports itself to UI Automation through CheckableListViewAutomationPeer instead
 * of the default peer.
 */
using EvteBex.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace EvteBex.Controls
{
  public class CheckableListView : ListView
  {
    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new CheckableListViewAutomationPeer(this);
    }
  }
}
