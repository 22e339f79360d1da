/* Stand-in for AS5216X64.DLL, the AS5216 spectrometer library: two simulated spectrometers of
   2048 pixels, not a USB device. Each scan is computed from the prepared configuration: a low
   continuum and a few emission lines, in counts proportional to the integration time, clipped at
   the converter's full scale. Module1.dll.config maps each export ordinal to its function here. */
#include <math.h>
#include <stddef.h>
#include <stdio.h>
#include <string.h>

#pragma pack(push, 1)
typedef struct { char serial[10]; char name[64]; unsigned char status; } Identity;
typedef struct {
	unsigned short start, stop; float time; unsigned delay, averages;
	unsigned char dark_enable, dark_forget; unsigned short smooth_pixels;
	unsigned char smooth_model, saturation, trigger_mode, trigger_source, trigger_type;
	unsigned short strobe; unsigned laser_delay, laser_width; float laser_wavelength; unsigned short store;
} MeasConfig;
typedef struct {
	unsigned short length, version; char id[64];
	unsigned char sensor; unsigned short pixels; float fit[5];
} DeviceConfig;
#pragma pack(pop)

enum { DEVICES = 2, AVAILABLE = 1, IN_USE = 2, FULL_SCALE = 65535, INVALID_PARAMETER = -1, INVALID_HANDLE = -4,
	NO_DATA = -8, SIZE_TOO_SMALL = -9, INVALID_RANGE = -10, INVALID_TIME = -11, NOT_INITIALISED = -20,
	INVALID_HANDLE_VALUE = 1000 };

static struct Device {
	Identity identity;
	DeviceConfig config;
	MeasConfig meas;
	int scanned;
	unsigned timestamp;
	unsigned char digital[3];
	float analog[2];
	double scan[65536];
} devices[DEVICES];
static int initialised;

static struct Device *find(int h)
{
	return initialised && h >= 1 && h <= DEVICES && devices[h - 1].identity.status == IN_USE ? &devices[h - 1] : NULL;
}

#define DEVICE(h) \
	struct Device *d = find(h); \
	if (!d) return initialised ? INVALID_HANDLE : NOT_INITIALISED;

static double lambda(DeviceConfig *c, int i)
{
	return c->fit[0] + i * (c->fit[1] + i * (c->fit[2] + i * (c->fit[3] + i * c->fit[4])));
}

int AVS_Init(short port)
{
	memset(devices, 0, sizeof devices);
	for (int i = 0; i < DEVICES; i++) {
		struct Device *d = &devices[i];
		snprintf(d->identity.serial, sizeof d->identity.serial, "SIM%06d", 1001 + i);
		snprintf(d->identity.name, sizeof d->identity.name, "Simulated spectrometer %d", i + 1);
		d->identity.status = AVAILABLE;
		d->config.length = sizeof d->config;
		d->config.version = 1;
		memcpy(d->config.id, d->identity.name, sizeof d->config.id);
		d->config.sensor = 1;
		d->config.pixels = 2048;
		d->config.fit[0] = 199.5f + i;
		d->config.fit[1] = 0.44f;
		d->config.fit[2] = -2e-6f * (i + 1);
	}
	initialised = 1;
	return DEVICES;
}

int AVS_Done(void)
{
	initialised = 0;
	return 0;
}

int AVS_GetNrOfDevices(void)
{
	return initialised ? DEVICES : NOT_INITIALISED;
}

int AVS_GetList(unsigned size, unsigned *required, Identity *list)
{
	if (!initialised) return NOT_INITIALISED;
	*required = DEVICES * sizeof(Identity);
	if (size < *required) return SIZE_TOO_SMALL;
	for (int i = 0; i < DEVICES; i++) list[i] = devices[i].identity;
	return DEVICES;
}

int AVS_Activate(Identity *identity)
{
	for (int i = 0; initialised && i < DEVICES; i++)
		if (!strncmp(devices[i].identity.serial, identity->serial, sizeof identity->serial)) {
			devices[i].identity.status = IN_USE;
			return i + 1;
		}
	return INVALID_HANDLE_VALUE;
}

unsigned char AVS_Deactivate(int h)
{
	struct Device *d = find(h);
	if (!d) return 0;
	d->identity.status = AVAILABLE;
	d->scanned = 0;
	return 1;
}

