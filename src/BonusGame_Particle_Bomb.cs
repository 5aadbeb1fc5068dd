/*
 * Removes an explosion effect a set time after it goes off. Start records the object's position
 * and collects the ParticleEmitter on it and on each child. Update treats any move away from that
 * position as the trigger: it switches every emitter on and starts the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusGame_Particle_Bomb : MonoBehaviour
{
    public float ParticleTime = 0f;
    private bool bBomb = false;

    private float fCount;
    private List<ParticleEmitter> listEmitter = new List<ParticleEmitter>();
    public void SetBomb()
    {
        bBomb = true;
    }

    Vector3 v3InitPos = Vector3.zero;

	// Use this for initialization
	void Start () 
    {
        v3InitPos = gameObject.transform.position;
        Transform[] tranList = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in tranList)
        {
            if (t.gameObject.GetComponent<ParticleEmitter>())
            {
                listEmitter.Add(t.gameObject.GetComponent<ParticleEmitter>());
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (v3InitPos != gameObject.transform.position)
        {
            bBomb = true;
            for (int i=0; i<listEmitter.Count; i++)
            {
                listEmitter[i].emit = true;
            }
        }
        if (bBomb)
        {
            fCount += Time.deltaTime;
            // The object is destroyed once more than ParticleTime seconds have passed. With the
            // default of 0, it is destroyed in the same frame it triggers.
            if (fCount > ParticleTime)
            {
                Destroy(gameObject);
            }
        }
	}
}
