/*
 * Spins a bomb while the round runs and removes it once it has risen into view and fallen back
 * below the screen. When the player slices it, Hit moves the shared explosion particle object to
 * the bomb, shakes the camera, shows the game-over label, turns the bomb sound on or off to match
 * the audio setting, zeroes the lives and destroys the bomb.
 */
using UnityEngine;

public class BonusGame_Bomb : MonoBehaviour
{
    private bool canBeDead = false;
    private Vector3 screen;

    public GameObject bombSplat;

    // Use this for initialization
    void Start()
    {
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

        // canBeDead stays false until the bomb first rises above -10 screen pixels, so a bomb
        // spawned below the edge is not destroyed before it appears; after that, dropping below
        // -20 removes it.
        if (canBeDead && screen.y < -20)
        {
            Destroy(gameObject);
        }
        else if (canBeDead == false && screen.y > -10)
        {
            canBeDead = true;
        }

        transform.Rotate(new Vector3(0, 0, 50) * Time.deltaTime);
    }

    public void Hit()
    {
        GameObject particle_ExplosionObj = GameObject.Find("Particle_BombExplosion");
        particle_ExplosionObj.transform.position = new Vector3(transform.position.x, transform.position.y, 1f);
        Camera.main.GetComponent<BonusGame_MainCameraControl>().ShakeCamera();


        BonusGame_UIManager.Instance.GameOverLabel(true);

        GameObject audio_Bomb = GameObject.Find("Audio_Bomb");
        if (BonusGame_Mgr.Instance.AudioEnable == false)
        {
            audio_Bomb.GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            audio_Bomb.GetComponent<AudioSource>().enabled = true;
        }
        BonusGame_GameManager.Instance.Lives = 0;
        Destroy(gameObject);
    }
}
