/*
 * Drives the spectrometer functions of Module1 against two attached devices, checking both results
 * and error codes. Activate calls AVS_Init again and activates one device from a fresh list, so
 * each test starts from a new initialisation. Measure prepares a full 2048-pixel scan, passes
 * count to AVS_Measure and returns the fetched spectrum.
 */
using Xunit;

public unsafe class SpectrometerTests
{
	static AvsIdentityType[] List()
	{
		var list = new AvsIdentityType[2];
		uint required;
		fixed (AvsIdentityType* p = list)
			Assert.Equal(2, Module1.AVS_GetList((uint)(2 * sizeof(AvsIdentityType)), &required, p));
		return list;
	}

	static int Activate(int index)
	{
		Module1.AVS_Init(0);
		fixed (AvsIdentityType* p = List())
			return Module1.AVS_Activate(p + index);
	}

	[Fact]
	public void FindsSpectrometers()
	{
		Assert.Equal(2, Module1.AVS_Init(0));
		Assert.Equal(2, Module1.AVS_GetNrOfDevices());
		uint required;
		AvsIdentityType one;
		// A buffer for one identity is too small, so the call returns -9 and sets required to the
		// byte size of the full list.
		Assert.Equal(-9, Module1.AVS_GetList((uint)sizeof(AvsIdentityType), &required, &one));
		Assert.Equal((uint)(2 * sizeof(AvsIdentityType)), required);
		fixed (AvsIdentityType* p = List())
		{
			Assert.NotEqual(new string(p[0].SerialNumber), new string(p[1].SerialNumber));
			Assert.Equal(1, p[0].Status);
		}
		Assert.Equal(0, Module1.AVS_Done());
		// After AVS_Done the driver is shut down, so calls that need it return -20.
		Assert.Equal(-20, Module1.AVS_GetNrOfDevices());
		Assert.Equal(-20, Module1.AVS_GetList(1000, &required, &one));
	}

	[Fact]
	public void OpensAndClosesOne()
	{
		int handle = Activate(1);
		// Status reads 2 while the device is active and 1 again once it is deactivated; a second
		// deactivation returns false.
		Assert.Equal(2, List()[1].Status);
		var unknown = new AvsIdentityType();
		Assert.Equal(1000, Module1.AVS_Activate(&unknown));
		Assert.True(Module1.AVS_Deactivate(handle));
		Assert.Equal(1, List()[1].Status);
		Assert.False(Module1.AVS_Deactivate(handle));
	}

	[Fact]
	public void ReadsIdentityAndCalibration()
	{
		int handle = Activate(0);
		sbyte* fpga = stackalloc sbyte[16], firmware = stackalloc sbyte[16], library = stackalloc sbyte[16];
		Assert.Equal(0, Module1.AVS_GetVersionInfo(handle, fpga, firmware, library));
		Assert.NotEmpty(new string(library));
		ushort pixels;
		// handle + 1 names no active device and gets -4.
		Assert.Equal(-4, Module1.AVS_GetNumPixels(handle + 1, &pixels));
		Assert.Equal(0, Module1.AVS_GetNumPixels(handle, &pixels));
		Assert.Equal(2048, pixels);
		var lambda = new double[pixels];
		fixed (double* p = lambda)
			Assert.Equal(0, Module1.AVS_GetLambda(handle, p));
		Assert.InRange(lambda[0], 190, 210);
		Assert.InRange(lambda[2047], 1000, 1200);
	}

	[Fact]
	public void WritesAndReadsConfiguration()
	{
		int handle = Activate(0);
		uint required;
		DeviceConfigType config, back;
		Assert.Equal(-9, Module1.AVS_GetParameter(handle, 10, &required, &config));
		Assert.Equal((uint)sizeof(DeviceConfigType), required);
		Assert.Equal(0, Module1.AVS_GetParameter(handle, required, &required, &config));
		Assert.Equal(sizeof(DeviceConfigType), config.Length);
		config.WavelengthCoefficients[0] = 300;
		config.WavelengthCoefficients[1] = 0.25f;
		config.WavelengthCoefficients[2] = 0;
		Assert.Equal(0, Module1.AVS_SetParameter(handle, &config));
		Module1.AVS_GetParameter(handle, required, &required, &back);
		Assert.Equal(0.25f, back.WavelengthCoefficients[1]);
		var lambda = new double[2048];
		fixed (double* p = lambda)
			Module1.AVS_GetLambda(handle, p);
		// Coefficients 300, 0.25 and 0 give 300 + 0.25 × 10 = 302.5 at pixel 10.
		Assert.Equal(302.5, lambda[10], 3);
	}

