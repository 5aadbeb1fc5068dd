/// <summary>
/// 非组件对象基类
/// </summary>
public class BaseObject
{
}
