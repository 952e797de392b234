/*
 * Wraps a native vector of unsigned values and converts it to and from managed uint arrays.
 * Converting from an array creates a new native vector that this wrapper owns and appends each
 * value through Add. Converting to an array sizes it from Count, then copies one element per
 * native call. Every native call checks for a pending native exception and rethrows it.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Wraps a native vector of 32-bit unsigned values. Only the calls that the wrappers use are here.
/// </summary>
internal class UIntVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal UIntVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Lets a null wrapper be passed to native calls as a zero handle.
  /// </summary>
  internal static HandleRef getCPtr(UIntVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UIntVector() {
    Dispose();
  }

  /// <summary>
  /// Copies every element into a new managed array.
  /// </summary>
  public static implicit operator uint[](UIntVector swigVector) {
    // An empty vector gives an empty array, and a null vector throws NullReferenceException on
    // Count.
    uint[] result = new uint[swigVector.Count];
    swigVector.CopyTo(result);
    return result;
  }

  /// <summary>
  /// Copies the array into a new owned native vector, in order.
  /// </summary>
  public static implicit operator UIntVector(uint[] values) {
    // The parameterless constructor makes the new native vector owned, so Dispose or the finalizer
    // deletes it. A null array throws in the foreach.
    UIntVector result = new UIntVector();
    foreach (uint value in values)
      result.Add(value);
    return result;
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_UIntVector(swigCPtr);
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

  public void CopyTo(uint[] array)
  {
    // Count is re-queried from native code on every loop test. For 3 elements that is 4 size calls
    // and 3 item calls. An array shorter than Count throws IndexOutOfRangeException.
    for (int i=0; i<this.Count; i++)
      array[i] = getitemcopy(i);
  }

  private uint size() {
    uint ret = TTPINVOKE.UIntVector_size(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint getitemcopy(int index) {
    uint ret = TTPINVOKE.UIntVector_getitemcopy(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passing true marks the newly created native vector as owned by this wrapper.
  /// </summary>
  public UIntVector() : this(TTPINVOKE.new_UIntVector(), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(uint x) {
    TTPINVOKE.UIntVector_Add(swigCPtr, x);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
