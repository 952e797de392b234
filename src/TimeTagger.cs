/*
 * Wraps one native time tagger and forwards every setting and query to TTPINVOKE, rethrowing any
 * exception the native side left pending right after each call. Per-channel settings such as
 * trigger level, input delay, deadtime, event divider and test signal take a channel number and
 * pass it on unchanged. Array arguments are converted to UIntVector, and vector results come back
 * through conversions to uint[] or two-dimensional long arrays. Dispose never calls a native
 * delete, and instances from TT.createTimeTagger do not own their native object.
 */
using System;
using System.Runtime.InteropServices;

namespace ElriVik.TimeTagger {

public class TimeTagger : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides what Dispose does, and both TT.createTimeTagger overloads pass false.
  /// </summary>
  internal TimeTagger(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, which TT.freeTimeTagger passes on unchanged.
  /// </summary>
  internal static HandleRef getCPtr(TimeTagger obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The class has no finalizer, so this runs only when it is called. If the wrapper owns its
  /// object, the flag is cleared and MethodAccessException is thrown before the handle is zeroed,
  /// and a second call then zeroes it. Otherwise the handle is zeroed at once, and later calls
  /// through swigCPtr send a zero handle to native code.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          throw new MethodAccessException("C++ destructor does not have public access");
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The reset itself happens in native code. This method only forwards the call and rethrows any
  /// pending error.
  /// </summary>
  public virtual void reset() {
    TTPINVOKE.TimeTagger_reset(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The divider is passed on unchanged, and no range is checked in managed code.
  /// </summary>
  public virtual void setTestSignalDivider(int devider) {
    TTPINVOKE.TimeTagger_setTestSignalDivider(swigCPtr, devider);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Neither channel nor voltage is checked in managed code. An invalid value shows up only as an
  /// exception rethrown from the pending native error.
  /// </summary>
  public virtual void setTriggerLevel(uint channel, double voltage) {
    TTPINVOKE.TimeTagger_setTriggerLevel(swigCPtr, channel, voltage);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual double getTriggerLevel(uint channel) {
    double ret = TTPINVOKE.TimeTagger_getTriggerLevel(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The delay is forwarded as a long, and getInputDelay reads back the native value for the same
  /// channel.
  /// </summary>
  public virtual void setInputDelay(uint channel, long delay) {
    TTPINVOKE.TimeTagger_setInputDelay(swigCPtr, channel, delay);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual long getInputDelay(uint channel) {
    long ret = TTPINVOKE.TimeTagger_getInputDelay(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both arrays are converted to UIntVector before the call. The two getters below read their
  /// vectors back from native code.
  /// </summary>
  public virtual void setConditionalFilter(uint[] trigger, uint[] filter) {
    TTPINVOKE.TimeTagger_setConditionalFilter(swigCPtr, UIntVector.getCPtr(trigger), UIntVector.getCPtr(filter));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual uint[] getConditionalFilterTrigger() {
    // The vector is wrapped with ownership and returned through UIntVector's conversion to uint[].
    UIntVector ret = new UIntVector(TTPINVOKE.TimeTagger_getConditionalFilterTrigger(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual uint[] getConditionalFilterEnable() {
    UIntVector ret = new UIntVector(TTPINVOKE.TimeTagger_getConditionalFilterEnable(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The single flag goes straight to native code, and getFilter reads back the native value.
  /// </summary>
  public virtual void setFilter(bool state) {
    TTPINVOKE.TimeTagger_setFilter(swigCPtr, state);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getFilter() {
    bool ret = TTPINVOKE.TimeTagger_getFilter(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwarded like setFilter, with getNormalization as its matching reader.
  /// </summary>
  public virtual void setNormalization(bool state) {
    TTPINVOKE.TimeTagger_setNormalization(swigCPtr, state);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getNormalization() {
    bool ret = TTPINVOKE.TimeTagger_getNormalization(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the other setters, this returns the long that the native call returns.
  /// </summary>
  public virtual long setDeadtime(uint channel, long deadtime) {
    long ret = TTPINVOKE.TimeTagger_setDeadtime(swigCPtr, channel, deadtime);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual long getDeadtime(uint channel) {
    long ret = TTPINVOKE.TimeTagger_getDeadtime(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// channel and divider are both passed as uint without any check here.
  /// </summary>
  public virtual void setEventDivider(uint channel, uint divider) {
    TTPINVOKE.TimeTagger_setEventDivider(swigCPtr, channel, divider);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual uint getEventDivider(uint channel) {
    uint ret = TTPINVOKE.TimeTagger_getEventDivider(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The channel number is passed unchanged, and unregisterChannel below takes the same argument.
  /// </summary>
  public virtual void registerChannel(uint channel) {
    TTPINVOKE.TimeTagger_registerChannel(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void unregisterChannel(uint channel) {
    TTPINVOKE.TimeTagger_unregisterChannel(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void setTestSignal(uint channel, bool enabled) {
    TTPINVOKE.TimeTagger_setTestSignal__SWIG_0(swigCPtr, channel, enabled);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// In this overload, one native call carries the whole channel list together with a single
  /// enabled flag.
  /// </summary>
  public virtual void setTestSignal(uint[] channel, bool enabled) {
    TTPINVOKE.TimeTagger_setTestSignal__SWIG_1(swigCPtr, UIntVector.getCPtr(channel), enabled);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual bool getTestSignal(uint channel) {
    bool ret = TTPINVOKE.TimeTagger_getTestSignal(swigCPtr, channel);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void autoCalibration(bool verbose) {
    TTPINVOKE.TimeTagger_autoCalibration__SWIG_0(swigCPtr, verbose);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This calls a separate native entry point rather than autoCalibration(bool), so the verbose
  /// setting it uses is chosen in native code.
  /// </summary>
  public virtual void autoCalibration() {
    TTPINVOKE.TimeTagger_autoCalibration__SWIG_1(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The string is built by the native call, and a pending native error is thrown before it is
  /// returned.
  /// </summary>
  public virtual string getSerial() {
    string ret = TTPINVOKE.TimeTagger_getSerial(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getModel() {
    string ret = TTPINVOKE.TimeTagger_getModel(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  internal virtual SWIGTYPE_p_std__vectorT_double_t getDACRange() {
    // The result is an opaque vector wrapper that owns the native vector. It is kept internal,
    // with no conversion to a managed array.
    SWIGTYPE_p_std__vectorT_double_t ret = new SWIGTYPE_p_std__vectorT_double_t(TTPINVOKE.TimeTagger_getDACRange(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike the other members, this is not virtual. The return goes through
  /// IArrayHandler&lt;long&gt;'s conversion to a two-dimensional array.
  /// </summary>
  public long[,] getDistributionCount() {
    LongArray ret = new LongArray(TTPINVOKE.TimeTagger_getDistributionCount__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Like getDistributionCount, this wraps an owned LongArray and returns it as a two-dimensional
  /// array.
  /// </summary>
  public long[,] getDistributionPSecs() {
    LongArray ret = new LongArray(TTPINVOKE.TimeTagger_getDistributionPSecs__SWIG_0(swigCPtr), true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native uint unchanged.
  /// </summary>
  public virtual uint getChannels() {
    uint ret = TTPINVOKE.TimeTagger_getChannels(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual long getPsPerClock() {
    long ret = TTPINVOKE.TimeTagger_getPsPerClock(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// getOverflowsAndClear does the read and the clear in one native call instead of this call
  /// followed by clearOverflows.
  /// </summary>
  public virtual long getOverflows() {
    long ret = TTPINVOKE.TimeTagger_getOverflows(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void clearOverflows() {
    TTPINVOKE.TimeTagger_clearOverflows(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual long getOverflowsAndClear() {
    long ret = TTPINVOKE.TimeTagger_getOverflowsAndClear(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This only forwards the call and rethrows any pending error, so all of its effect is in native
  /// code.
  /// </summary>
  public virtual void sync() {
    TTPINVOKE.TimeTagger_sync(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native library builds the returned string, which is passed back unchanged.
  /// </summary>
  public virtual string getSensorData() {
    string ret = TTPINVOKE.TimeTagger_getSensorData(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The bitmask is passed unchanged as a uint.
  /// </summary>
  public virtual void setLED(uint bitmask) {
    TTPINVOKE.TimeTagger_setLED(swigCPtr, bitmask);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// callbacks is an opaque map wrapper passed by its handle, and block is forwarded as given.
  /// </summary>
  internal virtual void runSynchronized(SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t callbacks, bool block) {
    TTPINVOKE.TimeTagger_runSynchronized__SWIG_0(swigCPtr, SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t.getCPtr(callbacks), block);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This overload without block uses a separate native entry point, so its blocking behaviour is
  /// whatever that entry does.
  /// </summary>
  internal virtual void runSynchronized(SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t callbacks) {
    TTPINVOKE.TimeTagger_runSynchronized__SWIG_1(swigCPtr, SWIGTYPE_p_std__mapT__Iterator_p_std__functionT_void_f_Iterator_pF_t_t.getCPtr(callbacks));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
