/*
 * Wraps an ILegacyIAccessibleProvider in a MarshalByRefObject that implements the same interface,
 * pairing it with an AutomationPeer. The public interface members forward straight to the wrapped
 * provider on the calling thread. Each has a private twin that takes and returns Object, the shape
 * of a DispatcherOperationCallback, for use with ElementUtil_Invoke, which calls the non-public
 * MS.Internal.Automation.ElementUtil.Invoke by reflection. Wrap builds instances and WrapInfo
 * exposes Wrap as a MethodInfo so other code can find it by reflection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime;
using System.Runtime.Remoting.Lifetime;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Threading;
using NLog;

namespace System.Windows.Automation
{
    internal class LegacyIAccessibleProviderWrapper : MarshalByRefObject,ILegacyIAccessibleProvider
    {
        private Peers.AutomationPeer _peer;
        /// <summary>
        /// Every public member reads or calls through this provider, so its behaviour defines the
        /// wrapper's results.
        /// </summary>
        private ILegacyIAccessibleProvider _iface;

        private LegacyIAccessibleProviderWrapper(Peers.AutomationPeer peer, ILegacyIAccessibleProvider iface)
        {
            _peer = peer;
            _iface = iface;
        }

        private static MethodInfo GetInvokeInfo()
        {
            // The type is searched for in the assembly containing this class, and the lookup is
            // repeated on every ElementUtil_Invoke call because nothing is cached.
            Type t = Assembly.GetExecutingAssembly().GetType("MS.Internal.Automation.ElementUtil");
            return t.GetMethod("Invoke", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
        }

        private static Object ElementUtil_Invoke(Peers.AutomationPeer peer, DispatcherOperationCallback callback, Object param)
        {
            LogManager.GetCurrentClassLogger().Debug("element util invoke");
            // The argument order peer, callback, param must match the reflected Invoke's
            // parameters; the call passes a null target, which only works for a static method.
            object[] objArr = {peer, callback, param };
            // Logs each argument's null check as True or False, for example "params False False
            // True" when only param is null.
            LogManager.GetCurrentClassLogger().Debug("params " + (peer == null) + " " + (callback == null) + " " + (param == null));
            return GetInvokeInfo().Invoke(null, objArr);
        }

        public static Object Wrap(Peers.AutomationPeer peer, Object iface)
        {
            // A non-null iface that does not implement ILegacyIAccessibleProvider throws
            // InvalidCastException here; null passes the cast and is stored.
            return new LegacyIAccessibleProviderWrapper(peer, (ILegacyIAccessibleProvider)iface);
        }

        public static MethodInfo WrapInfo
        {
            get
            {
                // Wrap is matched by name alone, so adding another public static Wrap overload
                // would make GetMethod throw AmbiguousMatchException.
                return typeof(LegacyIAccessibleProviderWrapper).GetMethod("Wrap", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            }
        }
        // ILegacyIAccessibleProvider
        public void DoDefaultAction()
        {
            _iface.DoDefaultAction();
        }

        /// <summary>
        /// Callback-shaped form of DoDefaultAction: the argument is ignored and null is returned as
        /// the result.
        /// </summary>
        private Object ExecuteDoDefaultAction(Object unused)
        {
            _iface.DoDefaultAction();
            return null;
        }

        public int ChildId
        {
            get
            {
                LogManager.GetCurrentClassLogger().Debug("child id");
                return _iface.ChildId;
            }
        }

        /// <summary>
        /// Returns the provider's int ChildId boxed as Object.
        /// </summary>
        private Object GetChildId(Object unused)
        {
            LogManager.GetCurrentClassLogger().Debug("get child id");
            return _iface.ChildId;
        }

        public string DefaultAction
        {

            get
            {
                LogManager.GetCurrentClassLogger().Debug("default action");
                return _iface.DefaultAction;
            }
        }

        private Object GetDefaultAction(Object unused)
        {
            LogManager.GetCurrentClassLogger().Debug("get default action");
            return _iface.DefaultAction;
        }

        public string Description
        {
            get
            {
                return _iface.Description;
            }
        }

        private Object GetDescription(Object unused)
        {
            LogManager.GetCurrentClassLogger().Debug("get default desc");
            return _iface.Description;
        }

        public string Help
        {
            get
            {
                return _iface.Help;
            }
        }

        private Object GetHelp(Object unused)
        {
            return _iface.Help;
        }

        public string KeyboardShortcut
        {
            get
            {
                return _iface.KeyboardShortcut;
            }
        }

        private Object GetKeyboardShortcut(Object unused)
        {
            return _iface.KeyboardShortcut;
        }

        public string Name
        {
            get
            {
                return _iface.Name;
            }
        }

        private Object GetName(Object unused)
        {
            return _iface.Name;
        }
        public uint Role
        {
            get
            {
                return _iface.Role;
            }
        }

        private Object GetRole(Object unused)
        {
            return _iface.Role;
        }

        /// <summary>
        /// The lower-case name state is kept so it matches the interface member it implements.
        /// </summary>
        public uint state
        {
            get
            {
                return _iface.state;
            }
        }

        private Object GetState(Object unused)
        {
            return _iface.state;
        }

        public string Value
        {
            get
            {
                return _iface.Value;
            }
        }

        private Object GetValue(Object unused)
        {
            return _iface.Value;
        }

        public Accessibility.IAccessible GetIAccessible()
        {
            return _iface.GetIAccessible();
        }

        /// <summary>
        /// Distinguished from the public GetIAccessible by its single Object parameter; returns the
        /// same provider result typed as Object.
        /// </summary>
        private Object GetIAccessible(Object unused)
        {
            return _iface.GetIAccessible();
        }

        public IRawElementProviderSimple[] GetSelection()
        {
            return _iface.GetSelection();
        }

        private Object GetSelection(Object unused)
        {
            return _iface.GetSelection();
        }

        public void Select(int flagsSelect)
        {
            _iface.Select(flagsSelect);
        }

        /// <summary>
        /// Unboxes param as int: a null param throws NullReferenceException and a boxed value of
        /// another type throws InvalidCastException.
        /// </summary>
        private Object ExecuteSelect(Object param)
        {
            _iface.Select((int)param);
            return null;
        }

        public void SetValue(string v)
        {
            _iface.SetValue(v);
        }

        private Object ExecuteSetValue(Object param)
        {
            // The as-cast turns a non-string param into null instead of throwing, so SetValue then
            // receives null.
            _iface.SetValue(param as string);
            return null;
        }
    }
}