int AVS_GetVersionInfo(int h, char *fpga, char *firmware, char *library)
{
	DEVICE(h)
	strcpy(fpga, "SIM-FPGA 1.0");
	strcpy(firmware, "SIM-FW 1.0");
	strcpy(library, "stand-in 1.0");
	return 0;
}

int AVS_GetNumPixels(int h, unsigned short *pixels)
{
	DEVICE(h)
	*pixels = d->config.pixels;
	return 0;
}

int AVS_GetLambda(int h, double *wavelengths)
{
	DEVICE(h)
	for (int i = 0; i < d->config.pixels; i++) wavelengths[i] = lambda(&d->config, i);
	return 0;
}

int AVS_GetParameter(int h, unsigned size, unsigned *required, DeviceConfig *config)
{
	DEVICE(h)
	*required = sizeof *config;
	if (size < *required) return SIZE_TOO_SMALL;
	*config = d->config;
	return 0;
}

int AVS_SetParameter(int h, DeviceConfig *config)
{
	DEVICE(h)
	d->config = *config;
	return 0;
}

int AVS_PrepareMeasure(int h, MeasConfig *meas)
{
	DEVICE(h)
	if (meas->start > meas->stop || meas->stop >= d->config.pixels) return INVALID_RANGE;
	if (!(meas->time > 0)) return INVALID_TIME;
	if (meas->averages < 1) return INVALID_PARAMETER;
	d->meas = *meas;
	return 0;
}

int AVS_SetPrescanMode(int h, unsigned char prescan)
{
	DEVICE(h)
	return 0;
}

int AVS_Measure(int h, int window, short count)
{
	static const double centre[] = { 435.8, 546.1, 656.3, 811.5 }, height[] = { 3000, 5000, 2000, 1200 };
	DEVICE(h)
	for (int i = d->meas.start; i <= d->meas.stop; i++) {
		double l = lambda(&d->config, i), counts = 20;
		for (int k = 0; k < 4; k++) counts += height[k] * exp(-(l - centre[k]) * (l - centre[k]) / 4.5);
		d->scan[i] = fmin(FULL_SCALE, round(counts * d->meas.time));
	}
	d->timestamp += (unsigned)(d->meas.time * 100);
	d->scanned = 1;
	return 0;
}

int AVS_GetScopeData(int h, unsigned *timestamp, double *spectrum)
{
	DEVICE(h)
	if (!d->scanned) return NO_DATA;
	*timestamp = d->timestamp;
	memcpy(spectrum, d->scan + d->meas.start, (d->meas.stop - d->meas.start + 1) * sizeof(double));
	return 0;
}

int AVS_GetSaturatedPixels(int h, unsigned char *saturated)
{
	DEVICE(h)
	if (!d->scanned) return NO_DATA;
	for (int i = d->meas.start; i <= d->meas.stop; i++) saturated[i - d->meas.start] = d->scan[i] >= FULL_SCALE;
	return 0;
}

int AVS_StopMeasure(int h)
{
	DEVICE(h)
	return 0;
}

int AVS_SetDigOut(int h, unsigned char id, unsigned char value)
{
	DEVICE(h)
	if (id > 2) return INVALID_PARAMETER;
	d->digital[id] = value;
	return 0;
}

int AVS_GetDigIn(int h, unsigned char id, unsigned char *value)
{
	DEVICE(h)
	if (id > 2) return INVALID_PARAMETER;
	*value = d->digital[id];
	return 0;
}

int AVS_SetAnalogOut(int h, unsigned char id, float volts)
{
	DEVICE(h)
	if (id > 1 || !(volts >= 0 && volts <= 5)) return INVALID_PARAMETER;
	d->analog[id] = volts;
	return 0;
}

int AVS_GetAnalogIn(int h, unsigned char id, float *volts)
{
	DEVICE(h)
	if (id > 1) return INVALID_PARAMETER;
	*volts = d->analog[id];
	return 0;
}

int AVS_SetPwmOut(int h, unsigned char id, unsigned frequency, unsigned char duty)
{
	DEVICE(h)
	return id > 2 || duty > 100 ? INVALID_PARAMETER : 0;
}
