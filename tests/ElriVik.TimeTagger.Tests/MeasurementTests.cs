/*
 * Tests the measurements that attach to the tagger and collect tags from the test signal set up in
 * the constructor. Data arrives in the background, so each test polls with WaitFor before reading
 * results. Measurements sit in using blocks, so they are disposed before OpenDevice frees the
 * tagger. The last test shows that bad constructor arguments are refused.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace ElriVik.TimeTagger.Tests {

/// <summary>
/// The test signal runs on channels 0 and 1, channel 1 delayed by 2000 ps: each tag on 0 has its
/// pair on 1 2000 ps later.
/// </summary>
[Collection("device")]
public class MeasurementTests : OpenDevice {
  /// <summary>
  /// Passed in optional channel slots where no channel is wanted.
  /// </summary>
  static readonly uint UNUSED = TT.CHANNEL_UNUSED;

  /// <summary>
  /// xUnit runs this once per test, after OpenDevice has opened the tagger.
  /// </summary>
  public MeasurementTests() {
    tagger.setTestSignal(new uint[] { 0, 1 }, true);
    tagger.setInputDelay(1, 2000);
  }

  /// <summary>
  /// Polls every 5 ms, at most 400 times (about 2 seconds). It then asserts the condition once
  /// more, so a timeout fails the test.
  /// </summary>
  static void WaitFor(Func<bool> done) {
    for (int i = 0; i < 400 && !done(); i++)
      Thread.Sleep(5);
    Assert.True(done());
  }

  [Fact]
  public void TagStreamHandsOverTheTagsOfItsChannels() {
    // all and one keep up to 1000000 tags, and five keeps 5. Without a channel list, tags of every
    // channel are kept.
    using (TimeTagStream all = new TimeTagStream(tagger, 1000000), one = new TimeTagStream(tagger, 1000000, new uint[] { 1 }), five = new TimeTagStream(tagger, 5)) {
      WaitFor(() => five.getCounts() == 5 && all.getCounts() > 10);
      TimeTagStreamBuffer first = all.getData();
      long[] times = first.tagTimestamps;
      uint[] channels = first.tagChannels;
      Assert.Equal(first.size, times.Length);
      Assert.Equal(new byte[first.size], first.tagOverflows);
      Assert.False(first.hasOverflows);
      // The first tag on channel 0 is followed directly by its pair on channel 1. A tag at t pairs
      // with one at t+2000.
      int pair = Array.IndexOf(channels, 0u);
      Assert.Equal(1u, channels[pair + 1]);
      Assert.Equal(2000, times[pair + 1] - times[pair]);
      // Each buffer covers the time from tStart up to tGetData. The next getData starts where the
      // previous one ended.
      Assert.All(times, time => Assert.InRange(time, first.tStart, first.tGetData - 1));
      TimeTagStreamBuffer second = all.getData();
      Assert.Equal(first.tGetData, second.tStart);

      uint[] ones = one.getData().tagChannels;
      Assert.NotEmpty(ones);
      Assert.All(ones, channel => Assert.Equal(1u, channel));
      Assert.Equal(5, five.getData().size);
      // start() begins a fresh interval no earlier than the end of the last read.
      all.start();
      Assert.True(all.getData().tStart >= second.tGetData);
    }
  }

  [Fact]
  public void StartStopCountsEachClickAtItsBin() {
    using (StartStop explicitBinwidth = new StartStop(tagger, 1, 0, 1000), defaultBinwidth = new StartStop(tagger, 1, 0), noStart = new StartStop(tagger, 1)) {
      WaitFor(() => noStart.getData().Length > 0);
      long[,] rows = explicitBinwidth.getData();
      Assert.Equal(1, rows.GetLength(0));
      // Each row holds a time and a count. Clicks on 1 come 2000 ps after starts on 0, so that
      // time is 2000, with and without an explicit bin width.
      Assert.Equal(2000, rows[0, 0]);
      Assert.True(rows[0, 1] > 0);
      Assert.Equal(2000, defaultBinwidth.getData()[0, 0]);
      // Without a start channel the previous click starts: one row, at the period of the signal.
      rows = noStart.getData();
      Assert.Equal(1, rows.GetLength(0));
      Assert.True(rows[0, 0] > 2000);
    }
  }

  [Fact]
  public void TimeDifferencesStepsHistogramsOnStartNextAndSync() {
    // The histograms differ in the fourth and fifth arguments: stepByNext passes channel 1 fourth,
    // and resetBySync passes channel 0 fifth. The last three give a 1000 ps bin width, 10 bins and
    // the histogram count.
    using (TimeDifferences stepByStart = new TimeDifferences(tagger, 1, 0, UNUSED, UNUSED, 1000, 10, 4),
           resetBySync = new TimeDifferences(tagger, 1, 0, UNUSED, 0, 1000, 10, 4),
           defaults = new TimeDifferences(tagger, 1, 0, 2),
           stepByNext = new TimeDifferences(tagger, 1, 0, 1, UNUSED, 1000, 10, 2)) {
      WaitFor(() => stepByNext.getCounts() > 4);
      int[,] data = stepByStart.getData();
      Assert.Equal(4, data.GetLength(0));
      Assert.Equal(10, data.GetLength(1));
      // A 2000 ps delay over 1000 ps bins falls in bin 2. Each start moves to the next histogram,
      // so every histogram fills only bin 2.
      for (int histogram = 0; histogram < 4; histogram++)
        for (int bin = 0; bin < 10; bin++)
          Assert.Equal(bin == 2, data[histogram, bin] > 0);
      Assert.Equal(Enumerable.Range(0, 10).Select(bin => bin * 1000L), stepByStart.getIndex());

      // With channel 0 in the fifth slot, each start returns to histogram 0, so only it fills and
      // getCounts stays 0.
      data = resetBySync.getData();
      Assert.True(data[0, 2] > 0);
      Assert.Equal(0, data[1, 2] + data[2, 2] + data[3, 2]);
      Assert.Equal(0, resetBySync.getCounts());
      data = stepByNext.getData();
      // With channel 1 in the fourth slot, histograms 0 and 1 both receive counts.
      Assert.True(data[0, 2] > 0 && data[1, 2] > 0);
      Assert.Equal(new[] { 1, 1000 }, new[] { defaults.getData().GetLength(0), defaults.getData().GetLength(1) });
      Assert.True(defaults.getData()[0, 2] > 0);
    }
  }

  [Fact]
  public void TimeDifferencesStopsAfterMaxCounts() {
    using (TimeDifferences histogram = new TimeDifferences(tagger, 1, 0, UNUSED, UNUSED, 1000, 10)) {
      // After 3 counts the measurement is ready and stops. The 10 ms sleep shows the data no
      // longer changes.
      histogram.setMaxCounts(3);
      WaitFor(histogram.ready);
      int[,] data = histogram.getData();
      Thread.Sleep(10);
      Assert.Equal(data, histogram.getData());
      Assert.Equal(3, histogram.getCounts());
    }
  }

  [Fact]
  public void ScopeTakesTracesOfEventsAfterTheTrigger() {
    // There is one row per listed channel. Channel 1 shows two HIGH events 2000 ps after the
    // trigger. Channel 2 carries no signal, so its row is empty.
    using (Scope scope = new Scope(tagger, new uint[] { 1, 2 }, 0, 5000, 2), defaults = new Scope(tagger, new uint[] { 1 }, 0)) {
      WaitFor(scope.ready);
      Event[][] rows = scope.getData();
      Assert.Equal(2, rows.Length);
      Assert.Equal(new[] { 2000L, 2000L }, rows[0].Select(e => e.time));
      Assert.All(rows[0], e => Assert.Equal(State.HIGH, e.state));
      Assert.Empty(rows[1]);
      Assert.True(scope.triggered() >= 2);
      Assert.Equal(5000, scope.getWindowSize());

      // Without a window argument the window size is 1000000000.
      Assert.Equal(1000000000, defaults.getWindowSize());
      WaitFor(defaults.ready);
      Assert.Equal(2000, defaults.getData()[0][0].time);
    }
  }

  [Fact]
  public void MeasurementArgumentsAreChecked() {
    // A null tagger is refused with ArgumentNullException. Channel 99, CHANNEL_UNUSED as click
    // channel, a zero bin width or bin count, and a negative histogram count are refused with
    // ArgumentException.
    Assert.Throws<ArgumentNullException>(() => new TimeTagStream(null, 10));
    Assert.Throws<ArgumentNullException>(() => new StartStop(null, 1));
    Assert.Throws<ArgumentException>(() => new TimeTagStream(tagger, 10, new uint[] { 0, 99 }));
    Assert.Throws<ArgumentException>(() => new StartStop(tagger, TT.CHANNEL_UNUSED));
    Assert.Throws<ArgumentException>(() => new StartStop(tagger, 1, 0, 0));
    Assert.Throws<ArgumentException>(() => new TimeDifferences(tagger, 1, 0, UNUSED, 99));
    Assert.Throws<ArgumentException>(() => new TimeDifferences(tagger, 1, 0, UNUSED, UNUSED, 1000, 0));
    Assert.Throws<ArgumentException>(() => new TimeDifferences(tagger, 1, 0, UNUSED, UNUSED, 1000, 10, -1));
    Assert.Throws<ArgumentException>(() => new Scope(tagger, new uint[] { 1 }, 99));
  }
}

}
