/*
 * Reports the machine's processor architecture as X86, X64 or Unknown by asking kernel32 to fill a
 * SYSTEM_INFO struct and mapping its architecture code.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.SidekickSetupSupport
{
  public sealed class NativeSystemInfo
  {
    /// <summary>
    /// Represents the platform architecture .
    /// </summary>
    public enum Platform
    {
      /// <summary>
      ///  Footnote-platform architecture x86
      /// </summary>
      X86,

      /// <summary>
      /// Footnote-platform architecture AMD64
      /// </summary>
      X64,

      /// <summary>
      /// Footnote-platform architecture Unknown
      /// </summary>
      Unknown
    }

    /// <summary>
    /// Sequential layout keeps the fields in the native SYSTEM_INFO order so kernel32 can fill the
    /// struct by reference. The pointer-sized fields match the process bitness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SYSTEM_INFO
    {
      public ushort wProcessorArchitecture;
      public ushort wReserved;
      public uint dwPageSize;
      public IntPtr lpMinimumApplicationAddress;
      public IntPtr lpMaximumApplicationAddress;
      public UIntPtr dwActiveProcessorMask;
      public uint dwNumberOfProcessors;
      public uint dwProcessorType;
      public uint dwAllocationGranularity;
      public ushort wProcessorLevel;
      public ushort wProcessorRevision;
    };

    [DllImport("kernel32.dll")]
    internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

    [DllImport("kernel32.dll")]
    private static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

    internal const UInt16 PROCESSOR_ARCHITECTURE_INTEL = 0;
    internal const UInt16 PROCESSOR_ARCHITECTURE_IA64 = 6;
    internal const UInt16 PROCESSOR_ARCHITECTURE_AMD64 = 9;
    internal const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

    public static Platform GetPlatform()
    {
      SYSTEM_INFO info = new SYSTEM_INFO();

      // From version 5.1 on, GetNativeSystemInfo reports the real machine architecture even to a
      // 32-bit process running under WOW64. Older versions fall back to GetSystemInfo.
      if ((Environment.OSVersion.Version.Major > 5) || ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1)))
      {
        NativeSystemInfo.GetNativeSystemInfo(ref info);
      }
      else
      {
        NativeSystemInfo.GetSystemInfo(ref info);
      }

      // IA64 is grouped with AMD64 as X64. Every other code, including
      // PROCESSOR_ARCHITECTURE_UNKNOWN, gives Unknown.
      switch (info.wProcessorArchitecture)
      {
        case PROCESSOR_ARCHITECTURE_AMD64:
        case PROCESSOR_ARCHITECTURE_IA64:
          return Platform.X64;
        case PROCESSOR_ARCHITECTURE_INTEL:
          return Platform.X86;
        default:
          return Platform.Unknown;
      }

    }

    public NativeSystemInfo()
    {
    }

  }
}
