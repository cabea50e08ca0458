using System;
using System.Windows;
using EvteBex.Controls;
using EvteBex.ExtensionPeers;

namespace EvteBex.Example
{
  /// <summary>
  /// Starts the library as a caller does: the UI Automation extension first, then a window with a
  /// CheckboxList whose ticked items show in the title.
  /// </summary>
  public static class Program
  {
    [STAThread]
    public static void Main()
    {
      UIAExtensionUtils.AddExtensionProperty();
      UIAExtensionUtils.AddIAccessiblePattern();

      CheckboxList list = new CheckboxList();
      list.Init("Fruit", "Select all", "Deselect all");
      list.ItemsSource = new[] { "Apple", "Banana", "Cherry" };

      Window window = new Window { Title = "EvteBex example", Width = 300, Height = 300, Content = list };
      list.ChangedMarkedObjectsList += (sender, e) => window.Title = string.Join(", ", list.GetMarkedObgects());

      new Application().Run(window);
    }
  }
}
