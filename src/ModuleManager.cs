/*
 * Keeps one module per string key, by default the full name returned by the module's runtime
 * Type.ToString(). Init must run before any other call. A key that is already taken is ignored on
 * Register. Get<T> looks up typeof(T)'s name, so a module registered from a subclass instance is
 * found only under the subclass type. UnRegister calls Release before dropping the entry.
 */
using UnityEngine; 
using System.Collections.Generic; 

public class ModuleManager : Singleton<ModuleManager> { 
	private Dictionary<string, BaseModule> dicModules;

    public override void Init()
    {
        dicModules = new Dictionary<string, BaseModule>();
    }

	public BaseModule Get(string key) {
        if (dicModules.ContainsKey(key))
		{
			return dicModules[key];
		}

		return null;
	}

	public T Get<T>() where T : BaseModule {
		System.Type type = typeof(T);
		// The key is the exact runtime type name, so asking for a base class misses a derived
		// module.
		if(dicModules.ContainsKey(type.ToString()))
		{
			return dicModules[type.ToString()] as T;
		}
		return null;
	}

	public void Register(BaseModule module) {
		System.Type type = module.GetType();
		Register(type.ToString(),module);
	}

	public void Register(string key, BaseModule module) {
		if (!dicModules.ContainsKey(key)) {
            dicModules.Add(key, module);
		}
	}

	public void UnRegister(BaseModule module) {
		System.Type type = module.GetType();
		UnRegister(type.ToString());
	}

	public void UnRegister(string key)
	{
        if (dicModules.ContainsKey(key))
        {
            BaseModule temp = dicModules[key];
            // Release runs before removal, so a module's teardown can still see itself registered.
            temp.Release();
            dicModules.Remove(key);
            temp = null;
        }
	}

	public void UnRegisterAll() {
        // The keys are copied first because UnRegister removes entries, and changing a dictionary
        // while enumerating its Keys throws.
        List<string> keys = new List<string>(dicModules.Keys);
		for(int i = 0; i < keys.Count; i ++)
		{
			UnRegister(keys[i]);
		}
		dicModules.Clear();
	}
}
