/*
 * Wraps a native vector of uint vectors, held through an IntPtr handle, as a list-like .NET
 * collection of UIntVector. Each operation passes the handle to a TTPINVOKE entry point and then
 * checks TTPINVOKE.SWIGPendingException, rethrowing any exception recorded during the call.
 * swigCMemOwn decides whether Dispose or the finalizer deletes the native object. Wrappers
 * returned by the indexer borrow their element, while CopyTo hands out owning copies.
 * UIntVectorVectorEnumerator walks the elements by index and stops once Count differs from the
 * value it saw at creation.
 */
namespace ElriVik.TimeTagger {
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

internal class UIntVectorVector : IDisposable, IEnumerable, IEnumerable<UIntVector> {
  /// <summary>
  /// Handle to the native vector; Dispose resets it to IntPtr.Zero, which turns later Dispose calls
  /// into no-ops.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object: the public constructors, GetRange and
  /// Repeat set it, and the internal constructor lets the caller choose.
  /// </summary>
  protected bool swigCMemOwn;

  internal UIntVectorVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Goes through the ICollection constructor, so each row is passed to Add in order, and a null
  /// jagged array throws ArgumentNullException.
  /// </summary>
  public static implicit operator UIntVectorVector(uint[][] u) {
    return new UIntVectorVector((System.Collections.ICollection)u);
  }
  
  /// <summary>
  /// A null wrapper yields a zero handle, so native calls receive a zero pointer instead of the
  /// method throwing NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(UIntVectorVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UIntVectorVector() {
    Dispose();
  }

  /// <summary>
  /// Runs under lock(this), and the ownership flag is cleared before the delete call, so repeated
  /// or concurrent calls delete the native object at most once; finalization is suppressed even
  /// when the handle is already zero.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          TTPINVOKE.delete_UIntVectorVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

