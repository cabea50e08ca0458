/*
 * A ListBox that reports itself to UI Automation through CheckableListBoxAutomationPeer instead of
 * the default peer.
 */
using EvteBex.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace EvteBex.Controls
{
  public class CheckableListbox : ListBox
  {
    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new CheckableListBoxAutomationPeer(this);
    }
  }
}
