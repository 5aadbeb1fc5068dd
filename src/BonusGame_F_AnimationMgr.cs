//-Core
using UnityEngine;
//-Extend
using System.Collections.Generic;

public class BonusGame_F_AnimationMgr : MonoBehaviour 
{	
	#region -- PrivateVar --

	// Animation manager
	private Animator aniControl;
	// List of animation
	private List<string> listAnimation = new List<string>();
	// The current animation playback
	private string sAniName = string.Empty;

	#endregion

	#region -- PublicFunc --

	// Initial animation information
	public void Init()
	{
		aniControl = GetComponent<Animator>();
		listAnimation.Add("Swin");
		listAnimation.Add("Jump");
	}

	// Set State
	public void SetAnimation(string sName, float fSpeed = 1)
	{
		for(int i = 0; i < listAnimation.Count; i++)
		{
			if(listAnimation[i] != sName)
				aniControl.SetBool(listAnimation[i], false);
		}

		for(int i = 0; i < listAnimation.Count; i++)
		{
			if(listAnimation[i] == sName)
				aniControl.SetBool(listAnimation[i], true);
		}
		
		aniControl.speed = fSpeed;
		sAniName = sName;
	}

	// Get current animation
	public string GetAnimation()
	{		
		return sAniName;
	}

	public void SetAnimationLength()
	{
	}

	// animation pause
	public void PauseAnimation()
	{
		if(aniControl)
			aniControl.enabled = false;
	}

	#endregion

	#region -- PrivateFunc --

	#endregion

	#region -- MonoFunc --

	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	#endregion
}
