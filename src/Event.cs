/*
 * Exposes one Scope event from native memory as read-only time and state properties, freeing the
 * native copy on Dispose or finalization when this wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// One event of a Scope trace: its time after the trigger in ps and the state it switched to.
/// </summary>
public class Event : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Event(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~Event() {
    Dispose();
  }

  /// <summary>
  /// Clearing the owner flag before deleting and zeroing the handle afterwards make a second
  /// Dispose, or the finalizer after an explicit Dispose, do nothing.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_Event(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public long time {
    get {
      long ret = TTPINVOKE.Event_time_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public State state {
    get {
      // The native int is cast to State without checking that it names a defined member.
      State ret = (State)TTPINVOKE.Event_state_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
