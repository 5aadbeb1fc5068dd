/*
 * On startup it keeps the screen awake, targets 45 frames per second, calls AppThread.AppInit and
 * then runs the initilize hook. It clears the temporary cache one frame later.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class StartUp : BaseWidget
{
    void Awake()
    {
        MonoBehaviour.print("App-Start");
        // The coroutine yields one frame before deleting anything, so the rest of Awake runs
        // first.
        StartCoroutine(clearCache());

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 45;

        AppThread.AppInit();

        // Subclass hook. It runs after AppThread.AppInit.
        initilize();
    }



    void OnApplicationQuit()
    {
        AppThread.Clear();
    }

    protected virtual void initilize()
    {
        
    }

    private IEnumerator clearCache()
    {
        yield return 0;

        string cachePath = Application.temporaryCachePath;
        try
        {
            DirectoryInfo dir = new DirectoryInfo(cachePath);

            if (dir.Exists)
            {
                //直接删除其中的所有文件 
                DirectoryInfo[] childs = dir.GetDirectories();
                // Deletes each subdirectory recursively, then the cache directory itself.
                foreach (DirectoryInfo child in childs)
                {
                    child.Delete(true);
                }
                dir.Delete(true);
            }
        }
        catch (System.Exception ex)
        {
            // Deletion failures are only logged, so startup continues.
            Debug.LogError("Exception = " + ex.Message.ToString());
        }
        
    }
}
