/*
 * Declares every native entry point of library TT used by the managed wrappers, plus the channel
 * through which native code reports argument errors. Object calls take the wrapper's HandleRef
 * first, constructors and object-returning getters hand back a raw IntPtr that a wrapper then
 * adopts, and each delete_ function frees one native object. Errors are not return codes: native
 * code calls one of two registered delegates, which stores an exception in a per-thread slot, and
 * the wrapper rethrows it after the call returns. Registration happens during type initialization,
 * so it precedes the first native call.
 */
namespace ElriVik.TimeTagger {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native entry points of the library TT, one per wrapper call. An exception raised inside
/// native code comes back through the callbacks registered by SWIGExceptionHelper and waits in
/// SWIGPendingException until the wrapper rethrows it.
/// </summary>
class TTPINVOKE {

  /// <summary>
  /// Holds the two error callbacks and registers them with native code in its static constructor.
  /// </summary>
  protected class SWIGExceptionHelper {

    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    /// <summary>
    /// Static fields keep both delegates reachable for the life of the process; native code holds
    /// only function pointers to them, which do not stop the garbage collector from reclaiming a
    /// delegate.
    /// </summary>
    static ExceptionArgumentDelegate argumentDelegate = new ExceptionArgumentDelegate(SetPendingArgumentException);
    static ExceptionArgumentDelegate argumentNullDelegate = new ExceptionArgumentDelegate(SetPendingArgumentNullException);

    /// <summary>
    /// The runtime resolves the name TT to the platform's library file, such as TT.dll on Windows
    /// or libTT.so on Linux.
    /// </summary>
    [DllImport("TT")]
    public static extern void SWIGRegisterExceptionArgumentCallbacks_TT(ExceptionArgumentDelegate argumentDelegate, ExceptionArgumentDelegate argumentNullDelegate);

    static void SetPendingArgumentException(string message, string paramName) {
      // ArgumentException takes the message first, matching the callback's order.
      SWIGPendingException.Set(new ArgumentException(message, paramName));
    }

    static void SetPendingArgumentNullException(string message, string paramName) {
      // ArgumentNullException takes the parameter name first, so the two values swap here to keep
      // the message as the message.
      SWIGPendingException.Set(new ArgumentNullException(paramName, message));
    }

    static SWIGExceptionHelper() {
      // Runs once, when swigExceptionHelper is created during TTPINVOKE's type initialization.
      SWIGRegisterExceptionArgumentCallbacks_TT(argumentDelegate, argumentNullDelegate);
    }
  }

  /// <summary>
  /// Creating this instance forces the helper's static constructor, and with it callback
  /// registration, to run.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  public class SWIGPendingException {
    /// <summary>
    /// Each thread has its own slot, so an error raised during a native call is rethrown only on
    /// the thread that made it; every thread's slot starts null.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;

    public static bool Pending {
      get {
        // Wrappers test this right after every native call, which keeps the slot empty between
        // calls.
        return pendingException != null;
      }
    }

    public static void Set(Exception e) {
      // A second error before the first is retrieved throws ApplicationException carrying the new
      // error as inner exception, and the earlier one stays in the slot. Example: two Set calls
      // with no Retrieve in between leave the first pending and raise the second wrapped.
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code is missing and not retrieved", e);
      pendingException = e;
    }

