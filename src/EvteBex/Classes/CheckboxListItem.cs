namespace EvteBex.Classes
{
    /// <summary>
    /// One row of a CheckboxList: the caller's object and whether its box is ticked. It raises no
    /// change notification; the list refreshes what it shows itself.
    /// </summary>
    public class CheckboxListItem
    {
        public CheckboxListItem(object contentObject)
        {
            ContentObject = contentObject;
        }

        public object ContentObject { get; }

        public bool IsChecked { get; set; }

        /// <summary>
        /// The list box's item peers fall back to this for the item's accessible name.
        /// </summary>
        public override string ToString()
        {
            return ContentObject?.ToString();
        }
    }
}
