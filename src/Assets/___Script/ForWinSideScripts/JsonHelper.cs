/*
 * Wraps JSON in a data field, because Unity's JsonUtility cannot read or write a bare top-level
 * array. GetArray turns [1,2] into {"data":[1,2]} before parsing, and ToJson emits {"data":...}
 * around the value it is given.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class JsonHelper
{
    public static T[] GetArray<T>(string json)
    {
        var newJson = "{\"data\":" + json + "}";
        var wrapper = JsonUtility.FromJson<Wraper<T>>(newJson);
        return wrapper.data;
    }

    public static string ToJson<T>(T array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.data = array;

        return JsonUtility.ToJson(wrapper);
    }

    [Serializable]
    private class Wraper<T>
    {
        public T[] data;
    }
    [Serializable]
    private class Wrapper<T>
    {
        public T data;
    }

   
}
