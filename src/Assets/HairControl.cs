/*
 * Each hair strand reacts to the tool state that HairMakerManager shares through static fields.
 * While the mouse is held, Update applies the continuous modes (wind sway, straightening, water
 * drops) by distance to the shared touch point. doMouseDownAction runs the tap modes when the
 * manager's raycast picks this strand. Trigger callbacks let tools tagged T1, T2, ChangeColor,
 * Shorter and Longer act on it by contact. The particle cooldown and the single hair-fall particle
 * are static, so every strand shares them, and myScale is the target length that Update eases
 * overshoots back to.
 */
using UnityEngine;

public class HairControl : MonoBehaviour
{
    /// <summary>
    /// Number of Wind calls between flips of the x tilt.
    /// </summary>
    private static int WindUpdateRage = 3;
    private SpriteRenderer mySpriteRenderer;
    private float startH;
    private float myScale = 1;
    private int stepChange = WindUpdateRage;
    private int stepChangeScale;
    private float scaleTemp;
    private float winX;
    private Vector3 preTouch;
    /// <summary>
    /// Cooldown in frames after a touch particle is shown; all strands share it.
    /// </summary>
    private static int particalTimeOut = 1000;
    private static GameObject fallHair;
    private static GameObject fallPar;
    private static int particalTimeOutTemp;
    private static int particalFrame;
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public HairMakerManager.GAMETYPE preType;

    /// <summary>
    /// Returns how often this strand was picked in the current mode. The count restarts at 0
    /// whenever the game type changes, and the manager prefers the lowest count.
    /// </summary>
    public int getID()
    {
        if (preType != HairMakerManager.gameType)
        {
            preType = HairMakerManager.gameType;
            ID = 0;
        }
        return ID;
    }

    public void setID()
    {
        ID++;
    }

    void Start()
    {
        // The manager's raycast and the tool triggers look for this tag and the added trigger
        // collider.
        tag = "Hair";
        gameObject.AddComponent<BoxCollider2D>();
        gameObject.collider2D.isTrigger = true;
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        // Sprite height in world units at scale 1; Cut divides the touch distance by it.
        startH = mySpriteRenderer.sprite.bounds.size.y;
        myScale = transform.localScale.y;
        preTouch = HairMakerManager.touchPosition;
    }

    void Update()
    {
        // Every strand runs this check, but comparing with the shared frame number lowers the
        // shared cooldown only once per frame. With 30 strands and a cooldown of 1000, reaching 0
        // still takes 1000 frames.
        if (particalFrame != Time.frameCount)
        {
            particalFrame = Time.frameCount;
            particalTimeOutTemp--;
        }
        if (particalTimeOutTemp < 0)
        {
            particalTimeOutTemp = 0;
        }
        // Straight pushes the y scale to myScale + 0.1, and this eases it back by 10% of the gap
        // each frame. For example, 0.6 toward 0.5 gives 0.59, then 0.581.
        if (transform.localScale.y > myScale)
        {
            Vector3 myScaleN = new Vector3(1, myScale, 1);
            transform.localScale = Vector3.Lerp(transform.localScale, myScaleN, 0.1f);
        }
        if (!Input.GetMouseButton(0))
        {
            return;
        }
        if (!HairMakerManager.inAction)
        {
            return;
        }
        switch (HairMakerManager.gameType)
        {
            case HairMakerManager.GAMETYPE.Wind:
                Wind();
                break;
            case HairMakerManager.GAMETYPE.Straight:
                
                if (Vector3.Distance(HairMakerManager.touchPosition, gameObject.collider2D.bounds.center) < HairMakerManager.StraightRage)
                {
                    Straight();
                }
                if (Vector3.Distance(HairMakerManager.touchPosition, transform.position) < HairMakerManager.StraightRage)
                {
                    Straight();
                }
                break;
            case HairMakerManager.GAMETYPE.WaterWash:
                if (Vector3.Distance(HairMakerManager.touchPosition, transform.position) < 2)
                {
                    WaterWash();
                }
                break;
            default:
                break;
        }

    }

