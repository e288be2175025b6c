/*
 * Extension methods that pick a random element from arrays, lists and dictionaries with
 * UnityEngine.Random.Range. Its int upper bound is exclusive, so the whole-collection overloads
 * draw indices 0 to Count-1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public static class ExtensionForCollections {

    public static object RandomValue(this Array pArray) {
        // An empty collection gives Range(0, 0), which returns 0, so the indexing throws; callers
        // must pass a non-empty collection.
        return ExtensionForCollections.RandomValue(pArray, 0, pArray.Length);
    }

    public static object RandomValue(this Array pArray, int pMin, int pMax) {
        return pArray.GetValue(UnityEngine.Random.Range(pMin, pMax));
    }

    public static T RandomValue<T>(this IList<T> pList) {
        return ExtensionForCollections.RandomValue(pList, 0, pList.Count);
    }

    public static T RandomValue<T>(this IList<T> pList, int pMin, int pMax) {
        return pList[UnityEngine.Random.Range(pMin, pMax)];
    }

    public static T RandomValue<T>(this T[] pArray) {
        return ExtensionForCollections.RandomValue(pArray, 0, pArray.Length);
    }

    public static T RandomValue<T>(this T[] pArray, int pMin, int pMax) {
        return pArray[UnityEngine.Random.Range(pMin, pMax)];
    }

    public static TKey RandomKey<TKey, TValue>(this IDictionary<TKey, TValue> pDictionary) {
        // Copies the keys into a new list on every call, so each pick costs time in proportion to
        // the dictionary's size.
        return ExtensionForCollections.RandomValue(pDictionary.Keys.ToList());
    }

    public static TValue RandomValue<TKey, TValue>(this IDictionary<TKey, TValue> pDictionary) {
        return ExtensionForCollections.RandomValue(pDictionary.Values.ToList());
    }
}
