/// <summary>
/// 资源任务基类
/// </summary>
public class ResourceTask
{
    protected LoaderObject _obj;
    protected LoaderRoot _root;

    /// <summary>
    /// Stores the loader object and its root for subclasses; only the loader object is exposed
    /// through Obj.
    /// </summary>
    public ResourceTask(LoaderObject obj, LoaderRoot root)
    {
        _obj = obj;
        _root = root;
    }

    public LoaderObject Obj
    {
        get { return _obj; }
    }
}
