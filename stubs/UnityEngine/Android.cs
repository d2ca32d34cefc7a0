// Engine stand-in: the Android side of AndroidJavaClass/AndroidJavaObject. Each call made on
// currentActivity, or on an object it returns, is recorded, e.g. "Android: currentActivity.EnterScene2(102)".
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string path;

        internal AndroidJavaObject(string path) { this.path = path; }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(Record(methodName, args));
        }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

        public void Dispose() { }

        string Record(string methodName, object[] args)
        {
            string call = path + "." + methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")";
            Host.Lines.Add("Android: " + call);
            return call;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
