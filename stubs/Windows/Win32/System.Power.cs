// Stands in for CsWin32's generated declarations: Windows.Win32.System.Power, .SystemServices and .Registry.
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.System.Power;
using Windows.Win32.System.Registry;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.System.Power
{
    internal readonly struct HPOWERNOTIFY(nint value)
    {
        internal readonly nint Value = value;
        internal static HPOWERNOTIFY Null => default;
        internal bool IsNull => Value == 0;
        public static explicit operator HPOWERNOTIFY(nint value) => new(value);
    }

    internal unsafe struct POWERBROADCAST_SETTING
    {
        internal Guid PowerSetting;
        internal uint DataLength;
        internal fixed byte Data[1];
    }

    internal struct SYSTEM_POWER_STATUS
    {
        internal byte ACLineStatus, BatteryFlag, BatteryLifePercent, SystemStatusFlag;
        internal uint BatteryLifeTime, BatteryFullLifeTime;
    }

    internal unsafe struct DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
    {
        internal delegate* unmanaged<void*, uint, void*, uint> Callback;
        internal void* Context;
    }
}

namespace Windows.Win32.System.SystemServices
{
    internal enum MONITOR_DISPLAY_STATE : int { PowerMonitorOn = 1 }
}

namespace Windows.Win32.System.Registry
{
    internal readonly struct HKEY(nint value) { internal readonly nint Value = value; }
}

namespace Windows.Win32
{
    internal static unsafe partial class PInvoke
    {
        internal static readonly Guid GUID_CONSOLE_DISPLAY_STATE = new("6FE69556-704A-47A0-8F24-C28D936FDA47");
        internal static readonly Guid GUID_POWERSCHEME_PERSONALITY = new("245D8541-3943-4422-B025-13A784F679B7");
        internal static readonly Guid GUID_VIDEO_SUBGROUP = new("7516B95F-F776-4464-8C53-06167F40CC99");
        internal static readonly Guid GUID_VIDEO_POWERDOWN_TIMEOUT = new("3C0BC021-C8A8-4E07-A973-6B14CBCB2B7E");

        [DllImport("KERNEL32.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL GetSystemPowerStatus(out SYSTEM_POWER_STATUS lpSystemPowerStatus);

        [DllImport("POWRPROF.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR PowerRegisterSuspendResumeNotification(REGISTER_NOTIFICATION_FLAGS Flags, HANDLE Recipient, void** RegistrationHandle);

        [DllImport("POWRPROF.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR PowerUnregisterSuspendResumeNotification(HPOWERNOTIFY RegistrationHandle);

        [DllImport("POWRPROF.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR PowerGetActiveScheme(HKEY UserRootPowerKey, out Guid* ActivePolicyGuid);

        internal static WIN32_ERROR PowerGetActiveScheme(SafeHandle? UserRootPowerKey, out Guid* ActivePolicyGuid) =>
            PowerGetActiveScheme(new HKEY(UserRootPowerKey?.DangerousGetHandle() ?? 0), out ActivePolicyGuid);

        [DllImport("POWRPROF.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR PowerReadACValueIndex(HKEY RootPowerKey, in Guid SchemeGuid, in Guid SubGroupOfPowerSettingsGuid, in Guid PowerSettingGuid, out uint AcValueIndex);

        internal static WIN32_ERROR PowerReadACValueIndex(SafeHandle? RootPowerKey, in Guid SchemeGuid, in Guid SubGroupOfPowerSettingsGuid, in Guid PowerSettingGuid, out uint AcValueIndex) =>
            PowerReadACValueIndex(new HKEY(RootPowerKey?.DangerousGetHandle() ?? 0), SchemeGuid, SubGroupOfPowerSettingsGuid, PowerSettingGuid, out AcValueIndex);

        [DllImport("POWRPROF.dll"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR PowerReadDCValueIndex(HKEY RootPowerKey, in Guid SchemeGuid, in Guid SubGroupOfPowerSettingsGuid, in Guid PowerSettingGuid, out uint DcValueIndex);

        internal static WIN32_ERROR PowerReadDCValueIndex(SafeHandle? RootPowerKey, in Guid SchemeGuid, in Guid SubGroupOfPowerSettingsGuid, in Guid PowerSettingGuid, out uint DcValueIndex) =>
            PowerReadDCValueIndex(new HKEY(RootPowerKey?.DangerousGetHandle() ?? 0), SchemeGuid, SubGroupOfPowerSettingsGuid, PowerSettingGuid, out DcValueIndex);
    }
}
