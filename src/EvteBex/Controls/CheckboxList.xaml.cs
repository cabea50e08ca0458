/*
 * A WPF user control that shows a list in which each entry has a check box, and reports which
 * entries are checked. It is built around a ListBox named LB whose entries are CheckboxListItem
 * wrappers, each holding an IsChecked flag and the original ContentObject. Setting ItemsSource
 * wraps the supplied objects. Checks then change through an entry's CheckBox, the Space key, or
 * the select-all and deselect-all buttons, and each of these paths updates the wrapper and raises
 * ChangedMarkedObjectsList. GetMarkedObgects reads the checked content objects back, and selection
 * changes in LB are re-raised as SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvteBex.Classes;

namespace EvteBex.Controls
{
    /// <summary>
    /// Interaction logic for CheckboxList.xaml
    /// </summary>
    public partial class CheckboxList : UserControl
    {
        #region Commands
        /// <summary>
        /// The command is static, so every CheckboxList shares this one object, with Alt+A as its
        /// input gesture.
        /// </summary>
        public static RoutedCommand SelectAll_Command = new RoutedCommand(" ", typeof(CheckboxList), new InputGestureCollection() {
            new KeyGesture(Key.A, ModifierKeys.Alt, "Alt+A")
        });

        /// <summary>
        /// This shared static command uses Alt+D as its input gesture.
        /// </summary>
        public static RoutedCommand DeselectAll_Command = new RoutedCommand(" ", typeof(CheckboxList), new InputGestureCollection() {
            new KeyGesture(Key.D, ModifierKeys.Alt, "Alt+D")
        });
        #endregion

        #region Event CheckboxList.SelectionChanged
        public delegate void SelectionChangedHandler(object sender, SelectionChangedEventArgs e);
        public event SelectionChangedHandler SelectionChanged;
        #endregion

        #region Event CheckboxList.ChangedMarkedObjectsList
        public event EventHandler ChangedMarkedObjectsList;
        /// <summary>
        /// The null check makes raising the event with no subscribers a no-op.
        /// </summary>
        protected void OnChangedMarkedObjectsList() {
            if (ChangedMarkedObjectsList != null)
                ChangedMarkedObjectsList(this, EventArgs.Empty);
        }
        #endregion 

        public CheckboxList()
        {
            InitializeComponent();
        }

        #region Properties
        public IEnumerable ItemsSource
        {
            get { return LB.ItemsSource; }
            set
            {
                ObservableCollection<CheckboxListItem> ACBLI = new ObservableCollection<CheckboxListItem>();
                foreach (object o in value)
                    ACBLI.Add(new CheckboxListItem(o));

                // Only the first wrapper is tested. For three plain strings, LB gets three new
                // wrappers, while a collection already holding CheckboxListItem objects is used as
                // given so they are not wrapped twice. An empty input leaves LB with an empty
                // collection.
                LB.ItemsSource = ((ACBLI.Count > 0) && (ACBLI[0].ContentObject is CheckboxListItem)) ? value : ACBLI;

                // Both buttons are enabled only while the list has at least one item.
                SelectAllButton.IsEnabled = (LB.Items.Count > 0);
                DeselectAllButton.IsEnabled = (LB.Items.Count > 0);
            }
        }
        public ItemCollection Items
        {
            get { return LB.Items; }
        }
        public object SelectedItem
        {
            get { return LB.SelectedItem; }
            set { LB.SelectedItem = value; }
        }
        public int SelectedIndex
        {
            get { return LB.SelectedIndex; }
            set { LB.SelectedIndex = value; }
        }
        public Visibility ButtonsVisibility
        {
            get { return SelectAllButton.Visibility; }
            set { SelectAllButton.Visibility = value; DeselectAllButton.Visibility = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The list name is applied both to the visible label and to the automation name. Each
        /// button text is also applied to its matching menu item so the two stay alike.
        /// </summary>
        public void Init(String listName, String selectAllButtonName, String deselectAllButtonName)
        {
            ListNameLabel.Content = listName;
            AutomationProperties.SetName(LB, listName);

            SelectAllButton.Content = selectAllButtonName;
            SelectAllMI.Header = selectAllButtonName;

            DeselectAllButton.Content = deselectAllButtonName;
            DeselectAllMI.Header = deselectAllButtonName;
        }
        public ListBox GetListBox()
        {
            return LB;
        }
        /// <summary>
        /// Every item is cast to CheckboxListItem, so LB must hold wrappers. Checked content
        /// objects are returned in list order, and the result is an empty list when nothing is
        /// checked.
        /// </summary>
        public List<Object> GetMarkedObgects()
        {
            List<Object> ALO = new List<object>();
            for (int i = 0; i < LB.Items.Count; i++)
            {
                CheckboxListItem CBLI = (CheckboxListItem)LB.Items[i];
                if (CBLI.IsChecked)
                    ALO.Add(CBLI.ContentObject);
            };
            return ALO;
        }
        /// <summary>
        /// The current items are copied into a new ObservableCollection, which then becomes the
        /// source. The same wrapper references are reused, so their checked states carry over.
        /// </summary>
        public void Reconstruction()
        {
            ObservableCollection<Object> AO = new ObservableCollection<Object>();
            for (int i = 0; i < LB.Items.Count; i++)
                AO.Add(LB.Items[i]);
            // Items can be cleared only while no ItemsSource is in use; setting one replaces it.
            if (LB.ItemsSource == null)
                LB.Items.Clear();
            LB.ItemsSource = AO;
        }
        #endregion

        #region Private functions

        /// <summary>
        /// The search is depth-first through the visual tree and matches on the type name
        /// containing "CheckBox". It returns the first match, or null when none is found.
        /// </summary>
        private CheckBox GetCheckBox(DependencyObject obj)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject item = VisualTreeHelper.GetChild(obj, i);

                if (item.GetType().ToString().Contains("CheckBox"))
                    return ((CheckBox)item);

                if (VisualTreeHelper.GetChildrenCount(item) > 0)
                {
                    item = GetCheckBox(item);

                    if (item.GetType().ToString().Contains("CheckBox"))
                        return ((CheckBox)item);
                }
            };
            return null;
        }

        private void LB_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles the check only when the list has items and one of them is selected.
            if (e.Key == Key.Space && LB.Items.Count > 0 && LB.SelectedItem != null)
            {
                CheckboxListItem cbli = (CheckboxListItem)LB.SelectedItem;
                cbli.IsChecked = !(cbli.IsChecked);
                // Setting the visible CheckBox raises Checked or Unchecked when the value changes,
                // and CheckBox_Checked then raises ChangedMarkedObjectsList.
                DependencyObject dependencyObject = LB.ItemContainerGenerator.ContainerFromItem(LB.SelectedItem);
                GetCheckBox(dependencyObject).IsChecked = cbli.IsChecked;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            // The CheckBox's Tag is cast to a wrapper, and that wrapper's index in LB is found.
            // Selecting it first lets the new state be written through SelectedItem.
            int index = LB.Items.IndexOf((CheckboxListItem)(cb.Tag));

            LB.SelectedIndex = index;
            ((CheckboxListItem)(LB.SelectedItem)).IsChecked = (bool)(cb.IsChecked);

            OnChangedMarkedObjectsList();

            // Focus returns to the list at the toggled entry so keyboard use can continue there.
            WindowsFunctions.SetFocusToListBox(LB, index);
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            AllItemsChecked(true);
        }

        private void DeselectAll_Click(object sender, RoutedEventArgs e)
        {
            AllItemsChecked(false);
        }
        private void AllItemsChecked(Boolean check)
        {
            // With an empty list the method returns early and no event is raised.
            if (LB.Items.Count == 0)
                return;

            foreach (Object objCBLI in LB.Items)
                ((CheckboxListItem)objCBLI).IsChecked = check;
            // The event fires once per bulk change, not once per item.
            OnChangedMarkedObjectsList();

            // The refresh runs after all flags are set so the list is redrawn with the new states.
            WindowsFunctions.ListBoxRefresh(LB);
        }

        #endregion

        /// <summary>
        /// The event is re-raised with this control as sender, not the inner ListBox.
        /// </summary>
        private void LB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }
    }
}
