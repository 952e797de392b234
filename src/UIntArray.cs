/*
 * Wraps a native multi-dimensional array handle so managed code can read its number of dimensions,
 * the size of each dimension and its values. After every native call the code checks for an
 * exception the native side left pending and rethrows it. The finalizer and explicit callers share
 * the same Dispose.
 */
namespace ElriVik.TimeTagger {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native multi-dimensional array of 32-bit unsigned values. Dispose frees it only
/// when this wrapper owns it.
/// </summary>
internal class UIntArray : IArrayHandler<uint> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal UIntArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~UIntArray() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // The ownership flag is cleared before the delete and the handle is zeroed afterwards, so
        // a second Dispose, for example from the finalizer, does not delete the native array
        // again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_UIntArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public override int getDims() {
    int ret = TTPINVOKE.UIntArray_getDims(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int getSize(int dim) {
    int ret = TTPINVOKE.UIntArray_getSize(swigCPtr, dim);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void get(uint[] fixed_output) {
    unsafe {
      // Only the pointer is passed to native code, not the length. The array is pinned so the
      // garbage collector cannot move it while native code writes into it.
      fixed (uint *fixed_output_ = fixed_output) {
        TTPINVOKE.UIntArray_get__SWIG_0(swigCPtr, (IntPtr)fixed_output_);
        if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      }
    }
  }

}

}
