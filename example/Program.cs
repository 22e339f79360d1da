/*
 * Takes an integration time and an average count from the command line, opens the first
 * spectrometer AVS_Init finds, and prints every device's identity. It then measures once over all
 * pixels and reports the detector's wavelength range, the peak, and how many pixels saturated. The
 * driver calls must run in this order: init, list, activate, size the buffers from the pixel
 * count, read wavelengths, prepare, measure, fetch, then deactivate and finish.
 */
using System;
using System.Globalization;
using System.Linq;

static unsafe class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.Error.WriteLine("usage: mono Example.exe <integration time in ms> <number of averages>");
			return 2;
		}
		var config = new MeasConfigType { IntegrationTime = float.Parse(args[0], CultureInfo.InvariantCulture), NrAverages = uint.Parse(args[1]) };
		int found = Module1.AVS_Init(0);
		if (found < 1)
		{
			Console.Error.WriteLine("No spectrometer found: {0}", found);
			return 1;
		}
		var list = new AvsIdentityType[found];
		uint required;
		int handle;
		fixed (AvsIdentityType* p = list)
		{
			Module1.AVS_GetList((uint)(found * sizeof(AvsIdentityType)), &required, p);
			for (int i = 0; i < found; i++)
				Console.WriteLine("{0}  {1}", new string(p[i].SerialNumber), new string(p[i].UserFriendlyName));
			handle = Module1.AVS_Activate(p);
		}
		ushort pixels;
		Module1.AVS_GetNumPixels(handle, &pixels);
		// StartPixel stays 0, so with 2048 pixels the range 0 to 2047 covers the whole detector.
		config.StopPixel = (ushort)(pixels - 1);
		double[] lambda = new double[pixels], spectrum = new double[pixels];
		var saturated = new byte[pixels];
		uint timestamp;
		int result;
		fixed (double* l = lambda, s = spectrum)
		fixed (byte* f = saturated)
		{
			Module1.AVS_GetLambda(handle, l);
			Console.WriteLine("{0} pixels, {1:F1} to {2:F1} nm", pixels, lambda[0], lambda[pixels - 1]);
			result = Module1.AVS_PrepareMeasure(handle, &config);
			if (result == 0)
				result = Module1.AVS_Measure(handle, 0, 1);
			if (result == 0)
				result = Module1.AVS_GetScopeData(handle, &timestamp, s);
			if (result == 0)
				result = Module1.AVS_GetSaturatedPixels(handle, f);
		}
		if (result == 0)
		{
			int peak = Array.IndexOf(spectrum, spectrum.Max());
			Console.WriteLine("Peak at {0:F1} nm: {1} counts; {2} pixels saturated", lambda[peak], spectrum[peak], saturated.Count(b => b != 0));
		}
		else
			Console.Error.WriteLine("Measurement failed: {0}", result);
		// Deactivate and Done run on both paths, so the device is released even after a failed
		// measurement.
		Module1.AVS_Deactivate(handle);
		Module1.AVS_Done();
		return result == 0 ? 0 : 1;
	}
}
