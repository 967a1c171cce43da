/*
 * Moves the player forward every physics step at MoveSpeed and turns it from mouse drags in the
 * Windows editor or single-finger swipes on Android and iPhone. Yaw is kept within about ±75
 * degrees and eased back toward straight through delayed RetrunDis calls. Tree and Snow triggers
 * or a Wall collision set isdie; PlayerDie then zeroes MoveSpeed, slides the body while a speed
 * decays, and finally raises isShowDieUI, which GameManage polls to open its death screen. Gold
 * triggers count each coin both for this run and in AllManage.PlayerGold, and GameManage writes
 * MoveSpeed directly when pausing and resuming.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour
{
    //摄像机位置
    private Transform MainCamera;
    //摄像机父对象
    private Transform CameraPoint;
    //拖尾
    private TrailRenderer rendererLeft;
    private TrailRenderer rendererRight;
    //碰到金币产生的特效
    private GameObject goldEffct;
    //金币音效
    private GameObject goldAudioPrefab;
    //转弯音效
    private AudioSource longAudio;
    private AudioSource shorAudio;
    //撞击队里方向
    private Vector3 startRotat;
    private Vector3 v;
    //烟雾点
    private GameObject smokePoint;
    //下雪
    public GameObject sonw;

    /// <summary>
    /// Last horizontal drag amount. A value of 0 means no input, which lets FixedUpdate start
    /// straightening the player.
    /// </summary>
    private float x;
    //时间速度
    private float sliderSpeed = 100;
    public int MoveSpeed;
    //玩家速度
    private float respeed = 35;
    /// <summary>
    /// Chosen once in Start as 1, 2 or 3. It picks the slide direction after hitting a tree or
    /// snow.
    /// </summary>
    private int randomNum;
    //获得的金币
    public int GoldNum;
    //游戏结束撞击音效
    private AudioSource audio;
    private Animator atr;
    private Rigidbody rig;
    //是否碰到死亡
    public bool isdie;
    //是否碰到树木
    private bool iscolisiTree;
    /// <summary>
    /// Raised when the death slide finishes; GameManage reads it to show the death screen.
    /// </summary>
    public bool isShowDieUI;
    //玩家跑米
    public int playerMinute;




    // Use this for initialization
    void Start()
    {
        MoveSpeed = AllManage.selectPalyerSpeed;
        rendererLeft = transform.Find("rendererPoint_left").GetComponent<TrailRenderer>();
        rendererRight = transform.Find("rendererPoint_right").GetComponent<TrailRenderer>();
        // Integer Random.Range gives 0..255 per channel, which is scaled to 0..1, so both trails
        // share one random colour per run.
        float r = UnityEngine.Random.Range(0, 256);
        float g = UnityEngine.Random.Range(0, 256);
        float b = UnityEngine.Random.Range(0, 256);
        rendererLeft.material.color = new Color(r / 255, g / 255, b / 255);
        rendererRight.material.color = new Color(r / 255, g / 255, b / 255);
        startRotat = transform.eulerAngles;
        CameraPoint = GameObject.Find("CameraPoint").transform;
        MainCamera = CameraPoint.Find("Main Camera");
        smokePoint = GameObject.Find("SmokePoint");
        randomNum = UnityEngine.Random.Range(1, 4);
        goldEffct = Resources.Load("GoldEffect") as GameObject;
        goldAudioPrefab = Resources.Load("GoldAudioPlay") as GameObject;
        audio = transform.GetComponent<AudioSource>();
        longAudio = transform.Find("LongAudio").GetComponent<AudioSource>();
        shorAudio = transform.Find("ShortAudio").GetComponent<AudioSource>();
        rig = transform.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // The camera rig and smoke point follow the player each frame, and the height is pinned to
        // 0 so physics cannot lift or sink the player.
        CameraPoint.position = transform.position;
        smokePoint.transform.position = transform.position;
        if (transform.position.y != 0)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }
    }
    void FixedUpdate()
    {
        PlayerMove();
        PlayerDie();
        // With no steering input, straightening starts 0.05 s later; a call is scheduled every
        // physics step while x stays 0.
        if (x == 0 && isdie == false)
        {
            Invoke("RetrunDis", 0.05f);
        }
    }

    //玩家移动
    private void PlayerMove()
    {
        if (isdie == false)
        {
            transform.Translate(transform.forward * MoveSpeed * Time.deltaTime, Space.World);
            //PC的鼠标操控
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    x = 0;
                }
                if (Input.GetMouseButton(0))
                {
                    x = Input.GetAxis("Mouse X");
                    // Yaw is read as 0..360. Values in (75, 200) snap to 75, and the remaining
                    // values in (90, 280), which means 200..280, snap to -75, stored by Unity as
                    // 285. The drag turns the player only inside the allowed band.
                    if (transform.eulerAngles.y > 75 && transform.rotation.eulerAngles.y < 200)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, 75, transform.eulerAngles.z);
                    }
                    else if (transform.eulerAngles.y < 280 && transform.eulerAngles.y > 90)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, -75, transform.eulerAngles.z);
                    }
                    else
                    {
                        // Drags stronger than 0.7 in either direction play the long turn sound,
                        // and weaker ones play the short one.
                        if (x > 0.7f || x < -0.7f)
                        {
                            if (AllManage.isPlayAudio)
                                longAudio.Play();
                        }
                        else
                        {
                            if (AllManage.isPlayAudio)
                                shorAudio.Play();
                        }
                        // Dragging right lowers yaw: x = 0.5 at a 0.02 s step turns 100 × 0.5 ×
                        // 0.02 = 1 degree.
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - (sliderSpeed * x * Time.deltaTime), transform.eulerAngles.z);
                    }
                    // Each steering step also schedules a straightening call 0.6 s later.
                    Invoke("RetrunDis", 0.60f);
                }

            }
            //手机端滑动轴移动玩家
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // A lifted first touch clears the steering amount so straightening can begin.
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Moved)
                {
                    x = 0;
                }
                if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Moved)
                {
                    x = Input.GetAxis("Mouse X");
                    if (transform.eulerAngles.y > 75 && transform.rotation.eulerAngles.y < 200)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, 75, transform.eulerAngles.z);
                    }
                    else if (transform.eulerAngles.y < 280 && transform.eulerAngles.y > 90)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, -75, transform.eulerAngles.z);
                    }
                    else
                    {
                        if (x > 0.7f || x < -0.7f)
                        {
                            if (AllManage.isPlayAudio)
                                longAudio.Play();
                        }
                        else
                        {
                            if (AllManage.isPlayAudio)
                                shorAudio.Play();
                        }
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y - (sliderSpeed * x * Time.deltaTime), transform.eulerAngles.z);
                    }
                    Invoke("RetrunDis", 0.60f);
                }

            }


        }
    }
    //规律位置
    private void RetrunDis()
    {
        // Yaw between 1 and 85 degrees is eased toward the start rotation, and yaw between 260 and
        // 360 is eased toward 360, which is straight ahead. Vector3.RotateTowards on the Euler
        // vector limits each call to 0.1 radian of turn and 1 unit of length change.
        if (transform.eulerAngles.y <= 85)
        {
            if (transform.eulerAngles.y > 1)
            {
                transform.eulerAngles = Vector3.RotateTowards(transform.eulerAngles, startRotat, 0.1f, 1f);
            }
        }
        if (transform.eulerAngles.y < 360)
        {
            if (transform.eulerAngles.y > 260)
            {
                transform.eulerAngles = Vector3.RotateTowards(transform.eulerAngles, new Vector3(transform.eulerAngles.x, 360, transform.eulerAngles.z), 0.1f, 1f);
            }
        }
    }


    /// <summary>
    /// 碰到树死亡
    /// </summary>
    private void OnTriggerEnter(Collider o)
    {
        if (o.transform.tag.Equals("Tree"))
        {
            isdie = true;
            if (AllManage.isPlayAudio)
                audio.Play();
            iscolisiTree = true;
        }
        if (o.transform.tag.Equals("Gold"))
        {
            Gold(o.gameObject);
        }
        if (o.transform.tag.Equals("Snow"))
        {
            // Once the player is dead, further snow contacts are ignored, so this branch plays the
            // crash sound only once.
            if (isdie)
            {
                return;
            }
            isdie = true;
            if (AllManage.isPlayAudio)
                audio.Play();
            iscolisiTree = true;
        }
    }

    /// <summary>
    /// 碰到墙壁死亡
    /// </summary>
    private void OnCollisionEnter(Collision o)
    {
        // Walls set isdie without iscolisiTree, so PlayerDie uses its backward slide.
        if (o.transform.tag.Equals("Wall"))
        {
            isdie = true;
            if (AllManage.isPlayAudio)
                audio.Play();

        }
    }

    //玩家死亡
    private void PlayerDie()
    {
        if (isdie)
        {
            //设置抖动脚本开启
            MainCamera.GetComponent<CameraShake>().enabled = true;
            // Tree or snow hits slide the player back (1), right (2) or left (3) according to
            // randomNum. respeed starts at 35 and loses 0.3 per physics step, so the slide lasts
            // about 117 steps, about 2.3 s at the default 0.02 s step; case 3 subtracts twice,
            // halving that. isShowDieUI is raised on the step where respeed is found at or below
            // 0.
            if (iscolisiTree)
            {
                switch (randomNum)
                {
                    case 1:
                        MoveSpeed = 0;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                            isShowDieUI = true;
                        }
                        else
                        {
                            respeed -= 0.3f;
                        }
                        if (respeed != 0)
                            transform.Translate(-transform.forward * (respeed * Time.deltaTime), Space.World);
                        break;
                    case 2:
                        MoveSpeed = 0;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                            isShowDieUI = true;
                        }
                        else
                        {
                            respeed -= 0.3f;
                        }
                        if (respeed != 0)
                            transform.Translate(transform.right * (respeed * Time.deltaTime), Space.World);
                        break;
                    case 3:
                        MoveSpeed = 0;
                        respeed -= 0.3f;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                            isShowDieUI = true;
                        }
                        else
                        {
                            respeed -= 0.3f;
                        }
                        if (respeed != 0)
                            transform.Translate(-transform.right * (respeed * Time.deltaTime), Space.World);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                MoveSpeed = 0;
                if (respeed <= 0)
                {
                    respeed = 0;
                    isShowDieUI = true;
                }
                else
                {
                    respeed -= 0.3f;
                }
                if (respeed != 0)
                    transform.Translate(-transform.forward * (respeed * Time.deltaTime), Space.World);
            }
            // Removing the Rigidbody leaves the slide to plain transform moves, without physics
            // forces.
            Destroy(rig);
        }
    }
    //吃到金币
    private void Gold(GameObject o)
    {
        // GoldNum counts this run for the HUD, while AllManage.PlayerGold is the running total
        // that GameManage displays.
        GoldNum += 1;
        AllManage.PlayerGold += 1;
        GameObject temp = Instantiate(goldEffct);
        if (AllManage.isPlayAudio)
        {
            GameObject temp1 = Instantiate(goldAudioPrefab);
            Destroy(temp1, 1);
        }
        // The effect appears one unit ahead of the coin along the player's facing and is removed
        // after one second, as is the sound object.
        temp.transform.position = o.transform.position + this.transform.forward;
        temp.transform.rotation = o.transform.rotation;
        Destroy(temp, 1);
        Destroy(o.gameObject);
    }
}
