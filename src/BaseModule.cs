/*
 * Base of the modules that ModuleManager keeps by name. ModuleManager calls Release when a module
 * is unregistered; a module overrides it to free what it holds.
 */

public class BaseModule
{
    public virtual void Release()
    {
    }
}
