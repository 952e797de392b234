// Stand-in for the time tagger device and its native library TT, which cannot be had here.
// It simulates devices whose channels give a test signal, and replaces the native measurements
// with small working ones, written from what the C# wrappers call. Exports are named like the
// TTPINVOKE members. Errors reach C# through the callbacks that TTPINVOKE registers.
#include <algorithm>
#include <chrono>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <map>
#include <mutex>
#include <string>
#include <vector>

#define EXPORT extern "C"

static const unsigned CHANNELS = 8;
static const unsigned CHANNEL_UNUSED = 0xFFFFFFFE, CHANNEL_INVALID = 0xFFFFFFFF;
static const long long PS_PER_CLOCK = 2000;
static const long long TEST_SIGNAL_BASE_PERIOD = 1000000;  // ps; the period is this times the divider
static const long long CHUNK = 1000000000;                   // ps of tags handed on at a time
static const int BINS = 32;                                  // bins of the calibration tables
static const char* MODEL = "TT stand-in";

typedef void (*ExceptionCallback)(const char* message, const char* paramName);
static ExceptionCallback raiseArgument, raiseArgumentNull;

EXPORT void SWIGRegisterExceptionArgumentCallbacks_TT(ExceptionCallback argument, ExceptionCallback argumentNull) {
  raiseArgument = argument;
  raiseArgumentNull = argumentNull;
}

// One lock for all state: finalizers call in from their own thread.
static std::recursive_mutex mutex;
#define LOCK std::lock_guard<std::recursive_mutex> guard(mutex)

static char* copy(const std::string& text) { return strdup(text.c_str()); }

template <class T> struct NdArray {
  std::vector<int> dims;
  std::vector<T> data;
};

#define ARRAY_EXPORTS(Name, T) \
  EXPORT void delete_##Name(void* p) { delete (NdArray<T>*)p; } \
  EXPORT int Name##_getDims(void* p) { return (int)((NdArray<T>*)p)->dims.size(); } \
  EXPORT int Name##_getSize(void* p, int dim) { return ((NdArray<T>*)p)->dims[dim]; } \
  EXPORT void Name##_get__SWIG_0(void* p, T* out) { std::copy(((NdArray<T>*)p)->data.begin(), ((NdArray<T>*)p)->data.end(), out); }
ARRAY_EXPORTS(LongArray, long long)

#define VECTOR_EXPORTS(Name, T) \
  EXPORT void delete_##Name(void* p) { delete (std::vector<T>*)p; } \
  EXPORT unsigned Name##_size(void* p) { return (unsigned)((std::vector<T>*)p)->size(); } \
  EXPORT T Name##_getitemcopy(void* p, int i) { return (*(std::vector<T>*)p)[i]; }
VECTOR_EXPORTS(IntVector, int)
VECTOR_EXPORTS(UIntVector, unsigned)
EXPORT void* new_UIntVector() { return new std::vector<unsigned>(); }
EXPORT void UIntVector_Add(void* p, unsigned x) { ((std::vector<unsigned>*)p)->push_back(x); }

EXPORT void delete_StringVector(void* p) { delete (std::vector<std::string>*)p; }
EXPORT unsigned StringVector_size(void* p) { return (unsigned)((std::vector<std::string>*)p)->size(); }
EXPORT char* StringVector_getitemcopy(void* p, int i) { return copy((*(std::vector<std::string>*)p)[i]); }

// ---- log, version, constants ----

EXPORT void _Log(int level, const char* file, int line, const char* text) {
  const char* names[] = {"ERROR", "WARNING", "INFO"};
  fprintf(stderr, "%s %s:%d %s\n", level >= 0 && level <= 2 ? names[level] : "LOG", file, line, text);
}

EXPORT int TIMETAGGER_VERSION_MAJOR_get() { return 1; }
EXPORT int TIMETAGGER_VERSION_MIDDLE_get() { return 0; }
EXPORT int TIMETAGGER_VERSION_MINOR_get() { return 0; }
EXPORT unsigned CHANNEL_UNUSED_get() { return CHANNEL_UNUSED; }
EXPORT unsigned CHANNEL_INVALID_get() { return CHANNEL_INVALID; }
EXPORT void* getVersion() {
  return new std::vector<int>{TIMETAGGER_VERSION_MAJOR_get(), TIMETAGGER_VERSION_MIDDLE_get(), TIMETAGGER_VERSION_MINOR_get()};
}

