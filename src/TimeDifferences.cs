/*
 * Creates a native time-difference histogram measurement tied to a TimeTagger, and exposes its
 * start, its limits and its results. The constructor overloads differ only by dropping trailing
 * arguments, from n_histograms down to start_channel. Each one converts the tagger to its raw
 * handle and creates the native object through TTPINVOKE. The instance keeps its own pointer,
 * while the _Iterator base holds an upcast pointer to the same native object. Every call checks
 * for a pending native exception and rethrows it.
 */
namespace ElriVik.TimeTagger {

using System;
using System.Runtime.InteropServices;

public class TimeDifferences : _Iterator {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer converted by TimeDifferences_SWIGUpcast, so its calls see this
  /// object through the base type. This class keeps the original pointer for its own calls, and
  /// both share the base's ownership flag.
  /// </summary>
  internal TimeDifferences(IntPtr cPtr, bool cMemoryOwn) : base(TTPINVOKE.TimeDifferences_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TimeDifferences obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TimeDifferences() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The ownership flag belongs to _Iterator. Clearing it before the delete means that, by
          // the time base.Dispose runs, the flag no longer claims ownership of the object just
          // freed.
          swigCMemOwn = false;
          TTPINVOKE.delete_TimeDifferences(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // The base is disposed last, after this handle is zeroed, and still inside the same lock.
      base.Dispose();
    }
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel, uint next_channel, uint sync_channel, long binwidth, int n_bins, int n_histograms) : this(TTPINVOKE.new_TimeDifferences__SWIG_0(TimeTagger.getCPtr(tagger), click_channel, start_channel, next_channel, sync_channel, binwidth, n_bins, n_histograms), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel, uint next_channel, uint sync_channel, long binwidth, int n_bins) : this(TTPINVOKE.new_TimeDifferences__SWIG_1(TimeTagger.getCPtr(tagger), click_channel, start_channel, next_channel, sync_channel, binwidth, n_bins), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel, uint next_channel, uint sync_channel, long binwidth) : this(TTPINVOKE.new_TimeDifferences__SWIG_2(TimeTagger.getCPtr(tagger), click_channel, start_channel, next_channel, sync_channel, binwidth), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel, uint next_channel, uint sync_channel) : this(TTPINVOKE.new_TimeDifferences__SWIG_3(TimeTagger.getCPtr(tagger), click_channel, start_channel, next_channel, sync_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel, uint next_channel) : this(TTPINVOKE.new_TimeDifferences__SWIG_4(TimeTagger.getCPtr(tagger), click_channel, start_channel, next_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel, uint start_channel) : this(TTPINVOKE.new_TimeDifferences__SWIG_5(TimeTagger.getCPtr(tagger), click_channel, start_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeDifferences(TimeTagger tagger, uint click_channel) : this(TTPINVOKE.new_TimeDifferences__SWIG_6(TimeTagger.getCPtr(tagger), click_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overriding start means a call made through an _Iterator reference still reaches
  /// TimeDifferences_start with the derived pointer.
  /// </summary>
  public override void start() {
    TTPINVOKE.TimeDifferences_start(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public int[,] getData() {
    // The IntArray is created as owner (true) of the buffer the native call returns, and it is
    // converted to a managed int[,] on return.
    IntArray ret = new IntArray(TTPINVOKE.TimeDifferences_getData__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public long[] getIndex() {
    // This works like getData: the LongArray owns the returned buffer and is converted to long[]
    // on return.
    LongArray ret = new LongArray(TTPINVOKE.TimeDifferences_getIndex__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setMaxCounts(int max_counts) {
    TTPINVOKE.TimeDifferences_setMaxCounts(swigCPtr, max_counts);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public int getCounts() {
    int ret = TTPINVOKE.TimeDifferences_getCounts(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native flag is returned unchanged, but only after the pending-exception check has passed.
  /// </summary>
  public bool ready() {
    bool ret = TTPINVOKE.TimeDifferences_ready(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
