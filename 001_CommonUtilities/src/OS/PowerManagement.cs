/*
 * Controls the device's system power state and the registry settings for backlight brightness and
 * user-idle timeouts. ChangePowerState selects the on or useridle state by name. The other two
 * methods only write values under the backlight driver key and the power Timeouts key.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace CommonUtilities.OS
{
  class PowerManagement
  {
    public const UInt16 POWER_ON_BRIGHTNESS_STEPS = 11;
    public const UInt16 USER_IDLE_BRIGHTNESS_STEPS = 5;

    //Get/SetSystemPowerState afferiscono al KernelIoControl. Alcune volte ritornano errore anche se in realtà la chiamata va a buon fine
    #region Get/SetSystemPowerState
    [DllImport("coredll.dll", EntryPoint = "GetSystemPowerState")]
    public static extern uint GetSystemPowerState(
        StringBuilder PowerStateDesc,
        uint PowerStateLength,
        out uint PowerStateFlags);

    [DllImport("coredll.dll", EntryPoint = "SetSystemPowerState")]
    public static extern uint SetSystemPowerState(
        StringBuilder PowerStateDesc,
        uint PowerStateFlags,
        uint PowerStateOptions);
    #endregion

    public static void ChangePowerState(bool PowerOn)
    {
      StringBuilder ps = new StringBuilder(240);
      ps.Append(PowerOn ? "on" : "useridle");
      // Flags and options are zero, so the state is chosen by its name alone; the returned status
      // is not checked.
      SetSystemPowerState(ps, 0, 0);
    }

    /// <remarks>http://msdn.microsoft.com/en-us/library/ms915569.aspx</remarks>
    public static void SetBrightnessLevels(int powerOnLevel, int userIdleLevel)
    {
      // Each level is mapped linearly and written as an uppercase hex string. For example,
      // powerOnLevel 10 gives 300+500 = 800, written 320, and userIdleLevel 4 gives 50+200 = 250,
      // written FA. The last three entries are always 0.
      string[] dutyC = new string[5]{
        (300 + 50 * powerOnLevel).ToString("X"),
        (50 + 50 * userIdleLevel).ToString("X"),
        "0",
        "0",
        "0"};

      // OpenSubKey returns null when the key is absent, and SetValue then throws
      // NullReferenceException.
      RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn\Backlight", true);
      key.SetValue("DutyCycles", dutyC, RegistryValueKind.MultiString);
    }

    /// <remarks>http://msdn.microsoft.com/en-us/library/ms915569.aspx</remarks>
    /// <remarks>http://social.msdn.microsoft.com/Forums/en-US/vscompact/thread/b7f82092-198b-4bf8-aa3c-4e48ed249033/</remarks>
    public static void SetUserIdleTimeouts(int poweredTimeout, int batteryTimeout)
    {
      RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Power\Timeouts", true);
      // Both timeouts are stored as DWORDs exactly as passed, with no unit conversion.
      key.SetValue("ACUserIdle", poweredTimeout, RegistryValueKind.DWord);
      key.SetValue("BattUserIdle", batteryTimeout, RegistryValueKind.DWord);
    }
  }
}
