/*
 * Opens a time tagger, enables its test signal on channels 0 and 1, attaches a tag stream and
 * three measurements, waits, then prints a sample of each result. The using block disposes all
 * four before the tagger is freed, so none outlives the device it reads.
 */
using System;
using System.Linq;
using System.Threading;
using ElriVik.TimeTagger;

// Opens the first device, runs each measurement on its test signal for a moment and prints the result.
class Program {
  static void Main() {
    TimeTagger tagger = TT.createTimeTagger();
    // With no device the method returns before any measurement exists, so there is nothing to
    // free.
    if (tagger == null) {
      Console.WriteLine("No time tagger found.");
      return;
    }
    Console.WriteLine("Opened {0} ({1}), {2} channels", tagger.getSerial(), tagger.getModel(), tagger.getChannels());
    tagger.setTestSignal(new uint[] { 0, 1 }, true);
    tagger.setInputDelay(1, 2000);

    using (TimeTagStream stream = new TimeTagStream(tagger, 1000000))
    using (StartStop startStop = new StartStop(tagger, 1, 0, 1000))
    using (TimeDifferences differences = new TimeDifferences(tagger, 1, 0, TT.CHANNEL_UNUSED, TT.CHANNEL_UNUSED, 1000, 5, 2))
    using (Scope scope = new Scope(tagger, new uint[] { 1 }, 0, 50000, 1)) {
      // Gives the measurements time to collect before their results are read.
      Thread.Sleep(100);

      TimeTagStreamBuffer buffer = stream.getData();
      long[] times = buffer.tagTimestamps;
      uint[] channels = buffer.tagChannels;
      Console.WriteLine("Tag stream: {0} tags from {1} ps to {2} ps", buffer.size, buffer.tStart, buffer.tGetData);
      // Prints at most four tags; an empty buffer prints none.
      for (int i = 0; i < Math.Min(4, buffer.size); i++)
        Console.WriteLine("  channel {0} at {1} ps", channels[i], times[i]);

      long[,] rows = startStop.getData();
      // Each row holds a time in column 0 and a count in column 1.
      for (int i = 0; i < rows.GetLength(0); i++)
        Console.WriteLine("Start-stop: {0} counts at {1} ps", rows[i, 1], rows[i, 0]);

      int[,] histograms = differences.getData();
      long[] index = differences.getIndex();
      // Each histogram line pairs the bin time at position bin of getIndex with the count in the
      // same column of histogram h.
      for (int h = 0; h < histograms.GetLength(0); h++)
        Console.WriteLine("Time differences, histogram {0}: {1}", h,
          string.Join(" ", index.Select((time, bin) => time + " ps: " + histograms[h, bin])));

      Event[][] traces = scope.getData();
      Console.WriteLine("Scope: {0} triggers, ready {1}, events on channel 1: {2}", scope.triggered(), scope.ready(),
        string.Join(" ", traces[0].Select(e => e.time + " ps " + e.state)));
    }
    TT.freeTimeTagger(tagger);
  }
}
