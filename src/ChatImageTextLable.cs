/*
 * Renders chat text with inline animated face images inside a UILabel. FormatTextInfo finds "[:n]"
 * codes whose "Face"+n sprite exists in faceAtlas and measures each character to insert line
 * breaks at LabelMaxWidth. It spawns a child sprite with ChatFameItemAnimation at each face's
 * position and records the line each face sits on. It then adds extra newlines around lines with
 * faces, by textAlign, so the taller images fit, moves the images to their final lines, and
 * replaces each code with a run of spaces about ShowWidth wide. SetValue defers the work by one
 * frame, clears the old images first, and then updates an optional scroll bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class ChatImageTextLable : MonoBehaviour {

    public enum TextAlign {
        None,
        Top,
        Center,
        Botton
    }

    public UIAtlas faceAtlas;
    public UIScrollView scrollView;

    public int ShowWidth = 60;
    public int ShowHeight = 60;
    public int ImageWidth = 60;
    public int ImageHeight = 60;

    public int LabelMaxWidth = 150;

    public TextAlign textAlign = TextAlign.Center;

    private UILabel thisLab;
    private float _oneTextHeigh = 0;
    private string _fillBlank;
    private int _fillBlankWidth;
    /// <summary>
    /// Maps each output line index to the face images on it; updateValue clears it before each
    /// format.
    /// </summary>
    private Dictionary<int, List<GameObject>> listImgLine = new Dictionary<int, List<GameObject>>();

    private string FillBlank {
        get {
            // Builds enough spaces to cover ShowWidth: with a 6.5 pixel space and ShowWidth 60,
            // that is 10 spaces and a recorded width of 60, since each space's width is cut to a
            // whole number. The result is cached.
            if (_fillBlank == null) {
                float widthOfBlank = GetTextWH(" ").x;
                int needBlankNum = (int)(Mathf.Ceil(ShowWidth / widthOfBlank));
                _fillBlankWidth = 0;
                for (int i = 0; i < needBlankNum; i++) {
                    _fillBlank += " ";
                    _fillBlankWidth += (int)widthOfBlank;
                }
            }
            return _fillBlank;
        }
    }

    private int FillBlankWidth {
        get {
            if (_fillBlankWidth == 0) {
                // Reading FillBlank fills _fillBlankWidth as a side effect.
                string a = FillBlank;
            }
            return _fillBlankWidth;
        }
    }

    private int NeedBR {
        get {
            // The number of text lines one image spans: ShowHeight 60 with a 24 pixel line gives
            // 2.5, rounded up to 3.
            return (int)Mathf.Ceil(ShowHeight / oneTextHeigh);
        }
    }

    private float oneTextHeigh {
        get {
            // Zero means not measured yet; the height of a single space is then cached.
            if (_oneTextHeigh == 0) {
                _oneTextHeigh = GetTextWH(" ").y;
            }
            return _oneTextHeigh;
        }
    }

    void Awake() {
        thisLab = gameObject.GetComponent<UILabel>();
        // The text set on the label in the editor is run through the same deferred formatting.
        SetValue(thisLab.text);
    }

    private Vector2 GetTextWH(string str) {
        // Loads this label's font settings into NGUIText first, so the measurement matches this
        // label.
        thisLab.UpdateNGUIText();
        return NGUIText.CalculatePrintedSize(str);
    }

    private string getFaceName(string repaceStr) {
        // Drops the leading "[:" and the closing bracket, so "[:12]" becomes "Face12".
        return "Face" + repaceStr.Substring(2, repaceStr.Length - 3);
    }

    #region 解析颜色&表情

    /// <summary>
    /// 格式解析
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string FormatTextInfo(string str) {
        if (string.IsNullOrEmpty(str)) {
            return string.Empty;
        }
        int lineNum = 0;
        // Matches codes with one or two digits, from "[:0]" to "[:99]".
        Regex r0 = new Regex("\\[:\\d{1,2}\\]");
        Hashtable ht = new Hashtable();
        ArrayList blankStart = null;
        ArrayList blankEnd = null;
        foreach (Match mc in r0.Matches(str)) {
            string faceName = getFaceName(mc.Value);
            // Only codes with an existing sprite are keyed by their start index; others stay as
            // plain text.
            if (faceAtlas.GetSprite(faceName) != null) {
                ht.Add(mc.Index, mc.Value);
            }
        }
        if (thisLab.supportEncoding) {
            blankStart = new ArrayList();//ArrayList可容纳任何数据集
            blankEnd = new ArrayList();
            // Matches lowercase color blocks like "[rrggbb]text[-]"; the lookahead stops a block
            // from containing another opening tag. The end index points at the "[-]".
            Regex r1 = new Regex("\\[[0-9a-f]{6}\\]((?!\\[[0-9a-f]{6}\\]).)+\\[-\\]");
            foreach (Match mc2 in r1.Matches(str)) {
                blankStart.Add(mc2.Index);
                blankEnd.Add(mc2.Index + mc2.Value.Length - 3);
            }
        }
        ArrayList insertBrList = new ArrayList();
        float x = 0f;
        bool isLastInsertBlank = false;
        for (int i = 0; i < str.Length; i++) {
            if (!ht.ContainsKey(i)) {
                if (str[i] == '\n') {
                    lineNum++;
                    x = 0f;
                }
                else {
                    if (thisLab.supportEncoding) {
                        if (blankStart.Contains(i)) {
                            // Skips the 8-character opening tag, or the 3-character "[-]",
                            // together with the loop increment, so tags add no width.
                            i += 7;
                            continue;
                        }
                        if (blankEnd.Contains(i)) {
                            i += 2;
                            continue;
                        }
                    }
                    x += GetTextWH(str[i].ToString()).x;
                    // For example, with LabelMaxWidth 150, x at 146 and an 8 pixel character, x
                    // becomes 154, so a break is recorded before it; i-- then measures it again at
                    // the start of the new line.
                    if (x > LabelMaxWidth) {
                        if (isLastInsertBlank) {
                            isLastInsertBlank = false;
                        }
                        insertBrList.Add(i);
                        lineNum++;
                        i--;
                        x = 0f;
                    }
                }
            }
            else {
                // A face that does not fit starts a new line, with x set to its own width;
                // otherwise its width is added to the current line.
                if (x + FillBlankWidth > LabelMaxWidth) {
                    x = FillBlankWidth;
                    insertBrList.Add(i);
                    lineNum++;
                }
                else {
                    //图片左耽误出空格
                    x += FillBlankWidth;
                    isLastInsertBlank = true;
                }
                string text = getFaceName(ht[i].ToString());
                // Moves i to the code's last character, so the loop continues after the whole
                // code.
                i = i + ht[i].ToString().Length - 1;
                GameObject imgObj = NGUITools.AddChild(gameObject);
                UISprite spriteImg = imgObj.AddComponent<UISprite>();
                spriteImg.atlas = faceAtlas;
                spriteImg.spriteName = text;
                // The x position centers the image over its run of spaces; the y position is
                // provisional and is reset once padding lines are known.
                imgObj.transform.localPosition = new Vector3(x - FillBlankWidth / 2, -lineNum * oneTextHeigh - ShowHeight / 2, 0);
                ChatFameItemAnimation insetImgAnimation = imgObj.AddComponent<ChatFameItemAnimation>();
                insetImgAnimation.oneImgHeight = ImageHeight;
                insetImgAnimation.oneImgWidth = ImageWidth;
                insetImgAnimation.showHeight = ShowHeight;
                insetImgAnimation.showWidth = ShowWidth;
                if (!listImgLine.ContainsKey(lineNum)) {
                    listImgLine.Add(lineNum, new List<GameObject>());
                }
                listImgLine[lineNum].Add(imgObj);
            }
        }
        // Breaks are inserted from last to first, so the earlier recorded indices still point at
        // the right characters.
        for (int j = insertBrList.Count - 1; j >= 0; j--) {
            str = str.Insert((int)insertBrList[j], "\n");
        }

        if (textAlign != TextAlign.None) {

            string[] textArray = str.Split(new char[]{'\n'});
            string resultText = string.Empty;
            string headerStr = string.Empty;
            string footStr = string.Empty;
            // line counts output lines after padding, while i indexes lines before padding; images
            // are moved to line.
            int line = 0;
            for (int i = 0; i < textArray.Length; i++) {
                if (listImgLine.ContainsKey(i)) {
                    foreach (GameObject imgobj in listImgLine[i]) {
                        imgobj.transform.localPosition = new Vector3(imgobj.transform.localPosition.x, -line * oneTextHeigh - ShowHeight / 2);
                    }
                    headerStr = string.Empty;
                    footStr = string.Empty;
                    for (int k = 0; k < NeedBR; k++) {
                        switch (textAlign) {
                            case TextAlign.Top:
                                footStr += "\n";
                                break;
                            case TextAlign.Center:
                                // With Center alignment, padding alternates between after and
                                // before the line; for example, NeedBR 3 gives two newlines after
                                // and one before.
                                if (k % 2 == 0) {
                                    footStr += "\n";
                                }
                                else {
                                    headerStr += "\n";
                                }
                                break;
                            case TextAlign.Botton:
                                headerStr += "\n";
                                break;
                        }
                        line++;
                    }
                    resultText += headerStr + textArray[i] + footStr;
                }
                else {
                    switch (textAlign) {
                        case TextAlign.Top:
                        case TextAlign.Center:
                            resultText += textArray[i] + "\n";
                            break;
                        case TextAlign.Botton:
                            // Bottom alignment puts each newline before its line, so a leading
                            // newline is removed afterwards.
                            resultText += "\n" + textArray[i];
                            break;
                    }
                    line++;
                }
            }

            if (resultText != string.Empty && textAlign == TextAlign.Botton && resultText[0] == '\n') {
                resultText = resultText.Substring(1, resultText.Length - 1);
            }
            str = resultText;
        }
        else {
            // Without alignment, only the trailing newlines are removed.
            str = str.TrimEnd(new char[]{'\n'});
        }
        // Uses the same sprite check as the scan, so only codes that got an image become spaces.
        str = r0.Replace(str, mc => faceAtlas.GetSprite(getFaceName(mc.Value)) != null ? FillBlank : mc.Value);
        thisLab.text = str;
        // The formatted text is written to the label; the return value is always empty.
        return string.Empty;
    }

    #endregion

    public void SetTextColor(Color color) {
        thisLab.color = color;
    }

    #region set value

    public void SetValue(string text) {
        StartCoroutine("updateValue", text);
    }

    IEnumerator updateValue(string text) {
        // Waits one frame, so that Awake and any caller have finished before formatting.
        yield return null;
        foreach (Transform child in transform) {
            // Destroys the face images from the last call, since each call creates new ones.
            Destroy(child.gameObject);
        }
        thisLab.text = string.Empty;
        listImgLine.Clear();
        if (!string.IsNullOrEmpty(text)) {
            FormatTextInfo(text);
            if (scrollView != null && scrollView.verticalScrollBar != null) {          
                UIPanel svPanel = scrollView.gameObject.GetComponent<UIPanel>();
                var scrollbar = scrollView.verticalScrollBar as UIScrollBar;
                // The visible height is the clip height minus the softness on both sides.
                float svHeight = (svPanel.baseClipRegion.w - svPanel.clipSoftness.y * 2);
                // For example, a 300 pixel view over 600 pixels of text gives a bar size of 0.5;
                // text that fits gives 1 and sits at the top, while longer text scrolls to the
                // bottom.
                scrollbar.barSize = thisLab.height < svHeight ? 1 : svHeight / thisLab.height;
                if (thisLab.height < svHeight) {
                    scrollbar.value = 0;
                }
                else {
                    scrollbar.value = 1;
                }
                // Waits another frame before the scroll view repositions.
                yield return null;
                scrollView.UpdatePosition();
            }
        }
    }

    #endregion
	
}
