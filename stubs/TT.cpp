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

ARRAY_EXPORTS(IntArray, int)
ARRAY_EXPORTS(ByteArray, unsigned char)
ARRAY_EXPORTS(UIntArray, unsigned)

// Each raises at most one exception and says whether it did.
static bool nullTagger(void* tagger) {
  if (tagger) return false;
  raiseArgumentNull("the tagger is null", "tagger");
  return true;
}

static bool badOptionalChannel(unsigned channel) { return channel != CHANNEL_UNUSED && badChannel(channel); }

static bool notPositive(long long value, const char* name) {
  if (value > 0) return false;
  raiseArgument("must be greater than 0", name);
  return true;
}

#define MEASUREMENT_EXPORTS(Name, Type) \
  EXPORT void* Name##_SWIGUpcast(void* p) { return static_cast<Iterator*>((Type*)p); } \
  EXPORT void delete_##Name(void* p) { LOCK; delete (Type*)p; }
#define SELF(Type) Type* m = (Type*)p; LOCK; m->update()

// TimeTagStream: the tags of its channels (of all without a list), at most maxEvents of them.
struct Stream : Iterator {
  int maxEvents;
  bool all;
  std::vector<unsigned> channels;
  std::vector<Tag> tags;
  long long handedOver = 0;  // end of the last hand-over

  Stream(Device* d, int maxEvents, const std::vector<unsigned>* channels)
      : Iterator(d), maxEvents(maxEvents), all(!channels), channels(channels ? *channels : std::vector<unsigned>()) { start(); }
  void clear() override {
    tags.clear();
    handedOver = begin;
  }
  void on(const Tag& tag) override {
    if ((all || std::count(channels.begin(), channels.end(), tag.channel)) && (int)tags.size() < maxEvents) tags.push_back(tag);
  }
};
MEASUREMENT_EXPORTS(TimeTagStream, Stream)

struct StreamBuffer {
  int size = 0;
  unsigned hasOverflows = 0;
  long long tStart = 0, tGetData = 0;
  std::vector<unsigned> channels;
  std::vector<long long> timestamps;
};

EXPORT void* new_TimeTagStream__SWIG_0(void* tagger, int maxEvents, void* channels) {
  LOCK;
  if (nullTagger(tagger) || badChannels(*(std::vector<unsigned>*)channels)) return nullptr;
  return new Stream((Device*)tagger, maxEvents, (std::vector<unsigned>*)channels);
}
EXPORT void* new_TimeTagStream__SWIG_1(void* tagger, int maxEvents) {
  LOCK;
  return nullTagger(tagger) ? nullptr : new Stream((Device*)tagger, maxEvents, nullptr);
}
EXPORT unsigned TimeTagStream_getCounts(void* p) { SELF(Stream); return (unsigned)m->tags.size(); }

EXPORT void TimeTagStream_getData(void* p, void* buffer) {
  SELF(Stream);
  StreamBuffer* b = (StreamBuffer*)buffer;
  b->size = (int)m->tags.size();
  b->channels.clear();
  b->timestamps.clear();
  for (const Tag& tag : m->tags) {
    b->channels.push_back(tag.channel);
    b->timestamps.push_back(tag.time);
  }
  b->tStart = m->handedOver;
  b->tGetData = m->handedOver = m->device ? m->device->fed : m->handedOver;
  m->tags.clear();
}

