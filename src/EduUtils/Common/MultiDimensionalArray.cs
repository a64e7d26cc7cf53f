/*
 * Serializable wrapper around one array of T, sized by the constructor.
 */
using UnityEngine;

namespace EduUtils.Common {


    [System.Serializable]
    public class MultiDimensionalArray<T> {
        public T[] row;

        public MultiDimensionalArray(int size) {
            row = new T[size];
        }
    }
}
