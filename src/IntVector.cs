/*
 * Reads a native vector of 32-bit integers element by element into managed memory, either through
 * CopyTo or through the implicit conversion to int[] that sizes the target from Count first.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Wraps a native vector of 32-bit signed values. Only the calls that the wrappers use are here.
/// </summary>
internal class IntVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IntVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IntVector obj) {
    // A null wrapper maps to a zero handle, so native code receives a null pointer rather than the
    // call failing here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IntVector() {
    Dispose();
  }

  /// <summary>
  /// Copies every element into a new managed array.
  /// </summary>
  public static implicit operator int[](IntVector swigVector) {
    // A null vector throws NullReferenceException when Count is read.
    int[] result = new int[swigVector.Count];
    swigVector.CopyTo(result);
    return result;
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_IntVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public void CopyTo(int[] array)
  {
    // Count is read again on each pass, one native size call per element; an array shorter than
    // Count throws IndexOutOfRangeException.
    for (int i=0; i<this.Count; i++)
      array[i] = getitemcopy(i);
  }

  private uint size() {
    uint ret = TTPINVOKE.IntVector_size(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private int getitemcopy(int index) {
    int ret = TTPINVOKE.IntVector_getitemcopy(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