EXPORT void* new_TimeTagStreamBuffer() { return new StreamBuffer(); }
EXPORT void delete_TimeTagStreamBuffer(void* p) { delete (StreamBuffer*)p; }
EXPORT int TimeTagStreamBuffer_size_get(void* p) { return ((StreamBuffer*)p)->size; }
EXPORT unsigned TimeTagStreamBuffer_hasOverflows_get(void* p) { return ((StreamBuffer*)p)->hasOverflows; }
EXPORT long long TimeTagStreamBuffer_tStart_get(void* p) { return ((StreamBuffer*)p)->tStart; }
EXPORT long long TimeTagStreamBuffer_tGetData_get(void* p) { return ((StreamBuffer*)p)->tGetData; }
EXPORT void* TimeTagStreamBuffer_getChannels__SWIG_0(void* p) {
  StreamBuffer* b = (StreamBuffer*)p;
  return new NdArray<unsigned>{{b->size}, b->channels};
}
EXPORT void* TimeTagStreamBuffer_getTimestamps__SWIG_0(void* p) {
  StreamBuffer* b = (StreamBuffer*)p;
  return new NdArray<long long>{{b->size}, b->timestamps};
}
// The stand-in never overflows: one 0 per tag.
EXPORT void* TimeTagStreamBuffer_getOverflows__SWIG_0(void* p) {
  StreamBuffer* b = (StreamBuffer*)p;
  return new NdArray<unsigned char>{{b->size}, std::vector<unsigned char>(b->size)};
}

// Both histograms measure a click from the last start tag; with no start channel, from the last click.
struct StartClick : Iterator {
  unsigned click, startChannel;
  long long binwidth, lastStart = 0;
  bool started = false;

  StartClick(Device* d, unsigned click, unsigned startChannel, long long binwidth)
      : Iterator(d), click(click), startChannel(startChannel), binwidth(binwidth) {}
  bool isStart(const Tag& tag) const { return tag.channel == startChannel || (startChannel == CHANNEL_UNUSED && tag.channel == click); }
  void clear() override { started = false; }
};

struct StartStopHistogram : StartClick {
  std::map<long long, long long> counts;  // by bin

  StartStopHistogram(Device* d, unsigned click, unsigned startChannel, long long binwidth)
      : StartClick(d, click, startChannel, binwidth) { start(); }
  void clear() override {
    StartClick::clear();
    counts.clear();
  }
  void on(const Tag& tag) override {
    if (tag.channel == click && started) counts[(tag.time - lastStart) / binwidth]++;
    if (isStart(tag)) {
      lastStart = tag.time;
      started = true;
    }
  }
};
MEASUREMENT_EXPORTS(StartStop, StartStopHistogram)

EXPORT void* new_StartStop__SWIG_0(void* tagger, unsigned click, unsigned startChannel, long long binwidth) {
  LOCK;
  if (nullTagger(tagger) || badChannel(click) || badOptionalChannel(startChannel) || notPositive(binwidth, "binwidth")) return nullptr;
  return new StartStopHistogram((Device*)tagger, click, startChannel, binwidth);
}
EXPORT void* new_StartStop__SWIG_1(void* tagger, unsigned click, unsigned startChannel) { return new_StartStop__SWIG_0(tagger, click, startChannel, 1000); }
EXPORT void* new_StartStop__SWIG_2(void* tagger, unsigned click) { return new_StartStop__SWIG_1(tagger, click, CHANNEL_UNUSED); }
EXPORT void StartStop_start(void* p) { LOCK; ((StartStopHistogram*)p)->start(); }

EXPORT void* StartStop_getData__SWIG_0(void* p) {
  SELF(StartStopHistogram);
  NdArray<long long>* rows = new NdArray<long long>{{(int)m->counts.size(), 2}, {}};
  for (const std::pair<const long long, long long>& bin : m->counts) {
    rows->data.push_back(bin.first * m->binwidth);
    rows->data.push_back(bin.second);
  }
  return rows;
}

struct TimeDifferenceHistograms : StartClick {
  unsigned next, sync;
  int bins, histograms, histogram = 0, rollovers = 0, maxCounts = 0;
  std::vector<int> counts;  // [histograms, bins]

