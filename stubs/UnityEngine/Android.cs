// Stand-in for Unity's Android bridge UnityEngine.AndroidJavaObject, AndroidJavaClass and
// AndroidJavaRunnable (the engine is not available here). There is no device: calls do nothing and
// runnables are not run, so billing through it never reports a payment. GetStatic<T> gives a blank
// AndroidJavaObject when T is one (so chains like
// GetStatic<AndroidJavaObject>("currentActivity").Call(...) work), else default(T).
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        private static T Blank<T>(string name)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) => Blank<T>(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
