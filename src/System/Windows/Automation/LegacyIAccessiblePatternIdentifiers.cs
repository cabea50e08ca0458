/*
 * Registers the LegacyIAccessible pattern and its ten properties with UI Automation when the class
 * is first touched. Each static field calls Register with an id from
 * LegacyIAccessiblePatternInternalIdentifiers and a programmatic name. Register finds the internal
 * Register method of AutomationPattern or AutomationProperty by reflection and invokes it, so the
 * fields hold identifiers that LegacyIAccessiblePattern.Pattern and its Properties array reuse. A
 * failure in any field ends type initialization, and callers see a TypeInitializationException.
 */
using System.Reflection;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifiers of the LegacyIAccessible pattern and its properties. They are registered through
    /// the internal Register methods of UIAutomationTypes, as WPF's own identifier classes do, with
    /// the internal enum values that LegacyIAccessiblePatternInternalIdentifiers reads.
    /// </summary>
    public static class LegacyIAccessiblePatternIdentifiers
    {
        /// <summary>
        /// Static fields initialize in the order written, so the pattern is registered before any
        /// of its properties.
        /// </summary>
        public static readonly AutomationPattern Pattern = Register<AutomationPattern>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessiblePattern, "LegacyIAccessiblePatternIdentifiers.Pattern");
        /// <summary>
        /// Each programmatic name repeats the class and field that hold it, for example
        /// LegacyIAccessiblePatternIdentifiers.ChildIdProperty for this field.
        /// </summary>
        public static readonly AutomationProperty ChildIdProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleChildId, "LegacyIAccessiblePatternIdentifiers.ChildIdProperty");
        public static readonly AutomationProperty NameProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleName, "LegacyIAccessiblePatternIdentifiers.NameProperty");
        public static readonly AutomationProperty ValueProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleValue, "LegacyIAccessiblePatternIdentifiers.ValueProperty");
        public static readonly AutomationProperty DescriptionProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleDescription, "LegacyIAccessiblePatternIdentifiers.DescriptionProperty");
        public static readonly AutomationProperty RoleProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleRole, "LegacyIAccessiblePatternIdentifiers.RoleProperty");
        public static readonly AutomationProperty StateProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleState, "LegacyIAccessiblePatternIdentifiers.StateProperty");
        public static readonly AutomationProperty HelpProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleHelp, "LegacyIAccessiblePatternIdentifiers.HelpProperty");
        public static readonly AutomationProperty KeyboardShortcutProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleKeyboardShortcut, "LegacyIAccessiblePatternIdentifiers.KeyboardShortcutProperty");
        public static readonly AutomationProperty SelectionProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleSelection, "LegacyIAccessiblePatternIdentifiers.SelectionProperty");
        public static readonly AutomationProperty DefaultActionProperty = Register<AutomationProperty>(LegacyIAccessiblePatternInternalIdentifiers.LegacyIAccessibleDefaultAction, "LegacyIAccessiblePatternIdentifiers.DefaultActionProperty");

        /// <summary>
        /// Calls the internal static T.Register(id, programmaticName), whose first parameter is the
        /// internal enum type of the boxed id.
        /// </summary>
        private static T Register<T>(Object id, string programmaticName) where T : AutomationIdentifier
        {
            // Matching on id.GetType() selects the overload for the enum the caller boxed; a null
            // id throws a NullReferenceException here, before any lookup.
            MethodInfo mi = typeof(T).GetMethod("Register", BindingFlags.Static | BindingFlags.NonPublic, null, new Type[] { id.GetType(), typeof(string) }, null);
            // Without this check the next line would throw a bare NullReferenceException; this
            // message names the type whose Register was not found.
            if (mi == null)
                throw new InvalidProgramException("Could not find method " + typeof(T).Name + ".Register");
            // The target is null because the method is static; an exception thrown inside Register
            // arrives wrapped in a TargetInvocationException.
            return (T)mi.Invoke(null, new object[] { id, programmaticName });
        }
    }
}
