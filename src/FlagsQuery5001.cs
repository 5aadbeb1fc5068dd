/// <summary>
/// 5001大厅查询的标记
/// </summary>
public enum FlagsQuery5001
{
}
