/// <summary>
/// 本地保存的商城兑换人资料
/// </summary>
public class CacheShopData
{
    /// <summary>
    /// Empty defaults keep each field non-null when no saved copy exists.
    /// </summary>
    public string FirstName = string.Empty;
    public string LastName = string.Empty;
    public string Email = string.Empty;
}
