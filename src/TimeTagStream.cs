/*
 * Wraps a native stream object built from a TimeTagger, optionally limited to a channel list, with
 * n_max_events passed to its native constructor. The public constructors create the native stream
 * and own it. The base _Iterator receives the upcast pointer to the same object, so both layers
 * hold handles to it. getData hands a new TimeTagStreamBuffer to native code to be filled and
 * returns it.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {
public class TimeTagStream : _Iterator {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the pointer converted by TimeTagStream_SWIGUpcast, while swigCPtr keeps the
  /// original for the calls declared in this class.
  /// </summary>
  internal TimeTagStream(IntPtr cPtr, bool cMemoryOwn) : base(TTPINVOKE.TimeTagStream_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TimeTagStream obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TimeTagStream() {
    Dispose();
  }

  /// <summary>
  /// The native stream is deleted only while the inherited ownership flag is set, and then the
  /// handle is zeroed, so a second call or the finalizer deletes nothing more. base.Dispose runs
  /// inside the same lock.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_TimeTagStream(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// channels goes through UIntVector.getCPtr, so the uint[] is converted to a UIntVector before
  /// the native call.
  /// </summary>
  public TimeTagStream(TimeTagger tagger, int n_max_events, uint[] channels) : this(TTPINVOKE.new_TimeTagStream__SWIG_0(TimeTagger.getCPtr(tagger), n_max_events, UIntVector.getCPtr(channels)), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public TimeTagStream(TimeTagger tagger, int n_max_events) : this(TTPINVOKE.new_TimeTagStream__SWIG_1(TimeTagger.getCPtr(tagger), n_max_events), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public uint getCounts() {
    uint ret = TTPINVOKE.TimeTagStream_getCounts(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TimeTagStreamBuffer getData() {
    // Each call allocates its own buffer, so a buffer returned earlier is never reused by a later
    // call.
    TimeTagStreamBuffer getData_result = new TimeTagStreamBuffer();
    this.getDataCpp(getData_result);
    return getData_result;
  }

  private void getDataCpp(TimeTagStreamBuffer buffer) {
    TTPINVOKE.TimeTagStream_getData(swigCPtr, TimeTagStreamBuffer.getCPtr(buffer));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
