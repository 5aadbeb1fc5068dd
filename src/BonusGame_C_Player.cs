/*
 * Plays the matching game: each round shows an animal and two buttons, one of which holds that
 * animal's food. Update waits for the manager's start flag, then Init sets things up once and
 * GamePlay runs each frame. GamePlay grows the sprites in, starts a new round every GameTime/Round
 * seconds, and ends play when the player is dead or out of lives. Clicks go to OnClickBtn_1 or
 * OnClickBtn_2, which compare against nButton to add score or take a life through the game
 * manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BonusGame_C_Player : MonoBehaviour 
{
    private bool bInit;
    private float fRoundTime;
    private float fTimeCount;
    /// <summary>
    /// Which button is correct this round (1 or 2). It becomes 0 after any click or round reset, so
    /// further clicks in the same round neither score nor cost a life.
    /// </summary>
    private int nButton;
    /// <summary>
    /// Set by the game manager on time-up or by GamePlay when lives run out. Once it is true,
    /// GamePlay only ends the game and keeps the buttons off.
    /// </summary>
    public bool dead;
    private UISprite spriteAnimal;
    private GameObject Btn_1;
    private GameObject Btn_2;
    private GameObject audioCoin;
    /// <summary>
    /// Full scales recorded in Init. The grow-in animation in GamePlay stops at these, and both
    /// buttons use Button_1's scale.
    /// </summary>
    private Vector3 v3Animal = Vector3.zero;
    private Vector3 v3Button = Vector3.zero;
    

    /// <summary>
    /// Runs once, on the first frame after the game starts. With 30 s and 10 rounds the round time
    /// is 3 s; a Round of 0 makes the float division give infinity or NaN, so no later round
    /// starts.
    /// </summary>
    private void Init()
    {
        if (!bInit)
        {
            float fGameTime = BonusGame_C_GameManager.Instance.GameTime;
            float fRound = BonusGame_C_GameManager.Instance.Round;
            fRoundTime = fGameTime / fRound;

            spriteAnimal = GameObject.Find("Sprite_Animal").GetComponent<UISprite>();
            if (spriteAnimal)
            {
                spriteAnimal.enabled = false;
                v3Animal = spriteAnimal.transform.localScale;
            }
            
            Btn_1 = GameObject.Find("Button_1");
            if (Btn_1)
            {
                UIEventListener.Get(Btn_1).onClick = OnClickBtn_1;
                if (Btn_1.GetComponent<UISprite>())
                {
                    Btn_1.GetComponent<UISprite>().enabled = false;
                }
                
                v3Button = Btn_1.transform.localScale;
            }
            
            Btn_2 = GameObject.Find("Button_2");
            if (Btn_2)
            {
                UIEventListener.Get(Btn_2).onClick = OnClickBtn_2;
                if (Btn_2.GetComponent<UISprite>())
                {
                    Btn_2.GetComponent<UISprite>().enabled = false;
                }
            }

            bInit = true;
        }
    }

    /// <summary>
    /// Fades the clicked button out over half a second, then scores or penalises by comparing with
    /// nButton. A click can only arrive while the button's collider is on, which is after its
    /// grow-in finishes.
    /// </summary>
    private void OnClickBtn_1(GameObject go)
    {
        if (!go.GetComponent<TweenAlpha>())
        {
            go.AddComponent<TweenAlpha>();
        }
        if (go.GetComponent<TweenAlpha>())
        {
            TweenAlpha ta = go.GetComponent<TweenAlpha>();
            ta.enabled = true;
            ta.from = 1.0f;
            ta.to = 0.0f;
            ta.duration = 0.5f;
        }

        if (nButton == 1)
        {
            GameObject ExplosionPrefab = GameObject.Find("Particle_CoinExplosion");
            if (ExplosionPrefab)
            {
                GameObject go1 = Instantiate(GameObject.Find("Particle_CoinExplosion"));
                go1.transform.parent = this.gameObject.transform.parent;
                // A clone of the scene's particle template emits at local x -3.5; the second
                // button's handler mirrors this at +3.5.
                go1.GetComponent<ParticleEmitter>().emit = true;

                go1.transform.localPosition = new Vector3(-3.5f, -2.5f, 0);
            }

            if (audioCoin && BonusGame_Mgr.Instance.AudioEnable)
            {
                // Cloned from the Audio_Coin template that Start silenced; enabling the clone's
                // AudioSource plays it.
                GameObject go1 = Instantiate(audioCoin);
                go1.transform.parent = this.gameObject.transform.parent;
                go1.GetComponent<AudioSource>().enabled = true;
            }

            // A correct pick adds Magnification to the score, for example 5 per hit on top of the
            // starting 100.
            BonusGame_C_GameManager.Instance.AddScore(BonusGame_C_GameManager.Instance.Magnification);
        }
        else if (nButton == 2)
        {
            // A wrong pick shakes the camera and costs one life.
            Camera.main.GetComponent<BonusGame_C_MainCameraControl>().ShakeCamera();

            BonusGame_C_GameManager.Instance.LossLive();
        }

        // Clearing nButton ends scoring for this round whatever the outcome.
        nButton = 0;
    }

    /// <summary>
    /// Mirror of OnClickBtn_1 with the roles of the two buttons swapped.
    /// </summary>
    private void OnClickBtn_2(GameObject go)
    {
        if (!go.GetComponent<TweenAlpha>())
        {
            go.AddComponent<TweenAlpha>();
        }
        if (go.GetComponent<TweenAlpha>())
        {
            TweenAlpha ta = go.GetComponent<TweenAlpha>();
            ta.enabled = true;
            ta.from = 1.0f;
            ta.to = 0.0f;
            ta.duration = 0.5f;
        }

        if (nButton == 2)
        {
            GameObject ExplosionPrefab = GameObject.Find("Particle_CoinExplosion");
            if (ExplosionPrefab)
            {
                GameObject go1 = Instantiate(GameObject.Find("Particle_CoinExplosion"));
                go1.transform.parent = this.gameObject.transform.parent;
                go1.GetComponent<ParticleEmitter>().emit = true;

                go1.transform.localPosition = new Vector3(3.5f, -2.5f, 0);
            }

            if (audioCoin && BonusGame_Mgr.Instance.AudioEnable)
            {
                GameObject go1 = Instantiate(audioCoin);
                go1.transform.parent = this.gameObject.transform.parent;
                go1.GetComponent<AudioSource>().enabled = true;
            }

            BonusGame_C_GameManager.Instance.AddScore(BonusGame_C_GameManager.Instance.Magnification);
        }
        else if (nButton == 1)
        {
            Camera.main.GetComponent<BonusGame_C_MainCameraControl>().ShakeCamera();

            BonusGame_C_GameManager.Instance.LossLive();
        }

        nButton = 0;
    }

    /// <summary>
    /// Starts a new round. It shows the sprites, shrinks them to 0.1 so GamePlay can grow them in,
    /// turns the colliders off until they reach full size, and removes any fade while restoring
    /// full alpha. It then picks an animal, puts its food on a random button and puts another food
    /// on the other button.
    /// </summary>
    private void ChangeRound()
    {
        if (spriteAnimal == null || Btn_1 == null || Btn_2 == null)
        {
            return;
        }

        if (!spriteAnimal.enabled)
        {
            spriteAnimal.enabled = true;
        }

        if (!Btn_1.GetComponent<UISprite>().enabled)
        {
            Btn_1.GetComponent<UISprite>().enabled = true;
        }

        if (!Btn_2.GetComponent<UISprite>().enabled)
        {
            Btn_2.GetComponent<UISprite>().enabled = true;
        }

        spriteAnimal.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Btn_1.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Btn_2.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

        // The colliders stay off until the grow-in in GamePlay turns them back on, so no click
        // lands on a half-grown button.
        Btn_1.GetComponent<BoxCollider>().enabled = false;
        Btn_2.GetComponent<BoxCollider>().enabled = false;

        if (Btn_1.GetComponent<TweenAlpha>())
        {
            Destroy(Btn_1.GetComponent<TweenAlpha>());
        }

        if (Btn_2.GetComponent<TweenAlpha>())
        {
            Destroy(Btn_2.GetComponent<TweenAlpha>());
        }

        Btn_1.GetComponent<UISprite>().color = new Color(Btn_1.GetComponent<UISprite>().color.r, Btn_1.GetComponent<UISprite>().color.g, Btn_1.GetComponent<UISprite>().color.b, 1.0f);
        Btn_2.GetComponent<UISprite>().color = new Color(Btn_2.GetComponent<UISprite>().color.r, Btn_2.GetComponent<UISprite>().color.g, Btn_2.GetComponent<UISprite>().color.b, 1.0f);

        // Each draw reseeds Unity's generator from a new Guid hash. The integer Range excludes its
        // upper bound, so this gives 1 to 3.
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        int AnimalRandom = UnityEngine.Random.Range(1, 4);
 
        string spriteName = string.Empty;
        List<string> szList = new List<string>();
        if (AnimalRandom == 1)  // Dog Random --> Select DogBone
        {
            UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
            // Gives 1 to 9, so the sprite names run from Dog_1 to Dog_9.
            int nDog = UnityEngine.Random.Range(1, 10);
            spriteAnimal.spriteName = "Dog_" + nDog.ToString();
            spriteName = "DogBone";

            // 產生另外不同種物件給Btn_2
            szList.Add("FishBone");
            szList.Add("Carrot");
        }
        else if (AnimalRandom == 2) // Cat Random --> Select FishBone
        {
            UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
            // Gives 1 or 2.
            int nCat = UnityEngine.Random.Range(1, 3);
            spriteAnimal.spriteName = "Cat_" + nCat.ToString();
            spriteName = "FishBone";

            // 產生另外不同種物件給Btn_2
            szList.Add("DogBone");
            szList.Add("Carrot");
        }
        else if (AnimalRandom == 3) // Rat Random --> Select Carrot
        {
            spriteAnimal.spriteName = "Rat";
            spriteName = "Carrot";

            // 產生另外不同種物件給Btn_2
            szList.Add("DogBone");
            szList.Add("FishBone");
        }

        // 隨機決定正確按鈕 1 or 2
        UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
        // The correct button is 1 or 2, and nButton records it for the click handlers.
        int nTrueBtn = UnityEngine.Random.Range(1, 3);

        switch(nTrueBtn)
        {
            case 1: Btn_1.GetComponent<UISprite>().spriteName = spriteName;
                nButton = 1;
                break;
            case 2: Btn_2.GetComponent<UISprite>().spriteName = spriteName;
                nButton = 2;
                break;
        }

        // The other button gets one of the two wrong foods in szList, at index 0 or 1.
        if (nButton == 1)
        {
            UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
            int nRand = UnityEngine.Random.Range(0, 2);
            Btn_2.GetComponent<UISprite>().spriteName = szList[nRand];
        }
        else if (nButton == 2)
        {
            UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
            int nRand = UnityEngine.Random.Range(0, 2);
            Btn_1.GetComponent<UISprite>().spriteName = szList[nRand];
        }
    }

    /// <summary>
    /// Per-frame round logic. The death and out-of-lives checks come first, so no new round starts
    /// after play ends.
    /// </summary>
    private void GamePlay()
    {
        if (dead)
        {
            // This runs every frame while dead; the manager's bEndGame flag makes only the first
            // call count.
            BonusGame_C_GameManager.Instance.EndGame();

            Btn_1.GetComponent<BoxCollider>().enabled = false;
            Btn_2.GetComponent<BoxCollider>().enabled = false;
            return;
        }

        // Out of lives: marks the player dead and shows the game-over text. The dead branch above
        // ends the game on the next frame.
        if (BonusGame_C_GameManager.Instance.GetLive() < 1)
        {
            dead = true;
            BonusGame_C_UIManager.Instance.SetGameOverLabel(false);
            Btn_1.GetComponent<BoxCollider>().enabled = false;
            Btn_2.GetComponent<BoxCollider>().enabled = false;
            return;
        }

        // Change Round
        if (fTimeCount == 0)
        {
            ChangeRound();
        }
        fTimeCount += Time.deltaTime;
        // After fRoundTime seconds the round ends whether or not it was answered: nButton is
        // cleared and a new round is drawn.
        if (fTimeCount >= fRoundTime)
        {
            nButton = 0;
            fTimeCount = 0;
            ChangeRound();
        }

        // Updata animate
        float v = 5.0f;
        // Grows the animal by 5 scale units per second until it reaches its recorded scale; going
        // from 0.1 to 1 takes 0.18 s.
        if (spriteAnimal.transform.localScale.x >= v3Animal.x)
        {
            spriteAnimal.transform.localScale = v3Animal;
        }
        else
        {
            spriteAnimal.transform.localScale = new Vector3(spriteAnimal.transform.localScale.x + (Time.deltaTime * v), 
                                                            spriteAnimal.transform.localScale.y + (Time.deltaTime * v), 
                                                            spriteAnimal.transform.localScale.z + (Time.deltaTime * v));
        }

        // A button grows the same way while its collider is off. It gets its collider back when it
        // reaches full size, which is what makes it clickable again.
        if (!Btn_1.GetComponent<BoxCollider>().enabled)
        {
            if (Btn_1.transform.localScale.x >= v3Button.x)
            {
                Btn_1.transform.localScale = v3Button;
                Btn_1.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                Btn_1.transform.localScale = new Vector3(Btn_1.transform.localScale.x + (Time.deltaTime * v),
                                                         Btn_1.transform.localScale.y + (Time.deltaTime * v),
                                                         Btn_1.transform.localScale.z + (Time.deltaTime * v));
            }
        }

        if (!Btn_2.GetComponent<BoxCollider>().enabled)
        {
            if (Btn_2.transform.localScale.x >= v3Button.x)
            {
                Btn_2.transform.localScale = v3Button;
                Btn_2.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                Btn_2.transform.localScale = new Vector3(Btn_2.transform.localScale.x + (Time.deltaTime * v),
                                                         Btn_2.transform.localScale.y + (Time.deltaTime * v),
                                                         Btn_2.transform.localScale.z + (Time.deltaTime * v));
            }
        }
        
    }

	void Start () 
    {
        bInit = false;
        fRoundTime = 0;
        fTimeCount = 0;
        nButton = 0;
        spriteAnimal = null;
        Btn_1 = null;
        Btn_2 = null;

        audioCoin = GameObject.Find("Audio_Coin");
        if (audioCoin)
        {
            // The template stays silent; only the clones made on a correct click are enabled.
            audioCoin.GetComponent<AudioSource>().enabled = false;
        }
	}
	
	void Update()
    {
        // Does nothing until a manager exists and its start countdown has finished.
        if (!BonusGame_C_GameManager.Instance)
        {
            return;
        }

        if (!BonusGame_C_GameManager.Instance.GetGameStart())
        {
            return;
        }
  
        Init();
        GamePlay();
	}
}
