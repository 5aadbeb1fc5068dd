/// <summary>
/// Achievement entry from list responses: id, status, award, diamond.
/// </summary>
public class Achievement
{
    public int id;
    public int status;
    public int award;
    public int diamond;
}
