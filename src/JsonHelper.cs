using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// JsonUtility reads only objects, so lists travel wrapped as {"items":[...]}.
/// </summary>
public static class JsonHelper
{
    [Serializable]
    private class Wrapper<T>
    {
        public List<T> items;
    }

    /// <summary> Reads a plain JSON array, as the score files were first written </summary>
    public static List<T> FromJson<T>(string json)
    {
        return FromJsonWrapped<T>("{\"items\":" + json + "}");
    }

    /// <summary> Reads the {"items":[...]} form </summary>
    public static List<T> FromJsonWrapped<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.items ?? new List<T>();
    }

    public static string ToJson<T>(List<T> list)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.items = list;
        return JsonUtility.ToJson(wrapper);
    }
}
