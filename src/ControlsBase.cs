/*
 * Keeps one shared object per type T: Instance creates it on first read under a lock, and Depose
 * clears it so the next read creates another.
 */
using UnityEngine;

/// <summary>单例模式基类</summary>
public class ControlsBase<T> where T : new()
{
    /// <summary>单例对象</summary>
    protected static T _instance = default(T);

    /// <summary>线程锁</summary>
    private static Object _objLock = new Object();

    /// <summary>构造方法</summary>
    protected ControlsBase()
    {

    }

    /// <summary>释放</summary>
    public static void Depose()
    {
        _instance = default(T);
    }

    /// <summary>单例对象</summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_objLock)
                {
                    // Checked again under the lock so two threads that both saw null create just
                    // one object.
                    if (_instance == null)
                    {
                        _instance = System.Activator.CreateInstance<T>();
                    }
                }
            }

            return _instance;
        }
    }
}
