/*
 * Fetches the UI Automation identifier objects for the legacy IAccessible pattern and its
 * properties by reflection from non-public nested classes of
 * MS.Internal.Automation.AutomationIdentifierConstants in the UIAutomationTypes assembly. Each
 * public static field is filled once during type initialization through GetPropertyFieldValue or
 * GetPatternFieldValue. Those resolve the nested Properties or Patterns type and read a static
 * field by name. The assembly and type lookups are cached lazily in private fields. A missing type
 * or field raises InvalidProgramException, which surfaces as a TypeInitializationException on
 * first use of the class.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Runtime.Remoting.Lifetime;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Threading;
using Accessibility;
using NLog;
using IRawElementProviderSimple = System.Windows.Automation.Provider.IRawElementProviderSimple;

namespace System.Windows.Automation
{
    internal static class LegacyIAccessiblePatternInternalIdentifiers
    {
        /// <summary>
        /// Lookup is by string, so each name must match a field name in the nested Properties class
        /// exactly.
        /// </summary>
        public static readonly Object IsLegacyIAccessiblePatternAvailable = GetPropertyFieldValue("IsLegacyIAccessiblePatternAvailable");
        public static readonly Object LegacyIAccessibleChildId = GetPropertyFieldValue("LegacyIAccessibleChildId");
        public static readonly Object LegacyIAccessibleName = GetPropertyFieldValue("LegacyIAccessibleName");
        public static readonly Object LegacyIAccessibleValue = GetPropertyFieldValue("LegacyIAccessibleValue");
        public static readonly Object LegacyIAccessibleDescription = GetPropertyFieldValue("LegacyIAccessibleDescription");
        public static readonly Object LegacyIAccessibleRole = GetPropertyFieldValue("LegacyIAccessibleRole");
        public static readonly Object LegacyIAccessibleState = GetPropertyFieldValue("LegacyIAccessibleState");
        public static readonly Object LegacyIAccessibleHelp = GetPropertyFieldValue("LegacyIAccessibleHelp");
        public static readonly Object LegacyIAccessibleKeyboardShortcut = GetPropertyFieldValue("LegacyIAccessibleKeyboardShortcut");
        public static readonly Object LegacyIAccessibleSelection = GetPropertyFieldValue("LegacyIAccessibleSelection");
        public static readonly Object LegacyIAccessibleDefaultAction = GetPropertyFieldValue("LegacyIAccessibleDefaultAction");
        /// <summary>
        /// The pattern is looked up as "LegacyIAccessible" in Patterns, without the "Pattern"
        /// suffix that the public field name carries.
        /// </summary>
        public static readonly Object LegacyIAccessiblePattern = GetPatternFieldValue("LegacyIAccessible");
        
        /// <summary>
        /// These caches have no initializers, so even though they are declared after the public
        /// fields, nothing resets them once those fields' initializers have filled them.
        /// </summary>
        private static Assembly mUIAutomationTypesAssembly;
        private static Type mAutomationIdentifierConstants;
        private static Type mProperties;
        private static Type mPatterns;
        public static Assembly UIAutomationTypesAssembly { get {
                if (mUIAutomationTypesAssembly == null)
                {
                    // Loads by full strong name, so only this exact version and public key token
                    // match; a load failure throws from Assembly.Load rather than returning null.
                    mUIAutomationTypesAssembly = Assembly.Load("UIAutomationTypes, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
                }
                return mUIAutomationTypesAssembly;
            } }
        private static Type AutomationIdentifierConstants { get {
                if (mAutomationIdentifierConstants == null)
                {
                    // Assembly.GetType returns null for an unknown name instead of throwing, hence
                    // the explicit check.
                    mAutomationIdentifierConstants = UIAutomationTypesAssembly.GetType("MS.Internal.Automation.AutomationIdentifierConstants");
                    if (mAutomationIdentifierConstants == null)
                        throw new InvalidProgramException("Could not find class AutomationIdentifierConstants");
                }
                return mAutomationIdentifierConstants;
            } }
            
        private static Type Properties
        {
            get {
                if (mProperties == null)
                {
                    // For nested-type lookup only the NonPublic flag matters here; Instance and
                    // Static have no effect on GetNestedType.
                    mProperties = AutomationIdentifierConstants.GetNestedType("Properties", BindingFlags.Instance|BindingFlags.Static|BindingFlags.NonPublic);
                    if (mProperties == null)
                        throw new InvalidProgramException("Could not find class AutomationIdentifierConstants.Properties");
                }					
                return mProperties;
            }
        }

        private static Type Patterns
        {
            get {
                if (mPatterns == null)
                {
                    mPatterns = AutomationIdentifierConstants.GetNestedType("Patterns", BindingFlags.Instance|BindingFlags.Static|BindingFlags.NonPublic );
                    if (mPatterns == null)
                        throw new InvalidProgramException("Could not find class AutomationIdentifierConstants.Patterns");
                }					
                return mPatterns;
            }
        }

        private static Object GetStaticFieldValue(Type t, string name)
        {
            // Public and non-public, static and instance fields declared on the given type are all
            // searched.
            FieldInfo fi = t.GetField(name, BindingFlags.Instance|BindingFlags.Static|BindingFlags.Public|BindingFlags.NonPublic);
            if (fi == null)
                throw new InvalidProgramException("Could not find field for name " + name);
            // A null target works because the identifier fields are static; an instance field
            // found here would make GetValue throw.
            return fi.GetValue(null);
        }

        private static Object GetPropertyFieldValue(string name)
        {
            // For example, "LegacyIAccessibleName" first resolves the assembly,
            // AutomationIdentifierConstants and Properties if they are not cached yet, then
            // returns the value of Properties.LegacyIAccessibleName.
            return GetStaticFieldValue(Properties, name);
        }

        private static Object GetPatternFieldValue(string name)
        {
            return GetStaticFieldValue(Patterns, name);
        }
    }
}
