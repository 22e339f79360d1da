/*
 * Declares managed mirrors of the native structures that Module1 functions read and write through
 * pointers. Structures with only an explicit Size are opaque: they have no fields and just reserve
 * a block of that many bytes, which native code fills in place. The AVS structures use Pack = 1,
 * so their fields sit back to back with no padding. The tests compute buffer sizes from sizeof of
 * these types, so any field change alters the sizes the driver calls are given.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct _RTL_CRITICAL_SECTION
{
}

/// <summary>
/// Callers set cbSize to sizeof of this struct and point lpSource at a pinned manifest path; the
/// other fields are left zero.
/// </summary>
internal unsafe struct tagACTCTXW
{
	public uint cbSize;
	public uint dwFlags;
	public char* lpSource;
	public ushort wProcessorArchitecture;
	public ushort wLangId;
	public char* lpAssemblyDirectory;
	public char* lpResourceName;
	public char* lpApplicationName;
	public void* hModule;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// Offsets used by __AdjustPointer: mdisp is added to the object address, and when pdisp is not
/// negative, pdisp and the table entry at vdisp are added too; the table's pointer is read from the
/// object at pdisp.
/// </summary>
internal struct PMD
{
	public int mdisp;
	public int pdisp;
	public int vdisp;
}

[StructLayout(LayoutKind.Sequential, Size = 824)]
internal struct _tiddata
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct FrameInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
}

internal struct _Cvtvec
{
	public uint _Hand;
	public uint _Page;
}

internal unsafe struct lconv
{
	public sbyte* decimal_point;
	public sbyte* thousands_sep;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct localeinfo_struct
{
}

internal struct tm
{
	public int tm_sec;
	public int tm_min;
	public int tm_hour;
	public int tm_mday;
	public int tm_mon;
	public int tm_year;
	public int tm_wday;
	public int tm_yday;
	public int tm_isdst;
}

/// <summary>
/// With Pack = 1 this is 75 bytes (10 + 64 + 1); the text fields are read with new string(sbyte*),
/// which stops at the first zero byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal unsafe struct AvsIdentityType
{
	public fixed sbyte SerialNumber[10];
	public fixed sbyte UserFriendlyName[64];
	public byte Status;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct MeasConfigType
{
	public ushort StartPixel;
	public ushort StopPixel;
	public float IntegrationTime;
	public uint IntegrationDelay;
	public uint NrAverages;
	public byte DarkCorrectionEnable;
	public byte DarkCorrectionForgetPercentage;
	public ushort SmoothPixels;
	public byte SmoothModel;
	public byte SaturationDetection;
	public byte TriggerMode;
	public byte TriggerSource;
	public byte TriggerSourceType;
	public ushort StrobeControl;
	public uint LaserDelay;
	public uint LaserWidth;
	public float LaserWavelength;
	public ushort StoreToRam;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal unsafe struct DeviceConfigType
{
	public ushort Length;
	public ushort ConfigVersion;
	public fixed sbyte UserFriendlyId[64];
	public byte SensorType;
	public ushort NrPixels;
	public fixed float WavelengthCoefficients[5];
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	internal struct ios_base
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct locale
	{
		[StructLayout(LayoutKind.Sequential, Size = 48)]
		internal struct _Locimp
		{
		}

		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct facet
		{
		}

		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct id
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct _Locinfo
	{
	}

	internal unsafe struct basic_string
	{
		public fixed sbyte _Buf[16];
		public ulong _Mysize;
		public ulong _Myres;
	}

	[StructLayout(LayoutKind.Sequential, Size = 112)]
	internal struct istream
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 112)]
	internal struct wistream
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 104)]
	internal struct ostream
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 104)]
	internal struct wostream
	{
	}
}
