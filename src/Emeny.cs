/*
 * Controls an enemy that mostly stays put while far ahead of a living player on z, then moves
 * along its facing each physics step and steers away from objects tagged Tree that four forward
 * raycasts detect. Turns run as frame-by-frame coroutines guarded by isRotate, and RetrunDis eases
 * yaw back toward straight ahead while no turn runs. Trigger and collision callbacks set the
 * isdie, iscolisiTree, isAtkPlayer and isColisionPlayer flags, which EnemyDie reads each step to
 * slide the body with a decaying speed before scheduling its removal. Touching the player either
 * sets the player's isdie or, once per enemy, shows a badge sprite and increments a shared badge
 * count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Emeny : MonoBehaviour
{

    /// <summary>
    /// Start overwrites both camera fields with lookups of the scene object named CameraPoint and
    /// its child Main Camera.
    /// </summary>
    public Transform MainCamera;
    public Transform CameraPoint;
    /// <summary>
    /// These are the left and right trail children; Start gives both the same random colour.
    /// </summary>
    private TrailRenderer rendererLeft;
    private TrailRenderer rendererRight;
    private Transform player;
    /// <summary>
    /// whiteSmoke holds the loaded SmokePoint prefab. smokeobj is the single instance that Start
    /// spawns, Update keeps on the enemy's position, and the enemy removes when it is removed.
    /// </summary>
    private GameObject whiteSmoke;
    private GameObject smokeobj;
    private GameObject manage;

    /// <summary>
    /// Its name selects which AddBadgeSprite child lights up and which
    /// AllManage.PlyaerBadgeCountList entry is incremented when the player is hit while isAtkPlayer
    /// is false.
    /// </summary>
    public Sprite enemyBagde;

    private Transform addBadgeSprite;
    /// <summary>
    /// These are the children of the AddBadgeSprite object under CameraPoint, gathered once in
    /// Start.
    /// </summary>
    private List<GameObject> addBadgeSpriteList = new List<GameObject>();

    private GameObject GoldAudioBagde;

    private float sliderSpeed = 200f;
    /// <summary>
    /// This is the speed passed to EnemyMove. FixedUpdate switches it between 0 and 30 after each
    /// move, so a change takes effect on the next physics step.
    /// </summary>
    private int MoveSpeed = 30;
    private string keyS;

    private Vector3 startRotat;
    private Vector3 v;

    /// <summary>
    /// This is the speed of the slide after death. EnemyDie lowers it by 0.3 per physics step and
    /// clamps it at 0, so starting from 35 it takes about 117 steps to stop.
    /// </summary>
    private float respeed = 35f;
    private Rigidbody rig;

    private GameObject MenXaingAudio;
    private bool isdie = false;
    /// <summary>
    /// isdie stops EnemyMove and RetrunDis. iscolisiTree and isColisionPlayer choose the slide
    /// direction in EnemyDie. isAtkPlayer makes a later player collision set the player's isdie
    /// instead of awarding a badge. isMove latches true once the player is within 80 units on z.
    /// </summary>
    private bool isRay1 = false, isRay2 = false, isRay3 = false, isRay4 = false, iscolisiTree = false, isAtkPlayer = false, isMove;
    private bool isColisionPlayer;

    /// <summary>
    /// Each obstacle ray reaches only this far, so a Tree more than 15 units ahead is not seen.
    /// </summary>
    private int rayLength = 15;
    /// <summary>
    /// This is cleared while a turn coroutine runs; both the turn choice in EnemyMove and RetrunDis
    /// wait for it to be set again.
    /// </summary>
    private bool isRotate = true;
    /// <summary>
    /// This one-shot latch lets CollisionPlayer award at most one badge per enemy.
    /// </summary>
    private bool isBagde = true;
    // Use this for initialization
    void Start()
    {
        rendererLeft = transform.Find("rendererPoint_left").GetComponent<TrailRenderer>();
        rendererRight = transform.Find("rendererPoint_right").GetComponent<TrailRenderer>();

        // With int arguments Random.Range returns a whole number from 0 to 255; for example, 128
        // becomes 128/255, about 0.5, in the colour.
        float r = UnityEngine.Random.Range(0, 256);
        float g = UnityEngine.Random.Range(0, 256);
        float b = UnityEngine.Random.Range(0, 256);
        rendererLeft.material.color = new Color(r / 255, g / 255, b / 255);
        rendererRight.material.color = new Color(r / 255, g / 255, b / 255);

        startRotat = transform.eulerAngles;

        CameraPoint = GameObject.Find("CameraPoint").transform;
        MainCamera = CameraPoint.Find("Main Camera");
        player = GameObject.Find("Player").transform;

        addBadgeSprite = CameraPoint.transform.Find("AddBadgeSprite");

        // The prefabs are loaded from a Resources folder. MenXaingAudio is spawned on player
        // contact and GoldAudioBagde when a badge is awarded.
        whiteSmoke = Resources.Load("SmokePoint") as GameObject;
        MenXaingAudio = Resources.Load("Tree") as GameObject;
        manage = GameObject.Find("MyGameManage");

        smokeobj = Instantiate(whiteSmoke);
        rig = GetComponent<Rigidbody>();

        GoldAudioBagde = Resources.Load("GoldAudioPlay") as GameObject;

        for (int i = 0; i < addBadgeSprite.transform.childCount; i++)
        {
            addBadgeSpriteList.Add(addBadgeSprite.transform.GetChild(i).gameObject);
        }
    }
    void OnEnable()
    {
        // OnEnable runs before Start, so player is already set when Start looks it up again, and
        // it is refreshed whenever the enemy is re-enabled.
        player = GameObject.Find("Player").transform;

    }
    void Update()
    {
        // smokeobj becomes null once destroyed, which EnemyDie schedules at 5 seconds, earlier
        // than the enemy's own removal at 10.
        if (smokeobj != null)
        {
            smokeobj.transform.position = transform.position;
        }

    }
    void FixedUpdate()
    {
        // Rising above y 2 removes both the enemy and its smoke. Destroy is deferred, so the rest
        // of this step still runs.
        if (transform.position.y > 2)
        {
            Destroy(gameObject);
            Destroy(smokeobj.gameObject);
        }
        // Each step runs in this order: move, apply the death slide, ease yaw, then set MoveSpeed
        // for the next step. Time.deltaTime here returns the fixed timestep.
        EnemyMove(MoveSpeed);
        EnemyDie();
        RetrunDis();
        // isMove latches: once the gap on z drops below 80 it stays true.
        if ((transform.position.z - player.transform.position.z) < 80)
        {
            isMove = true;
        }

        // && binds tighter than ||, so the enemy stops when AllManage.IsStop is set, or when it is
        // more than 40 ahead of a living player while isMove is still false. Example: with a gap
        // of 100 and a living player the speed is 0; once the gap reaches 79, isMove latches and
        // the speed stays 30 unless IsStop is set.
        if ((transform.position.z - player.transform.position.z) > 40 && !player.GetComponent<MyPlayer>().isdie && !isMove || AllManage.IsStop)
        {
            MoveSpeed = 0;
        }
        else
        {
            MoveSpeed = 30;
        }
    }

    //怪物的移动方法
    private void EnemyMove(float speed)//怪物的移动方法
    {
        // A dead enemy stops here whatever MoveSpeed holds, because FixedUpdate overwrites the
        // MoveSpeed = 0 set in EnemyDie.
        if (!isdie)
        {
            // The enemy moves along its own facing in world space at speed units per second.
            transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);

            // Yaw is kept within about ±75 degrees: yaw from 76 to 199 snaps to 75, and yaw from
            // 200 to 279 snaps to -75, which reads back as 285. For example, a turn that ends at
            // 80 becomes 75.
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
                isRay1 = false;
            }


            // Four rays start 1 unit below the enemy at world x offsets +1.5, +0.4, -0.4 and -1.4,
            // and all point along its facing. A flag turns true only on a Tree hit and false only
            // when its ray hits nothing, so a hit on anything else keeps the previous value.
            RaycastHit hit;
            Vector3 b1 = new Vector3(transform.position.x + 1.5f, transform.position.y - 1.0f, transform.position.z);
            Ray ray1 = new Ray(b1, transform.forward);
            if (Physics.Raycast(ray1, out hit, rayLength))
            {
                if (hit.transform.tag.Equals("Tree"))
                {
                    isRay1 = true;
                }
            }
            else
            {
                isRay1 = false;
            }
            // The ray is drawn only as an editor Scene-view aid and has no effect on the game.
            Debug.DrawRay(b1, transform.forward.normalized * rayLength, Color.red);



            RaycastHit hit1;
            Vector3 b2 = new Vector3(transform.position.x + 0.4f, transform.position.y - 1.0f, transform.position.z);
            Ray ray2 = new Ray(b2, transform.forward);
            if (Physics.Raycast(ray2, out hit1, rayLength))
            {
                if (hit1.transform.tag.Equals("Tree"))
                {
                    isRay2 = true;
                }
            }
            else
            {
                isRay2 = false;
            }
            Debug.DrawRay(b2, transform.forward * rayLength, Color.red);

            RaycastHit hit2;
            Vector3 b3 = new Vector3(transform.position.x - 0.4f, transform.position.y - 1.0f, transform.position.z);
            Ray ray3 = new Ray(b3, transform.forward);
            if (Physics.Raycast(ray3, out hit2, rayLength))
            {
                if (hit2.transform.tag.Equals("Tree"))
                {
                    isRay3 = true;
                }
            }
            else
            {
                isRay3 = false;
            }
            Debug.DrawRay(b3, transform.forward * rayLength, Color.red);


            RaycastHit hit3;
            Vector3 b4 = new Vector3(transform.position.x - 1.4f, transform.position.y - 1.0f, transform.position.z);
            Ray ray4 = new Ray(b4, transform.forward);
            if (Physics.Raycast(ray4, out hit3, rayLength))
            {
                if (hit3.transform.tag.Equals("Tree"))
                {
                    isRay4 = true;
                }
            }
            else
            {
                isRay4 = false;
            }
            Debug.DrawRay(b4, transform.forward * rayLength, Color.red);

            // isRotate is false while a turn coroutine runs, so only one turn runs at a time. Hits
            // on the +x rays lower yaw; hits on the -x rays raise it; both centre rays pick at random.
            if (isRotate)
            {
                // When both sides report hits but not both centre rays, rays 1 and 2 take
                // precedence; for example, isRay1 and isRay4 both true starts RightRotation.
                if ((isRay1 || isRay2) && !(isRay2 && isRay3))
                {
                    StartCoroutine(RightRotation());
                }
                else if ((isRay3 || isRay4) && !(isRay2 && isRay3))
                {
                    StartCoroutine(LeftRotation());
                }
                else if (isRay2 && isRay3)
                {
                    // The int overload excludes the upper bound, so this yields 1 or 2 with equal
                    // odds.
                    int randomNum = UnityEngine.Random.Range(1, 3);
                    if (randomNum == 1)
                    {
                        StartCoroutine(RightRotation());
                    }
                    else
                    {
                        StartCoroutine(LeftRotation());
                    }
                }
            }
        }
    }


    /// <summary>
    /// This runs each step while no turn is active and the enemy is alive. Yaw between 100 and 360
    /// is pulled toward 360, and yaw between 1 and 85 is pulled toward 0, which straightens the
    /// enemy after a turn. RotateTowards treats the Euler angles as a vector, turning it by at most
    /// 0.2 radians and changing its length by at most 1 per call.
    /// </summary>
    private void RetrunDis()
    {
        if (isRotate && !isdie)
        {
            if (transform.eulerAngles.y < 360 && transform.eulerAngles.y > 100)
            {
                transform.eulerAngles = Vector3.RotateTowards(transform.eulerAngles, new Vector3(transform.eulerAngles.x, 360, transform.eulerAngles.z), 0.2f, 1);
            }

            if (transform.eulerAngles.y <= 85 && transform.eulerAngles.y > 1)
            {
                transform.eulerAngles = Vector3.RotateTowards(transform.eulerAngles, Vector3.zero, 0.2f, 1);
            }
        }
    }

    /// <summary>
    /// A Tree trigger always marks death and selects the sideways slide. Snow does the same only
    /// while the enemy is alive, so a later Snow touch leaves the slide chosen by a wall hit
    /// unchanged.
    /// </summary>
    private void OnTriggerEnter(Collider o)
    {
        if (o.transform.tag.Equals("Tree"))
        {
            isAtkPlayer = true;
            isdie = true;
            iscolisiTree = true;
        }
        if (o.transform.tag.Equals("Snow"))
        {
            if (!isdie)
            {
                isAtkPlayer = true;
                isdie = true;
                iscolisiTree = true;
            }
            else
            {
                return;
            }
        }

    }
    private void OnCollisionEnter(Collision o)
    {
        // A Wall hit leaves iscolisiTree false, so unless the player is hit afterwards, EnemyDie
        // slides the enemy straight back.
        if (o.transform.tag.Equals("Wall"))
        {
            isdie = true;
            isAtkPlayer = true;
        }
        if (o.transform.tag.Equals("Player"))
        {
            // When AllManage.isPlayAudio is set, any player contact spawns the MenXaingAudio
            // prefab and removes it after 2 seconds.
            if (AllManage.isPlayAudio)
            {
                GameObject AddBadgeObj = Instantiate(MenXaingAudio);
                Destroy(AddBadgeObj, 2);
            }

            // An enemy already downed by a tree, snow or a wall sets the player's isdie; a live
            // one awards a badge instead. Either way it then dies, and isColisionPlayer makes
            // EnemyDie use the random slide unless iscolisiTree is already set.
            if (isAtkPlayer)
            {
                player.GetComponent<MyPlayer>().isdie = true;
            }
            else
            {
                CollisionPlayer();
            }
            isdie = true;
            isColisionPlayer = true;
        }
    }

    /// <summary>
    /// This finds the AddBadgeSprite child whose name matches enemyBagde and switches it off and
    /// on, so it restarts even if already showing, then increments the matching count. Only the
    /// first match is used; if no child matches, only the GoldAudioBagde prefab is spawned.
    /// </summary>
    private void CollisionPlayer()
    {
        if (isBagde)
        {
            isBagde = false;
            GameObject AddBadgeObj = Instantiate(GoldAudioBagde);
            Destroy(AddBadgeObj, 2);
            for (int i = 0; i < addBadgeSpriteList.Count; i++)
            {
                if (addBadgeSpriteList[i].transform.name.Equals(enemyBagde.name))
                {
                    if (addBadgeSpriteList[i].activeInHierarchy)
                    {
                        addBadgeSpriteList[i].SetActive(false);
                    }
                    addBadgeSpriteList[i].SetActive(true);
                    // The break ends the key loop right after the matching entry is changed.
                    foreach (var item in AllManage.PlyaerBadgeCountList.Keys)
                    {
                        if (addBadgeSpriteList[i].name.Equals(item))
                        {
                            AllManage.PlyaerBadgeCountList[item]++;
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// This runs every physics step once isdie is set. It removes the Rigidbody, slides the enemy
    /// at respeed, and schedules removal of the smoke after 5 seconds and of the enemy after 10.
    /// </summary>
    private void EnemyDie()
    {
        if (isdie)
        {
            Destroy(rig);
            // Only a wall hit with no later player contact reaches this branch, and it slides the
            // enemy backwards.
            if (!iscolisiTree && !isColisionPlayer)
            {
                MoveSpeed = 0;
                respeed -= 0.3f;
                if (respeed <= 0)
                {
                    respeed = 0;
                }
                transform.Translate(-transform.forward * (respeed) * Time.deltaTime, Space.World);

            }
            else if (iscolisiTree)
            {
                // The slide direction depends on the enemy's side of the player's x: below it uses
                // transform.right, otherwise -transform.right.
                if (transform.position.x < player.position.x)
                {
                    MoveSpeed = 0;
                    respeed -= 0.3f;
                    if (respeed <= 0)
                    {
                        respeed = 0;
                    }
                    transform.Translate(transform.right * (respeed) * Time.deltaTime, Space.World);
                }
                else
                {
                    MoveSpeed = 0;
                    respeed -= 0.3f;
                    if (respeed <= 0)
                    {
                        respeed = 0;
                    }
                    transform.Translate(-transform.right * (respeed) * Time.deltaTime, Space.World);
                }

            }
            else
            {
                // After a player hit without a tree, Range(1, 4) yields 1 to 3, so back, right or
                // left is drawn anew each physics step.
                switch (UnityEngine.Random.Range(1, 4))
                {
                    case 1:
                        MoveSpeed = 0;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                        }
                        else
                        {
                            respeed -= 0.3f; 
                        }
                        transform.Translate(-transform.forward * (respeed) * Time.deltaTime, Space.World);
                        break;
                    case 2:
                        MoveSpeed = 0;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                        }
                        else
                        {
                            respeed -= 0.3f;
                        }
                        transform.Translate(transform.right * (respeed) * Time.deltaTime, Space.World);
                        break;
                    case 3:
                        MoveSpeed = 0;
                        respeed -= 0.3f;
                        if (respeed <= 0)
                        {
                            respeed = 0;
                        }
                        else
                        {
                            respeed -= 0.3f;
                        }
                        transform.Translate(-transform.right * (respeed) * Time.deltaTime, Space.World);
                        break;
                }

            }

            Destroy(smokeobj.gameObject, 5);
            Destroy(gameObject, 10);
        }
    }

    /// <summary>
    /// Yaw rises by 2 degrees per frame for 26 frames (i from 0 to 25), 52 degrees in all. isRotate
    /// is set again in the last pass so the next turn can start, and EnemyMove's ±75 clamp still
    /// applies during the turn.
    /// </summary>
    IEnumerator LeftRotation()
    {
        isRotate = false;

        for (int i = 0; i <= 25; i++)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, (transform.eulerAngles.y + 2), transform.eulerAngles.z);
            if (i == 25)
            {
                isRotate = true;
            }
            yield return 1;
        }
    }

    /// <summary>
    /// This mirrors LeftRotation, lowering yaw by 2 degrees per frame for 52 degrees in all; yield
    /// return 1 simply waits one frame.
    /// </summary>
    IEnumerator RightRotation()
    {
        isRotate = false;

        for (int i = 0; i <= 25; i++)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, (transform.eulerAngles.y - 2), transform.eulerAngles.z);
            if (i == 25)
            {
                isRotate = true;
            }
            yield return 1;
        }
    }
}
