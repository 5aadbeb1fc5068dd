/// <summary>
/// 控制器基类, 由AppPool.RegisterController创建
/// </summary>
public abstract class AbsController
{
    public AbsController()
    {
    }
}
