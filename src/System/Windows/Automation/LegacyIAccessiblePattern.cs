using System.Reflection;
using System.Runtime.InteropServices;

namespace System.Windows.Automation
{
    /// <summary>
    /// The client side of the LegacyIAccessible pattern. UI Automation's client makes it through the
    /// delegate from GetWrap, and it holds the element and the pattern handle, as the client's own
    /// pattern classes do.
    /// </summary>
    public class LegacyIAccessiblePattern
    {
        public static readonly AutomationPattern Pattern = LegacyIAccessiblePatternIdentifiers.Pattern;

        public static readonly AutomationProperty[] Properties =
        {
            LegacyIAccessiblePatternIdentifiers.ChildIdProperty,
            LegacyIAccessiblePatternIdentifiers.NameProperty,
            LegacyIAccessiblePatternIdentifiers.ValueProperty,
            LegacyIAccessiblePatternIdentifiers.DescriptionProperty,
            LegacyIAccessiblePatternIdentifiers.RoleProperty,
            LegacyIAccessiblePatternIdentifiers.StateProperty,
            LegacyIAccessiblePatternIdentifiers.HelpProperty,
            LegacyIAccessiblePatternIdentifiers.KeyboardShortcutProperty,
            LegacyIAccessiblePatternIdentifiers.SelectionProperty,
            LegacyIAccessiblePatternIdentifiers.DefaultActionProperty
        };

        private AutomationElement _el;
        private SafeHandle _hPattern;

        private LegacyIAccessiblePattern(AutomationElement el, SafeHandle hPattern)
        {
            _el = el;
            _hPattern = hPattern;
        }

        /// <summary>
        /// The delegate type is the client's internal WrapObjectClientSide, whose handle parameter
        /// is the internal SafePatternHandle; it derives from SafeHandle, so Wrap binds to it.
        /// </summary>
        public static Delegate GetWrap(Type wrapObjectClientSideType)
        {
            MethodInfo mi = typeof(LegacyIAccessiblePattern).GetMethod("Wrap", BindingFlags.Static | BindingFlags.NonPublic);
            return Delegate.CreateDelegate(wrapObjectClientSideType, mi);
        }

        private static object Wrap(AutomationElement el, SafeHandle hPattern, bool cached)
        {
            return new LegacyIAccessiblePattern(el, hPattern);
        }
    }
}
