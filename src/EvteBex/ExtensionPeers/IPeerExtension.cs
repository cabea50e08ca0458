namespace EvteBex.ExtensionPeers
{
  /// <summary>
  /// A peer that answers the extension properties; other peers yield null for them.
  /// </summary>
  public interface IPeerExtension
  {
    object GetExtensionProperty(AutomationPropertyExtension id);
  }
}
