using EvteBex.Classes;
using EvteBex.ExtensionPeers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace EvteBex.Automation
{
  /// <summary>
  /// The LegacyIAccessible provider of the Checkable peers. It answers from the peer it was made for
  /// and the MSAA role it was given, and holds what the peers share, so each peer stays a few lines.
  /// </summary>
  public class CheckableLegacyIAccessibleProvider : BaseILegacyIAccessibleProvider
  {
    private readonly UIElementAutomationPeer peer;
    private readonly uint role;

    public CheckableLegacyIAccessibleProvider(UIElementAutomationPeer peer, uint role)
    {
      this.peer = peer;
      this.role = role;
    }

    public override string Name => peer.GetName();

    public override string Help => peer.GetHelpText();

    public override string KeyboardShortcut => peer.GetAccessKey();

    public override uint Role => role;

    public override uint state
    {
      get
      {
        uint result = 0;
        // STATE_SYSTEM_CHECKED
        if (peer.Owner is FrameworkElement element && element.DataContext is CheckboxListItem item && item.IsChecked)
          result |= 0x10;
        // STATE_SYSTEM_FOCUSED
        if (peer.HasKeyboardFocus())
          result |= 0x4;
        // STATE_SYSTEM_FOCUSABLE
        if (peer.IsKeyboardFocusable())
          result |= 0x100000;
        return result;
      }
    }

    /// <summary>
    /// The LegacyIAccessible pattern is registered with Dock as its stand-in, so a request for Dock
    /// right after the pattern table was read for LegacyIAccessible is a request for this provider.
    /// Null otherwise, for the peer to answer as its base does.
    /// </summary>
    public object GetPattern(PatternInterface patternInterface)
    {
      if (patternInterface == PatternInterface.Dock && UIAExtensionUtils.GetLastRequestedPatternInterface() == PatternInterfaceExtension.LegacyIAccessible)
        return this;
      return null;
    }

    /// <summary>
    /// Role and State are given as int, the type UI Automation gives these two properties.
    /// </summary>
    public object GetExtensionProperty(AutomationPropertyExtension id)
    {
      switch (id)
      {
        case AutomationPropertyExtension.LegacyIAccessibleChildId: return ChildId;
        case AutomationPropertyExtension.LegacyIAccessibleName: return Name;
        case AutomationPropertyExtension.LegacyIAccessibleValue: return Value;
        case AutomationPropertyExtension.LegacyIAccessibleDescription: return Description;
        case AutomationPropertyExtension.LegacyIAccessibleRole: return (int)Role;
        case AutomationPropertyExtension.LegacyIAccessibleState: return (int)state;
        case AutomationPropertyExtension.LegacyIAccessibleHelp: return Help;
        case AutomationPropertyExtension.LegacyIAccessibleKeyboardShortcut: return KeyboardShortcut;
        case AutomationPropertyExtension.LegacyIAccessibleSelection: return GetSelection();
        case AutomationPropertyExtension.LegacyIAccessibleDefaultAction: return DefaultAction;
        default: return null;
      }
    }
  }
}
