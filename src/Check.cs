/*
 * Thin assertion helpers over UnityEngine.Assertions that validate inspector-set references and
 * values; the Assert calls only run where Unity assertions are enabled.
 */
using UnityEngine;
using UnityEngine.Assertions;

public static class Check {
    public static void Null(UnityEngine.Object obj) {
        Assert.IsNotNull(obj);
    }

    public static void Array(UnityEngine.Object[] objs) {
        // An empty array fails.
        Array(objs, 1, true);
    }

    /// <summary>
    /// With minimum false the length must equal expectedCount exactly; with minimum true it must be
    /// at least expectedCount.
    /// </summary>
    public static void Array(UnityEngine.Object[] objs, int expectedCount, bool minimum = false) {
        Assert.IsNotNull(objs);
        if(!minimum) {
            Assert.AreEqual(expectedCount, objs.Length);
        } else {
            Assert.IsTrue(objs.Length >= expectedCount);
        }
    }

    public static void LayerMask(UnityEngine.LayerMask layerMask) {
        // Requires at least one layer to be set in the mask.
        Assert.AreNotEqual(0, layerMask.value);
    }

    public static void Zero(int num) {
        // Asserts that num is not zero.
        Assert.AreNotEqual(0, num);
    }

    public static void String(string s) {
        Assert.AreNotEqual("", s);
    }
}
