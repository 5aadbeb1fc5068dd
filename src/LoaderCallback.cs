/*
 * Declares the callback signatures that LoaderObject.InvokeCallback casts stored delegates to.
 * Text and bytes callbacks receive raw data, and the others receive the loaded Unity object cast
 * to their type.
 */
using UnityEngine;

// Loader的回调, resID为请求的资源ID
public delegate void TextCallback(string resID, string txt);
public delegate void BytesCallback(string resID, byte[] bytes);
public delegate void GameObjectCallback(string resID, GameObject go);
public delegate void AnimationCallback(string resID, Animation animation);
public delegate void AudioCallback(string resID, AudioClip clip);
public delegate void TextureCallback(string resID, Texture texture);
public delegate void AnimatorControllerCallBack(string resID, RuntimeAnimatorController controller);
/// <summary>
/// InvokeCallback never casts to this type. General and Mesh loads go through DynamicInvoke with
/// (id, Object), so any delegate of that shape works.
/// </summary>
public delegate void GeneralCallBack(string resID, Object asset);
