/// <summary>
/// 接收寻路请求结果的代理
/// </summary>
public interface IPathRequestAgent
{
}
