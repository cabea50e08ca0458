/*
 * Gives a CheckableListView a list view peer that also serves LegacyIAccessible, passing pattern
 * and property requests to a provider made with the list role.
 */
using EvteBex.Controls;
using EvteBex.ExtensionPeers;
using System.Windows.Automation.Peers;

namespace EvteBex.Automation
{
  public class CheckableListViewAutomationPeer : ListViewAutomationPeer, IPeerExtension
  {
    private readonly CheckableLegacyIAccessibleProvider legacyProvider;

    public CheckableListViewAutomationPeer(CheckableListView owner) : base(owner)
    {
      // ROLE_SYSTEM_LIST
      legacyProvider = new CheckableLegacyIAccessibleProvider(this, 0x21);
    }

    public override object GetPattern(PatternInterface patternInterface)
    {
      // Any request other than the Dock one that follows a LegacyIAccessible lookup gets null
      // here, so the list view answers.
      return legacyProvider.GetPattern(patternInterface) ?? base.GetPattern(patternInterface);
    }

    public object GetExtensionProperty(AutomationPropertyExtension id)
    {
      return legacyProvider.GetExtensionProperty(id);
    }
  }
}
