/*
 * xUnit tests of the library-level device functions and of per-device channel settings. Both
 * classes join the "device" collection, so their tests run one at a time. OpenDevice gives each
 * test instance the first free device, and xUnit calls its Dispose after each test to free it.
 * NativeStderr captures native stderr output by redirecting file descriptor 2. Device discovery
 * follows a TT_SERIALS environment variable set through libc.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace ElriVik.TimeTagger.Tests {

// The stand-in's devices are shared by the whole process, so no two tests that open one run at once.
[CollectionDefinition("device", DisableParallelization = true)]
public class DeviceCollection { }

/// <summary>
/// Opens the first free device for each test and frees it afterwards.
/// </summary>
public class OpenDevice : IDisposable {
  /// <summary>
  /// A field initializer, so the device is opened before any derived constructor body runs. If none
  /// is free this is null, and freeTimeTagger(null) returns false.
  /// </summary>
  protected readonly TimeTagger tagger = TT.createTimeTagger();

  public void Dispose() {
    TT.freeTimeTagger(tagger);
  }
}

[Collection("device")]
public class LibraryTests {
  /// <summary>
  /// Set through libc so that native code reading the process environment sees the change.
  /// </summary>
  [DllImport("libc")] static extern int setenv(string name, string value, int overwrite);
  [DllImport("libc")] static extern int unsetenv(string name);
  [DllImport("libc")] static extern int open(string path, int flags, int mode);
  [DllImport("libc")] static extern int dup(int fd);
  [DllImport("libc")] static extern int dup2(int fd, int fd2);
  [DllImport("libc")] static extern int close(int fd);

  // What the native side writes to stderr while the action runs.
  static string NativeStderr(Action action) {
    string path = Path.GetTempFileName();
    // The current stderr descriptor is saved with dup so it can be put back. The temp file's
    // descriptor is then copied onto 2, so native writes land in the file.
    int saved = dup(2), file = open(path, 1 | 64 | 512, 420);
    dup2(file, 2);
    try {
      action();
    } finally {
      // Runs even if the action throws. Descriptor 2 is pointed back at the saved stderr before
      // both extra descriptors are closed.
      dup2(saved, 2);
      close(file);
      close(saved);
    }
    // Read only after stderr is restored and the file descriptor closed.
    return File.ReadAllText(path);
  }

  [Fact]
  public void FindsAndOpensDevicesByDefaultAndBySerial() {
    // The serials listed here are what scanTimeTagger reports until the variable is removed in
    // finally.
    setenv("TT_SERIALS", "A-1,B-2", 1);
    try {
      Assert.Equal(new[] { "A-1", "B-2" }, TT.scanTimeTagger());
      Assert.False(TT.hasInitializedTimeTaggers());
      // With no serial, create opens the first free device. scanTimeTagger then lists only the
      // devices that are not yet opened.
      TimeTagger first = TT.createTimeTagger();
      Assert.Equal("A-1", first.getSerial());
      Assert.True(TT.hasInitializedTimeTaggers());
      Assert.Equal(new[] { "B-2" }, TT.scanTimeTagger());
      // Opening an already open serial gives null, and a default create gives null once every
      // device is open.
      Assert.Null(TT.createTimeTagger("A-1"));
      TimeTagger second = TT.createTimeTagger();
      Assert.Equal("B-2", second.getSerial());
      Assert.Null(TT.createTimeTagger());
      Assert.True(TT.freeTimeTagger(first));
      Assert.True(TT.freeTimeTagger(second));
      Assert.False(TT.hasInitializedTimeTaggers());
      // After both are freed, a device can be reopened by its serial.
      TimeTagger again = TT.createTimeTagger("B-2");
      Assert.Equal("B-2", again.getSerial());
      Assert.Equal(again.getModel(), TT.getTimeTaggerModel("B-2"));
      TT.freeTimeTagger(again);
    } finally {
      unsetenv("TT_SERIALS");
    }
  }

  [Fact]
  public void UnknownSerialAndNullTaggerAreRefused() {
    // An unknown serial gives no tagger and no model name, and a null tagger cannot be freed.
    Assert.Null(TT.createTimeTagger("no-such-serial"));
    Assert.Equal("", TT.getTimeTaggerModel("no-such-serial"));
    Assert.False(TT.freeTimeTagger(null));
    // Without TT_SERIALS the scan still reports at least one device, whose model is known.
    Assert.NotEmpty(TT.getTimeTaggerModel(TT.scanTimeTagger()[0]));
  }

  [Fact]
  public void VersionAndChannelConstants() {
    // getVersion returns the three version constants in order: major, middle, minor.
    Assert.Equal(new[] { TT.TIMETAGGER_VERSION_MAJOR, TT.TIMETAGGER_VERSION_MIDDLE, TT.TIMETAGGER_VERSION_MINOR }, TT.getVersion());
    Assert.NotEqual(TT.CHANNEL_UNUSED, TT.CHANNEL_INVALID);
  }

  [Fact]
  public void CustomBitFileIsReadByTheNextCreate() {
    string bitFile = Path.GetTempFileName();
    try {
      // The bit file name takes effect on the next create. A missing file makes creation fail and
      // writes an ERROR line naming the path to stderr. The existing temp file, though empty, lets
      // creation succeed.
      TT.setCustomBitFileName(bitFile + ".missing");
      TimeTagger tagger = null;
      // The lambda assigns the captured variable so the created tagger survives the redirect.
      string log = NativeStderr(() => tagger = TT.createTimeTagger());
      Assert.Null(tagger);
      Assert.Contains("ERROR", log);
      Assert.Contains(bitFile + ".missing", log);
      TT.setCustomBitFileName(bitFile);
      tagger = TT.createTimeTagger();
      Assert.NotNull(tagger);
      TT.freeTimeTagger(tagger);
    } finally {
      TT.setCustomBitFileName("");
    }
  }

  [Fact]
  public void LogWritesOneLineWithLevelPlaceAndText() {
    string log = NativeStderr(() => TT._Log(ErrorLevel.WARNING_LOG, "Program.cs", 42, "low light"));
    // The log format is the level name, then file:line, then the message, ending in one newline.
    Assert.Equal("WARNING Program.cs:42 low light\n", log);
  }
}

[Collection("device")]
public class TimeTaggerTests : OpenDevice {
  [Fact]
  public void IdentityAndInfo() {
    // An open device's serial drops out of scan results, and its model matches the lookup by
    // serial.
    Assert.DoesNotContain(tagger.getSerial(), TT.scanTimeTagger());
    Assert.Equal(TT.getTimeTaggerModel(tagger.getSerial()), tagger.getModel());
    Assert.True(tagger.getChannels() > 0);
    Assert.True(tagger.getPsPerClock() > 0);
    // The LED value set here shows up in hex in the sensor data text.
    tagger.setLED(0x5);
    Assert.Contains("0x5", tagger.getSensorData());
  }

  [Fact]
  public void ChannelInputSettingsAreKeptPerChannel() {
    // Channel 2 is read first to show that setting channel 1 leaves it unchanged.
    double level = tagger.getTriggerLevel(2);
    tagger.setTriggerLevel(1, 0.25);
    Assert.Equal(0.25, tagger.getTriggerLevel(1));
    Assert.Equal(level, tagger.getTriggerLevel(2));
    tagger.setInputDelay(1, 1234);
    Assert.Equal(1234, tagger.getInputDelay(1));
    Assert.Equal(0, tagger.getInputDelay(2));
    long clock = tagger.getPsPerClock();
    // The deadtime is rounded up to a whole number of clock periods, and the applied value is
    // returned. With clock c, a request of c+1 lies between c and 2c, so 2c is applied.
    Assert.Equal(2 * clock, tagger.setDeadtime(3, clock + 1));
    Assert.Equal(2 * clock, tagger.getDeadtime(3));
    tagger.setEventDivider(4, 3);
    Assert.Equal(3u, tagger.getEventDivider(4));
    tagger.registerChannel(5);
    tagger.unregisterChannel(5);
  }

  [Fact]
  public void ChannelOutOfRangeThrows() {
    // Valid channels run from 0 to getChannels()-1, so getChannels() is the first invalid one.
    // CHANNEL_UNUSED is also refused.
    uint outside = tagger.getChannels();
    Assert.Throws<ArgumentException>(() => tagger.setTriggerLevel(outside, 1));
    Assert.Throws<ArgumentException>(() => tagger.getInputDelay(TT.CHANNEL_UNUSED));
    Assert.Throws<ArgumentException>(() => tagger.setTestSignal(new uint[] { 0, outside }, true));
    // A list with one bad channel is rejected whole, so channel 0 from that list stays off.
    Assert.False(tagger.getTestSignal(0));
    Assert.Throws<ArgumentException>(() => tagger.setConditionalFilter(new uint[] { 0 }, new uint[] { outside }));
  }

  [Fact]
  public void TestSignalPerChannelAndForSeveral() {
    tagger.setTestSignal(0, true);
    tagger.setTestSignal(new uint[] { 2, 3 }, true);
    // A list call changes only the listed channels. Channel 0 stays on from the single-channel
    // call, and channel 1 stays off.
    Assert.Equal(new[] { true, false, true, true }, new uint[] { 0, 1, 2, 3 }.Select(tagger.getTestSignal));
    tagger.setTestSignal(new uint[] { 0, 2 }, false);
    Assert.Equal(new[] { false, false, false, true }, new uint[] { 0, 1, 2, 3 }.Select(tagger.getTestSignal));
    tagger.setTestSignalDivider(20);
  }

  [Fact]
  public void FiltersAreReadBack() {
    // Trigger and enable channel lists are stored and returned as given, in order.
    tagger.setConditionalFilter(new uint[] { 0 }, new uint[] { 1, 2 });
    Assert.Equal(new uint[] { 0 }, tagger.getConditionalFilterTrigger());
    Assert.Equal(new uint[] { 1, 2 }, tagger.getConditionalFilterEnable());
    tagger.setFilter(true);
    Assert.True(tagger.getFilter());
    tagger.setNormalization(true);
    Assert.True(tagger.getNormalization());
  }

  [Fact]
  public void CalibrationOverflowsResetAndSync() {
    long[,] before = tagger.getDistributionCount();
    // The distribution has one row per channel. Calibration keeps the column count.
    Assert.Equal((int)tagger.getChannels(), before.GetLength(0));
    tagger.autoCalibration(false);
    long[,] counts = tagger.getDistributionCount(), psecs = tagger.getDistributionPSecs();
    Assert.Equal(before.GetLength(1), counts.GetLength(1));
    Assert.Equal(counts.GetLength(1), psecs.GetLength(1));
    // After calibration the last channel's last column has counts, and the picosecond values rise
    // from column 0 to 1.
    Assert.True(counts[tagger.getChannels() - 1, counts.GetLength(1) - 1] > 0);
    Assert.True(psecs[0, 1] > psecs[0, 0]);
    tagger.autoCalibration();
    Assert.Equal(0, tagger.getOverflows());
    tagger.clearOverflows();
    Assert.Equal(0, tagger.getOverflowsAndClear());

    // Several settings are changed away from their defaults so that reset can be shown to restore
    // them. sync is only checked not to throw.
    double level = tagger.getTriggerLevel(0);
    tagger.setTriggerLevel(0, level + 1);
    tagger.setTestSignal(0, true);
    tagger.setFilter(true);
    tagger.setConditionalFilter(new uint[] { 0 }, new uint[] { 1 });
    tagger.sync();
    tagger.reset();
    Assert.Equal(level, tagger.getTriggerLevel(0));
    Assert.False(tagger.getTestSignal(0));
    Assert.False(tagger.getFilter());
    Assert.Empty(tagger.getConditionalFilterTrigger());
  }
}

}
