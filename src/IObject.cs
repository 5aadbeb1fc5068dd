/// <summary>
/// A config record: ConfigHelper keys each table's rows by UniqueID.
/// </summary>
public interface IObject
{
    int UniqueID { get; }
}
