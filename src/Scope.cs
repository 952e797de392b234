/*
 * Wraps a native scope measurement derived from _Iterator. It keeps a handle to the derived native
 * object, while the base class receives the upcast pointer from Scope_SWIGUpcast. It is built on a
 * tagger from event channels, a trigger channel and optional window size and trace limits. Each
 * method forwards to TTPINVOKE and rethrows any pending native exception, and getData copies the
 * native result into managed jagged arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

public class Scope : _Iterator {
  /// <summary>
  /// Handle to the derived native object. It is kept apart from the base class's upcast handle so
  /// that delete_Scope and the Scope_ calls receive the derived pointer.
  /// </summary>
  private HandleRef swigCPtr;

  internal Scope(IntPtr cPtr, bool cMemoryOwn) : base(TTPINVOKE.Scope_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Scope obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Scope() {
    Dispose();
  }

  /// <summary>
  /// While this wrapper still owns the object, it clears the inherited ownership flag and then
  /// deletes through delete_Scope. It then zeroes the handle and calls base.Dispose, so the base
  /// already sees the flag as false.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_Scope(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The four overloads differ only in how many trailing arguments they pass. Each shorter form
  /// calls its own native entry point and leaves the omitted values to the native side.
  /// </summary>
  public Scope(TimeTagger tagger, uint[] event_channels, uint trigger_channel, long window_size, int n_traces, int n_max_events) : this(TTPINVOKE.new_Scope__SWIG_0(TimeTagger.getCPtr(tagger), UIntVector.getCPtr(event_channels), trigger_channel, window_size, n_traces, n_max_events), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public Scope(TimeTagger tagger, uint[] event_channels, uint trigger_channel, long window_size, int n_traces) : this(TTPINVOKE.new_Scope__SWIG_1(TimeTagger.getCPtr(tagger), UIntVector.getCPtr(event_channels), trigger_channel, window_size, n_traces), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public Scope(TimeTagger tagger, uint[] event_channels, uint trigger_channel, long window_size) : this(TTPINVOKE.new_Scope__SWIG_2(TimeTagger.getCPtr(tagger), UIntVector.getCPtr(event_channels), trigger_channel, window_size), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public Scope(TimeTagger tagger, uint[] event_channels, uint trigger_channel) : this(TTPINVOKE.new_Scope__SWIG_3(TimeTagger.getCPtr(tagger), UIntVector.getCPtr(event_channels), trigger_channel), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool ready() {
    bool ret = TTPINVOKE.Scope_ready(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int triggered() {
    int ret = TTPINVOKE.Scope_triggered(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void start() {
    TTPINVOKE.Scope_start(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public Event[][] getData() {
    // The native result is wrapped with ownership, so its memory is freed with the wrapper. The
    // conversion on return copies it into managed jagged arrays.
    EventVectorVector ret = new EventVectorVector(TTPINVOKE.Scope_getData(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public long getWindowSize() {
    long ret = TTPINVOKE.Scope_getWindowSize(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
