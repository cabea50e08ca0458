/*
 * Do-nothing ILegacyIAccessibleProvider: every member is virtual and returns zero, an empty string
 * or null, or does nothing, so a subclass overrides only the parts it supplies.
 */
namespace System.Windows.Automation.Provider
{
    public class BaseILegacyIAccessibleProvider : ILegacyIAccessibleProvider
    {

        public virtual void DoDefaultAction()
        {

        }

        public virtual int ChildId => 0;

        public virtual string DefaultAction => string.Empty;

        public virtual string Description => string.Empty;

        public virtual string Help => string.Empty;

        public virtual string KeyboardShortcut => string.Empty;

        public virtual string Name => string.Empty;

        public virtual uint Role => 0;

        public virtual uint state => 0;

        public virtual string Value => string.Empty;

        public virtual Accessibility.IAccessible GetIAccessible()
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty array, so code that enumerates the selection must
        /// check for null first.
        /// </summary>
        public virtual IRawElementProviderSimple[] GetSelection()
        {
            return null;
        }

        public virtual void Select(int flagsSelect)
        {

        }

        public virtual void SetValue(string v)
        {

        }
    }
}
