/*
 * Creates one decompression task per loaded bundle, keeps it listed until it reports back, then
 * passes the asset to Loader's cache.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DecompressionManager
{
    List<DecompressionTask> _taskList = new List<DecompressionTask>();

    public DecompressionManager()
    { }

    internal void DeCompress(LoaderObject resObj)
    {
        DecompressionTask task = new DecompressionTask(resObj, Loader.Root, this);
        _taskList.Add(task);
        task.StartDecompress();
    }

    internal void OnDecompressed(DecompressionTask task, UnityEngine.Object asset)
    {
        Loader.OnDecompressionComplete(task.Obj.ID, asset);

        //if this is cache mode, release the asset directly
        if (Loader.UnloadAssetImmediately)
        {
            // Unload(false) drops the bundle but keeps objects already loaded from it, so the
            // asset handed to Loader above stays valid.
            task.Obj.Asset.Unload(false);
            task.Obj.Asset = null;
        }

        _taskList.Remove(task);
    }
}
