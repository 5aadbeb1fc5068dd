/*
 * Starts one LoaderTask per request and keeps it listed until OnLoaded, which has Loader dispatch
 * the result first.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoaderManager
{
    List<LoaderTask> _loadTaskList = new List<LoaderTask>();

    public LoaderManager()
    { }

    public void LoadResource(LoaderObject obj, string path)
    {
        LoaderTask task = new LoaderTask(obj, Loader.Root, path, this);
        _loadTaskList.Add(task);
        task.StartLoad(obj.IsBuildIn);
    }

    public void OnLoaded(LoaderTask task, bool isScuess)
    {
        Loader.OnLoadedComplete(task, isScuess);
        // Disposed only after Loader has read the task's WWW and asset.
        task.Dispose();
        _loadTaskList.Remove(task);
    }
}
