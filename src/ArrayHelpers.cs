/*
 * Grows an array so that index minimumCapacity is valid. It allocates a new array when given null,
 * and copies the existing elements into a larger array when the old one is too short.
 */
using System;
using UnityEngine;

public static class ArrayHelpers {
    /// <summary>
    /// Returns the same array if it is already long enough; e.g. length 4 with minimumCapacity 4
    /// gives a new length-5 array holding the old 4 elements.
    /// </summary>
    public static T[] CreateOrEnlargeArray<T>(T[] array, int minimumCapacity) {
        if (array == null) {
            return new T[minimumCapacity + 1];
        } else if (array.Length <= minimumCapacity){
            T[] newArray = new T[minimumCapacity + 1];
            Array.Copy(array, newArray, array.Length);
            return newArray;
        }
        return array;
    }
}
