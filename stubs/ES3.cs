// Stand-in for Easy Save 3 (ES3): not the asset, only KeyExists, Load and Save, keeping every key in one
// JSON save file. Strings are kept as they are; a RectTransform as its position, localScale, anchorMin and anchorMax.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class ES3
{
    /// <summary>The save file's path (a setting; tests point it at their own file).</summary>
    public static string filePath = "SaveFile.es3";

    static Dictionary<string, string> Read() => File.Exists(filePath)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
        : new Dictionary<string, string>();

    public static bool KeyExists(string key) => Read().ContainsKey(key);

    public static void Save<T>(string key, T value)
    {
        var keys = Read();
        keys[key] = value is RectTransform r
            ? string.Join(" ", new[] { r.position.x, r.position.y, r.position.z, r.localScale.x, r.localScale.y, r.localScale.z,
                r.anchorMin.x, r.anchorMin.y, r.anchorMax.x, r.anchorMax.y }.Select(f => f.ToString("R", CultureInfo.InvariantCulture)))
            : value.ToString();
        File.WriteAllText(filePath, JsonSerializer.Serialize(keys));
    }

    public static T Load<T>(string key)
    {
        string saved = Read()[key];
        if (typeof(T) != typeof(RectTransform))
            return (T)(object)saved;
        float[] f = saved.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return (T)(object)new RectTransform
        {
            position = new Vector3(f[0], f[1], f[2]),
            localScale = new Vector3(f[3], f[4], f[5]),
            anchorMin = new Vector2(f[6], f[7]),
            anchorMax = new Vector2(f[8], f[9]),
        };
    }
}
