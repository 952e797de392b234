/*
 * Wraps a native array of ulong with a runtime number of dimensions, held through an IntPtr
 * handle, and implements IArrayHandler<ulong> by overriding getDims, getSize and get. Ownership,
 * Dispose and the pending-exception check after each TTPINVOKE call follow the same pattern as the
 * other wrappers.
 */
namespace ElriVik.TimeTagger {
using System;
using System.Runtime.InteropServices;

internal class ULongArray : IArrayHandler<ulong> {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ULongArray(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ULongArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ULongArray() {
    Dispose();
  }

  /// <summary>
  /// Locked and idempotent: the ownership flag is cleared before deletion, so the native array is
  /// deleted at most once.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_ULongArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public ULongArray() : this(TTPINVOKE.new_ULongArray__SWIG_0(), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The shape is given by dims, passed as its handle; a null dims becomes a zero pointer.
  /// </summary>
  public ULongArray(IntVector dims) : this(TTPINVOKE.new_ULongArray__SWIG_1(IntVector.getCPtr(dims)), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public override int getDims() {
    int ret = TTPINVOKE.ULongArray_getDims(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override int getSize(int dim) {
    int ret = TTPINVOKE.ULongArray_getSize(swigCPtr, dim);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint getLength() {
    uint ret = TTPINVOKE.ULongArray_getLength(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The caller's array is pinned with fixed and only its address is passed, not its length, so the
  /// caller must size it.
  /// </summary>
  public override void get(ulong[] fixed_output) {
    unsafe {
      fixed (ulong *fixed_output_ = fixed_output) {
        TTPINVOKE.ULongArray_get__SWIG_0(swigCPtr, (IntPtr)fixed_output_);
        if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      }
    }
  }

  /// <summary>
  /// Wraps the returned pointer without ownership and returns null for a zero pointer.
  /// </summary>
  public SWIGTYPE_p_unsigned_long_long get() {
    IntPtr cPtr = TTPINVOKE.ULongArray_get__SWIG_1(swigCPtr);
    SWIGTYPE_p_unsigned_long_long ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_unsigned_long_long(cPtr, false);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
