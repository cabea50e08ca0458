namespace EvteBex.ExtensionPeers
{
  /// <summary>
  /// The properties this library adds to the peers. Each value is the UI Automation property id it
  /// answers, as it is the key of its entry in AutomationPeer.s_propertyInfo; WPF 4.8's peers
  /// answer none of these.
  /// </summary>
  public enum AutomationPropertyExtension
  {
    LegacyIAccessibleChildId = 30091,
    LegacyIAccessibleName = 30092,
    LegacyIAccessibleValue = 30093,
    LegacyIAccessibleDescription = 30094,
    LegacyIAccessibleRole = 30095,
    LegacyIAccessibleState = 30096,
    LegacyIAccessibleHelp = 30097,
    LegacyIAccessibleKeyboardShortcut = 30098,
    LegacyIAccessibleSelection = 30099,
    LegacyIAccessibleDefaultAction = 30100
  }
}
