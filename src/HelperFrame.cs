/*
 * Shows one tutorial step over another frame. ShowHelper loads the step's config only when
 * SystemDataPool reports that step as current, then activates the frame. Refresh resets the view
 * and defers show by 0.01 s; show fills the text and can raise a named child of the target frame
 * above the mask with a new UIPanel and point the arrow at it. DeActive removes that panel, clears
 * the global click hook, marks the step finished and either chains to NextId or closes.
 */
using System;

public class HelperFrame : BaseFrame 
{

    public HelperFrame() : base(FrameID.Helper,"System/HelperUI") { }

    HelperUI ui
    {
        get
        {
            return FrameObj ? FrameObj.GetComponent<HelperUI>() : null;
        }
    }

    HelperConfig config;

    UIPanel panel;

    public override void Refresh()
    {
        ui.goArrows.SetActive(false);
        ui.labContent.text = string.Empty;

        // With a raised child, mask clicks do nothing and only a click elsewhere ends the step
        // through UICamera.onClick; without one, any click ends it.
        UIEventListener.Get(ui.spMask.gameObject).onClick = go =>{ if(panel == null) DeActive(); };
        UICamera.onClick = delegate(UnityEngine.GameObject go) {
            if(go != ui.spMask.gameObject)
                DeActive();
        };
        

        ui.spMask.alpha = 0.01f;
        
        vp_Timer.In(0.01f,show);
    }

    void show()
    {
        if(ui)
        {
            if(config != null)
            {
                ui.labContent.text = config.Content;

                if(config.Highlight != string.Empty)
                {
                    var fid= (FrameID)Enum.Parse(typeof(FrameID),config.FrameId);

                    var frame = UIFrameUtil.GetFrame<BaseFrame>(fid);
                    if(frame != null && frame.FrameObj)
                    {
                        var highlight = findChild(frame.FrameObj.transform,config.Highlight);

                        if(highlight != null)
                        {

                            // Depth 100 draws the child above this frame's mask; the off/on toggle
                            // re-enables it with the panel attached.
                            panel =highlight.gameObject.AddComponent<UIPanel>();
                            panel.depth = 100;
                            panel.gameObject.SetActive(false);
                            panel.gameObject.SetActive(true);
                            ui.goArrows.SetActive(true);
                            ui.goArrows.transform.position = panel.transform.position;
                            // The arrow sits at the child's world position, shifted locally by
                            // Offset[0], Offset[1] and turned Rotate degrees about Z.
                            ui.goArrows.transform.localPosition += new UnityEngine.Vector3(config.Offset[0],config.Offset[1]);
                            ui.goArrows.transform.rotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0,0,config.Rotate));

                        }
                    }
                }
                else
                {
                    ui.goArrows.SetActive(false);
                }

                if(config.IsBlack)
                    ui.spMask.alpha = 0.5f;
            }
            else
            {
                DeActive();
            }
        }
    }

    UnityEngine.Transform findChild(UnityEngine.Transform t, string name)
    {
        // A direct child with the name is found before any deeper one; a transform with no
        // children returns null.
        for(int i = 0;i < t.childCount;i++)
        {
            var child = t.FindChild(name);
            if(child != null)
                return child;

            var found = findChild(t.GetChild(i), name);
            if(found != null)
                return found;
        }
        return null;
    }

    public override void DeActive()
    {
        if(panel != null)
            UnityEngine.Object.DestroyImmediate(panel);
        
        panel = null;
        UICamera.onClick = null;
        SystemDataPool.FinishCurrStep(config.Id);
        if(config.IsAutoNext)
        {
            ShowHelper(config.NextId);
        }
        else
        {
            base.DeActive();
        }
    }

    public void ShowHelper(int id)
    {

        if(SystemDataPool.HelpStepIsCurr(id))
        {
            config = ConfigDataPool.Select<HelperConfig>(id);
            
            if(config != null)
            {
                Active();
            }
        }
    }
}
