/*
 * Converts the native event rows returned for a Scope into a managed jagged array. The conversion
 * asks for the row count, then each row's length, then fetches the events one at a time, so every
 * element costs a native call. The converted vector keeps its own native rows and is freed
 * separately by Dispose or its finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Wraps the native rows of Scope events, one row per event channel.
/// </summary>
internal class EventVectorVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal EventVectorVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~EventVectorVector() {
    Dispose();
  }

  /// <summary>
  /// Copies every row into a managed jagged array. Each Event owns a copy of its native event.
  /// </summary>
  public static implicit operator Event[][](EventVectorVector swigVector) {
    Event[][] result = new Event[swigVector.size()][];
    for (int i = 0; i < result.Length; i++) {
      // A row of length zero becomes an empty array, not null; rows of 3 and 0 events give
      // result[0] with three Events and result[1] empty.
      result[i] = new Event[swigVector.rowSize(i)];
      for (int j = 0; j < result[i].Length; j++)
        result[i][j] = swigVector.getitemcopy(i, j);
    }
    return result;
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_EventVectorVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  private int size() {
    int ret = TTPINVOKE.EventVectorVector_size(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private int rowSize(int index) {
    int ret = TTPINVOKE.EventVectorVector_rowSize(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private Event getitemcopy(int row, int index) {
    // If native code reports an exception, the new Event is dropped; its finalizer skips a zero
    // handle.
    Event ret = new Event(TTPINVOKE.EventVectorVector_getitemcopy(swigCPtr, row, index), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
