/*
 * Gives each CheckableTreeViewItem a tree item peer that also serves LegacyIAccessible, passing
 * requests to a provider made with the outline item role.
 */
using EvteBex.Controls;
using EvteBex.ExtensionPeers;
using System.Windows.Automation.Peers;

namespace EvteBex.Automation
{
  public class CheckableTreeViewItemAutomationPeer : TreeViewItemAutomationPeer, IPeerExtension
  {
    private readonly CheckableLegacyIAccessibleProvider legacyProvider;

    /// <summary>
    /// Each item container gets its own provider, so the checked flag in its state comes from that
    /// container's own DataContext.
    /// </summary>
    public CheckableTreeViewItemAutomationPeer(CheckableTreeViewItem owner) : base(owner)
    {
      // ROLE_SYSTEM_OUTLINEITEM
      legacyProvider = new CheckableLegacyIAccessibleProvider(this, 0x24);
    }

    public override object GetPattern(PatternInterface patternInterface)
    {
      return legacyProvider.GetPattern(patternInterface) ?? base.GetPattern(patternInterface);
    }

    public object GetExtensionProperty(AutomationPropertyExtension id)
    {
      return legacyProvider.GetExtensionProperty(id);
    }
  }
}
