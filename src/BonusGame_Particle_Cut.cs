/*
 * When SetStart is called, enables the object's NcCurveAnimation if it has one. It also clones the
 * scene's coin-explosion particle object at this object's position, under the same parent, with
 * emitting turned on.
 */
using UnityEngine;

public class BonusGame_Particle_Cut : MonoBehaviour
{

	// Use this for initialization
    public void SetStart()
    {
        if (gameObject.GetComponent<NcCurveAnimation>())
        {
            gameObject.GetComponent<NcCurveAnimation>().enabled = true;
        }

        GameObject particleObj = GameObject.Find("Particle_CoinExplosion");
        if (particleObj)
        {
            // Cloning leaves the scene object in place, so later cuts can copy it again.
            GameObject particleCopy = Instantiate(particleObj);
            particleCopy.transform.parent = particleObj.transform.parent;
            particleCopy.transform.position = gameObject.transform.position;
            if (particleCopy.GetComponent<ParticleEmitter>())
            {
                particleCopy.GetComponent<ParticleEmitter>().emit = true;
            }
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
