using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Opaque pointer to a native type that has no wrapper of its own.
/// </summary>
internal class SWIGTYPE_p_f_enum_ErrorLevel_std__string__void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_f_enum_ErrorLevel_std__string__void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_enum_ErrorLevel_std__string__void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
