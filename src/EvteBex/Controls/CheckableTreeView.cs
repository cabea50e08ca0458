/*
 * A TreeView whose item containers, at every nesting level, are CheckableTreeViewItem, so the tree
 * and each of its items expose custom automation peers instead of the default ones.
 */
using EvteBex.Automation;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace EvteBex.Controls
{
  public class CheckableTreeView : TreeView
  {
    protected override DependencyObject GetContainerForItemOverride()
    {
      return new CheckableTreeViewItem();
    }   

    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new CheckableTreeViewAutomationPeer(this);
    }
  }

  public class CheckableTreeViewItem : TreeViewItem
  {
    /// <summary>
    /// Without this override, nested items would get plain TreeViewItem containers and the default
    /// peer.
    /// </summary>
    protected override DependencyObject GetContainerForItemOverride()
    {
      return new CheckableTreeViewItem();
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
      return new CheckableTreeViewItemAutomationPeer(this);
    }
  }
}
