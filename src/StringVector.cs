/*
 * Copies a native vector of strings into a caller-supplied managed array, one native call per
 * element, with the length taken from Count.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Wraps a native vector of strings. Only the calls that the wrappers use are here.
/// </summary>
internal class StringVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal StringVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~StringVector() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_StringVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int Count {
    get {
      // The unsigned native size is cast to int, unchecked by default, so only sizes up to
      // int.MaxValue come through unchanged.
      return (int)size();
    }
  }

  public void CopyTo(string[] array)
  {
    // The target must hold at least Count elements; an empty vector leaves it untouched.
    for (int i=0; i<this.Count; i++)
      array[i] = getitemcopy(i);
  }

  private uint size() {
    uint ret = TTPINVOKE.StringVector_size(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private string getitemcopy(int index) {
    string ret = TTPINVOKE.StringVector_getitemcopy(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
