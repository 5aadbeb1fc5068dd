/*
 * Keeps one controller per type name, registered either as a given instance or created with its
 * parameterless constructor, and fetched later by type.
 */
using System;
using System.Collections.Generic;

//主控制
public class Game : BaseObject
{
  Dictionary<string,AbsController> _controllers = new Dictionary<string, AbsController>();

  public Game(string appName)
  {
    Settings.AppName = appName;
  }

  public void RegisterController(AbsController controller)
  {
    // The key is the runtime type's short name, so same-named types from different namespaces
    // collide and the second throws.
    string name = controller.GetType().Name;
    if(_controllers.ContainsKey(name))
      throw new Exception(string.Format("[{0}]:this controller has exist",name));

    _controllers.Add(name,controller);
  }

  public void RegisterController<T>() where T:AbsController
  {
    string name = typeof(T).Name;
    if(_controllers.ContainsKey(name))
      throw new Exception(string.Format("[{0}]:this controller has exist",name));

    _controllers.Add(name,Activator.CreateInstance<T>());
  }

  public T GetController<T>() where T:AbsController
  {
    string name = typeof(T).Name;
    if(_controllers.ContainsKey(name))
      return (T)_controllers[name];
    
    // Returns null when none is registered; an instance registered as a subclass is not found
    // under its base type.
    return null;
  }
}
