/*
 * Holds a native array of 64-bit integers and copies it into a caller's managed array in one
 * native call after pinning it. The shape calls let a caller size that array, and each call
 * rethrows any exception native code left pending for this thread.
 */
namespace ElriVik.TimeTagger {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native multi-dimensional array of 64-bit signed values. Dispose frees it only
/// when this wrapper owns it.
/// </summary>
internal class LongArray : IArrayHandler<long> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// With cMemoryOwn false the wrapper only views memory owned elsewhere, and Dispose never deletes
  /// it.
  /// </summary>
  internal LongArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~LongArray() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_LongArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override int getDims() {
    int ret = TTPINVOKE.LongArray_getDims(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int getSize(int dim) {
    int ret = TTPINVOKE.LongArray_getSize(swigCPtr, dim);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void get(long[] fixed_output) {
    unsafe {
      // The pin lasts only for the call, so native code must not keep the address afterwards.
      fixed (long *fixed_output_ = fixed_output) {
        TTPINVOKE.LongArray_get__SWIG_0(swigCPtr, (IntPtr)fixed_output_);
        if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      }
    }
  }

}

}