    void Wind()
    {
        if (!HairMakerManager.inAction)
        {
            return;
        }
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < -1.5f)
        {
            return;
        }
        // Points the strand's rotation toward the touch. Because stepChange starts at 3, every
        // third call flips the x tilt between 0 and 20 degrees, making the strand flutter.
        Vector3 dir = HairMakerManager.touchPosition - transform.position;
        dir.Normalize();
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        stepChange--;
        if(stepChange <= 0)
        {
            stepChange = WindUpdateRage;
            if(winX == 0)
            {
                winX = 20;
            }
            else
            {
                winX = 0;
            }
            
        }
        transform.rotation = Quaternion.Euler(winX, 0, angle);
    }

    void Straight()
    {
        if (!HairMakerManager.inAction)
        {
            return;
        }
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y < -1.5f)
        {
            return;
        }
        Vector3 dir = HairMakerManager.touchPosition - transform.position;
        dir.Normalize();
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Sets the length 0.1 over target (Update eases it back) and turns the strand so its local
        // y axis points straight away from the touch.
        transform.localScale = new Vector3(1, myScale + 0.1f, 1);
        transform.rotation = Quaternion.Euler(0, 0, angle + 90);
    }

    void Cut()
    {
        // The new length is the pivot-to-touch distance in sprite heights. With startH 2 and
        // distance 1, scaleN is 0.5. The strand only ever gets shorter here, never below 0.1.
        Vector3 dir = HairMakerManager.touchPosition - transform.position;
        float distant = Mathf.Sqrt(Mathf.Pow(dir.x, 2) + Mathf.Pow(dir.y, 2));
        var scaleN = distant / startH;
        if (scaleN < myScale)
        {
            myScale = scaleN;
            if (myScale < 0.1f)
            {
                myScale = 0.1f;
            }
            transform.localScale = new Vector3(1, myScale, 1);
        }
        // At most one hair-fall particle exists across all strands, and a new one appears once the
        // previous is destroyed. It takes the strand's colour and grows with the amount cut, for
        // example half the prefab size at myScale 0.5.
        if (fallHair == null)
        {
            GameObject par =(GameObject) Instantiate(HairMakerManager.parHairFall, HairMakerManager.touchPosition, Quaternion.identity);
            ParticleSystem ppar = par.GetComponent<ParticleSystem>();
            ppar.startColor = mySpriteRenderer.color;
            ppar.startSize = ppar.startSize * (1-myScale);
            fallHair = par;
        }
    }

    void showPar(ItemPlay input)
    {
        if (input == null)
        {
            return;
        }
        GameObject par = input.touchPar;
        // A touch particle appears only when the shared cooldown has run out, and showing one
        // restarts the cooldown at particalTimeOut frames.
        if (particalTimeOutTemp == 0)
        {
            if (fallPar == null)
            {
                Debug.Log("SHOW PAR");
                Instantiate(par, HairMakerManager.touchPosition + new Vector3(0, 0.2f, 0), Quaternion.identity);
                particalTimeOutTemp = particalTimeOut;
            }
        }
    }

    void Restore()
    {
        Debug.Log("Restore");
        // Adds 0.1 to the target length, capped at 1, and tweens to it over one second; strands
        // stretched above 1 are left alone.
        if (transform.localScale.y <= 1)
        {
            myScale += 0.1f;
            if(myScale >= 1)
            {
                myScale = 1;
            }
            iTween.ScaleTo(gameObject, new Vector3(1, myScale, 1), 1);
        }
    }

    void WaterWash()
    {
        if (HairMakerManager.allPar.Count >= 200)
        {
            return;
        }
        transform.rotation = Quaternion.identity;
        float lengX = collider2D.bounds.size.x / 2;
        float lengY = collider2D.bounds.size.y / 2;
        if (HairMakerManager.allPar.Count < 200)
        {
            // Integer Random.Range excludes the maximum, so 0 comes up one time in 20. The drop
            // lands at a random point inside the collider bounds and is parented to the strand so
            // it follows it.
            int temp = Random.Range(0, 20);
            if (temp == 0)
            {
                GameObject go = (GameObject)Instantiate(HairMakerManager.parWater, gameObject.collider2D.bounds.center + new Vector3(Random.Range(-lengX, lengX), Random.Range(-lengY, lengY), 0), Quaternion.identity);
                go.transform.parent = transform;
                HairMakerManager.allPar.Add(go);
            }
        }
    }

    void ChangeColor(Color myColor)
    {
        if (mySpriteRenderer.color != myColor)
        {
            mySpriteRenderer.color = myColor;
            // Also stores the colour as the manager's current colour, so later colorChange taps
            // use it.
            HairMakerManager.myColor = myColor;
        }
    }

    void ChangeTexture(Sprite myS)
    {
        if (mySpriteRenderer.sprite != myS)
        {
            mySpriteRenderer.sprite = myS;
        }
    }

    void SpawnPartical(GameObject par)
    {
        if (HairMakerManager.allPar.Count < 200)
        {
            GameObject go = (GameObject)Instantiate(par, HairMakerManager.touchPosition, Quaternion.identity);
            HairMakerManager.allPar.Add(go);
            go.transform.parent = HairMakerManager.XPParent;

        }
    }

    /// <summary>
    /// The manager calls this for tap-style modes when it picks this strand; Wind, Straight and
    /// WaterWash are handled in Update instead.
    /// </summary>
    public void doMouseDownAction()
    {
        switch (HairMakerManager.gameType)
        {
            case HairMakerManager.GAMETYPE.Cut:
                Cut();
                break;
            case HairMakerManager.GAMETYPE.Restore:
                Restore();
                break;
            case HairMakerManager.GAMETYPE.SpawnXP:
                SpawnPartical(HairMakerManager.parXP);
                break;
            case HairMakerManager.GAMETYPE.colorChange:
                ChangeColor(HairMakerManager.myColor);
                break;
            case HairMakerManager.GAMETYPE.textureChange:
                ChangeTexture(HairMakerManager.myText);
                break;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // T1 and T2 tools act only if the touch point lies in this strand's bounds, nudged up 0.2
        // (and also left 0.2 for T1). They then show the tool's particle, start its sound if idle,
        // set its Animator stage to 1 and swap the strand's sprite to Text1 or Text2.
        if (other.tag == "T1")
        {
            if (!collider2D.bounds.Contains(HairMakerManager.touchPosition + new Vector3(-0.2f, 0.2f, 0)))
            {
                return;
            }
            showPar(other.GetComponent<ItemPlay>());
            
            if (other.audio != null && !other.audio.isPlaying)
            {
                other.audio.Play();
            }
            ChangeTexture(HairMakerManager.Text1);
            Animator ani = other.GetComponent<Animator>();
            if (ani != null)
            {
                ani.SetInteger("stage", 1);
            }
        }
        if (other.tag == "T2")
        {
            if (!collider2D.bounds.Contains(HairMakerManager.touchPosition + new Vector3(0, 0.2f, 0)))
            {
                return;
            }
            showPar(other.GetComponent<ItemPlay>());
            if (other.audio != null && !other.audio.isPlaying)
            {
                other.audio.Play();
            }
            Animator ani = other.GetComponent<Animator>();
            if (ani != null)
            {
                ani.SetInteger("stage", 1);
            }
            ChangeTexture(HairMakerManager.Text2);
        }

        // ChangeColor tools take their colour from their ItemPlay component.
        if (other.tag == "ChangeColor")
        {
            if (!collider2D.bounds.Contains(HairMakerManager.touchPosition + new Vector3(0, 0.2f, 0)))
            {
                return;
            }
            showPar(other.GetComponent<ItemPlay>());
            ChangeColor(other.GetComponent<ItemPlay>().myColor);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        
        // A Shorter tool starts the animation on its first child, moving stage 0 to 1 only once.
        if (other.tag == "Shorter")
        {
            Animator ani = other.transform.GetChild(0).GetComponent<Animator>();
            if (ani.GetInteger("stage") == 0)
            {
                ani.SetInteger("stage", 1);
            }
        }
        // A Longer tool grows the strand by one Restore step each time it enters the trigger.
        if (other.tag == "Longer")
        {
            showPar(other.GetComponent<ItemPlay>());
            if (other.audio != null && !other.audio.isPlaying)
            {
                other.audio.Play();
            }
            Restore();
        }
        
    }
}
