// Stand-in for FXMaker's NcCurveAnimation: the bonus games only switch it on (enabled); there is no effect to animate.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
}
