/*
 * Generic per-type data singleton implementing IReloadable: mInstance creates one T with new T()
 * on first access and returns it afterwards. LoadData is an empty hook for subclasses.
 */
using System.Security.Cryptography;

//单体数据
public class BaseXml<T> : IReloadable where T : new()
{
    protected string path;
    static T instance = default(T);
    public BaseXml()
    {
    }
    public static T mInstance
    {
        get
        {
            if (BaseXml<T>.instance == null)
            {
                BaseXml<T>.instance = new T();
            }
            return BaseXml<T>.instance;
        }
    }

    public virtual void LoadData()
    {
    }
}
