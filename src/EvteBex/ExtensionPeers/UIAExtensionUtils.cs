/*
 * Patches WPF's UI Automation internals through reflection so custom properties and the
 * LegacyIAccessible pattern can be served. AddExtensionProperty puts a delegate into
 * AutomationPeer's private property table for each AutomationPropertyExtension value, and each
 * delegate forwards to the peer's IPeerExtension.GetExtensionProperty. AddIAccessiblePattern first
 * appends an entry to the client-side schema table in UIAutomationClient. It then adds an entry to
 * AutomationPeer's private pattern table and swaps that table for a RememberHashtable kept in
 * mPatternInfo. GetLastRequestedPatternInterface reads the last key looked up in that table. Both
 * Add methods log failures and return false instead of throwing.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Reflection;
using System.Collections;
using NLog;

namespace EvteBex.ExtensionPeers
{
  /// <summary>
  /// Utilities to extend the controls UIA functionality
  /// To achieve this it extends:
  ///     AutomationPeer.s_propertyInfo  adds new properties
  ///     AutomationPeer.s_patternInfo   adds new pattern
  /// </summary>
  public static class UIAExtensionUtils
  {
    /// <summary>
    /// Names of non-public members of AutomationPeer and of UIAutomationClient internals, resolved
    /// by reflection; when one is missing, the matching Add method logs it and returns false.
    /// </summary>
    private const string PROPERTY_MAP_NAME = "s_propertyInfo";
    private const string PATTERN_MAP_NAME = "s_patternInfo";
    private const string DELEGATE_GET_PROPERTY_NAME = "GetProperty";
    private const string DELEGATE_WRAP_OBJECT_NAME = "WrapObject";
    private const string PATTERN_INFO_CLASS_NAME = "PatternInfo";
    private const string PATTERN_INFO_TABLE_NAME = "_patternInfoTable";

    private static Assembly mMSInternalAssembly;

    /// <summary>
    /// Loaded lazily on first access and cached; a load failure throws, and the exception reaches
    /// the catch in AddIAccessiblePattern through AddIAccessiblePatternSchema.
    /// </summary>
    public static Assembly MSInternalAssembly
    {
      get
      {
        if (mMSInternalAssembly == null)
        {
          mMSInternalAssembly = Assembly.Load(@"UIAutomationClient, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
        }
        return mMSInternalAssembly;
      }
    }

    /// <summary>
    /// This wraps the extension property into the response to SupportsProperty and GetProperty of AutomationPeer class
    /// </summary>
    private class GetPropertyExtensionWrapper
    {
      /// <summary>
      /// The extension id this wrapper answers for; AddExtensionPropertyExecute creates one wrapper
      /// per AutomationPropertyExtension value.
      /// </summary>
      private readonly AutomationPropertyExtension propertyId;
      /// <summary>
      /// Reflected on every read; AddExtensionPropertyExecute binds it to a specific wrapper
      /// instance, so the resulting delegate carries that wrapper's propertyId.
      /// </summary>
      public MethodInfo GetPropertyExtensionInfo => typeof(GetPropertyExtensionWrapper).GetMethod("GetPropertyExtension");
      public GetPropertyExtensionWrapper(AutomationPropertyExtension id)
      {
        this.propertyId = id;
      }
      public object GetPropertyExtension(AutomationPeer peer)
      {
        // Peers that do not implement IPeerExtension get null for every extension property.
        if (peer is IPeerExtension)
        {
          return ((IPeerExtension)peer).GetExtensionProperty(this.propertyId);
        }
        return null;
      }
    }

    /// <summary>
    /// Get the last requested pattern interface
    /// This can be used to identify a pattern interface extension request
    /// It is a hack because there is no other way of identify that call
    /// </summary>
    public static PatternInterfaceExtension GetLastRequestedPatternInterface()
    {
      // mPatternInfo is set only after AddIAccessiblePattern has swapped in the RememberHashtable;
      // before that, or when the last key is not an int, the answer is Unknown.
      if (mPatternInfo == null || !(mPatternInfo.LastRequestedKey is int))
      {
        return PatternInterfaceExtension.Unknown;
      }

      int last = (int)mPatternInfo.LastRequestedKey;

      // Compares the key with each known pattern id in turn; an id outside this list falls through
      // to Unknown. For example, a key equal to TogglePattern.Pattern.Id returns Toggle.
      if (last == InvokePattern.Pattern.Id) return PatternInterfaceExtension.Invoke;
      if (last == SelectionPattern.Pattern.Id) return PatternInterfaceExtension.Selection;
      if (last == ValuePattern.Pattern.Id) return PatternInterfaceExtension.Value;
      if (last == RangeValuePattern.Pattern.Id) return PatternInterfaceExtension.RangeValue;
      if (last == ScrollPattern.Pattern.Id) return PatternInterfaceExtension.Scroll;
      if (last == ScrollItemPattern.Pattern.Id) return PatternInterfaceExtension.ScrollItem;
      if (last == ExpandCollapsePattern.Pattern.Id) return PatternInterfaceExtension.ExpandCollapse;
      if (last == GridPattern.Pattern.Id) return PatternInterfaceExtension.Grid;
      if (last == GridItemPattern.Pattern.Id) return PatternInterfaceExtension.GridItem;
      if (last == MultipleViewPattern.Pattern.Id) return PatternInterfaceExtension.MultipleView;
      if (last == WindowPattern.Pattern.Id) return PatternInterfaceExtension.Window;
      if (last == SelectionItemPattern.Pattern.Id) return PatternInterfaceExtension.SelectionItem;
      if (last == DockPattern.Pattern.Id) return PatternInterfaceExtension.Dock;
      if (last == TablePattern.Pattern.Id) return PatternInterfaceExtension.Table;
      if (last == TableItemPattern.Pattern.Id) return PatternInterfaceExtension.TableItem;
      if (last == TogglePattern.Pattern.Id) return PatternInterfaceExtension.Toggle;
      if (last == TransformPattern.Pattern.Id) return PatternInterfaceExtension.Transform;
      if (last == TextPattern.Pattern.Id) return PatternInterfaceExtension.Text;
      if (last == ItemContainerPattern.Pattern.Id) return PatternInterfaceExtension.ItemContainer;
      if (last == VirtualizedItemPattern.Pattern.Id) return PatternInterfaceExtension.VirtualizedItem;
      if (last == SynchronizedInputPattern.Pattern.Id) return PatternInterfaceExtension.SynchronizedInput;
      if (last == LegacyIAccessiblePattern.Pattern.Id) return PatternInterfaceExtension.LegacyIAccessible;

      return PatternInterfaceExtension.Unknown;
    }

    public static bool AddExtensionProperty()
    {
      try
      {
        // Any reflection or delegate-binding exception is logged and turned into false.
        return AddExtensionPropertyExecute();
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Warn("Add extension property failed "+ex);
        return false;
      }
    }

    private static bool AddExtensionPropertyExecute()
    {
      Type automationPeerType = typeof(AutomationPeer);
      // s_propertyInfo is static, so GetValue below passes null as the target.
      FieldInfo fieldInfo = automationPeerType.GetField(PROPERTY_MAP_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (fieldInfo == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find field "+PROPERTY_MAP_NAME);
        return false;
      }

      Hashtable dict = (Hashtable)fieldInfo.GetValue(null);

      // The nested delegate type that the table's values must have; CreateDelegate needs it as the
      // target type.
      Type getExtensionPropertyType = automationPeerType.GetNestedType(DELEGATE_GET_PROPERTY_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (getExtensionPropertyType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find delegate "+DELEGATE_GET_PROPERTY_NAME);
        return false;
      }

      foreach (AutomationPropertyExtension id in Enum.GetValues(typeof(AutomationPropertyExtension)))
      {
        var propertyExtensionWrapper = new GetPropertyExtensionWrapper(id);
        // Keys are the enum's integer values, and an entry already present under the same key is
        // replaced. CreateDelegate binds GetPropertyExtension to this wrapper instance and throws
        // if its signature does not fit the delegate type; AddExtensionProperty catches that.
        dict[(int)id] = Delegate.CreateDelegate(getExtensionPropertyType, propertyExtensionWrapper, propertyExtensionWrapper.GetPropertyExtensionInfo);
      }

      return true;
    }

    /// <summary>
    /// The pattern table installed into AutomationPeer by AddIAccessiblePatternExecute, kept so
    /// GetLastRequestedPatternInterface can read its LastRequestedKey.
    /// </summary>
    private static RememberHashtable mPatternInfo;

    public static bool AddIAccessiblePattern()
    {
      try
      {

        // Because of &&, the AutomationPeer pattern table is changed only after the client-side
        // schema entry has been added successfully.
        return AddIAccessiblePatternSchema() && AddIAccessiblePatternExecute();
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Warn("Add IAccessible Pattern failed "+ex);
        return false;
      }
    }

    private static bool AddIAccessiblePatternExecute()
    {
      Type automationPeerType = typeof(AutomationPeer);
      FieldInfo fieldInfo = automationPeerType.GetField(PATTERN_MAP_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (fieldInfo == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find field "+PATTERN_MAP_NAME);
        return false;
      }

      Hashtable dict = (Hashtable)fieldInfo.GetValue(null);

      Type wrapObjectType = automationPeerType.GetNestedType(DELEGATE_WRAP_OBJECT_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (wrapObjectType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find delegate "+DELEGATE_WRAP_OBJECT_NAME);
        return false;
      }

      // PatternInfo is a non-public nested class, so it is built with Activator and non-public
      // binding flags instead of new.
      Type patternInfoType = automationPeerType.GetNestedType(PATTERN_INFO_CLASS_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (patternInfoType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find class "+PATTERN_INFO_CLASS_NAME);
        return false;
      }

      int patternId = LegacyIAccessiblePatternIdentifiers.Pattern.Id;
      // The constructor arguments are the pattern id, a WrapObject delegate bound to
      // LegacyIAccessibleProviderWrapper.WrapInfo, and a PatternInterface value.
      object patternInfo = Activator.CreateInstance(patternInfoType, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { patternId, Delegate.CreateDelegate(wrapObjectType, LegacyIAccessibleProviderWrapper.WrapInfo), PatternInterface.Dock }, null);


      // The existing table is handed to RememberHashtable and the new entry is added through it;
      // writing it back into the static field routes later lookups through mPatternInfo.
      mPatternInfo = new RememberHashtable(dict);
      mPatternInfo[patternId] = patternInfo;
      fieldInfo.SetValue(null, mPatternInfo);

      return true;
    }

    private static bool AddIAccessiblePatternSchema()
    {
      // Schema and the other types are internal to UIAutomationClient, so they are looked up by
      // full name; GetType returns null when a name is absent, which is logged and reported as
      // false.
      Type schemaType = MSInternalAssembly.GetType(@"MS.Internal.Automation.Schema");
      if (schemaType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find class Schema");
        return false;
      }

      Type automationPatternInfoType = MSInternalAssembly.GetType(@"MS.Internal.Automation.AutomationPatternInfo");
      if (automationPatternInfoType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find class AutomationPatternInfo");
        return false;
      }

      Type wrapObjectClientSideType = MSInternalAssembly.GetType(@"MS.Internal.Automation.WrapObjectClientSide"); 
      if (wrapObjectClientSideType == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find class WrapObjectClientSide");
        return false;
      }

      FieldInfo fieldInfo = schemaType.GetField(PATTERN_INFO_TABLE_NAME, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
      if (fieldInfo == null)
      {
        LogManager.GetCurrentClassLogger().Warn("Could not find field "+PATTERN_INFO_TABLE_NAME);
        return false;
      }


      // Each schema entry pairs the pattern identifier, its property identifiers and a client-side
      // wrap function obtained from LegacyIAccessiblePattern.GetWrap.
      object patternInfo = Activator.CreateInstance(automationPatternInfoType, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, 
                                              new object[] { LegacyIAccessiblePattern.Pattern,  LegacyIAccessiblePattern.Properties, LegacyIAccessiblePattern.GetWrap(wrapObjectClientSideType) }, null);

      // dynamic is used because the array's element type is internal, and since an array cannot
      // grow in place, a copy one element longer is made. With 20 entries, the new array has
      // length 21 and the new entry goes to index 20.
      dynamic patternInfoArray = fieldInfo.GetValue(null);
      dynamic newPatternInfoArray = Array.CreateInstance(automationPatternInfoType, patternInfoArray.Length + 1);
      for (var i = 0; i < patternInfoArray.Length; i++)
      {
        newPatternInfoArray[i] = patternInfoArray[i];
      }

      newPatternInfoArray[patternInfoArray.Length] = patternInfo;
      // Replacing the field publishes the longer table; each successful call appends one more
      // entry.
      fieldInfo.SetValue(null, newPatternInfoArray);

      return true;
    }

  }
}
