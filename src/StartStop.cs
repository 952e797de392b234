/*
 * Wraps a native start-stop measurement derived from _Iterator, built on a tagger from a click
 * channel with an optional start channel and bin width. It keeps the derived native handle next to
 * the base's upcast one. It forwards start and getData to TTPINVOKE and rethrows any pending
 * native exception after each call.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

public class StartStop : _Iterator {
  private HandleRef swigCPtr;

  internal StartStop(IntPtr cPtr, bool cMemoryOwn) : base(TTPINVOKE.StartStop_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(StartStop obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~StartStop() {
    Dispose();
  }

  /// <summary>
  /// Tears down in the same order as Scope: the ownership flag is cleared before delete_StartStop,
  /// the handle is zeroed, then base.Dispose runs.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_StartStop(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The shorter overloads drop binwidth, then start_channel, and each calls its own native
  /// constructor.
  /// </summary>
  public StartStop(TimeTagger tagger, uint click_channel, uint start_channel, long binwidth) : this(TTPINVOKE.new_StartStop__SWIG_0(TimeTagger.getCPtr(tagger), click_channel, start_channel, binwidth), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public StartStop(TimeTagger tagger, uint click_channel, uint start_channel) : this(TTPINVOKE.new_StartStop__SWIG_1(TimeTagger.getCPtr(tagger), click_channel, start_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public StartStop(TimeTagger tagger, uint click_channel) : this(TTPINVOKE.new_StartStop__SWIG_2(TimeTagger.getCPtr(tagger), click_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public override void start() {
    TTPINVOKE.StartStop_start(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public long[,] getData() {
    LongArray ret = new LongArray(TTPINVOKE.StartStop_getData__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    // IArrayHandler<long>'s conversion yields a managed two-dimensional copy. The owning wrapper
    // frees the native array.
    return ret;
  }
}

}
