/// <summary>
/// Spin result: heat, isWin code, symbols, unsigned prize and user data.
/// </summary>
public class MaryGameSpinResponse_7002
{
    public MaryGameHeatItemData heat;
    public int isWin;
    public int[] symbol;
    public ulong prize;
    public UserDataResponse_5003 user;
}
