using System.Runtime.InteropServices;

namespace System.Windows.Automation.Provider
{
    /// <summary>
    /// The managed face of UI Automation's COM interface of this name, which WPF 4.8 does not have.
    /// The members stand in the COM order, so they must not be moved.
    /// </summary>
    [ComVisible(true)]
    [Guid("E44C3566-915D-4070-99C6-047BFF5A08F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILegacyIAccessibleProvider
    {
        void Select(int flagsSelect);

        void DoDefaultAction();

        void SetValue([MarshalAs(UnmanagedType.LPWStr)] string szValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        Accessibility.IAccessible GetIAccessible();

        int ChildId { get; }

        string Name { get; }

        string Value { get; }

        string Description { get; }

        uint Role { get; }

        uint state { get; }

        string Help { get; }

        string KeyboardShortcut { get; }

        IRawElementProviderSimple[] GetSelection();

        string DefaultAction { get; }
    }
}
