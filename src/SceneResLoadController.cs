/// <summary>
/// Controller type for scene and resource loading; constructor only calls base.
/// </summary>
public class SceneResLoadController : AbsController
{
    private SceneResLoadFrame sceneResLoadFrame;

    public SceneResLoadController()
        : base()
    {

    }
}
