/*
 * Static entry points into the native time tagger library. Each method forwards its arguments to
 * TTPINVOKE, then checks SWIGPendingException and rethrows any exception the native side left
 * pending, so native errors surface as managed exceptions right after the call that caused them.
 * createTimeTagger returns TimeTagger wrappers that do not own their native object, and
 * freeTimeTagger takes such a wrapper back by its raw handle. Vector results are wrapped with
 * ownership and then turned into managed arrays before they are returned.
 */
using System;

namespace ElriVik.TimeTagger {
using System.Collections.Generic;

public class TT {
  /// <summary>
  /// These five values are read from native code once, when the TT type initializer runs before the
  /// first use of any static member. A throw inside them would reach callers as a
  /// TypeInitializationException.
  /// </summary>
  public static readonly int TIMETAGGER_VERSION_MAJOR = TTPINVOKE.TIMETAGGER_VERSION_MAJOR_get();
  public static readonly int TIMETAGGER_VERSION_MIDDLE = TTPINVOKE.TIMETAGGER_VERSION_MIDDLE_get();
  public static readonly int TIMETAGGER_VERSION_MINOR = TTPINVOKE.TIMETAGGER_VERSION_MINOR_get();
  public static readonly uint CHANNEL_UNUSED = TTPINVOKE.CHANNEL_UNUSED_get();
  public static readonly uint CHANNEL_INVALID = TTPINVOKE.CHANNEL_INVALID_get();
  public static int[] getVersion() {
    // The IntVector owns the native vector, and the return uses IntVector's conversion to int[].
    IntVector ret = new IntVector(TTPINVOKE.getVersion(), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static TimeTagger createTimeTagger(string serial) {
    IntPtr cPtr = TTPINVOKE.createTimeTagger__SWIG_0(serial);
    // A zero pointer means no tagger was returned and gives null instead of a wrapper. A non-zero
    // pointer is wrapped with cMemoryOwn false, so Dispose on it only clears the handle.
    TimeTagger ret = (cPtr == IntPtr.Zero) ? null : new TimeTagger(cPtr, false);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static TimeTagger createTimeTagger() {
    IntPtr cPtr = TTPINVOKE.createTimeTagger__SWIG_1();
    TimeTagger ret = (cPtr == IntPtr.Zero) ? null : new TimeTagger(cPtr, false);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void setCustomBitFileName(string bitFileName) {
    TTPINVOKE.setCustomBitFileName(bitFileName);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public static bool freeTimeTagger(TimeTagger tagger) {
    // getCPtr maps a null tagger to a zero handle, so null is passed on to native code rather than
    // rejected here.
    bool ret = TTPINVOKE.freeTimeTagger(TimeTagger.getCPtr(tagger));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool hasInitializedTimeTaggers() {
    bool ret = TTPINVOKE.hasInitializedTimeTaggers();
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string[] scanTimeTagger() {
    StringVector ret = new StringVector(TTPINVOKE.scanTimeTagger(), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    // The array is sized from Count before copying: if two serials come back its length is 2, and
    // if none come back it is empty.
    string[] serials = new string[ret.Count];
    ret.CopyTo(serials);
    return serials;
  }

  public static string getTimeTaggerModel(string serial) {
    string ret = TTPINVOKE.getTimeTaggerModel(serial);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  internal static SWIGTYPE_p_f_enum_ErrorLevel_std__string__void setLogger(SWIGTYPE_p_f_enum_ErrorLevel_std__string__void callback) {
    IntPtr cPtr = TTPINVOKE.setLogger(SWIGTYPE_p_f_enum_ErrorLevel_std__string__void.getCPtr(callback));
    // The returned pointer is wrapped without ownership, and a zero pointer gives null.
    SWIGTYPE_p_f_enum_ErrorLevel_std__string__void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_f_enum_ErrorLevel_std__string__void(cPtr, false);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static void _Log(ErrorLevel level, string file, int line, string fmt) {
    TTPINVOKE._Log((int)level, file, line, fmt);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
