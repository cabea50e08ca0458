/*
 * Two fixed-value LegacyIAccessible providers used for testing: each overrides Name, Role and
 * state of BaseILegacyIAccessibleProvider with constants, and IAccessibleTest also logs a debug
 * line whenever Name or Role is read.
 */
using NLog;
using System.Windows.Automation.Provider;

namespace EvteBex.ExtensionPeers.Test
{
  public class IAccessibleTest : BaseILegacyIAccessibleProvider
  {
    public override string Name
    {
      get
      {
        LogManager.GetCurrentClassLogger().Debug("get name");
        return "title";
      }
    }

    public override uint Role
    {
      get
      {
        LogManager.GetCurrentClassLogger().Debug("get role");
        return 0x12;
      }
    }

    public override uint state => 0x100000;
  }

  public class IAccessibleText : BaseILegacyIAccessibleProvider
  {
    public override string Name => "hello";

    public override uint Role => 0x29;

    public override uint state => 0x00000040;
  }
}
