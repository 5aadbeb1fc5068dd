/*
 * Shows one Facebook friend row. Initialize places it under the grid with a reset transform, shows
 * the name, and branches on isAppFriend. App friends show their money and photo; others get an
 * invite button, and their photo comes from a cached texture or a download. Invite sends a
 * Facebook app request, and Callback reports each id in the response's "to" array to
 * LobbyController.
 */
using UnityEngine;
using System.Collections;

public class FBFriendItem : MonoBehaviour {
    public UITexture imgFaceIcon;

    public UILabel labName;

    public GameObject objMoeny;
    public LabelMoney labMoney;

    public UIButton btnInvite;

    private FBFriendData _data;

    public void Initialize(GameObject paretn, FBFriendData data)
    {
        _data = data;

        transform.parent = paretn.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        labName.text = data.name;
        UpdateMoney();

        if (data.isAppFriend)
        {
            objMoeny.SetActive(true);
            btnInvite.gameObject.SetActive(false);

            FacebookHelper.GetUserFace(data.id, imgFaceIcon);
            // The name suffix "_0" sorts before "_1", so app friends come before others in any
            // ordering by name.
            this.name = "FBFriendItem_0";
        }
        else
        {
            this.name = "FBFriendItem_1";
            objMoeny.SetActive(false);
            btnInvite.gameObject.SetActive(true);

            UIEventListener.Get(btnInvite.gameObject).onClick = delegate(GameObject go)
            {
                Invite();
            };

            if (data.faceTexture == null)
            {
                StartCoroutine(DownloadImage());
            }
            else
            {
                SetFace();
            }
            FacebookHelper.GetUserFace(data.id, imgFaceIcon);
        }
    }

    public void UpdateMoney()
    {
        // Only app friends show money; for others this does nothing.
        if (_data.isAppFriend)
        {
            labMoney.SetValue(FBFriendDataPool.GetFriendMoney(_data.id), ELabelMoneyType.Money, 6);
        }
    }

    public void SetFace()
    {
        if (_data.faceTexture != null)
        {
            imgFaceIcon.mainTexture = _data.faceTexture;
        }
    }

    void Invite()
    {
        string[] fidArray = new string[]{_data.id};

        FB.AppRequest("這個遊戲很好玩，一起來玩！", fidArray,
        null,
        null,
        null,
        "",
        "一起玩！！！",
        Callback);
    }

    protected void Callback(FBResult result)
    {
        Debug.Log(result);
        // An empty response, or one without a "to" key, is ignored, as is a "to" that is not an
        // array.
        if (string.IsNullOrEmpty(result.Text))
        {
            return;
        }
        LitJson.JsonData resultJson = LitJson.JsonMapper.ToObject(result.Text);
        if (!resultJson.ContainsKey("to"))
        {
            return;
        }
        LitJson.JsonData toJson = resultJson["to"];
        if (toJson.IsArray)
        {
            for (int i = 0; i < toJson.Count; i++)
            {
                AppPool.GetController<LobbyController>().RequestFBInvite(toJson[i].ToString());
            }
        }
    }

    IEnumerator DownloadImage()
    {
        WWW www = new WWW(_data.faceUrl);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // The texture is stored on the shared data, so later rows for this friend use it
            // without downloading again; on error the icon is left unchanged.
            _data.faceTexture = www.texture;
            SetFace();
        }
        www.Dispose();
    }

}