// ---- devices ----

struct Tag {
  unsigned channel;
  long long time;
};

struct Iterator;

// Everything that reset() restores.
struct Settings {
  std::vector<double> triggerLevel = std::vector<double>(CHANNELS, 0.5);
  std::vector<long long> inputDelay = std::vector<long long>(CHANNELS, 0);
  std::vector<long long> deadtime = std::vector<long long>(CHANNELS, PS_PER_CLOCK);
  std::vector<unsigned> eventDivider = std::vector<unsigned>(CHANNELS, 1);
  std::vector<unsigned> testSignal = std::vector<unsigned>(CHANNELS, 0);
  std::vector<unsigned> registered = std::vector<unsigned>(CHANNELS, 0);
  std::vector<unsigned> conditionalTrigger, conditionalEnable;
  unsigned filter = 0, normalization = 0, led = 0;
  int testSignalDivider = 10;
};

struct Device {
  std::string serial;
  std::chrono::steady_clock::time_point opened = std::chrono::steady_clock::now();
  Settings settings;
  std::vector<long long> distributionCount = std::vector<long long>(CHANNELS * BINS);
  std::vector<long long> distributionPSecs = std::vector<long long>(CHANNELS * BINS);
  long long overflows = 0;
  long long fed = 0;  // the measurements have every tag before this time
  std::vector<Iterator*> measurements;

  long long now() const {
    return std::chrono::duration_cast<std::chrono::nanoseconds>(std::chrono::steady_clock::now() - opened).count() * 1000;
  }
};

static std::vector<Device*> devices;
static std::string bitFileName;

static std::vector<std::string> serials() {
  const char* list = getenv("TT_SERIALS");
  std::string text = list ? list : "STANDIN-0001";
  std::vector<std::string> result;
  size_t begin = 0;
  while (begin <= text.size()) {
    size_t end = std::min(text.find(',', begin), text.size());
    if (end > begin) result.push_back(text.substr(begin, end - begin));
    begin = end + 1;
  }
  return result;
}

static Device* findOpen(const std::string& serial) {
  for (Device* d : devices)
    if (d->serial == serial) return d;
  return nullptr;
}

static bool known(const std::string& serial) {
  std::vector<std::string> all = serials();
  return std::find(all.begin(), all.end(), serial) != all.end();
}

EXPORT void* scanTimeTagger() {
  LOCK;
  std::vector<std::string>* free = new std::vector<std::string>();
  for (const std::string& serial : serials())
    if (!findOpen(serial)) free->push_back(serial);
  return free;
}

EXPORT char* getTimeTaggerModel(const char* serial) { return copy(known(serial) ? MODEL : ""); }

EXPORT void setCustomBitFileName(const char* name) {
  LOCK;
  bitFileName = name ? name : "";
}

EXPORT void* createTimeTagger__SWIG_0(const char* serial) {
  LOCK;
  if (!known(serial) || findOpen(serial)) return nullptr;
  if (!bitFileName.empty() && !std::ifstream(bitFileName)) {
    _Log(0, "TT.cpp", __LINE__, ("cannot read the bit file " + bitFileName).c_str());
    return nullptr;
  }
  Device* d = new Device();
  d->serial = serial;
  devices.push_back(d);
  return d;
}

EXPORT void* createTimeTagger__SWIG_1() {
  LOCK;
  for (const std::string& serial : serials())
    if (!findOpen(serial)) return createTimeTagger__SWIG_0(serial.c_str());
  return nullptr;
}

EXPORT unsigned hasInitializedTimeTaggers() {
  LOCK;
  return !devices.empty();
}

// Tags of the test signal from d->fed up to now, handed to every measurement of the device.
static void feed(Device* d);

static bool badChannel(unsigned channel) {
  if (channel < CHANNELS) return false;
  raiseArgument("channel out of range", "channel");
  return true;
}

static bool badChannels(const std::vector<unsigned>& channels) {
  for (unsigned channel : channels)
    if (badChannel(channel)) return true;
  return false;
}

