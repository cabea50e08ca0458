/*
 * Gives a CheckableListbox a list box peer that also answers LegacyIAccessible, handing pattern
 * and property requests to a provider made with the list role.
 */
using EvteBex.Controls;
using EvteBex.ExtensionPeers;
using System.Windows.Automation.Peers;

namespace EvteBex.Automation
{
  public class CheckableListBoxAutomationPeer : ListBoxAutomationPeer, IPeerExtension
  {
    private readonly CheckableLegacyIAccessibleProvider legacyProvider;

    public CheckableListBoxAutomationPeer(CheckableListbox owner) : base(owner)
    {
      // ROLE_SYSTEM_LIST
      legacyProvider = new CheckableLegacyIAccessibleProvider(this, 0x21);
    }

    public override object GetPattern(PatternInterface patternInterface)
    {
      // A null from the provider means the request was not for LegacyIAccessible, so the base list
      // box answers.
      return legacyProvider.GetPattern(patternInterface) ?? base.GetPattern(patternInterface);
    }

    public object GetExtensionProperty(AutomationPropertyExtension id)
    {
      return legacyProvider.GetExtensionProperty(id);
    }
  }
}
