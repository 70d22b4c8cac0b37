// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject). There is
// no Android device here: a call to a Java method is logged.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string m_Name;

        public AndroidJavaObject(string name)
        {
            m_Name = name;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("android: " + m_Name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_Name + "." + fieldName);
        }
    }
}
