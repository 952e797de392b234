namespace ElriVik.TimeTagger {

/// <summary>
/// Base of the native array wrappers. The conversions copy the native array into a new managed
/// array, flat or as rows and columns.
/// </summary>
internal abstract class IArrayHandler<T> {
  public abstract int getDims();

  public abstract int getSize(int dim);

  public abstract void get(T[] fixed_output);

  public static implicit operator T[](IArrayHandler<T> array) {
    int length = 1;
    for (int dim = 0; dim < array.getDims(); dim++)
      length *= array.getSize(dim);
    T[] result = new T[length];
    array.get(result);
    return result;
  }

  public static implicit operator T[,](IArrayHandler<T> array) {
    T[] flat = array;
    int rows = array.getSize(0), columns = array.getSize(1);
    T[,] result = new T[rows, columns];
    for (int i = 0; i < rows; i++)
      for (int j = 0; j < columns; j++)
        result[i, j] = flat[i * columns + j];
    return result;
  }
}

}
