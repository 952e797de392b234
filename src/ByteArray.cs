/*
 * Wraps a native byte array behind a handle, reporting its shape and copying its contents into a
 * managed array. Every native call is followed by a check of the pending-exception slot, so errors
 * raised in native code surface as managed exceptions on the calling thread.
 */
namespace ElriVik.TimeTagger {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native multi-dimensional array of bytes. Dispose frees it only
/// when this wrapper owns it.
/// </summary>
internal class ByteArray : IArrayHandler<byte> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ByteArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // Tying the handle to this wrapper keeps the wrapper reachable during native calls, so the
    // finalizer cannot free the array mid-call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~ByteArray() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_ByteArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override int getDims() {
    int ret = TTPINVOKE.ByteArray_getDims(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int getSize(int dim) {
    int ret = TTPINVOKE.ByteArray_getSize(swigCPtr, dim);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void get(byte[] fixed_output) {
    unsafe {
      // Pins the array for the call only; the pointer carries no length, so nothing here bounds
      // how many bytes native code writes.
      fixed (byte *fixed_output_ = fixed_output) {
        TTPINVOKE.ByteArray_get__SWIG_0(swigCPtr, (IntPtr)fixed_output_);
        if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      }
    }
  }

}

}
