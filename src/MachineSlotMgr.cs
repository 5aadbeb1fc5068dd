/// <summary>
/// 老虎机Slot管理类
/// </summary>
public class MachineSlotMgr
{
}
