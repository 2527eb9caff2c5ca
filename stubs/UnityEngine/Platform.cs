// SKELETON: declarations only, to be filled in.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue) => throw null;
        public static void SetInt(string key, int value) { }
        public static void SetString(string key, string value) { }
        public static void Save() { }
    }

    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }
        public void AddField(string fieldName, int i) { }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => throw null;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public FieldType GetStatic<FieldType>(string fieldName) => throw null;
    }

}
