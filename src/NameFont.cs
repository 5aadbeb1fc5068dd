/// <summary>
/// One row of name parts; ConfigDataPool.RandomNameFont joins P, C, D and N of random rows.
/// </summary>
public class NameFont : IObject
{
    public int Id;
    public string P;
    public string C;
    public string D;
    public string N;

    public int UniqueID
    {
        get { return Id; }
    }
}
