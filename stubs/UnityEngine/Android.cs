// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass (plain: no Android here, calls return defaults).
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject() { }
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
            return default(T);
        }
        /// <summary>
        /// Returns default(T) without calling anything, unlike Unity on Android, where Call invokes
        /// the named Java method and returns its result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void Call(string methodName, params object[] args) { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