#define DEVICE Device* d = (Device*)p; LOCK
#define CHANNEL_SETTER(Name, field, T) \
  EXPORT void TimeTagger_set##Name(void* p, unsigned channel, T value) { DEVICE; if (badChannel(channel)) return; feed(d); d->settings.field[channel] = value; } \
  EXPORT T TimeTagger_get##Name(void* p, unsigned channel) { DEVICE; return badChannel(channel) ? 0 : d->settings.field[channel]; }
CHANNEL_SETTER(TriggerLevel, triggerLevel, double)
CHANNEL_SETTER(InputDelay, inputDelay, long long)
CHANNEL_SETTER(EventDivider, eventDivider, unsigned)
EXPORT long long TimeTagger_getDeadtime(void* p, unsigned channel) { DEVICE; return badChannel(channel) ? 0 : d->settings.deadtime[channel]; }

EXPORT long long TimeTagger_setDeadtime(void* p, unsigned channel, long long deadtime) {
  DEVICE;
  if (badChannel(channel)) return 0;
  long long clocks = deadtime <= 0 ? 0 : (deadtime + PS_PER_CLOCK - 1) / PS_PER_CLOCK;
  return d->settings.deadtime[channel] = clocks * PS_PER_CLOCK;
}

EXPORT void TimeTagger_registerChannel(void* p, unsigned channel) { DEVICE; if (!badChannel(channel)) d->settings.registered[channel] = 1; }
EXPORT void TimeTagger_unregisterChannel(void* p, unsigned channel) { DEVICE; if (!badChannel(channel)) d->settings.registered[channel] = 0; }

EXPORT void TimeTagger_setTestSignal__SWIG_0(void* p, unsigned channel, unsigned enabled) { DEVICE; if (badChannel(channel)) return; feed(d); d->settings.testSignal[channel] = enabled; }
EXPORT unsigned TimeTagger_getTestSignal(void* p, unsigned channel) { DEVICE; return badChannel(channel) ? 0 : d->settings.testSignal[channel]; }

EXPORT void TimeTagger_setTestSignal__SWIG_1(void* p, void* channels, unsigned enabled) {
  DEVICE;
  const std::vector<unsigned>& list = *(std::vector<unsigned>*)channels;
  if (badChannels(list)) return;
  feed(d);
  for (unsigned channel : list) d->settings.testSignal[channel] = enabled;
}

EXPORT void TimeTagger_setTestSignalDivider(void* p, int divider) { DEVICE; feed(d); d->settings.testSignalDivider = divider; }

EXPORT void TimeTagger_setConditionalFilter(void* p, void* trigger, void* filter) {
  DEVICE;
  const std::vector<unsigned>& triggers = *(std::vector<unsigned>*)trigger;
  const std::vector<unsigned>& filters = *(std::vector<unsigned>*)filter;
  if (badChannels(triggers) || badChannels(filters)) return;
  d->settings.conditionalTrigger = triggers;
  d->settings.conditionalEnable = filters;
}
EXPORT void* TimeTagger_getConditionalFilterTrigger(void* p) { DEVICE; return new std::vector<unsigned>(d->settings.conditionalTrigger); }
EXPORT void* TimeTagger_getConditionalFilterEnable(void* p) { DEVICE; return new std::vector<unsigned>(d->settings.conditionalEnable); }

EXPORT void TimeTagger_setFilter(void* p, unsigned state) { DEVICE; d->settings.filter = state; }
EXPORT unsigned TimeTagger_getFilter(void* p) { DEVICE; return d->settings.filter; }
EXPORT void TimeTagger_setNormalization(void* p, unsigned state) { DEVICE; d->settings.normalization = state; }
EXPORT unsigned TimeTagger_getNormalization(void* p) { DEVICE; return d->settings.normalization; }
EXPORT void TimeTagger_setLED(void* p, unsigned bitmask) { DEVICE; d->settings.led = bitmask; }

EXPORT void TimeTagger_reset(void* p) {
  DEVICE;
  feed(d);
  d->settings = Settings();
}

// The stand-in has no delay lines to measure: it fills the tables of an ideal device, an even count
// in each bin of a clock and the picoseconds at the start of each bin.
EXPORT void TimeTagger_autoCalibration__SWIG_0(void* p, unsigned verbose) {
  DEVICE;
  for (unsigned channel = 0; channel < CHANNELS; channel++)
    for (int bin = 0; bin < BINS; bin++) {
      d->distributionCount[channel * BINS + bin] = 1000;
      d->distributionPSecs[channel * BINS + bin] = bin * PS_PER_CLOCK / BINS;
    }
  if (verbose) _Log(2, "TT.cpp", __LINE__, ("calibrated " + d->serial).c_str());
}
EXPORT void TimeTagger_autoCalibration__SWIG_1(void* p) { TimeTagger_autoCalibration__SWIG_0(p, 1); }

