/*
 * Handles the player ball's contacts: the four wall tags set matching flags and stop movement,
 * deadly tags kill the ball, and the win trigger ends the level. A win requires
 * dieukienwin.instance.sovatcan to be 0. It logs analytics, advances and saves level progress,
 * updates static counters, and sets isWin, which Update consumes once to start the NextLevel and
 * ActivePlayer coroutines. Awake publishes the static instance, and Start applies the saved sprite
 * and registers this object as GameManage's player.
 */
using DG.Tweening;
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class controller : MonoBehaviour
{
    public static controller instance;
    public Vector2 direction;
    public Vector2 realDirection;
    private Vector3 _dolech;
    private Vector2 pos;
    private Vector3 curren;
    void Awake()
    {
        instance = this;
        layerMask = LayerMask.GetMask("Ball");
    }


    private int diem = 10;
    private int deat = 1;
    private int win = 10;
    void Start()
    {
        pos = transform.position;
        pointBall = transform.position;
        prevPos = transform.position;
        count = 0;
        click = false;
        test = false;
        // The sprite is chosen by the saved MC index into imglock, the same key that Gifts writes
        // when a gift is used.
        GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
        GameManage.instance.player = this.gameObject;
    }


    private Vector3 prevPos;
    private Vector3 realPrevPos;
    public bool moveX;
    public bool moveY;

    private Vector3 wantPos;
    public float rankDistance = 0;
    int layerMask;
    bool right, left, down, up;
    public bool checknextleve;
    public int count;
    public bool click;
    public bool test;
    public static int vitriball;
    Vector2 pointBall;
    bool checkbox;
    public LayerMask mask;
    public float radius = .3f;
    void Update()
    {

        // isWin is cleared at once so the coroutines start only once per win. SmoothDamp runs for
        // this single frame only, so the ball moves just part of the way toward the goal.
        if (isWin == true)
        {
            isWin = false;
            transform.position = Vector2.SmoothDamp(transform.position, Win.transform.position, ref velocity, 0.2f);
            StartCoroutine(NextLevel());
            StartCoroutine(ActivePlayer());
        }
    }
    /// <summary>
    /// Hides the sprite 0.3 s after the win, before NextLevel's 1 s delay ends.
    /// </summary>
    IEnumerator ActivePlayer()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<SpriteRenderer>().enabled = false;
    }
    Vector2 oldPos;
    RaycastHit2D hitX;
    RaycastHit2D hitY;
    Vector2 offset;
    Vector2 worldMousePos;
    void OnCollisionEnter2D(Collision2D _target)
    {

        // Touching a wall tag sets its flag and stops both movement axes. OnCollisionExit2D clears
        // only the flag, so moveX and moveY stay false until they are set again.
        if (_target.gameObject.tag == "phai")
        {
            right = true;
            moveX = false;
            moveY = false;
        }
        if (_target.gameObject.tag == "trai")
        {

            left = true;
            moveX = false;
            moveY = false;
        }
        if (_target.gameObject.tag == "tren")
        {

            down = true;
            moveX = false;
            moveY = false;
        }
        if (_target.gameObject.tag == "duoi")
        {
            up = true;
            moveX = false;
            moveY = false;
        }
        // A deat-tagged collision runs the death sequence: sound, camera shake, death effect at
        // the ball's position, death count, and then Destroy plus Reload.
        if (_target.gameObject.tag == "deat")
        {
            SoundsManager.instance.Sounds("BOX HIT");
            Camera.main.GetComponent<CameraManager>().VibrateForTime(0.2f);
            GameManage.instance.eff_dead.transform.position = transform.position;
            GameManage.instance.eff_dead.GetComponent<ParticleSystem>().Play();
            textdeat.Addpoint(deat);
            click = true;
            SoundsManager.instance.PlayMusic();
            GameManage.reborn = true;
            Vibration.Vibrate(100);
            GameManage.instance.SetButtonsWhenDead();
            // Destroy takes effect only at the end of the frame, so the Reload call and the log
            // after it still run in this method.
            Destroy(gameObject);
            GameManage.instance.Reload();
            Debug.Log(2);
        }
        if (_target.gameObject.tag == "win")
        {
            if (dieukienwin.instance.sovatcan == 0)
            {
            }
        }
    }
    IEnumerator timeload()
    {
        yield return new WaitForSeconds(2f);
    }
    public GameObject Win;
    private Vector2 velocity;
    private bool isWin;
    void OnTriggerEnter2D(Collider2D _target)
    {
        if (_target.gameObject.tag == "win")
        {
            Win = _target.gameObject;
            if (dieukienwin.instance.sovatcan == 0)
            {
                isWin = true;
                FirebaseAnalytics.LogEvent("cpl_level_" + Loadmap.curren);
                FirebaseAnalytics.SetUserProperty("cpl_level", "level_" + Loadmap.curren);
                try
                {
                    // Levels 8, 12, 15 and 24 also send an AppsFlyer rich event. Any exception
                    // from it is swallowed so the win steps below still run.
                    if (Loadmap.curren == 8 || Loadmap.curren == 12 || Loadmap.curren == 15 || Loadmap.curren == 24)
                    {
                        Dictionary<string, string> eventValues = new Dictionary<string, string>() {
            {"af_content_id","1"},
            {"af_content_type","category_level"},
            {"af_quantity","1"},
            {"af_level",Loadmap.curren.ToString()}
        };
                        AppsFlyer.trackRichEvent("cpl_level_" + Loadmap.curren, eventValues);
                    }
                }
                catch (System.Exception)
                {

                    
                }
                Loadmap.instance.checkchaytime = false;
                // For example, winning level 5 with map at 5 sets curren and map to 6,
                // LevelUnlock6 to 6 and ticklock6 to 5. map only ever grows.
                Loadmap.curren += 1;
                if (Loadmap.curren > PlayerPrefs.GetInt("map"))
                    PlayerPrefs.SetInt("map", Loadmap.curren);
                PlayerPrefs.SetInt("LevelUnlock" + PlayerPrefs.GetInt("map"), Loadmap.curren);
                PlayerPrefs.SetInt("ticklock" + PlayerPrefs.GetInt("map"), Loadmap.curren - 1);
                Win.transform.DOPunchScale(new Vector3(1, 1, 1), 0.1f, 2, 0f);
                SoundsManager.instance.Sounds("Win");
                // checkGift counts wins up to a cap of 4.
                if (Loadmap.checkGift < 4)
                {
                    Loadmap.checkGift++;
                }
                // checkLater3 grows when neither checkFiveTime nor checkNoThanks is set, and
                // checkLater5 grows when only checkFiveTime is set. With checkNoThanks set,
                // neither counter changes.
                if (GameManage.instance.checkFiveTime == false && GameManage.instance.checkNoThanks == false)
                {
                    GameManage.checkLater3++;
                }
                else if (GameManage.instance.checkFiveTime == true && GameManage.instance.checkNoThanks == false)
                {
                    GameManage.checkLater5++;
                }
                // Disabling the collider stops further trigger callbacks from this ball, so one
                // goal cannot count the win twice.
                GetComponent<Collider2D>().enabled = false;
            }
        }
        // Each xuyen tag teleports the ball to a fixed scene position and clears
        // controllerclick.xetbegen.
        if (_target.gameObject.tag == "xuyen")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(6.81f, 1.73f, 1f);
        }
        if (_target.gameObject.tag == "xuyen1")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(-4.68f, -2.46f, 1f);
        }
        if (_target.gameObject.tag == "xuyen2")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(5.5f, -2.16f, 1f);
        }
        if (_target.gameObject.tag == "xuyen3")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(0f, 0f, 1f);
        }
        if (_target.gameObject.tag == "xuyen4")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(-1.15f, -3.23f, 1f);
        }
        if (_target.gameObject.tag == "xuyen5")
        {
            controllerclick.xetbegen = false;
            transform.position = new Vector3(4.12f, 3.09f, 1f);
        }
        if (_target.gameObject.tag == "deat")
        {
            // This is the same death sequence as in OnCollisionEnter2D, entered through a trigger
            // contact instead of a solid one.
            SoundsManager.instance.Sounds("BOX HIT");
            SoundsManager.instance.PlayMusic();
            Camera.main.GetComponent<CameraManager>().VibrateForTime(0.2f);
            textdeat.Addpoint(deat);
            click = true;
            Vibration.Vibrate(100);
            GameManage.reborn = true;
            GameManage.instance.SetButtonsWhenDead();
            GameManage.instance.eff_dead.transform.position = transform.position;
            GameManage.instance.eff_dead.GetComponent<ParticleSystem>().Play();
            GameManage.instance.Reload();
            Destroy(gameObject);

        }
       

    }
    /// <summary>
    /// After 1 s, flags the win on Loadmap, adds diem (10) to the score, and adds win (10) to the
    /// saved tienvang total, caching the new total in sotienvaoshop.ball.
    /// </summary>
    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(1f);
        Loadmap.instance.checkwin = true;
        textScore.Addpoint(diem);
        sotienvaoshop.ball = PlayerPrefs.GetInt("tienvang") + win;
        PlayerPrefs.SetInt("tienvang", sotienvaoshop.ball);
    }
    private float maxpos;
    void OnCollisionExit2D(Collision2D _target)
    {

        if (_target.gameObject.tag == "phai")
        {
            right = false;
        }
        if (_target.gameObject.tag == "trai")
        {
            left = false;
        }
        if (_target.gameObject.tag == "tren")
        {
            down = false;
        }
        if (_target.gameObject.tag == "duoi")
        {
            up = false;
        }

    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "trai")
        {
            checkbox = true;
        }
        
    }

    void OnMouseDrag()
    {

    }
}
