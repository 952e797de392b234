/*
 * Holds the data that native code writes during TimeTagStream.getData: a size, an overflow flag,
 * two long time values and three per-event arrays. Every property reads through to the native
 * buffer on each access, and nothing is cached on the managed side. A buffer made by the public
 * constructor owns its native object and deletes it on the first Dispose or on finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {
public class TimeTagStreamBuffer : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwn;

  /// <summary>
  /// Internal code can wrap a pointer without ownership by passing false, in which case Dispose
  /// never deletes the native buffer.
  /// </summary>
  internal TimeTagStreamBuffer(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TimeTagStreamBuffer obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TimeTagStreamBuffer() {
    Dispose();
  }

  /// <summary>
  /// lock(this) and the zeroed handle together make repeated calls delete the native buffer at most
  /// once. GC.SuppressFinalize runs every time, even when the handle was already zero.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_TimeTagStreamBuffer(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public int size {
    get {
      int ret = TTPINVOKE.TimeTagStreamBuffer_size_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool hasOverflows {
    get {
      bool ret = TTPINVOKE.TimeTagStreamBuffer_hasOverflows_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public long tStart {
    get {
      long ret = TTPINVOKE.TimeTagStreamBuffer_tStart_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public long tGetData {
    get {
      long ret = TTPINVOKE.TimeTagStreamBuffer_tGetData_get(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Each read of these three properties calls into native code again and builds a new wrapper, so
  /// read each one once into a local before indexing it in a loop.
  /// </summary>
  public byte[] tagOverflows { get { return getOverflows(); } }

  public uint[] tagChannels { get { return getChannels(); } }

  public long[] tagTimestamps { get { return getTimestamps(); } }

  private byte[] getOverflows() {
    // The native array is wrapped with ownership and returned through ByteArray's conversion to
    // byte[]. The channel and timestamp getters below use UIntArray and LongArray in the same way.
    ByteArray ret = new ByteArray(TTPINVOKE.TimeTagStreamBuffer_getOverflows__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint[] getChannels() {
    UIntArray ret = new UIntArray(TTPINVOKE.TimeTagStreamBuffer_getChannels__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private long[] getTimestamps() {
    LongArray ret = new LongArray(TTPINVOKE.TimeTagStreamBuffer_getTimestamps__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The new native buffer is owned by this wrapper, and any exception pending from its native
  /// constructor is thrown once the handle is set.
  /// </summary>
  public TimeTagStreamBuffer() : this(TTPINVOKE.new_TimeTagStreamBuffer(), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