static void* table(const std::vector<long long>& values) {
  return new NdArray<long long>{{(int)CHANNELS, BINS}, values};
}
EXPORT void* TimeTagger_getDistributionCount__SWIG_0(void* p) { DEVICE; return table(d->distributionCount); }
EXPORT void* TimeTagger_getDistributionPSecs__SWIG_0(void* p) { DEVICE; return table(d->distributionPSecs); }

EXPORT char* TimeTagger_getSerial(void* p) { DEVICE; return copy(d->serial); }
EXPORT char* TimeTagger_getModel(void* p) { return copy(MODEL); }
EXPORT unsigned TimeTagger_getChannels(void* p) { return CHANNELS; }
EXPORT long long TimeTagger_getPsPerClock(void* p) { return PS_PER_CLOCK; }

EXPORT char* TimeTagger_getSensorData(void* p) {
  DEVICE;
  char text[200];
  snprintf(text, sizeof text, "%s %s: no sensors, LED mask 0x%x", MODEL, d->serial.c_str(), d->settings.led);
  return copy(text);
}

// The stand-in never loses tags, so the overflow count stays 0.
EXPORT long long TimeTagger_getOverflows(void* p) { DEVICE; return d->overflows; }
EXPORT void TimeTagger_clearOverflows(void* p) { DEVICE; d->overflows = 0; }
EXPORT long long TimeTagger_getOverflowsAndClear(void* p) {
  DEVICE;
  long long overflows = d->overflows;
  d->overflows = 0;
  return overflows;
}

EXPORT void TimeTagger_sync(void* p) { DEVICE; feed(d); }

// ---- measurements ----

struct Iterator {
  Device* device;     // null once the device is freed
  long long begin = 0;  // tags before this time are not counted

  Iterator(Device* d) : device(d) { d->measurements.push_back(this); }
  virtual ~Iterator() {
    if (device) device->measurements.erase(std::find(device->measurements.begin(), device->measurements.end(), this));
  }
  // Clears the data and counts again from now.
  virtual void start() {
    begin = device ? device->now() : 0;
    clear();
  }
  virtual void clear() = 0;
  virtual void on(const Tag& tag) = 0;
  virtual void until(long long time) {}  // every tag before time has been handed on
  void update() {
    if (device) feed(device);
  }
};

static void feed(Device* d) {
  const Settings& s = d->settings;
  long long period = std::max(1, s.testSignalDivider) * TEST_SIGNAL_BASE_PERIOD, to = d->now();
  while (d->fed < to) {
    long long end = std::min(to, d->fed + CHUNK);
    std::vector<Tag> tags;
    for (unsigned channel = 0; channel < CHANNELS; channel++) {
      if (!s.testSignal[channel]) continue;
      long long delay = s.inputDelay[channel], first = d->fed - delay;
      for (long long k = first <= 0 ? 0 : (first + period - 1) / period; k * period + delay < end; k++)
        if (k % std::max(1u, s.eventDivider[channel]) == 0) tags.push_back({channel, k * period + delay});
    }
    std::sort(tags.begin(), tags.end(), [](const Tag& a, const Tag& b) { return a.time < b.time || (a.time == b.time && a.channel < b.channel); });
    for (Iterator* m : d->measurements) {
      for (const Tag& tag : tags)
        if (tag.time >= m->begin) m->on(tag);
      m->until(end);
    }
    d->fed = end;
  }
}

EXPORT unsigned freeTimeTagger(void* p) {
  LOCK;
  std::vector<Device*>::iterator found = std::find(devices.begin(), devices.end(), (Device*)p);
  if (found == devices.end()) return 0;
  for (Iterator* m : (*found)->measurements) m->device = nullptr;
  delete *found;
  devices.erase(found);
  return 1;
}

EXPORT void _Iterator_start(void* p) { LOCK; ((Iterator*)p)->start(); }
EXPORT void delete__Iterator(void* p) { LOCK; delete (Iterator*)p; }
