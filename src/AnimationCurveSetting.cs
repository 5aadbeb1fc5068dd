/*
 * Holds four easing curves named after the roll stages, each defaulting to a straight line from
 * value 0 at time 0 to value 1 at time 1, and kept out of the Inspector.
 */
using UnityEngine;

public class AnimationCurveSetting : MonoBehaviour {

    [HideInInspector]
    public AnimationCurve StartAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    [HideInInspector]
    public AnimationCurve ResponseAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    [HideInInspector]
    public AnimationCurve ExpectAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    [HideInInspector]
    public AnimationCurve EndAnimationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

}
