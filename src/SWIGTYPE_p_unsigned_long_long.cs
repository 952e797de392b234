using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Opaque pointer to a native type that has no wrapper of its own.
/// </summary>
internal class SWIGTYPE_p_unsigned_long_long {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_unsigned_long_long(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_unsigned_long_long obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
