/*
 * Shows one theme activity entry. Initialize attaches it under a parent with a reset transform,
 * hooks the challenge button to swap the activity frame for the challenge frame, and sets the
 * button title. Update then rewrites the open or closed time label every frame.
 */
using UnityEngine;
/// <summary>
/// 主题活动视图
/// </summary>
public class ThemeActivityItem : MonoBehaviour
{
    public UITexture imgTheme;//主题图

    public UILabel labOpenStateTime;//活动开启状态时间
    public UILabel labCloseStateTime;//活动关闭状态时间

    public UIButton btnChallenge;//立即挑战
    public UILabel btnChallengeTitle;

    ThemeActivityItemData _data;//当前数据
    float _timeCount;

    public void Initialize(GameObject paretn, ThemeActivityItemData data)
    {
        _data = data;
        // Position, rotation and scale are reset after reparenting so the item sits at the
        // parent's origin at unit scale.
        transform.parent = paretn.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        
        UIEventListener.Get(btnChallenge.gameObject).onClick = delegate(GameObject go)
        {
            AudioHelper.PlayButtonAudio(EAudioButton.ButtonClick);
            UIFrameUtil.DeActive(FrameID.ThemeActivity);
            UIFrameUtil.Active(FrameID.ThemeActivityChallenge);
        };

        BaseFrame.LabelValue(btnChallengeTitle, AppPool.Lang.Activity_Theme_ImmediatelyChallenge);
    }

    private void Update()
    {
        // _timeCount only ever grows, so this passes on every frame with a nonzero deltaTime.
        if ((_timeCount += Time.deltaTime) > 0f)
        {
            if (ThemeActivityDataPool.IsOpen(_data))
            {
                labOpenStateTime.gameObject.SetActive(true);
                labCloseStateTime.gameObject.SetActive(false);

                labOpenStateTime.text = ThemeActivityDataPool.GetActivityTimeState(_data, true);
            }
            else
            {
                labOpenStateTime.gameObject.SetActive(false);
                labCloseStateTime.gameObject.SetActive(true);

                labCloseStateTime.text = ThemeActivityDataPool.GetActivityTimeState(_data, true);
            }
        }
    }
}