    /// <summary>
    /// this() creates an empty owned native vector first, and the elements are then appended one by
    /// one; an element that is not a uint[] throws InvalidCastException in the foreach, leaving the
    /// earlier rows already added.
    /// </summary>
    public UIntVectorVector(System.Collections.ICollection c) : this() {
      if (c == null) 
        throw new System.ArgumentNullException("c");
      foreach (uint[] o in c)
        Add(o);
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

  /// <summary>
  /// The getter goes through getitem, which wraps the element pointer without ownership: disposing
  /// the returned UIntVector frees nothing, and it relies on this vector staying alive.
  /// </summary>
  public UIntVector this[int index]  {
    get {
      return getitem(index);
    }
    set {
      setitem(index, value);
    }
  }

    public int Capacity {
      get {
        return (int)capacity();
      }
      // The int value is compared with the uint size as long, so negatives also throw; with Count
      // 3, setting 2 or -1 throws and setting 10 reserves room for 10.
      set {
        if (value < size())
          throw new System.ArgumentOutOfRangeException("Capacity");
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

    public void CopyTo(UIntVector[] array)
    {
      CopyTo(0, array, 0, this.Count);
    }

    public void CopyTo(UIntVector[] array, int arrayIndex)
    {
      CopyTo(0, array, arrayIndex, this.Count);
    }

    /// <summary>
    /// Elements come from getitemcopy, so each array slot gets an owning copy rather than a view.
    /// For example, with Count 5, index 3 and count 3, the check sees 3+3 &gt; 5 and throws before
    /// anything is copied.
    /// </summary>
    public void CopyTo(int index, UIntVector[] array, int arrayIndex, int count) {
      if (array == null)
        throw new System.ArgumentNullException("array");
      if (index < 0)
        throw new System.ArgumentOutOfRangeException("index", "Value is less than zero");
      if (arrayIndex < 0)
        throw new System.ArgumentOutOfRangeException("arrayIndex", "Value is less than zero");
      if (count < 0)
        throw new System.ArgumentOutOfRangeException("count", "Value is less than zero");
      if (array.Rank > 1)
        throw new System.ArgumentException("Multi dimensional array.", "array");
      if (index+count > this.Count || arrayIndex+count > array.Length)
        throw new System.ArgumentException("Number of elements to copy is too large.");
      for (int i=0; i<count; i++)
        array.SetValue(getitemcopy(index+i), arrayIndex+i);
    }
    
    System.Collections.Generic.IEnumerator<UIntVector> System.Collections.Generic.IEnumerable<UIntVector>.GetEnumerator() {
      return new UIntVectorVectorEnumerator(this);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new UIntVectorVectorEnumerator(this);
    }

    /// <summary>
    /// Returning the concrete enumerator type lets foreach on a UIntVectorVector bind to this
    /// method directly rather than to the interface versions.
    /// </summary>
    public UIntVectorVectorEnumerator GetEnumerator() {
      return new UIntVectorVectorEnumerator(this);
    }

    // Type-safe enumerator
    /// Note that the IEnumerator documentation requires an InvalidOperationException to be thrown
    /// whenever the collection is modified. This has been done for changes in the size of the
    /// collection but not when one of the elements of the collection is modified as it is a bit
    /// tricky to detect unmanaged code that modifies the collection under our feet.
    public sealed class UIntVectorVectorEnumerator : System.Collections.IEnumerator, System.Collections.Generic.IEnumerator<UIntVector> {
      private UIntVectorVector collectionRef;
      private int currentIndex;
      private object currentObject;
      /// <summary>
      /// Count snapshot taken at construction; MoveNext and Reset compare against it to detect size
      /// changes.
      /// </summary>
      private int currentSize;

      public UIntVectorVectorEnumerator(UIntVectorVector collection) {
        collectionRef = collection;
        currentIndex = -1;
        currentObject = null;
        currentSize = collectionRef.Count;
      }

      // Type-safe iterator Current
      public UIntVector Current {
        // The checks run in order: not started, past the end, then element cleared by a failed
        // MoveNext.
        get {
          if (currentIndex == -1)
            throw new System.InvalidOperationException("Enumeration not started.");
          if (currentIndex > currentSize - 1)
            throw new System.InvalidOperationException("Enumeration finished.");
          if (currentObject == null)
            throw new System.InvalidOperationException("Collection modified.");
          return (UIntVector)currentObject;
        }
      }

      // Type-unsafe IEnumerator.Current
      object System.Collections.IEnumerator.Current {
        get {
          return Current;
        }
      }

      /// <summary>
      /// Moves forward only while the next index is below the current size and that size still
      /// matches the snapshot. Otherwise it clears currentObject without moving. For example, with
      /// 2 elements, indexes 0 and 1 succeed, the third call returns false, and Current then throws
      /// InvalidOperationException.
      /// </summary>
      public bool MoveNext() { 
        int size = collectionRef.Count;
        bool moveOkay = (currentIndex+1 < size) && (size == currentSize);
        if (moveOkay) {
          currentIndex++;
          // Reads through the indexer, so enumerated items are non-owning wrappers like those from
          // this[index].
          currentObject = collectionRef[currentIndex];
        } else {
          currentObject = null;
        }
        return moveOkay; 
      }

      /// <summary>
      /// Position is cleared before the size check, so a throwing Reset still leaves the enumerator
      /// before the first element.
      /// </summary>
      public void Reset() { 
        currentIndex = -1;
        currentObject = null;
        if (collectionRef.Count != currentSize) {
          throw new System.InvalidOperationException("Collection modified.");
        }
      }

      public void Dispose() {
        currentIndex = -1;
        currentObject = null;
      }
    }

    public void Clear() {
      TTPINVOKE.UIntVectorVector_Clear(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// x is sent as its handle via UIntVector.getCPtr, so a null x reaches the native side as a
    /// zero pointer.
    /// </summary>
    public void Add(UIntVector x) {
      TTPINVOKE.UIntVectorVector_Add(swigCPtr, UIntVector.getCPtr(x));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Native size is unsigned; Count and Capacity cast it to int.
    /// </summary>
    private uint size() {
      uint ret = TTPINVOKE.UIntVectorVector_size(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private uint capacity() {
      uint ret = TTPINVOKE.UIntVectorVector_capacity(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void reserve(uint n) {
      TTPINVOKE.UIntVectorVector_reserve(swigCPtr, n);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public UIntVectorVector() : this(TTPINVOKE.new_UIntVectorVector__SWIG_0(), true) {
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public UIntVectorVector(UIntVectorVector other) : this(TTPINVOKE.new_UIntVectorVector__SWIG_1(UIntVectorVector.getCPtr(other)), true) {
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Reuses the owning-constructor path; any native failure surfaces only after the wrapper has
    /// been built.
    /// </summary>
    public UIntVectorVector(int capacity) : this(TTPINVOKE.new_UIntVectorVector__SWIG_2(capacity), true) {
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    private UIntVector getitemcopy(int index) {
      // Ownership true: the returned copy deletes its own native memory when disposed.
      UIntVector ret = new UIntVector(TTPINVOKE.UIntVectorVector_getitemcopy(swigCPtr, index), true);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private UIntVector getitem(int index) {
      UIntVector ret = new UIntVector(TTPINVOKE.UIntVectorVector_getitem(swigCPtr, index), false);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    private void setitem(int index, UIntVector val) {
      TTPINVOKE.UIntVectorVector_setitem(swigCPtr, index, UIntVector.getCPtr(val));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void AddRange(UIntVectorVector values) {
      TTPINVOKE.UIntVectorVector_AddRange(swigCPtr, UIntVectorVector.getCPtr(values));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public UIntVectorVector GetRange(int index, int count) {
      IntPtr cPtr = TTPINVOKE.UIntVectorVector_GetRange(swigCPtr, index, count);
      // A zero pointer becomes null instead of a wrapper; otherwise the new vector owns its
      // memory.
      UIntVectorVector ret = (cPtr == IntPtr.Zero) ? null : new UIntVectorVector(cPtr, true);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Insert(int index, UIntVector x) {
      TTPINVOKE.UIntVectorVector_Insert(swigCPtr, index, UIntVector.getCPtr(x));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void InsertRange(int index, UIntVectorVector values) {
      TTPINVOKE.UIntVectorVector_InsertRange(swigCPtr, index, UIntVectorVector.getCPtr(values));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveAt(int index) {
      TTPINVOKE.UIntVectorVector_RemoveAt(swigCPtr, index);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void RemoveRange(int index, int count) {
      TTPINVOKE.UIntVectorVector_RemoveRange(swigCPtr, index, count);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    /// <summary>
    /// Static, so it builds a fresh owned vector from value's handle without touching any existing
    /// instance.
    /// </summary>
    public static UIntVectorVector Repeat(UIntVector value, int count) {
      IntPtr cPtr = TTPINVOKE.UIntVectorVector_Repeat(UIntVector.getCPtr(value), count);
      UIntVectorVector ret = (cPtr == IntPtr.Zero) ? null : new UIntVectorVector(cPtr, true);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }

    public void Reverse() {
      TTPINVOKE.UIntVectorVector_Reverse__SWIG_0(swigCPtr);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void Reverse(int index, int count) {
      TTPINVOKE.UIntVectorVector_Reverse__SWIG_1(swigCPtr, index, count);
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

    public void SetRange(int index, UIntVectorVector values) {
      TTPINVOKE.UIntVectorVector_SetRange(swigCPtr, index, UIntVectorVector.getCPtr(values));
      if (TTPINVOKE.SWIGPendingException.Pending) throw TTPINVOKE.SWIGPendingException.Retrieve();
    }

}

}
