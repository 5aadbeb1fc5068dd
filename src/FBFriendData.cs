using UnityEngine;

/// <summary>
/// A Facebook friend as FacebookHelper.GetGameFriendList reads it; faceTexture caches the picture.
/// </summary>
public class FBFriendData
{
    public string id;
    public string name;
    public string faceUrl;
    public bool isAppFriend;
    public Texture2D faceTexture;
}
