/*
 * Wraps a native vector of 64-bit integers behind the .NET list interfaces. It keeps only a handle
 * to the native object and routes every read, write and resize through TTPINVOKE calls. After each
 * call it checks SWIGPendingException, so an error raised on the native side surfaces as a managed
 * exception right after the call that caused it. An ownership flag makes Dispose or the finalizer
 * delete the native memory at most once. The nested enumerator and the array conversion read
 * elements one index at a time, through the indexer or getitemcopy.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace ElriVik.TimeTagger {

internal class LongVector : IDisposable, IEnumerable, global::System.Collections.Generic.IList<long>, global::System.Collections.Generic.ICollection<long>, global::System.Collections.Generic.IEnumerable<long> {
  /// <summary>
  /// Handle to the native vector. Dispose replaces it with a zero handle, and that zero value is
  /// what makes any later Dispose call do nothing.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native vector. Wrappers created over memory owned
  /// elsewhere pass false and never free it.
  /// </summary>
  protected bool swigCMemOwn;

  internal LongVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Supplies the raw handle for native calls. A null wrapper becomes a zero handle instead of
  /// throwing.
  /// </summary>
  internal static HandleRef getCPtr(LongVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs the same cleanup as Dispose when the object was never disposed explicitly. Dispose
  /// suppresses this finalizer once it has run.
  /// </summary>
  ~LongVector() {
    Dispose();
  }

  /// <summary>
  /// Allocates an array sized to Count at the moment of conversion and fills it through CopyTo. The
  /// result is a separate managed copy, so later changes to the native vector do not appear in it.
  /// </summary>
  public static implicit operator long[](LongVector swigVector) {
    long[] result = new long[swigVector.Count];
    swigVector.CopyTo(result);
    return result;
  }

  /// <summary>
  /// The ownership flag is cleared before the native delete, and the handle is zeroed afterwards. A
  /// second call, or the finalizer after an explicit call, therefore finds a zero handle and
  /// deletes nothing. A wrapper that does not own the memory only drops its handle.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_LongVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates an empty native vector through the parameterless constructor, then appends elements
  /// one by one. Each element is unboxed as long, so a collection holding another boxed type throws
  /// InvalidCastException, and the elements added before it stay in the vector.
  /// </summary>
  public LongVector(System.Collections.ICollection c) : this() {
    if (c == null)
      throw new ArgumentNullException("c");
    foreach (long element in c) {
      this.Add(element);
    }
  }

  public bool IsFixedSize {
    get {
      return false;
    }
  }

  public bool IsReadOnly {
    get {
      return false;
    }
  }

  public long this[int index]  {
    get {
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

  /// <summary>
  /// The setter rejects any value below the current size before calling the native reserve. Because
  /// size() is unsigned, the comparison is done as long: a value of -1 compares as -1 &lt; 0 and
  /// throws, instead of being cast to a huge uint.
  /// </summary>
  public int Capacity {
    get {
      return (int)capacity();
    }
    set {
      if (value < size())
        throw new ArgumentOutOfRangeException("Capacity");
      reserve((uint)value);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public bool IsSynchronized {
    get {
      return false;
    }
  }

  public void CopyTo(long[] array)
  {
    CopyTo(0, array, 0, this.Count);
  }

  public void CopyTo(long[] array, int arrayIndex)
  {
    CopyTo(0, array, arrayIndex, this.Count);
  }

  /// <summary>
  /// Every argument is checked before anything is copied, so a failed call leaves array untouched.
  /// With Count 4, index 2 and count 3 give 5 &gt; 4 and throw. Index 1 and count 3 copy native
  /// elements 1 to 3 into array[arrayIndex] onward, reading each one with getitemcopy.
  /// </summary>
  public void CopyTo(int index, long[] array, int arrayIndex, int count)
  {
    if (array == null)
      throw new ArgumentNullException("array");
    if (index < 0)
      throw new ArgumentOutOfRangeException("index", "Value is less than zero");
    if (arrayIndex < 0)
      throw new ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
    if (count < 0)
      throw new ArgumentOutOfRangeException("count", "Value is less than zero");
    if (array.Rank > 1)
      throw new ArgumentException("Multi dimensional array.", "array");
    if (index+count > this.Count || arrayIndex+count > array.Length)
      throw new ArgumentException("Number of elements to copy is too large.");
    for (int i=0; i<count; i++)
      array.SetValue(getitemcopy(index+i), arrayIndex+i);
  }

  global::System.Collections.Generic.IEnumerator<long> global::System.Collections.Generic.IEnumerable<long>.GetEnumerator() {
    return new LongVectorEnumerator(this);
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return new LongVectorEnumerator(this);
  }

  /// <summary>
  /// foreach over a LongVector binds to this public, concretely typed overload. The two explicit
  /// interface versions return the same enumerator type.
  /// </summary>
  public LongVectorEnumerator GetEnumerator() {
    return new LongVectorEnumerator(this);
  }

  // Type-safe enumerator
  /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
  /// whenever the collection is modified. This has been done for changes in the size of the
  /// collection but not when one of the elements of the collection is modified as it is a bit
  /// tricky to detect unmanaged code that modifies the collection under our feet.
  public sealed class LongVectorEnumerator : IEnumerator, global::System.Collections.Generic.IEnumerator<long>
  {
    /// <summary>
    /// Enumeration state. currentIndex is -1 until the first MoveNext. currentObject holds the
    /// boxed current value and is null whenever no valid element is held. currentSize is the Count
    /// captured at construction and is used to detect size changes.
    /// </summary>
    private LongVector collectionRef;
    private int currentIndex;
    private object currentObject;
    private int currentSize;

    public LongVectorEnumerator(LongVector collection) {
      collectionRef = collection;
      currentIndex = -1;
      currentObject = null;
      currentSize = collectionRef.Count;
    }

    /// <summary>
    /// The checks run in this order: not started, past the end, then no held value. A null
    /// currentObject, which any failed MoveNext leaves behind, gives the modified-collection
    /// message.
    /// </summary>
    public long Current {
      get {
        if (currentIndex == -1)
          throw new InvalidOperationException("Enumeration not started.");
        if (currentIndex > currentSize - 1)
          throw new InvalidOperationException("Enumeration finished.");
        if (currentObject == null)
          throw new InvalidOperationException("Collection modified.");
        return (long)currentObject;
      }
    }
    
    object IEnumerator.Current {
      get {
        return Current;
      }
    }
    
    /// <summary>
    /// Advances only when another element exists and Count still equals the captured size. If the
    /// size was 5 at construction and is 6 now, the move fails and clears the held value, so
    /// Current then throws. A change to an element's value without a change in size is not
    /// detected.
    /// </summary>
    public bool MoveNext() {
      int size = collectionRef.Count;
      bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
      if (moveOkay) {
        currentIndex++;
        currentObject = collectionRef[currentIndex];
      } else {
        currentObject = null;
      }
      return moveOkay;
    }
    
    /// <summary>
    /// The state is cleared before the size check, so even when this throws, the enumerator is back
    /// at its unstarted position.
    /// </summary>
    public void Reset() {
      currentIndex = -1;
      currentObject = null;
      if (collectionRef.Count != currentSize) {
        throw new InvalidOperationException("Collection modified.");
      }
    }

    public void Dispose() {
        currentIndex = -1;
        currentObject = null;
    }
  }

  /// <summary>
  /// Private native accessors behind Count, Capacity, the indexer and CopyTo. Each one rethrows any
  /// pending native exception before returning.
  /// </summary>
  private uint size() {
    uint ret = TTPINVOKE.LongVector_size(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private uint capacity() {
    uint ret = TTPINVOKE.LongVector_capacity(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void reserve(uint n) {
    TTPINVOKE.LongVector_reserve(swigCPtr, n);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public LongVector() : this(TTPINVOKE.new_LongVector__SWIG_0(), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Makes a native copy of other. A null other is passed on as a zero handle.
  /// </summary>
  public LongVector(LongVector other) : this(TTPINVOKE.new_LongVector__SWIG_1(LongVector.getCPtr(other)), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public LongVector(int capacity) : this(TTPINVOKE.new_LongVector__SWIG_2(capacity), true) {
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  private long getitemcopy(int index) {
    long ret = TTPINVOKE.LongVector_getitemcopy(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private long getitem(int index) {
    long ret = TTPINVOKE.LongVector_getitem(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  private void setitem(int index, long val) {
    TTPINVOKE.LongVector_setitem(swigCPtr, index, val);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Clear() {
    TTPINVOKE.LongVector_Clear(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(long x) {
    TTPINVOKE.LongVector_Add(swigCPtr, x);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddRange(LongVector values) {
    TTPINVOKE.LongVector_AddRange(swigCPtr, LongVector.getCPtr(values));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A zero native result is returned as null. Any other result is wrapped as owned, so the
  /// returned vector frees it on Dispose.
  /// </summary>
  public LongVector GetRange(int index, int count) {
    IntPtr cPtr = TTPINVOKE.LongVector_GetRange(swigCPtr, index, count);
    LongVector ret = (cPtr == IntPtr.Zero) ? null : new LongVector(cPtr, true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Insert(int index, long x) {
    TTPINVOKE.LongVector_Insert(swigCPtr, index, x);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void InsertRange(int index, LongVector values) {
    TTPINVOKE.LongVector_InsertRange(swigCPtr, index, LongVector.getCPtr(values));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAt(int index) {
    TTPINVOKE.LongVector_RemoveAt(swigCPtr, index);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveRange(int index, int count) {
    TTPINVOKE.LongVector_RemoveRange(swigCPtr, index, count);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses the same wrapping rule as GetRange: a zero pointer gives null, and any other pointer
  /// becomes an owned vector.
  /// </summary>
  public static LongVector Repeat(long value, int count) {
    IntPtr cPtr = TTPINVOKE.LongVector_Repeat(value, count);
    LongVector ret = (cPtr == IntPtr.Zero) ? null : new LongVector(cPtr, true);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void Reverse() {
    TTPINVOKE.LongVector_Reverse__SWIG_0(swigCPtr);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Reverse(int index, int count) {
    TTPINVOKE.LongVector_Reverse__SWIG_1(swigCPtr, index, count);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetRange(int index, LongVector values) {
    TTPINVOKE.LongVector_SetRange(swigCPtr, index, LongVector.getCPtr(values));
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool Contains(long value) {
    bool ret = TTPINVOKE.LongVector_Contains(swigCPtr, value);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int IndexOf(long value) {
    int ret = TTPINVOKE.LongVector_IndexOf(swigCPtr, value);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int LastIndexOf(long value) {
    int ret = TTPINVOKE.LongVector_LastIndexOf(swigCPtr, value);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool Remove(long value) {
    bool ret = TTPINVOKE.LongVector_Remove(swigCPtr, value);
    if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
