/*
 * Static helpers for numeric arrays: converting between element types and between 1D, 2D and 3D
 * shapes, element-wise arithmetic, statistics (mean, min/max, variance, standard deviation),
 * signal steps (central-difference gradient, moving averages, sign-change detection), and reading
 * or writing one line of a 2D array. The class holds no state, so methods can be called in any
 * order. Some build on each other: ArrayMinMaxMeanStd feeds ArrayMinMaxMean's mean into
 * ArrayVariance, the moving averages call the range form of ArrayMean, and the list-of-int[] mean
 * rounds through BoxArrayInt321D. Flatten and Expand use the same row-major order, so one undoes
 * the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Photometry.Utilities
{
    public static class Arrays
  {
    #region 1D
    /// <summary>
    /// Converts each double to decimal through Convert.ToDecimal, which keeps at most 15
    /// significant digits of the double.
    /// </summary>
    public static decimal[] BoxArrayDecimal1D(double[] input)
    {
      decimal[] result = new decimal[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          // Convert.ToDecimal throws OverflowException for NaN, infinities and values outside
          // decimal's range; the catch discards it, so that slot keeps its default 0m and later
          // elements are still converted.
          result[i] = System.Convert.ToDecimal(input[i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }
    public static double[] BoxArrayDouble1D(decimal[] input)
    {
      double[] result = new double[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          result[i] = System.Convert.ToDouble(input[i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }
    public static double[] BoxArrayDouble1D(decimal[][] input, int column)
    {
      double[] result = new double[input.GetLength(0)];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          result[i] = System.Convert.ToDouble(input[column][i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }
    public static double[] BoxArrayDouble1D(int[] input)
    {
      double[] result = new double[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          // Every int fits exactly in a double, so this conversion does not lose the value.
          result[i] = System.Convert.ToDouble(input[i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }
    #endregion

    #region 2D
    public static double[,] BoxArrayDouble2D(decimal[,] input)
    {
      double[,] result = new double[input.GetLength(0), input.GetLength(1)];

      for (int x = 0; x < input.GetLength(0); x++)
      {
        for (int y = 0; y < input.GetLength(1); y++)
        {
          try
          {
            result[x, y] = System.Convert.ToDouble(input[x, y]);
          }
          catch (Exception ex)
          {
            var a = ex.Message;
          }
        }
      }
      return result;
    }
    public static double[,] BoxArrayDouble2D(int[,] input)
    {
      double[,] result = new double[input.GetLength(0), input.GetLength(1)];

      for (int x = 0; x < input.GetLength(0); x++)
      {
        for (int y = 0; y < input.GetLength(1); y++)
        {
          try
          {
            result[x, y] = System.Convert.ToDouble(input[x, y]);
          }
          catch (Exception ex)
          {
            var a = ex.Message;
          }
        }
      }
      return result;
    }
    #endregion

    /// <summary>
    /// Builds a new array of the same length by calling p once per element, in index order.
    /// </summary>
    internal static TargetType[] ConvertAll<SourceType, TargetType>(SourceType[] hangles, Func<SourceType, TargetType> p)
    {
      TargetType[] result = new TargetType[hangles.Length];
      for (int i = 0; i < hangles.Length; i++)
      {
        result[i] = p(hangles[i]);
      }
      return result;
    }

    public static decimal[,] BoxArrayDecimal2D(double[,] input)
    {
      decimal[,] result = new decimal[input.GetLength(0), input.GetLength(1)];

      for (int x = 0; x < input.GetLength(0); x++)
      {
        for (int y = 0; y < input.GetLength(1); y++)
        {
          try
          {
            // As in the 1D form, NaN, infinities and out-of-range doubles throw here, and the
            // catch leaves that cell at 0m.
            result[x, y] = System.Convert.ToDecimal(input[x, y]);
          }
          catch (Exception ex)
          {
            var a = ex.Message;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// The cast drops the fractional part, so 3.9 becomes 3 and 65535.2 becomes 65535.
    /// </summary>
    public static UInt16[] UInt16BoxArray1D(double[] sollwert)
    {
      ushort[] result = new ushort[sollwert.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = (ushort)sollwert[i];
      }
      return result;
    }
    /// <summary>
    /// With flipXY the result has the two dimensions swapped: a 2x3 input gives a 3x2 result where
    /// result[x, y] is input[y, x]; without it the shape is kept and each value is narrowed to
    /// float.
    /// </summary>
    public static float[,] BoxArrayFloat2D(double[,] input, bool flipXY = false)
    {
      float[,] result = null;

      if (flipXY)
      {
        result = new float[input.GetLength(1), input.GetLength(0)];
        for (int x = 0; x < result.GetLength(0); x++)
        {
          for (int y = 0; y < result.GetLength(1); y++)
          {
            result[x, y] = (float)input[y, x];
          }
        }
      }
      else
      {
        result = new float[input.GetLength(0), input.GetLength(1)];
        for (int x = 0; x < result.GetLength(0); x++)
        {
          for (int y = 0; y < result.GetLength(1); y++)
          {
            result[x, y] = (float)input[x, y];
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Same as BoxArrayFloat2D, but adds a third dimension of length 1, so every value sits at
    /// index 0 of that dimension.
    /// </summary>
    public static float[, ,] BoxArrayFloat3D(double[,] input, bool flipXY = false)
    {
      float[,,] result = null;

      if (flipXY)
      {
        result = new float[input.GetLength(1), input.GetLength(0), 1];
        for (int x = 0; x < result.GetLength(0); x++)
        {
          for (int y = 0; y < result.GetLength(1); y++)
          {
            result[x, y, 0] = (float)input[y, x];
          }
        }
      }
      else
      {
        result = new float[input.GetLength(0), input.GetLength(1), 1];
        for (int x = 0; x < result.GetLength(0); x++)
        {
          for (int y = 0; y < result.GetLength(1); y++)
          {
            result[x, y, 0] = (float)input[x, y];
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Every ushort fits in an int, so the conversion cannot fail.
    /// </summary>
    public static int[] BoxArrayInt321D(ushort[] input)
    {
      int[] result = new int[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          result[i] = System.Convert.ToInt32(input[i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }
    /// <summary>
    /// Convert.ToInt32 rounds to the nearest integer and sends halves to the even neighbour, so 2.5
    /// gives 2 and 3.5 gives 4; NaN or values beyond int range throw, and the catch leaves 0 in
    /// that slot.
    /// </summary>
    public static int[] BoxArrayInt321D(double[] input)
    {
      int[] result = new int[input.Length];

      for (int i = 0; i < input.Length; i++)
      {
        try
        {
          result[i] = System.Convert.ToInt32(input[i]);
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
      return result;
    }

    /// <summary>
    /// Wandelt ein Array in eine List um
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static List<double> GetDoubleList(double[] p)
    {
      List<double> result = new List<double>();
      // The list gets its own copy of the values, so later changes to p do not show in it.
      result.AddRange(p);
      return result;
    }

    /// <summary>
    /// Transponiert das übergebende Array. Verschränkt die Spalten, Zeilen und umgekehrt
    /// </summary>
    /// <param name="ausgangsdaten"></param>
    public static T[,] Transpose<T>(T[,] ausgangsdaten)
    {
      // The result swaps the two dimension lengths: a 2x3 input becomes 3x2, with result[y, x]
      // taken from ausgangsdaten[x, y].
      T[,] result = new T[ausgangsdaten.GetLength(1), ausgangsdaten.GetLength(0)];
      try
      {
        for (int y = 0; y < result.GetLength(0); y++)
        {
          for (int x = 0; x < result.GetLength(1); x++)
          {
            result[y, x] = ausgangsdaten[x, y];
          }
        }
      }
      catch (Exception ex)
      {
        var x = ex.Message;
        throw new Exception("Fehler bei der Umwandling");
      }
      return result;
    }
    /// <summary>
    /// Wandelt ein 1D-Array vom Typ Int[] in Double[]
    /// </summary>
    /// <param name="array"></param>
    public static double[] GetDoubleArray(int[] array)
    {
      double[] result = new double[array.Length];
      for (int i = 0; i < array.Length; i++)
      {
        result[i] = array[i];
      }
      return result;
    }
    /// <summary>
    /// Searches buffer from startposition for sequence as consecutive bytes. On success position
    /// holds the index of the last matched byte, not the first; when nothing matches it ends equal
    /// to buffer.Length. sequence must contain at least one byte, since sequence[0] is read on the
    /// first step.
    /// </summary>
    public static bool Contains(this byte[] buffer, byte[] sequence, out int position, int startposition = 0)
    {
      int matches = 0;

      position = startposition;

      while (position < buffer.Length)
      {
        // matches counts how many leading bytes of sequence have matched so far, so
        // buffer[position] is compared with the next expected byte.
        if (buffer[position] == sequence[matches])
        {
          if (matches == (sequence.Length - 1))
          {
            return true;
          }
          matches++;
        }
        else if (matches != 0)
        {
          // After a partial match fails, position moves back to the start of that attempt and the
          // increment below resumes one byte later. Example: buffer {1,1,2}, sequence {1,2}: index
          // 0 matches, index 1 fails, the search restarts at index 1, matches 1 then 2, and
          // returns true with position 2.
          position -= matches;
          matches = 0;
        }
        position++;
      }
      return false;
    }

    /// <summary>
    /// Adds the elements left to right; an empty array gives 0.
    /// </summary>
    public static double ArraySum(double[] array)
    {
      double result = 0;
      for (int i = 0; i < array.Length; i++)
      {
        result += array[i];
      }
      return result;
    }
    public static int[] ArrayAdd(int[] array1, int[] array2)
    {
      // Unequal lengths throw before any work, so the result always has the common length.
      if (array1.Length != array2.Length)
      {
        throw new Exception("Die Längen der Arrays sind nicht gleich");
      }
      int[] result = new int[array1.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = array1[i] + array2[i];
      }
      return result;
    }

    /// <summary>
    /// Needs at least one array, since arrays[0] sets the length every other array must share.
    /// </summary>
    public static int[] ArrayAdd(List<int[]> arrays)
    {
      for (int i = 1; i < arrays.Count; i++)
      {
        if (arrays[i].Length != arrays[0].Length)
        {
          throw new Exception("Die Längen der Arrays sind nicht gleich");
        }
      }
      int[] result = new int[arrays[0].Length];
      for (int i = 0; i < result.Length; i++)
      {
        for (int j = 0; j < arrays.Count; j++)
        {
          // The result starts zeroed, so each element becomes the column sum over all arrays.
          result[i] += arrays[j][i];
        }
      }
      return result;
    }
    /// <summary>
    /// Subtracts element by element over minuend's length, so subtrahend must be at least that
    /// long. With allownegative false, negative differences are set to 0: {5,2} minus {3,4} gives
    /// {2,0} instead of {2,-2}.
    /// </summary>
    public static int[] ArraySubstract(int[] minuend, int[] subtrahend, bool allownegative = true)
    {
      if (minuend.Length != subtrahend.Length)
      {
        Debugger.Break();
      }
      int[] result = new int[minuend.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = minuend[i] - subtrahend[i];
        if (!allownegative && result[i] < 0)
        {
          result[i] = 0;
        }
      }
      return result;
    }
    public static double[] ArraySubstract(double[] minuend, double[] subtrahend, bool allownegative = true)
    {
      if (minuend.Length != subtrahend.Length)
      {
        Debugger.Break();
      }
      double[] result = new double[minuend.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = minuend[i] - subtrahend[i];
        if (!allownegative && result[i] < 0)
        {
          result[i] = 0;
        }
      }
      return result;
    }

    /// <summary>
    /// Integer elements are divided as doubles, so {3} divided by 2 gives 1.5 and not 1.
    /// </summary>
    public static double[] ArrayDivide(int[] array, double factor)
    {
      double[] result = new double[array.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = array[i] / factor;
      }
      return result;
    }
    public static double[] ArrayDivide(double[] array, double factor)
    {
      // A factor of exactly 1 returns the caller's own array instead of a copy, so writing into
      // the result also changes the input.
      if (factor == 1)
      {
        return array;
      }
      else
      {
        double[] result = new double[array.Length];
        for (int i = 0; i < result.Length; i++)
        {
          result[i] = array[i] / factor;
        }
        return result;
      }
    }
    /// <summary>
    /// Each product is rounded with Math.Round to round decimal places, which sends halves to the
    /// even digit; round must lie between 0 and 15 or Math.Round throws.
    /// </summary>
    public static double[] ArrayMultiply(double[] array1, double[] array2, int round)
    {
      if (array1.Length != array2.Length)
      {
        throw new Exception("Die Längen der Arrays sind nicht gleich");
      }
      double[] result = new double[array1.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = System.Math.Round(array1[i] * array2[i], round);
      }
      return result;
    }

    public static double[] ArrayMultiply(double[] array, double factor)
    {
      // As in ArrayDivide, a factor of 1 hands back the input array itself, not a copy; the same
      // holds for the 2D and decimal overloads below.
      if (factor == 1)
      {
        return array;
      }
      double[] result = new double[array.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = array[i] * factor;
      }
      return result;
    }
    public static double[, ] ArrayMultiply(this double[,] array, double factor, int round)
    {
      if (factor == 1)
      {
        return array;
      }
      double[,] result = new double[array.GetLength(0), array.GetLength(1)];
      for (int x = 0; x < array.GetLength(0); x++)
      {
        for (int y = 0; y < array.GetLength(1); y++)
        {
          // Only the scaled values are rounded; with factor 1 the early return above hands back
          // the input unrounded.
          result[x, y] = Math.Round(array[x, y] * factor, round);
        }
      }
      return result;
    }

    public static double[,] ArrayMultiply(this double[,] array, double factor)
    {
      if (factor == 1)
      {
        return array;
      }
      double[,] result = new double[array.GetLength(0), array.GetLength(1)];
      for (int x = 0; x < array.GetLength(0); x++)
      {
        for (int y = 0; y < array.GetLength(1); y++)
        {
          result[x, y] = array[x, y] * factor;
        }
      }
      return result;
    }

    public static decimal[] ArrayMultiply(decimal[] array, decimal factor)
    {
      if (factor == 1.0m)
      {
        return array;
      }
      decimal[] result = new decimal[array.Length];
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = array[i] * factor;
      }
      return result;
    }

    /// <summary>
    /// Returns a new array of exactly length elements taken from source starting at position; slots
    /// past the end of source keep their default. Example: source of 5, position 3, length 4 gives
    /// {source[3], source[4], default, default}.
    /// </summary>
    public static T[] CopyTo<T>(T[] source, int position, int length)
    {
      T[] result = new T[length];

      for (int i = 0; i < length; i++)
      {
        if (source.Length > position + i)
        {
          var s = source[position + i];
          result[i] = s;
        }
      }
      return result;
    }
    /// <summary>
    /// Kopiert die Spalte einer eindimensionalen Datenfolge an einer Position in ein 2-Dimensionales Array
    /// </summary>
    /// <param name="source"></param>
    /// <param name="position"></param>
    /// <param name="target"></param>
    public static void CopyTo<T>(T[] source, int position, ref T[,] target)
    {
      // Writes source into target[i, position] for every i, so position picks the second index and
      // target's first dimension must equal source's length.
      if (target.GetLength(0) != source.GetLength(0))
      {
        throw new Exception("Die Längen der Arrays stimmen nicht überein");
      }
      else
      {
        for (int i = 0; i < source.Length; i++)
        {
          target[i, position] = source[i];
        }
      }
    }
    /// <summary>
    /// Kopiert die Werte in der ausgewählten Spaltennummer einer 2-Dimensionale Datenfolge beginnend ab der Zielstartindex in ein (1-Dimensionales) Zielarray
    /// </summary>
    /// <param name="source"></param>
    /// <param name="column"></param>
    /// <param name="target">Zielarray</param>
    /// <param name="targetstartindex"></param>
    public static void CopyTo<T>(T[,] source, int column, ref T[] target, int targetstartindex)
    {
      // Needs room for source.GetLength(1) values from targetstartindex on, since one value is
      // copied for each second index of source.
      if (source.GetLength(1) > (target.Length - targetstartindex))
      {
        throw new Exception("Zielarray zu kurz");
      }
      else
      {
        try
        {
          for (int y = 0; y < source.GetLength(1); y++)
          {
            try
            {
              // Only reference or nullable types can be null here; a null source cell leaves the
              // matching target entry as it was.
              if (source[column, y] != null)
              {
                target[targetstartindex + y] = source[column, y];
              }
            }
            catch (Exception ex)
            { var x = ex.Message; }
          }
        }
        catch (Exception ex)
        { var x = ex.Message; }
      }
    }

    /// <summary>
    /// Kopiert die Werte ab der Startindex eines eindimensionalen Arrays in die Spalte eines zweidimensionalen Arrrays
    /// </summary>
    /// <param name="source"></param>
    /// <param name="index"></param>
    /// <param name="target"></param>
    public static void CopyTo<T>(T[] source, int index, ref T[,] target, int targetcolumn)
    {
      // Unlike the three-argument overload, this one fixes the first index: it fills
      // target[targetcolumn, y] from source[index + y] for each second index y, stops writing once
      // source runs out, and leaves null source values out.
      try
      {
        for (int y = 0; y < target.GetLength(1); y++)
        {
          if ((index + y) < source.Length)
          {
            if (source[index + y] != null)
            {
              target[targetcolumn, y] = source[index + y];
            }
          }
        }
      }
      catch (Exception ex)
      { var x = ex.Message; }
    }

    /// <summary>
    /// Maximumksucvhe in einem Arrya vom Typ Int
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public static int GetMaximum(int[] array)
    {
      // Starts from int.MinValue, so an empty array returns int.MinValue.
      int result = int.MinValue;
      int start = result;
      for (int i = 0; i < array.Length; i++)
      {
        result = System.Math.Max(array[i], result);
        if (result != start)
        {
          start = result;
        }
      }
      return result;
    }

    /// <summary>
    /// Returns a new array of absolute values; the input is not changed.
    /// </summary>
    public static double[] ArrayABS(double[] array)
    {
      double[] result = new double[array.Length];
      for (int i = 0; i < array.Length; i++)
      {
        result[i] = System.Math.Abs(array[i]);
      }
      return result;
    }

    /// <summary>
    /// Averages over the first index for each second index, so a 3x2 array gives two means, each of
    /// three values; an empty first dimension gives NaN in every slot.
    /// </summary>
    public static double[] ArrayMeanRow(double[,] source)
    {
      // Calculate mean in every column
      double[] array = new double[source.GetLength(1)];
      for (int y = 0; y < array.Length; y++)
      {
        double sum = 0;
        // calculate Sum of Values in Column
        for (int x = 0; x < source.GetLength(0); x++)
        {
          sum += source[x, y];
        }
        // Now calculate Mean Value from Sum
        sum /= source.GetLength(0);
        array[y] = sum;
      }

      return array;

    }

    /// <summary>
    /// Mean of the inclusive range von to bis, e.g. {2,4,6,8} with von 1 and bis 2 gives (4+6)/2 =
    /// 5. If either bound is outside the array or von is negative, it returns 0 without summing. If
    /// bis is below von no element is added and the division is by zero: NaN for double and float,
    /// a DivideByZeroException for the decimal overload.
    /// </summary>
    public static double ArrayMean(double[] originalwerte, int von, int bis)
    {
      double mean = 0;
      if (originalwerte.Length > bis && originalwerte.Length > von && von >= 0)
      {
        int anzahl = 0;
        for (int i = von; i <= bis; i++)
        {
          mean += originalwerte[i];
          anzahl++;
        }
        mean = mean / anzahl;
      }
      return mean;
    }
    public static decimal ArrayMean(decimal[] originalwerte, int von, int bis)
    {
      decimal mean = 0;
      if (originalwerte.Length > bis && originalwerte.Length > von && von >= 0)
      {
        int anzahl = 0;
        for (int i = von; i <= bis; i++)
        {
          mean += originalwerte[i];
          anzahl++;
        }
        mean = mean / anzahl;
      }
      return mean;
    }
    public static float ArrayMean(float[] originalwerte, int von, int bis)
    {
      float mean = 0;
      if (originalwerte.Length > bis && originalwerte.Length > von && von >= 0)
      {
        int anzahl = 0;
        for (int i = von; i <= bis; i++)
        {
          mean += originalwerte[i];
          anzahl++;
        }
        mean = mean / anzahl;
      }
      return mean;
    }

    /// <summary>
    /// Sums the ints as doubles, so a large total does not wrap; an empty list gives 0/0, which is
    /// NaN, while the decimal list and array overloads below throw DivideByZeroException when
    /// empty.
    /// </summary>
    public static double ArrayMean(List<int> originalwerte)
    {
      double mean = 0;
      for (int i = 0; i < originalwerte.Count; i++)
      {
        mean += originalwerte[i];
      }
      mean = mean / originalwerte.Count;
      return mean;
    }
    public static double ArrayMean(List<double> originalwerte)
    {
      double mean = 0;
      for (int i = 0; i < originalwerte.Count; i++)
      {
        mean += originalwerte[i];
      }
      mean = mean / originalwerte.Count;
      return mean;
    }
    public static decimal ArrayMean(List<decimal> originalwerte)
    {
      decimal mean = 0;
      for (int i = 0; i < originalwerte.Count; i++)
      {
        mean += originalwerte[i];
      }
      mean = mean / originalwerte.Count;
      return mean;
    }

    public static decimal ArrayMean(decimal[] originalwerte)
    {
      decimal mean = 0;
      for (int i = 0; i < originalwerte.Length; i++)
      {
        mean += originalwerte[i];
      }
      mean = mean / originalwerte.Length;
      return mean;
    }
    public static double ArrayMean(double[] originalwerte)
    {
      double mean = 0;
      for (int i = 0; i < originalwerte.Length; i++)
      {
        mean += originalwerte[i];
      }
      mean = mean / originalwerte.Length;
      return mean;
    }
    /// <summary>
    /// Averages the arrays position by position, using the first array's length for the result,
    /// then rounds through BoxArrayInt321D with halves going to even: {1,2} and {2,2} give means
    /// {1.5,2} and return {2,2}, while {2} and {3} give 2.5 and return 2.
    /// </summary>
    public static int[] ArrayMean(List<int[]> originalwerte)
    {
      double[] mean = new double[originalwerte[0].Length];
      for (int i = 0; i < originalwerte.Count; i++)
      {
        for (int j = 0; j < originalwerte[i].Length; j++)
        {
          mean[j] += originalwerte[i][j];
        }
      }
      for (int i = 0; i < mean.Length; i++)
      {
        mean[i] = mean[i] / originalwerte.Count;
      }
      return BoxArrayInt321D(mean);
    }

    /// <summary>
    /// Returns {min, max, mean} in one pass. Min starts at float.MaxValue and max at
    /// float.MinValue, the most negative float, so the first element replaces both; an empty array
    /// keeps those starting values and gives NaN as its mean.
    /// </summary>
    public static float[] ArrayMinMaxMean(float[] originalwerte)
    {
      float[] result = new float[] { float.MaxValue, float.MinValue, 0 };
      for (int i = 0; i < originalwerte.Length; i++)
      {
        result[2] += originalwerte[i];
        if (originalwerte[i] < result[0]) { result[0] = originalwerte[i]; }
        if (originalwerte[i] > result[1]) { result[1] = originalwerte[i]; }
      }
      result[2] = result[2] / originalwerte.Length;
      return result;
    }
    public static double[] ArrayMinMaxMean(double[] originalwerte)
    {
      double[] result = new double[] { double.MaxValue, double.MinValue, 0 };
      for (int i = 0; i < originalwerte.Length; i++)
      {
        result[2] += originalwerte[i];
        if (originalwerte[i] < result[0]) { result[0] = originalwerte[i]; }
        if (originalwerte[i] > result[1]) { result[1] = originalwerte[i]; }
      }
      result[2] = result[2] / originalwerte.Length;
      return result;
    }
    public static decimal[] ArrayMinMaxMean(decimal[] originalwerte)
    {
      decimal[] result = new decimal[] { decimal.MaxValue, decimal.MinValue, 0 };
      for (int i = 0; i < originalwerte.Length; i++)
      {
        result[2] += originalwerte[i];
        if (originalwerte[i] < result[0]) { result[0] = originalwerte[i]; }
        if (originalwerte[i] > result[1]) { result[1] = originalwerte[i]; }
      }
      // Decimal division by an empty array's length throws DivideByZeroException instead of giving
      // NaN.
      result[2] = result[2] / originalwerte.Length;
      return result;
    }
    /// <summary>
    /// Extends ArrayMinMaxMean's result with the population standard deviation, the square root of
    /// ArrayVariance around that mean. Example {1,2,3}: mean 2, variance (1+0+1)/3 ≈ 0.667, std ≈
    /// 0.816.
    /// </summary>
    public static float[] ArrayMinMaxMeanStd(float[] originalwerte)
    {
      float[] result = ArrayMinMaxMean(originalwerte);
      float std = (float)System.Math.Sqrt(ArrayVariance(originalwerte, result[2]));
      return new float[] { result[0], result[1], result[2], std };
    }
    public static double[] ArrayMinMaxMeanStd(double[] originalwerte)
    {
      double[] result = ArrayMinMaxMean(originalwerte);
      double std = System.Math.Sqrt(ArrayVariance(originalwerte, result[2]));
      return new double[] { result[0], result[1], result[2], std };
    }
    public static decimal[] ArrayMinMaxMeanStd(decimal[] originalwerte)
    {
      decimal[] result = ArrayMinMaxMean(originalwerte);
      // Math.Sqrt works on double, so the variance passes through double and the decimal result
      // carries only double precision.
      decimal std = System.Convert.ToDecimal(System.Math.Sqrt(System.Convert.ToDouble(ArrayVariance(originalwerte, result[2]))));
      return new decimal[] { result[0], result[1], result[2], std };
    }

    #region Varianz
    /// <summary>
    /// Population variance around the given mittelwert: the mean of squared differences, divided by
    /// the count and not by count minus one.
    /// </summary>
    public static decimal ArrayVariance(decimal[] originalwerte, decimal mittelwert)
    {
      decimal varianz = 0;
      for (int i = 0; i < originalwerte.Length; i++)
      {
        decimal z = originalwerte[i] - mittelwert;
        varianz += z * z;
      }
      varianz = varianz / originalwerte.Length;
      return varianz;
    }
    public static float ArrayVariance(float[] originalwerte, float mittelwert)
    {
      float varianz = 0;
      for (int i = 0; i < originalwerte.Length; i++)
      {
        float z = originalwerte[i] - mittelwert;
        varianz += z * z;
      }
      varianz = varianz / originalwerte.Length;
      return varianz;
    }
    public static double ArrayVariance(double[] originalwerte, double mittelwert)
    {
      double varianz = 0;
      for (int i = 0; i < originalwerte.Length; i++)
      {
        double z = originalwerte[i] - mittelwert;
        varianz += z * z;
      }
      varianz = varianz / originalwerte.Length;
      return varianz;
    }
    #endregion

    #region Gradient
    /// <summary>
    /// Central difference next minus previous, not halved: {1,4,9,16} gives 8 and 12 inside, and
    /// the ends copy their neighbours to give {8,8,12,12}. Needs at least two elements; with
    /// exactly two, no interior value is computed and both ends are 0.
    /// </summary>
    public static decimal[] ArrayGradient(decimal[] originalwerte)
    {
      decimal[] result = new decimal[originalwerte.Length];
      for (int i = 1; i < result.Length - 1; i++)
      {
        result[i] = originalwerte[i + 1] - originalwerte[i - 1];
      }
      result[0] = result[1];
      result[result.Length - 1] = result[result.Length - 2];
      return result;
    }
    public static double[] ArrayGradient(double[] originalwerte)
    {
      double[] result = new double[originalwerte.Length];
      for (int i = 1; i < result.Length - 1; i++)
      {
        result[i] = originalwerte[i + 1] - originalwerte[i - 1];
      }
      result[0] = result[1];
      result[result.Length - 1] = result[result.Length - 2];
      return result;
    }
    public static float[] ArrayGradient(float[] originalwerte)
    {
      float[] result = new float[originalwerte.Length];
      for (int i = 1; i < result.Length - 1; i++)
      {
        result[i] = originalwerte[i + 1] - originalwerte[i - 1];
      }
      result[0] = result[1];
      result[result.Length - 1] = result[result.Length - 2];
      return result;
    }
    #endregion

    #region Gleitender Mittelwert

    /// <summary>
    /// Gleitender Durchschnitt
    /// </summary>
    /// <param name="array"></param>
    /// <param name="filterbreite">Filterbreite</param>
    /// <returns></returns>
    public static float[] ArrayGleitenderMittelwert(float[] array, int filterbreite)
    {
      // An even width is raised by one so the window is centred: width 4 becomes 5, with offset 2.
      if (filterbreite % 2 == 0)
      {
        filterbreite++;
      }
      // Problem: Um die schärfe beizubehalten muss das Array verändert werden
      // Lösung: Gleteinden Mittelwert in das Zielarray schreiben

      // Filterbreite
      int offset = (filterbreite - 1) / 2;
      float[] ziel = new float[array.Length];
      for (int i = offset; i < (array.Length - offset); i++)
      {
        // Only indices with a full window are filled; for a length of 10 and offset 2 that is
        // indices 2 through 7, while the first and last offset entries stay 0.
        ziel[i] = ArrayMean(array, i - offset, i + offset);
      }
      return ziel;
    }

    /// <summary>
    /// Gleitender Durchschnitt
    /// </summary>
    /// <param name="array"></param>
    /// <param name="filterbreite">Filterbreite</param>
    /// <returns></returns>
    public static double[] ArrayGleitenderMittelwert(double[] array, int filterbreite)
    {
      if (filterbreite % 2 == 0)
      {
        filterbreite++;
      }
      // Problem: Um die schärfe beizubehalten muss das Array verändert werden
      // Lösung: Gleteinden Mittelwert in das Zielarray schreiben

      // Filterbreite
      int offset = (filterbreite - 1) / 2;
      double[] ziel = new double[array.Length];
      for (int i = offset; i < (array.Length - offset); i++)
      {
        ziel[i] = ArrayMean(array, i - offset, i + offset);
      }
      return ziel;
    }

    /// <summary>
    /// Gleitender Durchschnitt
    /// </summary>
    /// <param name="array"></param>
    /// <param name="filterbreite">Filterbreite</param>
    /// <returns></returns>
    public static decimal[] ArrayGleitenderMittelwert(decimal[] array, int filterbreite)
    {
      if (filterbreite % 2 == 0)
      {
        filterbreite++;
      }
      // Problem: Um die schärfe beizubehalten muss das Array verändert werden
      // Lösung: Gleteinden Mittelwert in das Zielarray schreiben

      // Filterbreite
      int offset = (int)((filterbreite - 1.0m) / 2.0m);
      decimal[] ziel = new decimal[array.Length];
      for (int i = offset; i < (array.Length - offset); i++)
      {
        ziel[i] = ArrayMean(array, i - offset, i + offset);
      }
      return ziel;
    }

    #endregion

    /// <summary>
    /// Returns each index i where the sign changes between i-1 and i. The comparisons are strict,
    /// so an exact 0 breaks a crossing: {1,-1,0,2} reports only index 1.
    /// </summary>
    public static int[] NullDurchgangPositionen(double[] array)
    {
      List<int> Minimalwertpositionen = new List<int>();
      for (int i = 1; i < array.Length; i++)
      {
        if (array[i] < 0 && array[i - 1] > 0)
        {
          Minimalwertpositionen.Add(i);
        }
        if (array[i] > 0 && array[i - 1] < 0)
        {
          Minimalwertpositionen.Add(i);
        }
      }
      return Minimalwertpositionen.ToArray();
    }
    /// <summary>
    /// Splits sign changes by direction: positive to negative goes to maxima, negative to positive
    /// to minima. If array holds differences such as ArrayGradient returns, those are where the
    /// original data peaks and dips.
    /// </summary>
    public static void NullDurchgangPositionen(double[] array, out int[] minima, out int[] maxima)
    {
      List<int> Minimalwertpositionen = new List<int>();
      List<int> Maximalwertpositionen = new List<int>();
      for (int i = 1; i < array.Length; i++)
      {
        if (array[i] < 0 && array[i - 1] > 0)
        {
          Maximalwertpositionen.Add(i);
        }
        if (array[i] > 0 && array[i - 1] < 0)
        {
          Minimalwertpositionen.Add(i);
        }
      }
      minima = Minimalwertpositionen.ToArray();
      maxima = Maximalwertpositionen.ToArray();
    }

    /// <summary>
    /// Also requires the value after the crossing to have magnitude below sprungfilter; with
    /// sprungfilter 1, a step from 5 to -3 is skipped while 0.2 to -0.4 is recorded.
    /// </summary>
    public static void NullDurchgangPositionen(double[] array, double sprungfilter, out int[] minima, out int[] maxima)
    {
      List<int> Minimalwertpositionen = new List<int>();
      List<int> Maximalwertpositionen = new List<int>();
      for (int i = 1; i < array.Length; i++)
      {
        if (array[i] < 0 && array[i - 1] > 0
          && System.Math.Abs(array[i]) < sprungfilter
          )
        {
          Maximalwertpositionen.Add(i);
        }
        if (array[i] > 0 && array[i - 1] < 0
          && System.Math.Abs(array[i]) < sprungfilter
          )
        {
          Minimalwertpositionen.Add(i);
        }
      }
      minima = Minimalwertpositionen.ToArray();
      maxima = Maximalwertpositionen.ToArray();
    }
    public static void NullDurchgangPositionen(float[] array, float maxfilter, float minfilter, out int[] minima, out int[] maxima)
    {
      List<int> Minimalwertpositionen = new List<int>();
      List<int> Maximalwertpositionen = new List<int>();
      for (int i = 1; i < array.Length; i++)
      {
        // A crossing counts only when the magnitude of the value after it lies strictly between
        // minfilter and maxfilter.
        if (System.Math.Abs(array[i]) < maxfilter && System.Math.Abs(array[i]) > minfilter)
        {
          if (array[i] < 0 && array[i - 1] > 0)
          {
            Maximalwertpositionen.Add(i);
          }
          if (array[i] > 0 && array[i - 1] < 0)
          {
            Minimalwertpositionen.Add(i);
          }
        }
      }
      minima = Minimalwertpositionen.ToArray();
      maxima = Maximalwertpositionen.ToArray();
    }
    public static void NullDurchgangPositionen(float[] array, float sprungfilter, out int[] minima, out int[] maxima)
    {
      List<int> Minimalwertpositionen = new List<int>();
      List<int> Maximalwertpositionen = new List<int>();
      for (int i = 1; i < array.Length; i++)
      {
        if (array[i] < 0 && array[i - 1] > 0
          && System.Math.Abs(array[i]) < sprungfilter
          )
        {
          Maximalwertpositionen.Add(i);
        }
        if (array[i] > 0 && array[i - 1] < 0
          && System.Math.Abs(array[i]) < sprungfilter
          )
        {
          Minimalwertpositionen.Add(i);
        }
      }
      minima = Minimalwertpositionen.ToArray();
      maxima = Maximalwertpositionen.ToArray();
    }

    public static void NullDurchgangPositionen<T>(T[] array, T sprungfilter, out int[] minima, out int[] maxima)
    {
      if ((object)array is float)
      {
        NullDurchgangPositionen(array, sprungfilter, out minima, out maxima);
        return;
      }
      if ((object)array is double)
      {
        NullDurchgangPositionen(array, sprungfilter, out minima, out maxima);
        return;
      }
      minima = new int[0];
      maxima = new int[0];
      Debugger.Break();
    }

    /// <summary>
    /// Kopiert die Werte aus einem eindimensionalen Array in eine Spalte eines zweidimensional Arrays
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="multiarray"></param>
    /// <param name="array"></param>
    /// <param name="column"></param>
    public static void SetColumn<T>(ref T[,] multiarray, T[] array, int column)
    {
      // Writes array into multiarray[column, i], so column is the first index and array must be as
      // long as the second dimension; GetColumn reads the same cells back.
      if (multiarray.GetLength(1) != array.GetLength(0))
      {
        throw new Exception("Längen der Arrays stimmen nicht überein");
      }
      else
      {
        for (int i = 0; i < array.Length; i++)
        {
          multiarray[column, i] = array[i];
        }
      }
    }
    /// <summary>
    /// Überschreibt alle Werte einer Spalte eines mehrdimensionalen Arrays
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="multiarray"></param>
    /// <param name="singlevalue"></param>
    /// <param name="column"></param>
    public static void SetColumn<T>(ref T[,] multiarray, T singlevalue, int column)
    {
      // Sets every cell along the second dimension at first index column to singlevalue.
      for (int i = 0; i < multiarray.GetLength(1); i++)
      {
        multiarray[column, i] = singlevalue;
      }
    }
    /// <summary>
    /// Returns the cells multiarray[column, y] for every second index y, as a new array; a null
    /// array gives null.
    /// </summary>
    public static T[] GetColumn<T>(this T[,] multiarray, int column)
    {
      if (multiarray == null)
      {
        return null;
      }
      T[] result = new T[multiarray.GetLength(1)];
      for (int y = 0; y < multiarray.GetLength(1); y++)
      {
        result[y] = multiarray[column, y];
      }
      return result;
    }
    /// <summary>
    /// Kopiert die Werte aus einem eindimensionalen Array in eine Zeile eines zweidimensional Arrays
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="multiarray"></param>
    /// <param name="array"></param>
    /// <param name="row"></param>
    public static void SetRow<T>(ref T[,] multiarray, T[] array, int row)
    {
      // Writes array into multiarray[i, row], so row is the second index and array must be as long
      // as the first dimension; GetRow reads the same cells back.
      if (multiarray.GetLength(0) != array.GetLength(0))
      {
        throw new Exception("Längen der Arrays stimmen nicht überein");
      }
      else
      {
        for (int i = 0; i < array.Length; i++)
        {
          multiarray[i, row] = array[i];
        }
      }
    }
    /// <summary>
    /// Returns the cells multiarray[x, row] for every first index x, as a new array; a null array
    /// gives null.
    /// </summary>
    public static T[] GetRow<T>(this T[,] multiarray, int row)
    {
      if (multiarray == null)
      {
        return null;
      }
      T[] result = new T[multiarray.GetLength(0)];
      for (int x = 0; x < multiarray.GetLength(0); x++)
      {
        result[x] = multiarray[x, row];
      }
      return result;
    }
    /// <summary>
    /// Adds a third dimension of length 1; with transpose the first two dimension lengths are
    /// swapped and each value moves from [x, y] to [y, x, 0].
    /// </summary>
    public static double[, ,] Array2DtoArray3D(double[,] input, bool transpose = false)
    {
      double[,,] result;
      if (transpose)
      {
        result = new double[input.GetLength(1), input.GetLength(0), 1];
      }
      else
      {
        result = new double[input.GetLength(0), input.GetLength(1), 1];
      }

      for (int x = 0; x < input.GetLength(0); x++)
      {
        for (int y = 0; y < input.GetLength(1); y++)
        {
          try
          {
            if (transpose)
            {
              result[y, x, 0] = input[x, y];
            }
            else
            {
              result[x, y, 0] = input[x, y];
            }
          }
          catch (Exception ex)
          {
            var a = ex.Message;
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Sets every element to value; a null array is left alone.
    /// </summary>
    public static void InitArray<T>(T[] array, T value)
    {
      if (array != null)
      {
        for (int x = 0; x < array.Length; x++)
        {
          array[x] = value;
        }
      }
    }
    /// <summary>
    /// Fills every cell at second index y with values[y], so values needs at least GetLength(1)
    /// entries; a null array is left alone.
    /// </summary>
    public static void InitArray<T>(T[,] array, T[] values)
    {
      if (array != null)
      {
        for (int y = 0; y < array.GetLength(1); y++)
        {
          for (int x = 0; x < array.GetLength(0); x++)
          {
            array[x, y] = values[y];
          }
        }
      }
    }
    /// <summary>
    /// Wandelt einen Double-Array in Prozentwerte um (Multiplikation mit 100)
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    public static double[] CalcPercent(double[] array)
    {
      // Null input returns null; otherwise each value is multiplied by 100, so 0.25 becomes 25.
      double[] result = null;
      if (array != null)
      {
        result = new double[array.GetLength(0)];

        for (int x = 0; x < array.GetLength(0); x++)
        {
          result[x] = array[x] * 100;
        }


      }
      return result;
    }
    /// <summary>
    /// Limitert ein Array auf ein eine Ober und Unter-Grenze (Überschreibt die Werte mit den Grenzwerten)
    /// </summary>
    /// <param name="source"></param>
    /// <param name="upperlimit"></param>
    /// <param name="lowerlimit"></param>
    public static void LimitArray<T>(ref T[] source, T upperlimit, T lowerlimit) where T : IComparable
    {
      // Clamps in place: the upper limit is checked first, then the lower, so if lowerlimit
      // exceeds upperlimit every value that was moved ends up at lowerlimit.
      for (int i = 0; i < source.Length; i++)
      {
        if (source[i].CompareTo(upperlimit) > 0)
        {
          source[i] = upperlimit;
        }
        if (source[i].CompareTo(lowerlimit) < 0)
        {
          source[i] = lowerlimit;
        }
      }
    }
    public static T[] Merge<T>(T[] first, T[] second)
    {
      // Returns a new array with first's elements followed by second's; neither input is changed.
      return first.Concat(second).ToArray();
    }
    /// <summary>
    /// Averages a window from i-width to i+width-1, cut off at both ends of the array. Example
    /// width 2, length 10: i = 5 averages indices 3 to 6, and i = 1 averages 0 to 2. Element 0 is
    /// copied unchanged, so source needs at least one element.
    /// </summary>
    public static double[] RunningAverage(double[] source, int width)
    {
      double[] result = new double[source.Length];
      result[0] = source[0];
      for (int i = 1; i < source.Length; i++)
      {
        int low = (i - width) > 0 ? (i - width) : 0;
        int high = (i + width) < source.Length ? (i + width) : source.Length;
        double sum = 0;
        for (int j = low; j < high; j++)
        {
          sum += source[j];
        }
        // With width 0 low equals high, so every value after the first is 0/0, which is NaN.
        double value = sum / (high - low);
        result[i] = value;
      }
      return result;
    }
    /// <summary>
    /// Row-major order, last index fastest: for dimensions 2x3x4 the element [1,2,3] lands at 1*12
    /// + 2*4 + 3 = 23, the last slot.
    /// </summary>
    public static T[] Flatten<T>(T[,,] source)
    {
      int Anzahl0 = source.GetLength(0);
      int Anzahl1 = source.GetLength(1);
      int Anzahl2 = source.GetLength(2);
      T[] result = new T[Anzahl0 * Anzahl1 * Anzahl2];
      try
      {
        int z = 0;
        for (int i = 0; i < Anzahl0; i++)
        {
          int offset0 = (i) * (Anzahl1 * Anzahl2);
          for (int j = 0; j < Anzahl1; j++)
          {
            int offset1 = (j) * Anzahl2;
            for (int k = 0; k < Anzahl2; k++)
            {
              z = offset0 + offset1 + k;
              result[z] = source[i, j, k];
            }
          }
        }
      }
      catch (Exception ex)
      {
        var x = ex.Message;
      }
      return result;
    }
    public static T[] Flatten<T>(T[,] source)
    {
      int Anzahl0 = source.GetLength(0);
      int Anzahl1 = source.GetLength(1);
      T[] result = new T[Anzahl0 * Anzahl1];
      try
      {
        int z = 0;
        for (int i = 0; i < Anzahl0; i++)
        {
          int offset0 = (i) * (Anzahl1);
          for (int j = 0; j < Anzahl1; j++)
          {
            // Element [i, j] lands at i*Anzahl1 + j, the same order Expand reads back.
            z = offset0 + j;
            result[z] = source[i, j];
          }
        }
      }
      catch (Exception ex)
      {
        var x = ex.Message;
      }
      return result;
    }
    /// <summary>
    /// Undoes Flatten for a 2D array: rows is the length of the second dimension and the first
    /// dimension gets Length/rows. Example: 6 values with rows 3 give a 2x3 array, with result[1,2]
    /// from source[5]. If the length is not a multiple of rows, the integer division drops the
    /// trailing values: 7 values with rows 3 still give 2x3 and ignore source[6]. rows must be
    /// positive.
    /// </summary>
    public static T[,] Expand<T>(this T[] source, int rows)
    {
      int Anzahl0 = source.Length;
      if (((double)Anzahl0 / rows) % 1 != 0)
      {
        Debugger.Break();
      }
      int offset = Anzahl0 / rows;
      T[,] result = new T[offset, rows];

      for (int n = 0; n < offset; n++)
      {
        for (int m = 0; m < rows; m++)
        {
          var i = n * rows + m;
          result[n, m] = source[i];
        }
      }
      return result;
    }

    /// <summary>
    /// Spiegelt das übergebende Array an der angegeben Dimesnion
    /// </summary>
    /// <param name="array"></param>
    /// <param name="mirrordimension"></param>
    public static T[,] Mirror<T>(this T[,] array, int mirrordimension)
    {
      // Returns a new array; mirrordimension 0 reverses the first index, so with 3 there row 0
      // goes to index 2, and 1 reverses the second index. Any other value gives an unchanged copy.
      T[,] result = new T[array.GetLength(0), array.GetLength(1)];

      for (int i = 0; i < array.GetLength(0); i++)
      {
        int d0 = i;
        if (mirrordimension == 0)
        {
          d0 = array.GetLength(0) - 1 - i;
        }
        for (int j = 0; j < array.GetLength(1); j++)
        {
          T value = array[i, j];

          int d1 = j;
          if (mirrordimension == 1)
          {
            d1 = array.GetLength(1) - 1 - j;
          }
          result[d0, d1] = value;
        }
      }
      return result;
    }
  }
}
