/// <summary>
/// 由TimerWidget驱动更新的对象
/// </summary>
public interface IUpdate
{
    int WidgetID();
    void GUpdate();
    void GFixedUpdate();
}