  TimeDifferenceHistograms(Device* d, unsigned click, unsigned startChannel, unsigned next, unsigned sync, long long binwidth, int bins, int histograms)
      : StartClick(d, click, startChannel, binwidth), next(next), sync(sync), bins(bins), histograms(histograms) { start(); }
  void clear() override {
    StartClick::clear();
    counts.assign((size_t)bins * histograms, 0);
    histogram = rollovers = 0;
  }
  bool ready() const { return maxCounts > 0 && rollovers >= maxCounts; }
  void step() {
    if (++histogram < histograms) return;
    histogram = 0;
    rollovers++;
  }
  void on(const Tag& tag) override {
    if (ready()) return;
    if (tag.channel == click && started && tag.time - lastStart < bins * binwidth) counts[(size_t)histogram * bins + (tag.time - lastStart) / binwidth]++;
    if (isStart(tag)) {
      lastStart = tag.time;
      started = true;
      if (next == CHANNEL_UNUSED) step();
    }
    if (tag.channel == next) step();
    if (tag.channel == sync) histogram = 0;
  }
};
MEASUREMENT_EXPORTS(TimeDifferences, TimeDifferenceHistograms)

EXPORT void* new_TimeDifferences__SWIG_0(void* tagger, unsigned click, unsigned startChannel, unsigned next, unsigned sync, long long binwidth, int bins, int histograms) {
  LOCK;
  if (nullTagger(tagger) || badChannel(click) || badOptionalChannel(startChannel) || badOptionalChannel(next) || badOptionalChannel(sync) ||
      notPositive(binwidth, "binwidth") || notPositive(bins, "n_bins") || notPositive(histograms, "n_histograms"))
    return nullptr;
  return new TimeDifferenceHistograms((Device*)tagger, click, startChannel, next, sync, binwidth, bins, histograms);
}
EXPORT void* new_TimeDifferences__SWIG_1(void* tagger, unsigned click, unsigned startChannel, unsigned next, unsigned sync, long long binwidth, int bins) {
  return new_TimeDifferences__SWIG_0(tagger, click, startChannel, next, sync, binwidth, bins, 1);
}
EXPORT void* new_TimeDifferences__SWIG_2(void* tagger, unsigned click, unsigned startChannel, unsigned next, unsigned sync, long long binwidth) {
  return new_TimeDifferences__SWIG_1(tagger, click, startChannel, next, sync, binwidth, 1000);
}
EXPORT void* new_TimeDifferences__SWIG_3(void* tagger, unsigned click, unsigned startChannel, unsigned next, unsigned sync) {
  return new_TimeDifferences__SWIG_2(tagger, click, startChannel, next, sync, 1000);
}
EXPORT void* new_TimeDifferences__SWIG_4(void* tagger, unsigned click, unsigned startChannel, unsigned next) {
  return new_TimeDifferences__SWIG_3(tagger, click, startChannel, next, CHANNEL_UNUSED);
}
EXPORT void* new_TimeDifferences__SWIG_5(void* tagger, unsigned click, unsigned startChannel) { return new_TimeDifferences__SWIG_4(tagger, click, startChannel, CHANNEL_UNUSED); }
EXPORT void* new_TimeDifferences__SWIG_6(void* tagger, unsigned click) { return new_TimeDifferences__SWIG_5(tagger, click, CHANNEL_UNUSED); }
EXPORT void TimeDifferences_start(void* p) { LOCK; ((TimeDifferenceHistograms*)p)->start(); }
EXPORT void TimeDifferences_setMaxCounts(void* p, int maxCounts) { LOCK; ((TimeDifferenceHistograms*)p)->maxCounts = maxCounts; }
EXPORT int TimeDifferences_getCounts(void* p) { SELF(TimeDifferenceHistograms); return m->rollovers; }
EXPORT unsigned TimeDifferences_ready(void* p) { SELF(TimeDifferenceHistograms); return m->ready(); }
EXPORT void* TimeDifferences_getData__SWIG_0(void* p) {
  SELF(TimeDifferenceHistograms);
  return new NdArray<int>{{m->histograms, m->bins}, m->counts};
}
EXPORT void* TimeDifferences_getIndex__SWIG_0(void* p) {
  SELF(TimeDifferenceHistograms);
  NdArray<long long>* index = new NdArray<long long>{{m->bins}, {}};
  for (int bin = 0; bin < m->bins; bin++) index->data.push_back(bin * m->binwidth);
  return index;
}

