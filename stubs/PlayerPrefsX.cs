// Stand-in for PlayerPrefsX, the community script that Unity games copy in to keep bools, vectors
// and arrays in PlayerPrefs. Written from its callers: values are kept as invariant text, and a
// key never set reads as false, Vector3.zero or an empty array.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class PlayerPrefsX {
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static bool GetBool(string name) => PlayerPrefs.GetInt(name) == 1;
    public static void SetVector3(string key, Vector3 vector) => SetVector3Array(key, new[] { vector });
    public static Vector3 GetVector3(string key) => GetVector3Array(key).FirstOrDefault();
    public static void SetIntArray(string key, int[] intArray) => PlayerPrefs.SetString(key, string.Join(",", intArray));
    public static int[] GetIntArray(string key) => Split(key).Select(int.Parse).ToArray();
    public static void SetVector3Array(string key, Vector3[] vector3Array) =>
        PlayerPrefs.SetString(key, string.Join(",", vector3Array.Select(v => string.Create(CultureInfo.InvariantCulture, $"{v.x:R},{v.y:R},{v.z:R}"))));
    public static Vector3[] GetVector3Array(string key) {
        float[] f = Split(key).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return Enumerable.Range(0, f.Length / 3).Select(i => new Vector3(f[3 * i], f[3 * i + 1], f[3 * i + 2])).ToArray();
    }
    static string[] Split(string key) {
        string s = PlayerPrefs.GetString(key);
        return s.Length == 0 ? new string[0] : s.Split(',');
    }
}
