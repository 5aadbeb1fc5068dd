/*
 * Drops desserts and bombs from this object's height at a steady interval once the dessert game
 * has started. Each drop picks one of thirteen dessert prefabs with its own drag and may swap it
 * for a bomb. Counters keep the totals to at most FruitCount desserts and BombCount bombs, and
 * when both are used up nothing more spawns.
 */
using UnityEngine;

public class BonusGame_SpawnDessert : MonoBehaviour 
{
    public GameObject Dessert_1;
    public GameObject Dessert_2;
    public GameObject Dessert_3;
    public GameObject Dessert_4;
    public GameObject Dessert_5;
    public GameObject Dessert_6;
    public GameObject Dessert_7;
    public GameObject Dessert_8;
    public GameObject Dessert_9;
    public GameObject Dessert_10;
    public GameObject Dessert_11;
    public GameObject Dessert_12;
    public GameObject Dessert_13;
    public GameObject Bomb;
    public float MinForce;
    public float MaxForce;
    public float maxX;
    public float minX;
    private int spawnApple;
    private int spawnBomd;
    private float spawnTime;                        // 掉落間隔時間
    private float fCountTime;
	void Start() 
    {
        spawnApple = 0;
        spawnBomd = 0;
        spawnTime = 0;
        fCountTime = 0;
	}

	// Update is called once per frame
	void Update() 
    {
        if (!BonusGame_Dessert_GameManager.Instance)
        {
            return;
        }
        
        // Computed once, before the start check, as 80% of an even split of GameTime over all
        // drops: 60 s over 20 desserts and 10 bombs gives 2 s, minus a fifth, which is 1.6 s.
        if (spawnTime == 0)
        {
            spawnTime = BonusGame_Dessert_GameManager.Instance.GameTime / (BonusGame_Dessert_GameManager.Instance.FruitCount + BonusGame_Dessert_GameManager.Instance.BombCount);
            float fDivision = spawnTime / 5;
            spawnTime = spawnTime - fDivision;
        }

        if (!BonusGame_Dessert_GameManager.Instance.GetGameStart())
        {
            return;
        }
        
        if (fCountTime < spawnTime)
        {
            fCountTime += Time.deltaTime;
            return;
        }
        fCountTime = 0.0f;

        // 隨機掉落不同物品
        float fDrag = 0.0f;
        GameObject spawnObj = null;
        // The integer Range excludes 14, so every value from 1 to 13 picks a prefab. Drag rises in
        // pairs from 1.0 to 4.0, and higher drag slows the fall.
        int nFruit = Random.Range(1, 14);
        if (nFruit == 1)
        {
            fDrag = 1.0f;
            spawnObj = Dessert_1;
        }
        else if (nFruit == 2)
        {
            fDrag = 1.0f;
            spawnObj = Dessert_2;
        }
        else if (nFruit == 3)
        {
            fDrag = 1.5f;
            spawnObj = Dessert_3;
        }
        else if (nFruit == 4)
        {
            fDrag = 1.5f;
            spawnObj = Dessert_4;
        }
        else if (nFruit == 5)
        {
            fDrag = 2.0f;
            spawnObj = Dessert_5;
        }
        else if (nFruit == 6)
        {
            fDrag = 2.0f;
            spawnObj = Dessert_6;
        }
        else if (nFruit == 7)
        {
            fDrag = 2.5f;
            spawnObj = Dessert_7;
        }
        else if (nFruit == 8)
        {
            fDrag = 2.5f;
            spawnObj = Dessert_8;
        }
        else if (nFruit == 9)
        {
            fDrag = 3.0f;
            spawnObj = Dessert_9;
        }
        else if (nFruit == 10)
        {
            fDrag = 3.0f;
            spawnObj = Dessert_10;
        }
        else if (nFruit == 11)
        {
            fDrag = 3.5f;
            spawnObj = Dessert_11;
        }
        else if (nFruit == 12)
        {
            fDrag = 3.5f;
            spawnObj = Dessert_12;
        }
        else if (nFruit == 13)
        {
            fDrag = 4.0f;
            spawnObj = Dessert_13;
        }

        if (spawnObj == null)
        {
            return;
        }

        bool bBomd = false;
        // While bombs remain, each drop has a 20% chance (0 to 19 out of 0 to 99) of becoming a
        // bomb with drag 1.
        if (spawnBomd < BonusGame_Dessert_GameManager.Instance.BombCount)
        {
            int bBombRate = Random.Range(0, 100);
            if (bBombRate < 20)
            {
                spawnObj = Bomb;
                spawnBomd++;
                bBomd = true;
                fDrag = 1.0f;
            }
        }

        if (!bBomd)
        {
            // A dessert counts against FruitCount. Once that is full, any bombs still owed take
            // its place and keep the dessert's drag, and with both full this drop is skipped.
            if (spawnApple < BonusGame_Dessert_GameManager.Instance.FruitCount)
            {
                spawnApple++;
            }
            else if (spawnBomd < BonusGame_Dessert_GameManager.Instance.BombCount)
            {
                spawnObj = Bomb;
                spawnBomd++;
            }
            else
            {
                return;
            }
        }


        // The float Range includes both ends, so x lies between minX and maxX + 1. The tilt is a
        // whole number of degrees from -50 to 49.
        GameObject Dessert = Instantiate(spawnObj, new Vector3(Random.Range(minX, maxX + 1), transform.position.y, 0), Quaternion.Euler(0.0f, 0.0f, Random.Range(-50, 50)));
        // Each drop is parented beside the spawner, under the spawner's parent.
        Dessert.transform.parent = this.gameObject.transform.parent;

        Rigidbody rb = Dessert.GetComponent<Rigidbody>();
        if (rb)
        {
            rb.drag = fDrag;
        }
	
	}
}