struct Event {
  long long time;
  int state;
};
static const int HIGH = 1;
EXPORT void delete_Event(void* p) { delete (Event*)p; }
EXPORT long long Event_time_get(void* p) { return ((Event*)p)->time; }
EXPORT int Event_state_get(void* p) { return ((Event*)p)->state; }

typedef std::vector<std::vector<Event>> EventRows;
EXPORT void delete_EventVectorVector(void* p) { delete (EventRows*)p; }
EXPORT int EventVectorVector_size(void* p) { return (int)((EventRows*)p)->size(); }
EXPORT int EventVectorVector_rowSize(void* p, int row) { return (int)(*(EventRows*)p)[row].size(); }
EXPORT void* EventVectorVector_getitemcopy(void* p, int row, int i) { return new Event((*(EventRows*)p)[row][i]); }

// Scope: a trigger tag opens a window while fewer than `traces` were taken; the tags of event
// channel i inside it go to row i, as times after the trigger.
struct Traces : Iterator {
  std::vector<unsigned> events;
  unsigned trigger;
  long long window, opened = 0;
  int traces, maxEvents, triggers = 0, taken = 0, done = 0;
  bool open = false;
  EventRows rows;

  Traces(Device* d, const std::vector<unsigned>& events, unsigned trigger, long long window, int traces, int maxEvents)
      : Iterator(d), events(events), trigger(trigger), window(window), traces(traces), maxEvents(maxEvents) { start(); }
  void clear() override {
    rows.assign(events.size(), std::vector<Event>());
    triggers = taken = done = 0;
    open = false;
  }
  void until(long long time) override {
    if (!open || time < opened + window) return;
    open = false;
    done++;
  }
  void on(const Tag& tag) override {
    until(tag.time);
    if (tag.channel == trigger) {
      triggers++;
      if (!open && taken < traces) {
        open = true;
        opened = tag.time;
        taken++;
      }
    }
    for (size_t i = 0; open && i < events.size(); i++)
      if (events[i] == tag.channel && (int)rows[i].size() < maxEvents) rows[i].push_back({tag.time - opened, HIGH});
  }
};
MEASUREMENT_EXPORTS(Scope, Traces)

EXPORT void* new_Scope__SWIG_0(void* tagger, void* events, unsigned trigger, long long window, int traces, int maxEvents) {
  LOCK;
  const std::vector<unsigned>& channels = *(std::vector<unsigned>*)events;
  if (nullTagger(tagger) || badChannels(channels) || badChannel(trigger)) return nullptr;
  return new Traces((Device*)tagger, channels, trigger, window, traces, maxEvents);
}
EXPORT void* new_Scope__SWIG_1(void* tagger, void* events, unsigned trigger, long long window, int traces) { return new_Scope__SWIG_0(tagger, events, trigger, window, traces, 1000); }
EXPORT void* new_Scope__SWIG_2(void* tagger, void* events, unsigned trigger, long long window) { return new_Scope__SWIG_1(tagger, events, trigger, window, 1); }
EXPORT void* new_Scope__SWIG_3(void* tagger, void* events, unsigned trigger) { return new_Scope__SWIG_2(tagger, events, trigger, 1000000000); }
EXPORT void Scope_start(void* p) { LOCK; ((Traces*)p)->start(); }
EXPORT unsigned Scope_ready(void* p) { SELF(Traces); return m->done >= m->traces; }
EXPORT int Scope_triggered(void* p) { SELF(Traces); return m->triggers; }
EXPORT long long Scope_getWindowSize(void* p) { LOCK; return ((Traces*)p)->window; }
EXPORT void* Scope_getData(void* p) { SELF(Traces); return new EventRows(m->rows); }
