// Stand-in for Unity's PlayerPrefs, WWWForm and Android bridge (AndroidJavaClass, AndroidJavaObject)
// with a stand-in activity in place of the game's Android one.
// PlayerPrefs: ints and strings in PlayerPrefs.json under Application.persistentDataPath, read again
// when that path changes, written by Save; leaves out floats, DeleteKey and the save at quit.
// WWWForm: text fields only (WWW posts them url-encoded); leaves out binary data and headers.
// Android: AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
// is the stand-in activity. It logs each call ("android: name(args)", so Host.Logs holds the record) and
// has setBugglyData, initSDk, SetKunlunServerId, Quit, Login and Relogin (void), GetBattery (int, from
// the environment variable ANDROID_BATTERY, default 100), GetNetType (string, ANDROID_NET_TYPE, default
// "wifi") and getBytes(path) (the file's bytes). Login and Relogin answer as the platform does: SendMessage
// "LoginSuccess" with ANDROID_LOGIN (default "10001,token,sign") to the SDK's GameObject, "App"; the answer
// comes at once, not in a later frame. A method it lacks, or one asked for with another return type,
// throws AndroidJavaException (NoSuchMethodError) as JNI does. Leaves out static calls, fields other than
// currentActivity, argument signatures and every other Java class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, object> _values;

        static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != _path)
                {
                    _path = path;
                    _values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (var p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                        {
                            _values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                        }
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values);
            File.WriteAllText(_path, json);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => Invoke(methodName, typeof(void), args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)Invoke(methodName, typeof(ReturnType), args);

        internal virtual object Invoke(string methodName, Type returnType, object[] args)
        {
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no non-static method with name='" + methodName + "' returning " + returnType.Name);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new StandInActivity();
        readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)currentActivity;
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class " + _className);
        }

        sealed class StandInActivity : AndroidJavaObject
        {
            internal override object Invoke(string methodName, Type returnType, object[] args)
            {
                Debug.Log("android: " + methodName + "(" + string.Join(", ", args) + ")");
                switch (returnType.Name + " " + methodName)
                {
                    case "Void setBugglyData":
                    case "Void initSDk":
                    case "Void SetKunlunServerId":
                    case "Void Quit":
                        return null;
                    case "Void Login":
                    case "Void Relogin":
                        GameObject.Find("App").SendMessage("LoginSuccess", Setting("ANDROID_LOGIN", "10001,token,sign"));
                        return null;
                    case "Int32 GetBattery":
                        return int.Parse(Setting("ANDROID_BATTERY", "100"));
                    case "String GetNetType":
                        return Setting("ANDROID_NET_TYPE", "wifi");
                    case "Byte[] getBytes":
                        return File.ReadAllBytes((string)args[0]);
                }
                return base.Invoke(methodName, returnType, args);
            }

            static string Setting(string name, string defaultValue) => Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }
    }
}
