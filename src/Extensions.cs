using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Extensions {

    public static T RandomElement<T>(this T[] array) {
        return array[Random.Range(0, array.Length)];
    }

    public static void SetActive(this List<GameObject> objects, bool active) {
        foreach(var go in objects) {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// "20-80-200".Split&lt;int&gt;('-') gives [20, 80, 200]; a part that does not convert throws.
    /// </summary>
    public static List<T> Split<T>(this string text, char separator) {
        List<T> list = new List<T>();
        foreach(var part in text.Split(separator)) {
            list.Add((T)System.Convert.ChangeType(part, typeof(T), CultureInfo.InvariantCulture));
        }
        return list;
    }

    /// <summary>
    /// The reverse of Split: [20, 80, 200].ToString('-') gives "20-80-200".
    /// </summary>
    public static string ToString<T>(this List<T> list, char separator) {
        return string.Join(separator.ToString(), list);
    }

    /// <summary>
    /// A weighted pick: each value's chance is its probability over the sum of all.
    /// </summary>
    public static T RandomWithProbability<T>(this List<ObjectWithProbability<T>> objects) {
        float sum = 0f;
        foreach(var o in objects) {
            sum += o.Probability;
        }
        float pick = Random.value * sum;
        foreach(var o in objects) {
            if(pick < o.Probability) {
                return o.Value;
            }
            pick -= o.Probability;
        }
        return objects[objects.Count - 1].Value;
    }
}