	static double[] Measure(int handle, float milliseconds, short count)
	{
		var config = new MeasConfigType { StopPixel = 2047, IntegrationTime = milliseconds, NrAverages = 1 };
		Assert.Equal(0, Module1.AVS_PrepareMeasure(handle, &config));
		Assert.Equal(0, Module1.AVS_Measure(handle, 0, count));
		var spectrum = new double[2048];
		uint timestamp;
		fixed (double* p = spectrum)
			Assert.Equal(0, Module1.AVS_GetScopeData(handle, &timestamp, p));
		return spectrum;
	}

	[Fact]
	public void MeasuresSpectrum()
	{
		int handle = Activate(0);
		var config = new MeasConfigType { StartPixel = 10, StopPixel = 2048, IntegrationTime = 10, NrAverages = 1 };
		// StopPixel 2048 is past the last pixel, 2047, and StopPixel 5 lies below StartPixel 10;
		// both cases return -10.
		Assert.Equal(-10, Module1.AVS_PrepareMeasure(handle, &config));
		config.StopPixel = 5;
		Assert.Equal(-10, Module1.AVS_PrepareMeasure(handle, &config));
		config.StopPixel = 2047;
		config.IntegrationTime = 0;
		Assert.Equal(-11, Module1.AVS_PrepareMeasure(handle, &config));
		config.IntegrationTime = 10;
		config.NrAverages = 0;
		Assert.Equal(-1, Module1.AVS_PrepareMeasure(handle, &config));
		uint timestamp;
		double spectrum;
		// No measurement has run on this handle yet, and fetching data returns -8.
		Assert.Equal(-8, Module1.AVS_GetScopeData(handle, &timestamp, &spectrum));
		Assert.Equal(0, Module1.AVS_SetPrescanMode(handle, true));

		double[] shorter = Measure(handle, 5, 1), longer = Measure(handle, 10, 1);
		int peak = System.Array.IndexOf(longer, System.Linq.Enumerable.Max(longer));
		Assert.InRange(longer[peak], 10000, 65534);
		// Doubling the integration time from 5 to 10 must double the counts at the peak, compared
		// after rounding to whole counts.
		Assert.Equal(2 * shorter[peak], longer[peak], 0);
		Assert.True(longer[0] < longer[peak] / 100);

		double[] saturated = Measure(handle, 40, -1);
		var flags = new byte[2048];
		fixed (byte* p = flags)
			Assert.Equal(0, Module1.AVS_GetSaturatedPixels(handle, p));
		// With an integration time of 40, the peak pixel is flagged as saturated and reads 65535,
		// while pixel 0 stays unflagged.
		Assert.Equal(1, flags[peak]);
		Assert.Equal(65535, saturated[peak]);
		Assert.Equal(0, flags[0]);
		Assert.Equal(0, Module1.AVS_StopMeasure(handle));
	}

	[Fact]
	public void ReadsBackIoPorts()
	{
		int handle = Activate(0);
		byte value;
		float volts;
		Assert.Equal(0, Module1.AVS_SetDigOut(handle, 2, 1));
		Assert.Equal(0, Module1.AVS_GetDigIn(handle, 2, &value));
		Assert.Equal(1, value);
		Assert.Equal(-1, Module1.AVS_SetDigOut(handle, 3, 1));
		Assert.Equal(0, Module1.AVS_SetAnalogOut(handle, 1, 2.5f));
		Assert.Equal(0, Module1.AVS_GetAnalogIn(handle, 1, &volts));
		Assert.Equal(2.5f, volts);
		Assert.Equal(-1, Module1.AVS_SetAnalogOut(handle, 1, 5.5f));
		Assert.Equal(0, Module1.AVS_SetPwmOut(handle, 0, 1000, 50));
		// Port 3 is refused for output, an analog value of 5.5 is refused, and a PWM value of 101
		// is rejected where 50 is accepted.
		Assert.Equal(-1, Module1.AVS_SetPwmOut(handle, 0, 1000, 101));
	}
}
