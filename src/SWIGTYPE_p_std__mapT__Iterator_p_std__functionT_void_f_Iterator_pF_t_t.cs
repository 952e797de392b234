using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

/// <summary>
/// Opaque pointer to a native type that has no wrapper of its own.
/// </summary>
internal class SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
