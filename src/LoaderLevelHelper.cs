/*
 * Loads Unity scenes, either built in by name or build index or from an AssetBundle downloaded
 * with WWW, and reports progress for a loading screen. The async entry points start coroutines
 * through AppThread; each coroutine records its target in static fields, starts a scene operation
 * into _asyncLevel and sets allowSceneActivation to false, so the scene waits until
 * ActiveLevel(true) is called. isDone and progress read the same shared _asyncLevel and _www, so
 * only one level load is tracked at a time and a new load replaces the previous handles. The
 * synchronous Load and LoadAdditive overloads call Application directly and touch none of this
 * state.
 */
using System.IO;
using System.Collections;
using UnityEngine;

/// <summary>
/// 进度条
/// </summary>
public static class LoaderLevelHelper
{
	/// <summary>
	/// Which handle decides completion depends on LevelHelper.LevelPathType; any other value
	/// returns false.
	/// </summary>
	public static bool isDone
	{
		get
		{
			switch(LevelHelper.LevelPathType)
			{
				case LoadType.BuiltIn:
					if (LoaderLevelHelper._asyncLevel == null)
					{
						return false;
					}
					// While allowSceneActivation is false Unity holds progress at 0.9 and isDone
					// stays false, so reaching 0.9 counts as ready.
					if (LoaderLevelHelper._asyncLevel.isDone || LoaderLevelHelper._asyncLevel.progress >= 0.9f)
					{
						return true;
					}
					return false;
				case LoadType.AssetBundle:
					if (LoaderLevelHelper._www == null)
					{
						return false;
					}
					// For bundles the download must be finished and the scene operation started
					// and held at 0.9; between the end of the download and the coroutine setting
					// _asyncLevel this still returns false.
					if (LoaderLevelHelper._www.isDone && LoaderLevelHelper._asyncLevel != null && LoaderLevelHelper._asyncLevel.progress >= 0.9f)
					{
						return true;
					}
					return false;
			}
			return false;
		}
	}
	
	/// <summary>
	/// The scene operation wins over the download once it exists, so during a bundle load the value
	/// can fall from 1 (download finished) back toward 0 when the scene operation starts, then rise
	/// to 0.9.
	/// </summary>
	public static float progress
	{
		get
		{
			if (LoaderLevelHelper._asyncLevel != null)
			{
				return LoaderLevelHelper._asyncLevel.progress;
			}
			if(LoaderLevelHelper._www != null)
			{
				return LoaderLevelHelper._www.progress;
			}
			return 0f;
		}
	}
	/// <summary>
	/// Passing true lets the held scene finish and switch in; the handle is cleared either way, so
	/// progress and isDone stop seeing it and a second call does nothing.
	/// </summary>
	public static void ActiveLevel(bool active)
	{
		if (LoaderLevelHelper._asyncLevel != null)
		{
			LoaderLevelHelper._asyncLevel.allowSceneActivation = active;
			LoaderLevelHelper._asyncLevel = null;
		}
	}
	
	//！！不推荐使用！！
	public static void Load(string name)
	{
		Application.LoadLevel(name);
	}

	public static void LoadAdditive(string name)
	{
		Application.LoadLevelAdditive(name);
	}
	
	public static void Load(int index)
	{
		Application.LoadLevel(index);
	}

	public static void LoadAdditive(int index)
	{
		Application.LoadLevelAdditive(index);
	}
	
	
	//推荐
	public static void LoadAsync(string name)
	{
		// The first argument 0 selects a single-scene load and 1 an additive one in FormAsync.
		AppThread.AppStartCoroutine(LoaderLevelHelper.FormAsync(0, name));
	}

