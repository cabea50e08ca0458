namespace EvteBex.ExtensionPeers
{
  /// <summary>
  /// The pattern last asked of a peer, as GetLastRequestedPatternInterface reports it; Unknown when
  /// it can't be told.
  /// </summary>
  public enum PatternInterfaceExtension
  {
    Unknown,
    Invoke,
    Selection,
    Value,
    RangeValue,
    Scroll,
    ScrollItem,
    ExpandCollapse,
    Grid,
    GridItem,
    MultipleView,
    Window,
    SelectionItem,
    Dock,
    Table,
    TableItem,
    Toggle,
    Transform,
    Text,
    ItemContainer,
    VirtualizedItem,
    SynchronizedInput,
    LegacyIAccessible
  }
}
