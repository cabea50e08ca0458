/*
 * Helpers that move keyboard focus onto a ListBox item, either directly or through a
 * CheckboxList's inner ListBox, and that force a ListBox to redraw its items. Focusing runs in an
 * async void method after a short delay, so callers return before focus actually moves.
 * ListBoxRefresh turns a directly filled ListBox into an ItemsSource-bound one so its default view
 * can be refreshed, then restores the selected index and focus.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EvteBex.Controls;
using Microsoft.Win32;

namespace EvteBex
{
    public static class WindowsFunctions
    {
        public static void SetFocusToListBox(CheckboxList cbl, int index = 0)
        {
            WindowsFunctions.SetFocusToListBox(cbl.GetListBox(), index);
        }


        public static async void SetFocusToListBox(ListBox lb, int index = 0)
        {
            // The delay gives the list time to generate item containers; without it
            // ContainerFromItem can return null and no item would get focus.
            await Task.Delay(100);

            lb.SelectedIndex = index;
            lb.ScrollIntoView(lb.SelectedItem);
            var listBoxItem = lb.ItemContainerGenerator.ContainerFromItem(lb.SelectedItem);
            // A null container, or one that is not an input element, leaves focus unchanged.
            if (listBoxItem is IInputElement)
            {
                (listBoxItem as IInputElement).Focus();
            }
        }


        public static void SetFocusToListBoxWithCheck(CheckboxList cbl, int index = 0)
        {
            WindowsFunctions.SetFocusToListBoxWithCheck(cbl.GetListBox(), index);
        }

        public static void SetFocusToListBoxWithCheck(ListBox lb, int index = 0)
        {
            if (lb.Items.Count > 0)
            {
                // Taking focusability off the ListBox itself makes focus land on an item; an empty
                // list has no item, so the list box takes focus instead.
                lb.Focusable = false;
                SetFocusToListBox(lb, index);
            }
            else
            {
                lb.Focusable = true;
                lb.Focus();
            }
        }

        public static void ListBoxRefresh(ListBox lb)
        {

            int index = lb.SelectedIndex;


            if (lb.ItemsSource == null)
            {
                ObservableCollection<object> itemSource = new ObservableCollection<object>();
                for (int i = 0; i < lb.Items.Count; i++)
                {
                    itemSource.Add(lb.Items[i]);
                }
                // Items are copied out first and then cleared, because WPF refuses an ItemsSource
                // while Items still holds directly added entries.
                lb.Items.Clear();
                lb.ItemsSource = itemSource;
            }
            // Refreshing the default view makes the list redraw from its source; the saved index
            // is then reselected and focused.
            CollectionViewSource.GetDefaultView(lb.ItemsSource).Refresh();

            SetFocusToListBox(lb, index);
        }
    }


}
