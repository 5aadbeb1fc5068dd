/*
 * Fades the attached UILabel in from alpha 0 to 1 over about one second, then holds it at 1.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour {

	void Start ()
	{
		this.gameObject.GetComponent<UILabel>().alpha = 0;
	}

	void Update ()
	{
		if( this.gameObject.GetComponent<UILabel>().alpha < 1 )
		{
			this.gameObject.GetComponent<UILabel>().alpha += Time.deltaTime;
		}
		else
		{
			this.gameObject.GetComponent<UILabel>().alpha = 1;
		}
	}
}
