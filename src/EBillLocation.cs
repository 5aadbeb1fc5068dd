/// <summary>
/// BottonBillData.type.
/// </summary>
public enum EBillLocation
{
    LobbyBotton = 1,
    LobbyTop = 2,
    ShopHome = 3
}