    public static Exception Retrieve() {
      // Hands back the stored exception and empties the slot, so the next native call starts
      // clean; with nothing stored it returns null.
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  /// <summary>
  /// The explicit static constructor makes the runtime set up swigExceptionHelper before the first
  /// native call.
  /// </summary>
  static TTPINVOKE() {
  }

  /// <summary>
  /// The three parts of the library's version number are read from native globals on every call;
  /// nothing is cached here.
  /// </summary>
  [DllImport("TT")] public static extern int TIMETAGGER_VERSION_MAJOR_get();
  [DllImport("TT")] public static extern int TIMETAGGER_VERSION_MIDDLE_get();
  [DllImport("TT")] public static extern int TIMETAGGER_VERSION_MINOR_get();
  /// <summary>
  /// Channel constants are likewise fetched from native code each time they are read.
  /// </summary>
  [DllImport("TT")] public static extern uint CHANNEL_UNUSED_get();
  [DllImport("TT")] public static extern uint CHANNEL_INVALID_get();
  /// <summary>
  /// Returns a raw pointer rather than a marshaled string, so conversion is left to the caller.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr getVersion();
  /// <summary>
  /// Two entry points for one overloaded native function: __SWIG_0 with a string argument and
  /// __SWIG_1 without; the suffix number tells overloads apart throughout this class.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr createTimeTagger__SWIG_0(string jarg1);
  [DllImport("TT")] public static extern IntPtr createTimeTagger__SWIG_1();
  [DllImport("TT")] public static extern void setCustomBitFileName(string jarg1);
  /// <summary>
  /// A bool return without MarshalAs is marshaled as a 4-byte Win32 BOOL, so native code must
  /// return a value of that width.
  /// </summary>
  [DllImport("TT")] public static extern bool freeTimeTagger(HandleRef jarg1);
  [DllImport("TT")] public static extern bool hasInitializedTimeTaggers();
  [DllImport("TT")] public static extern IntPtr scanTimeTagger();
  /// <summary>
  /// A string return makes the marshaler build a managed string from the native text and free the
  /// native buffer with the task allocator.
  /// </summary>
  [DllImport("TT")] public static extern string getTimeTaggerModel(string jarg1);
  [DllImport("TT")] public static extern IntPtr setLogger(HandleRef jarg1);
  [DllImport("TT")] public static extern void _Log(int jarg1, string jarg2, int jarg3, string jarg4);

  /// <summary>
  /// Every TimeTagger_ call takes the device wrapper's HandleRef first; the HandleRef keeps that
  /// wrapper alive until the call returns, so its finalizer cannot free the device mid-call.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_reset(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_setTestSignalDivider(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void TimeTagger_setTriggerLevel(HandleRef jarg1, uint jarg2, double jarg3);
  [DllImport("TT")] public static extern double TimeTagger_getTriggerLevel(HandleRef jarg1, uint jarg2);
  /// <summary>
  /// Channels are passed as uint and delays as long throughout these calls.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_setInputDelay(HandleRef jarg1, uint jarg2, long jarg3);
  [DllImport("TT")] public static extern long TimeTagger_getInputDelay(HandleRef jarg1, uint jarg2);
  /// <summary>
  /// Both channel sets travel as handles of native vectors, and the two getters return raw vector
  /// pointers for a wrapper to adopt.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_setConditionalFilter(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern IntPtr TimeTagger_getConditionalFilterTrigger(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagger_getConditionalFilterEnable(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_setFilter(HandleRef jarg1, bool jarg2);
  [DllImport("TT")] public static extern bool TimeTagger_getFilter(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_setNormalization(HandleRef jarg1, bool jarg2);
  [DllImport("TT")] public static extern bool TimeTagger_getNormalization(HandleRef jarg1);
  /// <summary>
  /// Unlike the other setters this one returns a long.
  /// </summary>
  [DllImport("TT")] public static extern long TimeTagger_setDeadtime(HandleRef jarg1, uint jarg2, long jarg3);
  [DllImport("TT")] public static extern long TimeTagger_getDeadtime(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern void TimeTagger_setEventDivider(HandleRef jarg1, uint jarg2, uint jarg3);
  [DllImport("TT")] public static extern uint TimeTagger_getEventDivider(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern void TimeTagger_registerChannel(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern void TimeTagger_unregisterChannel(HandleRef jarg1, uint jarg2);
  /// <summary>
  /// One channel by number or many through a native vector handle, with the same flag in both
  /// forms.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_setTestSignal__SWIG_0(HandleRef jarg1, uint jarg2, bool jarg3);
  [DllImport("TT")] public static extern void TimeTagger_setTestSignal__SWIG_1(HandleRef jarg1, HandleRef jarg2, bool jarg3);
  [DllImport("TT")] public static extern bool TimeTagger_getTestSignal(HandleRef jarg1, uint jarg2);
  /// <summary>
  /// With and without the bool argument; the second form omits it.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_autoCalibration__SWIG_0(HandleRef jarg1, bool jarg2);
  [DllImport("TT")] public static extern void TimeTagger_autoCalibration__SWIG_1(HandleRef jarg1);
  [DllImport("TT")] public static extern string TimeTagger_getSerial(HandleRef jarg1);
  [DllImport("TT")] public static extern string TimeTagger_getModel(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagger_getDACRange(HandleRef jarg1);
  /// <summary>
  /// Both distribution getters return raw pointers to native objects instead of marshaled arrays.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr TimeTagger_getDistributionCount__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagger_getDistributionPSecs__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern uint TimeTagger_getChannels(HandleRef jarg1);
  [DllImport("TT")] public static extern long TimeTagger_getPsPerClock(HandleRef jarg1);
  [DllImport("TT")] public static extern long TimeTagger_getOverflows(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_clearOverflows(HandleRef jarg1);
  /// <summary>
  /// Reads and resets in one native call, where getOverflows followed by clearOverflows takes two.
  /// </summary>
  [DllImport("TT")] public static extern long TimeTagger_getOverflowsAndClear(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_sync(HandleRef jarg1);
  [DllImport("TT")] public static extern string TimeTagger_getSensorData(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeTagger_setLED(HandleRef jarg1, uint jarg2);
  /// <summary>
  /// Both forms take a second object handle; the first adds one flag.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagger_runSynchronized__SWIG_0(HandleRef jarg1, HandleRef jarg2, bool jarg3);
  [DllImport("TT")] public static extern void TimeTagger_runSynchronized__SWIG_1(HandleRef jarg1, HandleRef jarg2);

  /// <summary>
  /// delete__Iterator and _Iterator_start act on a handle of the base type.
  /// </summary>
  [DllImport("TT")] public static extern void delete__Iterator(HandleRef jarg1);
  [DllImport("TT")] public static extern void _Iterator_start(HandleRef jarg1);

  /// <summary>
  /// Upcast calls take and return plain IntPtr, so no wrapper is kept alive during them.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr TimeTagStream_SWIGUpcast(IntPtr jarg1);
  [DllImport("TT")] public static extern void delete_TimeTagStream(HandleRef jarg1);
  /// <summary>
  /// Creation takes the tagger handle and an int size, with an optional third handle in the
  /// __SWIG_0 form.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr new_TimeTagStream__SWIG_0(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern IntPtr new_TimeTagStream__SWIG_1(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern uint TimeTagStream_getCounts(HandleRef jarg1);
  /// <summary>
  /// getData takes a second object handle instead of returning one.
  /// </summary>
  [DllImport("TT")] public static extern void TimeTagStream_getData(HandleRef jarg1, HandleRef jarg2);

  [DllImport("TT")] public static extern IntPtr new_TimeTagStreamBuffer();
  [DllImport("TT")] public static extern void delete_TimeTagStreamBuffer(HandleRef jarg1);
  /// <summary>
  /// Buffer fields are read one native call each; the three getters below return raw pointers for
  /// wrappers to adopt.
  /// </summary>
  [DllImport("TT")] public static extern int TimeTagStreamBuffer_size_get(HandleRef jarg1);
  [DllImport("TT")] public static extern bool TimeTagStreamBuffer_hasOverflows_get(HandleRef jarg1);
  [DllImport("TT")] public static extern long TimeTagStreamBuffer_tStart_get(HandleRef jarg1);
  [DllImport("TT")] public static extern long TimeTagStreamBuffer_tGetData_get(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagStreamBuffer_getOverflows__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagStreamBuffer_getChannels__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeTagStreamBuffer_getTimestamps__SWIG_0(HandleRef jarg1);

  [DllImport("TT")] public static extern IntPtr StartStop_SWIGUpcast(IntPtr jarg1);
  [DllImport("TT")] public static extern void delete_StartStop(HandleRef jarg1);
  /// <summary>
  /// StartStop has three creation forms with four, three and two arguments, each dropping the last
  /// one of the longer form.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr new_StartStop__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3, long jarg4);
  [DllImport("TT")] public static extern IntPtr new_StartStop__SWIG_1(HandleRef jarg1, uint jarg2, uint jarg3);
  [DllImport("TT")] public static extern IntPtr new_StartStop__SWIG_2(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern void StartStop_start(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr StartStop_getData__SWIG_0(HandleRef jarg1);

  [DllImport("TT")] public static extern IntPtr TimeDifferences_SWIGUpcast(IntPtr jarg1);
  [DllImport("TT")] public static extern void delete_TimeDifferences(HandleRef jarg1);
  /// <summary>
  /// Seven creation forms from eight arguments down to two, each one shorter than the last; a call
  /// with the tagger and seven values, as in Program, has the arity of __SWIG_0.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4, uint jarg5, long jarg6, int jarg7, int jarg8);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_1(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4, uint jarg5, long jarg6, int jarg7);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_2(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4, uint jarg5, long jarg6);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_3(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4, uint jarg5);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_4(HandleRef jarg1, uint jarg2, uint jarg3, uint jarg4);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_5(HandleRef jarg1, uint jarg2, uint jarg3);
  [DllImport("TT")] public static extern IntPtr new_TimeDifferences__SWIG_6(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern void TimeDifferences_start(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeDifferences_getData__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr TimeDifferences_getIndex__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern void TimeDifferences_setMaxCounts(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern int TimeDifferences_getCounts(HandleRef jarg1);
  [DllImport("TT")] public static extern bool TimeDifferences_ready(HandleRef jarg1);

  [DllImport("TT")] public static extern IntPtr Scope_SWIGUpcast(IntPtr jarg1);
  [DllImport("TT")] public static extern void delete_Scope(HandleRef jarg1);
  /// <summary>
  /// Four forms from six arguments down to three; a call with the tagger, a channel set and three
  /// values, as in Program, has the arity of __SWIG_1.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr new_Scope__SWIG_0(HandleRef jarg1, HandleRef jarg2, uint jarg3, long jarg4, int jarg5, int jarg6);
  [DllImport("TT")] public static extern IntPtr new_Scope__SWIG_1(HandleRef jarg1, HandleRef jarg2, uint jarg3, long jarg4, int jarg5);
  [DllImport("TT")] public static extern IntPtr new_Scope__SWIG_2(HandleRef jarg1, HandleRef jarg2, uint jarg3, long jarg4);
  [DllImport("TT")] public static extern IntPtr new_Scope__SWIG_3(HandleRef jarg1, HandleRef jarg2, uint jarg3);
  [DllImport("TT")] public static extern bool Scope_ready(HandleRef jarg1);
  [DllImport("TT")] public static extern int Scope_triggered(HandleRef jarg1);
  [DllImport("TT")] public static extern void Scope_start(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr Scope_getData(HandleRef jarg1);
  [DllImport("TT")] public static extern long Scope_getWindowSize(HandleRef jarg1);

  /// <summary>
  /// These back Event and EventVectorVector: state comes back as an int that Event casts to State,
  /// and getitemcopy returns a pointer that a new Event is created to own.
  /// </summary>
  [DllImport("TT")] public static extern void delete_Event(HandleRef jarg1);
  [DllImport("TT")] public static extern long Event_time_get(HandleRef jarg1);
  [DllImport("TT")] public static extern int Event_state_get(HandleRef jarg1);
  [DllImport("TT")] public static extern void delete_EventVectorVector(HandleRef jarg1);
  [DllImport("TT")] public static extern int EventVectorVector_size(HandleRef jarg1);
  [DllImport("TT")] public static extern int EventVectorVector_rowSize(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern IntPtr EventVectorVector_getitemcopy(HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Tag fields are read and written one native call per field.
  /// </summary>
  [DllImport("TT")] public static extern void delete_Tag(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_Tag();
  [DllImport("TT")] public static extern void Tag_overflow_set(HandleRef jarg1, bool jarg2);
  [DllImport("TT")] public static extern bool Tag_overflow_get(HandleRef jarg1);
  [DllImport("TT")] public static extern void Tag_channel_set(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern uint Tag_channel_get(HandleRef jarg1);
  [DllImport("TT")] public static extern void Tag_time_set(HandleRef jarg1, long jarg2);
  [DllImport("TT")] public static extern long Tag_time_get(HandleRef jarg1);

  /// <summary>
  /// Only size and element reads exist for IntVector, which matches the calls IntVector makes.
  /// </summary>
  [DllImport("TT")] public static extern void delete_IntVector(HandleRef jarg1);
  [DllImport("TT")] public static extern uint IntVector_size(HandleRef jarg1);
  [DllImport("TT")] public static extern int IntVector_getitemcopy(HandleRef jarg1, int jarg2);

  /// <summary>
  /// UIntVector can be created empty and grown with Add one element at a time.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr new_UIntVector();
  [DllImport("TT")] public static extern void delete_UIntVector(HandleRef jarg1);
  [DllImport("TT")] public static extern uint UIntVector_size(HandleRef jarg1);
  [DllImport("TT")] public static extern uint UIntVector_getitemcopy(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void UIntVector_Add(HandleRef jarg1, uint jarg2);

  [DllImport("TT")] public static extern void delete_StringVector(HandleRef jarg1);
  [DllImport("TT")] public static extern uint StringVector_size(HandleRef jarg1);
  /// <summary>
  /// Elements come back as marshaled strings, one call each.
  /// </summary>
  [DllImport("TT")] public static extern string StringVector_getitemcopy(HandleRef jarg1, int jarg2);

  /// <summary>
  /// The full set of list operations for a native vector of 64-bit values; size and capacity are
  /// unsigned while indexes and counts are int.
  /// </summary>
  [DllImport("TT")] public static extern void delete_LongVector(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_LongVector__SWIG_0();
  [DllImport("TT")] public static extern IntPtr new_LongVector__SWIG_1(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_LongVector__SWIG_2(int jarg1);
  [DllImport("TT")] public static extern uint LongVector_size(HandleRef jarg1);
  [DllImport("TT")] public static extern uint LongVector_capacity(HandleRef jarg1);
  [DllImport("TT")] public static extern void LongVector_reserve(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern long LongVector_getitemcopy(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern long LongVector_getitem(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void LongVector_setitem(HandleRef jarg1, int jarg2, long jarg3);
  [DllImport("TT")] public static extern void LongVector_Clear(HandleRef jarg1);
  [DllImport("TT")] public static extern void LongVector_Add(HandleRef jarg1, long jarg2);
  [DllImport("TT")] public static extern void LongVector_AddRange(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// GetRange and Repeat return raw pointers to native vectors; the range forms take a start index
  /// and a count.
  /// </summary>
  [DllImport("TT")] public static extern IntPtr LongVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern void LongVector_Insert(HandleRef jarg1, int jarg2, long jarg3);
  [DllImport("TT")] public static extern void LongVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern void LongVector_RemoveAt(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void LongVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern IntPtr LongVector_Repeat(long jarg1, int jarg2);
  [DllImport("TT")] public static extern void LongVector_Reverse__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern void LongVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern void LongVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern bool LongVector_Contains(HandleRef jarg1, long jarg2);
  [DllImport("TT")] public static extern int LongVector_IndexOf(HandleRef jarg1, long jarg2);
  [DllImport("TT")] public static extern int LongVector_LastIndexOf(HandleRef jarg1, long jarg2);
  [DllImport("TT")] public static extern bool LongVector_Remove(HandleRef jarg1, long jarg2);

  /// <summary>
  /// A vector of vectors: rows go in and out as handles, so setitem, Add and Insert pass a row's
  /// HandleRef while getitem and getitemcopy return raw row pointers.
  /// </summary>
  [DllImport("TT")] public static extern void delete_UIntVectorVector(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_UIntVectorVector__SWIG_0();
  [DllImport("TT")] public static extern IntPtr new_UIntVectorVector__SWIG_1(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_UIntVectorVector__SWIG_2(int jarg1);
  [DllImport("TT")] public static extern uint UIntVectorVector_size(HandleRef jarg1);
  [DllImport("TT")] public static extern uint UIntVectorVector_capacity(HandleRef jarg1);
  [DllImport("TT")] public static extern void UIntVectorVector_reserve(HandleRef jarg1, uint jarg2);
  [DllImport("TT")] public static extern IntPtr UIntVectorVector_getitemcopy(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern IntPtr UIntVectorVector_getitem(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void UIntVectorVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern void UIntVectorVector_Clear(HandleRef jarg1);
  [DllImport("TT")] public static extern void UIntVectorVector_Add(HandleRef jarg1, HandleRef jarg2);
  [DllImport("TT")] public static extern void UIntVectorVector_AddRange(HandleRef jarg1, HandleRef jarg2);
  [DllImport("TT")] public static extern IntPtr UIntVectorVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern void UIntVectorVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern void UIntVectorVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);
  [DllImport("TT")] public static extern void UIntVectorVector_RemoveAt(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void UIntVectorVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern IntPtr UIntVectorVector_Repeat(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void UIntVectorVector_Reverse__SWIG_0(HandleRef jarg1);
  [DllImport("TT")] public static extern void UIntVectorVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("TT")] public static extern void UIntVectorVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

  /// <summary>
  /// ULongArray has two ways to read: __SWIG_0 fills a caller buffer through an IntPtr, __SWIG_1
  /// returns a raw pointer.
  /// </summary>
  [DllImport("TT")] public static extern void delete_ULongArray(HandleRef jarg1);
  [DllImport("TT")] public static extern IntPtr new_ULongArray__SWIG_0();
  [DllImport("TT")] public static extern IntPtr new_ULongArray__SWIG_1(HandleRef jarg1);
  [DllImport("TT")] public static extern int ULongArray_getDims(HandleRef jarg1);
  [DllImport("TT")] public static extern int ULongArray_getSize(HandleRef jarg1, int jarg2);
  /// <summary>
  /// getLength returns unsigned; the other shape calls return int.
  /// </summary>
  [DllImport("TT")] public static extern uint ULongArray_getLength(HandleRef jarg1);
  [DllImport("TT")] public static extern void ULongArray_get__SWIG_0(HandleRef jarg1, IntPtr jarg2);
  [DllImport("TT")] public static extern IntPtr ULongArray_get__SWIG_1(HandleRef jarg1);

  [DllImport("TT")] public static extern void delete_LongArray(HandleRef jarg1);
  [DllImport("TT")] public static extern int LongArray_getDims(HandleRef jarg1);
  [DllImport("TT")] public static extern int LongArray_getSize(HandleRef jarg1, int jarg2);
  /// <summary>
  /// These get__SWIG_0 calls receive a pinned managed buffer as a bare IntPtr; the signature
  /// carries no length, so the buffer size is entirely the caller's responsibility.
  /// </summary>
  [DllImport("TT")] public static extern void LongArray_get__SWIG_0(HandleRef jarg1, IntPtr jarg2);
  [DllImport("TT")] public static extern void delete_IntArray(HandleRef jarg1);
  [DllImport("TT")] public static extern int IntArray_getDims(HandleRef jarg1);
  [DllImport("TT")] public static extern int IntArray_getSize(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void IntArray_get__SWIG_0(HandleRef jarg1, IntPtr jarg2);
  [DllImport("TT")] public static extern void delete_ByteArray(HandleRef jarg1);
  [DllImport("TT")] public static extern int ByteArray_getDims(HandleRef jarg1);
  [DllImport("TT")] public static extern int ByteArray_getSize(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void ByteArray_get__SWIG_0(HandleRef jarg1, IntPtr jarg2);
  [DllImport("TT")] public static extern void delete_UIntArray(HandleRef jarg1);
  [DllImport("TT")] public static extern int UIntArray_getDims(HandleRef jarg1);
  [DllImport("TT")] public static extern int UIntArray_getSize(HandleRef jarg1, int jarg2);
  [DllImport("TT")] public static extern void UIntArray_get__SWIG_0(HandleRef jarg1, IntPtr jarg2);
}

}
