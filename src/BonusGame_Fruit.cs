/*
 * Spins a fruit once the bonus manager reports the game started, and tracks its screen position.
 * After the fruit first rises above y -10 pixels it is armed; if it then falls below -20 it costs
 * a life and is destroyed. Hit plays the cut particle if present, spawns the splat at z 1 under
 * the fruit's parent and destroys the fruit.
 */
using UnityEngine;

public class BonusGame_Fruit : MonoBehaviour
{
    private bool canBeDead = false;
    private Vector3 screen;
    private float rotDir;

    public GameObject fruitSplat;

    // Use this for initialization
    void Start()
    {
        rotDir = 50f;
        // Range(0, 2) returns 0 or 1, so the spin is either +50 or -50 degrees per second.
        if (Random.Range(0, 2) > 0)
        {
            rotDir = -50f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (BonusGame_GameManager.Instance == null)
        {
            return;
        }
        if (BonusGame_GameManager.Instance.GetGameStart() == false)
        {
            return;
        }

        screen = Camera.main.WorldToScreenPoint(transform.position);

        // A fruit that came into view and fell back below the screen uncut costs a life.
        if (canBeDead && screen.y < -20)
        {
            BonusGame_GameManager.Instance.LossLive();
            Destroy(gameObject);
        }
        else if (canBeDead == false && screen.y > -10)
        {
            canBeDead = true;
        }

        transform.Rotate(new Vector3(0, 0, rotDir) * Time.deltaTime);
    }

    public void Hit()
    {
        BonusGame_Particle_Cut particleCut = gameObject.GetComponent<BonusGame_Particle_Cut>();
        if (particleCut)
        {
            particleCut.SetStart();
        }

        if (fruitSplat)
        {
            GameObject splat = Instantiate(fruitSplat, new Vector3(transform.position.x, transform.position.y, 1f), Quaternion.identity) as GameObject;
            splat.transform.parent = transform.parent;
        }
        Destroy(gameObject);
    }
}
