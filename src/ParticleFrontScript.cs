/*
 * Once at Start, and also in the editor, sets the render queue of the shared material on this
 * object and on every descendant renderer to renderQueue. Because the shared material is changed,
 * every other user of that material gets the new queue too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleFrontScript : MonoBehaviour {
	public int renderQueue = 4000;

	// Use this for initialization
	void Start () {
		SetRenderQueue(transform);
	}
	
	private void SetRenderQueue(Transform currentTransform)
	{
		if(currentTransform.GetComponent<Renderer>() != null && currentTransform.GetComponent<Renderer>().sharedMaterial != null)
		{
			currentTransform.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
		}
		
		if(currentTransform.childCount == 0)
		{
			return;
		}
		
		foreach(Transform child in currentTransform)
		{
			SetRenderQueue(child);
		}
	}
}
