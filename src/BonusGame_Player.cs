/*
 * Once the round has started, moves the slicing collider to the touch point on Android, or to the
 * mouse elsewhere. A fruit contact hits the fruit and scores 1; a bomb contact marks the player
 * dead and sets off the bomb. After death, from a bomb, the timer or lost lives, the collider is
 * disabled and every later frame calls EndGame.
 */
using UnityEngine;

public class BonusGame_Player : MonoBehaviour
{

    public bool dead = false;
    private Vector3 pos;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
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



        if (dead)
        {
            GetComponent<Collider>().enabled = false;
            BonusGame_GameManager.Instance.EndGame();
            return;
        }

        // Running out of lives shows the game-over label here; the next frame's dead check then
        // calls EndGame.
        if (BonusGame_GameManager.Instance.Lives < 1)
        {
            dead = true;
            GetComponent<Collider>().enabled = false;
            BonusGame_UIManager.Instance.GameOverLabel(true);
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the collider is on only while exactly one finger touches, so lifting the
            // finger or adding a second one stops slicing.
            if (Input.touchCount == 1)
            {
                pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 1));
                transform.position = new Vector3(pos.x, pos.y, 0);
                GetComponent<Collider>().enabled = true;
            }
            else
            {
                GetComponent<Collider>().enabled = false;
            }
        }
        else
        {
            pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            transform.position = new Vector3(pos.x, pos.y, 0);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (dead)
        {
            return;
        }
        if (other.tag == "Fruit")
        {
            other.GetComponent<BonusGame_Fruit>().Hit();

            BonusGame_GameManager.Instance.AddScore(1);
        }
        else if (other.tag == "Enemy")
        {
            dead = true;
            other.GetComponent<BonusGame_Bomb>().Hit();

        }
    }
}
