/// <summary>
/// 登录平台, ToString()作为platform发给平台服务器
/// </summary>
public enum ELoginPlatform
{
    cy,
    FaceBook
}
