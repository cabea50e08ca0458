/*
 * Gives a CheckableTreeView a tree view peer that also serves LegacyIAccessible, through a
 * provider made with the outline role.
 */
using EvteBex.Controls;
using EvteBex.ExtensionPeers;
using System.Windows.Automation.Peers;

namespace EvteBex.Automation
{
  public class CheckableTreeViewAutomationPeer : TreeViewAutomationPeer, IPeerExtension
  {
    private readonly CheckableLegacyIAccessibleProvider legacyProvider;

    public CheckableTreeViewAutomationPeer(CheckableTreeView owner) : base(owner)
    {
      // ROLE_SYSTEM_OUTLINE
      legacyProvider = new CheckableLegacyIAccessibleProvider(this, 0x23);
    }

    public override object GetPattern(PatternInterface patternInterface)
    {
      // The provider claims only a Dock request that comes just after a LegacyIAccessible lookup;
      // other requests reach the tree view's own patterns.
      return legacyProvider.GetPattern(patternInterface) ?? base.GetPattern(patternInterface);
    }

    public object GetExtensionProperty(AutomationPropertyExtension id)
    {
      // Ids outside the provider's listed cases yield null.
      return legacyProvider.GetExtensionProperty(id);
    }
  }
}
