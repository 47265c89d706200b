/*
 * Two lazy singleton bases. DDOLSingleton adds the component to a shared persistent GameObject
 * named DDOLGameObject, which it finds by name or creates. Singleton builds a plain class with new
 * T(), and its constructor runs Init.
 */
using UnityEngine;

//单体挂脚本
public abstract class DDOLSingleton<T> : MonoBehaviour where T : DDOLSingleton<T>
{
    protected static T instance = default(T);
    public static T mInstance
    {
        get
        {
            if (null == DDOLSingleton<T>.instance)
            {
                // All DDOLSingleton types share this one host, so their components sit side by
                // side on the same GameObject.
                GameObject go = GameObject.Find("DDOLGameObject");
                if (null == go)
                {
                    go = new GameObject("DDOLGameObject");
                    DontDestroyOnLoad(go);
                }
                // The component is added without checking for an existing one, so it relies on
                // instance having stayed non-null.
                DDOLSingleton<T>.instance = go.AddComponent<T>();
            }

            return DDOLSingleton<T>.instance;
        }
    }

    protected DDOLSingleton()
    {
    }

    // 记得重新赋值为空，否则二次打开游戏时会取不到值
    private void OnApplicationQuit()
    {
        DDOLSingleton<T>.instance = null;
    }
}

//单体数据
public abstract class Singleton<T> where T : class, new()
{
    protected static T instance = default(T);
    public static T mInstance
    {
        get
        {
            if (Singleton<T>.instance == null)
            {
                Singleton<T>.instance = new T();
            }
            return Singleton<T>.instance;
        }
    }

    protected Singleton()
    {
        // During the first construction instance is still null, because it is assigned only after
        // new T() returns; the log fires only when another T is constructed directly.
        if (Singleton<T>.instance != null)
        {
            DebugUtil.Debug("This " + typeof(T).ToString() + " Singleton Instance is not null !!!", true);
        }

        // Init runs from the base constructor before any derived constructor body, so it sees
        // field initializers but not values assigned in derived constructors.
        Init();
    }
    public virtual void Init()
    {

    }
}
