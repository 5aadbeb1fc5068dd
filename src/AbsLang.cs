/// <summary>
/// 语言类基类, 字段由语言文件按名称赋值
/// </summary>
public class AbsLang
{
}
