/*
 * Throws fruit and bombs up from this object's height at a fixed interval during the round, up to
 * the fruit and bomb totals held by the game manager. Each spawn picks one of six fruit, may swap
 * it for a bomb, places it at a random x next to the spawner, and pushes it up and toward the
 * middle with randomised force.
 */
using UnityEngine;

public class BonusGame_SpawnFruit : MonoBehaviour
{
    public GameObject Fruit_1;
    public GameObject Fruit_2;
    public GameObject Fruit_3;
    public GameObject Fruit_4;
    public GameObject Fruit_5;
    public GameObject Fruit_6;
    public GameObject Bomb;
    public float upForce;
    public float leftRightForce;
    public float maxX;
    public float minX;
    public int bufferForce;

    private int spawnApple = 0;
    private int spawnBomd = 0;
    private float spawnTime = 0f;
    private float fCountTime;

    void Start()
    {
        spawnApple = 0;
        spawnBomd = 0;
        spawnTime = 0;
        fCountTime = 0;
    }
    void Update()
    {
        if (BonusGame_GameManager.Instance == null)
        {
            return;
        }

        // The interval is computed on the first frame the manager exists: GameTime split over all
        // objects, less a fifth. Example: 60 s with 10 fruit and 5 bombs gives 60 / 15 = 4, minus
        // 0.8, so one spawn every 3.2 s, and all 15 spawns take 48 s.
        if (spawnTime == 0)
        {

            spawnTime = (BonusGame_GameManager.Instance.GameTime / ((float)BonusGame_GameManager.Instance.FruitCount + BonusGame_GameManager.Instance.BombCount));
            float percent = spawnTime / 5f;
            spawnTime -= percent;
        }

        if (!BonusGame_GameManager.Instance.GetGameStart())
        {
            return;
        }


        if (fCountTime < spawnTime)
        {
            fCountTime += Time.deltaTime;
            return;
        }
        fCountTime = 0;


        GameObject newObj = null;

        // Integer Random.Range excludes the upper bound, so rand is 1 to 6. A fruit slot left
        // unset skips this spawn.
        int rand = Random.Range(1, 7);
        if (rand == 1)
        {
            newObj = Fruit_1;
        }
        else if (rand == 2)
        {
            newObj = Fruit_2;
        }
        else if (rand == 3)
        {
            newObj = Fruit_3;
        }
        else if (rand == 4)
        {
            newObj = Fruit_4;
        }
        else if (rand == 5)
        {
            newObj = Fruit_5;
        }
        else if (rand == 6)
        {
            newObj = Fruit_6;
        }

        if (newObj == null)
        {
            return;
        }

        bool check = false;
        // While bombs remain, each spawn has a 20% chance to become a bomb. Once all fruit are
        // used, the remaining bombs come one per interval, and when both totals are reached
        // nothing more spawns.
        if (spawnBomd < BonusGame_GameManager.Instance.BombCount && Random.Range(0, 100) < 20)
        {
            newObj = Bomb;
            spawnBomd++;
            check = true;
        }

        if (!check)
        {
            if (spawnApple < BonusGame_GameManager.Instance.FruitCount)
            {
                spawnApple++;
            }
            else
            {
                if (spawnBomd < BonusGame_GameManager.Instance.BombCount)
                {
                    newObj = Bomb;
                    spawnBomd++;
                }
                else
                {
                    return;
                }
            }
        }


        GameObject spawned = Instantiate(
            newObj,
            new Vector3(Random.Range(minX, maxX+1f), transform.position.y, 0),
            Quaternion.Euler(0, 0, Random.Range(-50, 50))
        );
        spawned.transform.parent = this.gameObject.transform.parent;
        int force = Random.Range(-bufferForce, bufferForce);
        int force2 = Random.Range(-bufferForce, bufferForce);
        float UpForce = upForce + force;
        float leftRight = leftRightForce + force2;
        // Objects right of x = 0 are pushed left and the rest pushed right, so throws arc toward
        // the middle.
        if (spawned.transform.position.x > 0)
        {
            spawned.GetComponent<Rigidbody>().AddForce(new Vector3(-leftRight, UpForce, 0));
        }
        else
        {
            spawned.GetComponent<Rigidbody>().AddForce(new Vector3(leftRight, UpForce, 0));
        }

    }
}
