/// <summary>
/// Held by MainUIWidget, which calls Update every frame; nothing else in src uses it.
/// </summary>
public class UIAtlasMgr
{
    public void Update()
    {
    }
}
