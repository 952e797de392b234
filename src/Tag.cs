/*
 * Wraps a native tag record holding a channel number, a 64-bit time and an overflow flag, and
 * reads and writes each field through a TTPINVOKE call. The object keeps a handle to the native
 * memory and a flag that says whether it must free that memory. Dispose, called directly or from
 * the finalizer, releases the memory at most once and then clears the handle.
 */
namespace ElriVik.TimeTagger {

using System;
using System.Runtime.InteropServices;

internal class Tag : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native object. The public constructor passes true, while the
  /// internal constructor lets a caller wrap memory it does not own.
  /// </summary>
  protected bool swigCMemOwn;

  internal Tag(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Tag obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of
    // throwing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Tag() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Clearing the flag before deleting, and then zeroing the handle, makes any later
          // Dispose a no-op.
          swigCMemOwn = false;
          TTPINVOKE.delete_Tag(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public bool overflow {
    set {
      TTPINVOKE.Tag_overflow_set(swigCPtr, value);
      // Native errors are only recorded as pending, so every call checks for one and rethrows it
      // right away.
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      bool ret = TTPINVOKE.Tag_overflow_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public uint channel {
    set {
      TTPINVOKE.Tag_channel_set(swigCPtr, value);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      uint ret = TTPINVOKE.Tag_channel_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public long time {
    set {
      TTPINVOKE.Tag_time_set(swigCPtr, value);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      long ret = TTPINVOKE.Tag_time_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public Tag() : this(TTPINVOKE.new_Tag(), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
