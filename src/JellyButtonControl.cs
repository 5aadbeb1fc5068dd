/*
 * Gives an NGUI sprite press feedback. On press it tints the sprite grey and tweens its scale down
 * to 80%. On release it restores the original colour and tweens back, then removes the TweenScale
 * once that tween finishes. bJelly chooses a bouncy 0.5 s or a linear 0.15 s press tween. Start
 * sets bJelly to true, so a SetJelly call made before Start is overwritten.
 */
using UnityEngine;

public class JellyButtonControl : MonoBehaviour {

	/// <summary>
	/// Scale and colour captured in Start; the tweens and the release step restore to these values.
	/// </summary>
	private Vector3 		m_vecScale;
	private Color			m_color;
	
	private bool			bJelly;
	
	public void SetJelly(bool bJ)
	{
		bJelly = bJ;	
	}
	
	// Use this for initialization
	void Start () 
	{
		bJelly = true;
		m_vecScale = this.gameObject.transform.localScale;	
		if( this.gameObject.GetComponent<UISprite>() )
			m_color = this.gameObject.GetComponent<UISprite>().color;
		// Assigning onPress replaces any press handler already on this object.
		UIEventListener.Get(this.gameObject).onPress 	= OnPressBtn;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPressBtn(GameObject gObj, bool bPress)
	{
		// Presses and releases are ignored while the sprite's alpha is below 0.35.
		if( this.gameObject.GetComponent<UISprite>() && this.gameObject.GetComponent<UISprite>().alpha < 0.35f )		return;


		if( bPress )
		{
			Color	oColor = new Color(0.8f,0.8f,0.8f,1);

			if( this.gameObject.GetComponent<UISprite>() )
				this.gameObject.GetComponent<UISprite>().color = oColor;
		
			if( !this.gameObject.GetComponent<TweenScale>() )
				this.gameObject.AddComponent<TweenScale>();
			
			if( this.gameObject.GetComponent<TweenScale>() ) 
			{
					TweenScale tween = this.gameObject.GetComponent<TweenScale>() ;    				
					tween.enabled = true;
					if( bJelly )
					{
						tween.method = UITweener.Method.BounceIn;	
					}
					else
					{
						tween.method = UITweener.Method.Linear;	
					}
					
					tween.from = m_vecScale;
					// Only x and y shrink to 80%; z is set to 1 rather than scaled.
					tween.to = new Vector3( (m_vecScale.x * 0.8f), (m_vecScale.y * 0.8f), 1 );
					if( bJelly )
					{
						tween.duration = 0.5f;	
					}
					else
					{
						tween.duration = 0.15f;	
					}

			}	
		}
		else
		{		
			if( this.gameObject.GetComponent<UISprite>() )
				this.gameObject.GetComponent<UISprite>().color = m_color;
			
			if( !this.gameObject.GetComponent<TweenScale>() )
				this.gameObject.AddComponent<TweenScale>();
			
			if( this.gameObject.GetComponent<TweenScale>() ) 
			{
					TweenScale tween = this.gameObject.GetComponent<TweenScale>() ;    				
					tween.enabled = true;
					tween.method = UITweener.Method.Linear;	
				
					
					tween.duration = 0.5f;
					
					tween.from =new Vector3( (m_vecScale.x * 0.8f), (m_vecScale.y * 0.8f), 1 );
					tween.to = m_vecScale;
					
					// When the release tween finishes, OnClickFinish removes the TweenScale, so
					// the next press adds a fresh one. The press tween has no finish handler.
					EventDelegate.Add(tween.onFinished, OnClickFinish);
			}		
			
		}
		
	}
	
	void OnClickFinish()
	{
			if( this.gameObject.GetComponent<TweenScale>() )
			{
					Destroy(this.gameObject.GetComponent<TweenScale>());
			}		
	}
	
	
}