	public static void LoadAdditiveAsync(string name)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FormAsync(1, name));
	}
	
	public static void LoadAsync(int index)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FormAsync(0, index));
	}

	public static void LoadAdditiveAsync(int index)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FormAsync(1, index));
	}
	
	
	
	public static void LoadFromAsset(string assetPath)
	{
		LoaderLevelHelper.LoadFromAsset(assetPath, string.Empty);
	}

	public static void LoadFromAsset(string assetPath, string name)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FromAsset(assetPath, name));
	}
	
	public static void LoadFromAssetAdditive(string assetPath)
	{
		LoaderLevelHelper.LoadFromAssetAdditive(assetPath, string.Empty);
	}

	public static void LoadFromAssetAdditive(string assetPath, string name)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FromAssetAdditive(assetPath, name));
	}
	
	//推荐
	public static void LoadFromAssetAsync(string assetPath)
	{
		LoaderLevelHelper.LoadFromAssetAsync(assetPath, string.Empty);
	}

	/// <summary>
	/// Runs the same coroutine as LoadFromAsset(assetPath, name), after printing the path.
	/// </summary>
	public static void LoadFromAssetAsync(string assetPath, string name)
	{
		MonoBehaviour.print(assetPath);
		AppThread.AppStartCoroutine(LoaderLevelHelper.FromAsset(assetPath, name));
	}
	
	public static void LoadFromAssetAdditiveAsync(string assetPath)
	{
		LoaderLevelHelper.LoadFromAssetAdditiveAsync(assetPath, string.Empty);
	}

	public static void LoadFromAssetAdditiveAsync(string assetPath, string name)
	{
		AppThread.AppStartCoroutine(LoaderLevelHelper.FromAssetAdditive(assetPath, name));
	}
	
	/// <summary>
	/// Records the index and clears the name, waits one frame, then starts the load; t must be 0
	/// (single) or 1 (additive).
	/// </summary>
	private static IEnumerator FormAsync(int t, int index)
	{
		LoaderLevelHelper._levelName = string.Empty;
		LoaderLevelHelper._levelIndex = index;
		yield return 0;
		switch (t)
		{
			case 0:
				LoaderLevelHelper._asyncLevel = Application.LoadLevelAsync(index);
				break;
			case 1:
				LoaderLevelHelper._asyncLevel = Application.LoadLevelAdditiveAsync(index);
				break;
		}
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
		yield break;
	}
	
	private static IEnumerator FormAsync(int t, string name)
	{
		LoaderLevelHelper._levelName = name;
		LoaderLevelHelper._levelIndex = -1;
		yield return 0;
		switch (t)
		{
			case 0:
				LoaderLevelHelper._asyncLevel = Application.LoadLevelAsync(name);
				break;
			case 1:
				LoaderLevelHelper._asyncLevel = Application.LoadLevelAdditiveAsync(name);
				break;
		}
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
	}
	
	/// <summary>
	/// Downloads the bundle and waits for it; on error it dispatches RESOURCE_ERRORMESSAGE through
	/// AppPool and stops before any scene operation, so isDone stays false.
	/// </summary>
	private static IEnumerator FromAsset(string assetPath, string name)
	{
		MonoBehaviour.print("assetPath:" + assetPath + "  name" + name);
		// An empty name falls back to the file name without extension, e.g. a path ending in
		// levels/forest.unity3d loads scene forest.
		name = (string.IsNullOrEmpty(name) ? Path.GetFileNameWithoutExtension(assetPath) : name);
		
	   MonoBehaviour.print("assetPath:" + assetPath + "  name2" + name);
		LoaderLevelHelper._assetPath = assetPath;
		LoaderLevelHelper._levelName = name;
		LoaderLevelHelper._levelIndex = -1;
		LoaderLevelHelper._www = LoaderLevelHelper.CreateWWW(assetPath);
		yield return LoaderLevelHelper._www;
		if(!string.IsNullOrEmpty(LoaderLevelHelper._www.error))
		{
		   MonoBehaviour.print("load error:" + LoaderLevelHelper._www.error);	
		   AppPool.Dispatch("RESOURCE_ERRORMESSAGE", LoaderLevelHelper._www.error);
		   yield break;
		}
		// Reading assetBundle loads the bundle so LoadLevelAsync below can find the scene by name.
		AssetBundle ab = LoaderLevelHelper._www.assetBundle;
		LoaderLevelHelper._asyncLevel = Application.LoadLevelAsync(name);
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
		yield break;
	}
	
	private static IEnumerator FromAsset(string assetPath, int index)
	{
		LoaderLevelHelper._assetPath = assetPath;
		LoaderLevelHelper._levelName = string.Empty;
		LoaderLevelHelper._levelIndex = index;
		LoaderLevelHelper._www = LoaderLevelHelper.CreateWWW(assetPath);
		yield return LoaderLevelHelper._www;
		if (!string.IsNullOrEmpty(LoaderLevelHelper._www.error))
		{
			AppPool.Dispatch("RESOURCE_ERRORMESSAGE", LoaderLevelHelper._www.error);
			yield break;
		}
		LoaderLevelHelper._asyncLevel = Application.LoadLevelAsync(index);
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
		yield break;
	}
	
	private static IEnumerator FromAssetAdditive(string assetPath, string name)
	{
		name = (string.IsNullOrEmpty(name) ? Path.GetFileNameWithoutExtension(assetPath) : name);
		LoaderLevelHelper._assetPath = assetPath;
		LoaderLevelHelper._levelName = name;
		LoaderLevelHelper._levelIndex = -1;
		LoaderLevelHelper._www = LoaderLevelHelper.CreateWWW(assetPath);
		yield return LoaderLevelHelper._www;
		if (!string.IsNullOrEmpty(LoaderLevelHelper._www.error))
		{
			AppPool.Dispatch("RESOURCE_ERRORMESSAGE", LoaderLevelHelper._www.error);
			yield break;
		}
		LoaderLevelHelper._asyncLevel = Application.LoadLevelAdditiveAsync(name);
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
		yield break;
	}
	
	private static IEnumerator FromAssetAdditive(string assetPath, int index)
	{
		LoaderLevelHelper._assetPath = assetPath;
		LoaderLevelHelper._levelName = string.Empty;
		LoaderLevelHelper._levelIndex = index;
		LoaderLevelHelper._www = LoaderLevelHelper.CreateWWW(assetPath);
		yield return LoaderLevelHelper._www;
		if (!string.IsNullOrEmpty(LoaderLevelHelper._www.error))
		{
			AppPool.Dispatch("RESOURCE_ERRORMESSAGE", LoaderLevelHelper._www.error);
			yield break;
		}
		LoaderLevelHelper._asyncLevel = Application.LoadLevelAdditiveAsync(index);
		LoaderLevelHelper._asyncLevel.allowSceneActivation = false;
		yield break;
	}
	
	
	/// <summary>
	/// Before replacing the shared download it unloads that bundle with Unload(true), which also
	/// destroys objects loaded from it, and disposes the WWW, so only one level bundle stays
	/// loaded.
	/// </summary>
	private static WWW CreateWWW(string path)
	{
		if (LoaderLevelHelper._www != null)
		{
			if (LoaderLevelHelper._www.assetBundle != null)
			{
				LoaderLevelHelper._www.assetBundle.Unload(true);
			}
			LoaderLevelHelper._www.Dispose();
		}
		LoaderLevelHelper._www = new WWW(path);
		return LoaderLevelHelper._www;
	}
	
	/// <summary>
	/// Shared state of the single tracked load; the coroutines write _levelIndex as -1 when the
	/// target is given by name.
	/// </summary>
	private static AsyncOperation _asyncLevel = null;
	private static WWW _www = null;  
	private static string _assetPath = string.Empty;
	private static string _levelName = string.Empty;
	private static int _levelIndex = -1;
}
