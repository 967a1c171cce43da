/*
 * Keeps the ground endless by leapfrogging segments. When the player is more than 300 units past a
 * segment's z, the segment moves 800 units forward and is refilled with fresh trees, gold and
 * enemies. Trees and gold are parented to the segment and kept in lists so the next refill
 * destroys them, while enemies are detached after placement and left behind. Every segment gets
 * gold in Start, and the segment named May2 also gets its first trees and enemies on its first
 * Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour
{
    //玩家
    private GameObject player;
    //树预设
    public List<GameObject> TreeList = new List<GameObject>();
    /// <summary>
    /// Gold and trees placed on this segment. Both are destroyed and cleared at the next refill.
    /// </summary>
    private List<GameObject> GlodCloseList = new List<GameObject>();
    private List<GameObject> TreeCloseList = new List<GameObject>();
    public GameObject GoldPrefab;
    private GameObject manage;
    //敌人预设
    public List<GameObject> EnemyList = new List<GameObject>();
    //树的随机数目
    private int RomdomTreeCount = 90;
    //金币随机数目
    private int RomdomGoldCount = 5;
    //enmey数目
    private int RomdomEnmeyCount = 5;
    //是否开始创建
    private bool isStartCreateTree = true;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player");
        manage = GameObject.Find("MyGameManage");
        CreateGold();
    }

    void OnEnable()
    {
    }
    private void Update()
    {
        IsStartCreateTree();
        MapMove();
        // A segment lifted above y 100 destroys itself.
        if (this.transform.position.y > 100)
        {
            Destroy(this.gameObject);
        }
    }
    //地图移动
    private void MapMove()
    {
        if ((player.transform.position.z - this.transform.position.z) > 300)
        {
            // Example: a segment at z 0 with the player at z 301 jumps to z 800. Each jump also
            // adds one enemy to later waves.
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 800);
            CreateTree();
            CreateGold();
            RomdomEnmeyCount++;
            CreateEnemy();
        }
    }
    private void CreateTree()
    {
        if (TreeCloseList.Count > 0)
        {
            // Old trees are destroyed and the list is emptied for the new ones.
            for (int i = 0; i < TreeCloseList.Count; i++)
            {
                Destroy(TreeCloseList[i].gameObject);
            }
            TreeCloseList.Clear();
        }
        if (transform.name.Equals("May1"))
        {
            // The <= bound places 91 trees. Integer Random.Range excludes its maximum, so x falls
            // in -83..105 and z in -200..200 local units, and the prefab index 0..8 needs at least
            // nine TreeList entries.
            for (int i = 0; i <= RomdomTreeCount; i++)
            {
                int RomRange_pos_x = UnityEngine.Random.Range(-83, 106);
                int RomRange_pos_z = UnityEngine.Random.Range(-200, 201);
                int clid = UnityEngine.Random.Range(0, 9);
                GameObject temp = Instantiate(TreeList[clid]);
                temp.transform.SetParent(transform);
                temp.transform.localPosition = new Vector3(RomRange_pos_x, -3, RomRange_pos_z);
                TreeCloseList.Add(temp);
            }
        }
        else
        {
            for (int i = 0; i <= RomdomTreeCount; i++)
            {
                int RomRange_pos_x = UnityEngine.Random.Range(-83, 106);
                int RomRange_pos_z = UnityEngine.Random.Range(-200, 201);
                int clid = UnityEngine.Random.Range(0, 9);
                GameObject temp = Instantiate(TreeList[clid]);
                temp.transform.SetParent(transform);
                temp.transform.localPosition = new Vector3(RomRange_pos_x, -3, RomRange_pos_z);
                TreeCloseList.Add(temp);
            }
        }
    }
    private void IsStartCreateTree()
    {
        if (isStartCreateTree && transform.name.Equals("May2"))
        {
            isStartCreateTree = false;
            CreateTree();
            CreateEnemy();
        }
    }
    private void CreateGold()
    {
        if (GlodCloseList.Count > 0)
        {
            for (int i = 0; i < GlodCloseList.Count; i++)
            {
                Destroy(GlodCloseList[i].gameObject);
            }
            GlodCloseList.Clear();
        }
        // The <= bound places six coins per refill.
        for (int i = 0; i <= RomdomGoldCount; i++)
        {
            int RomRange_pos_x = UnityEngine.Random.Range(-83, 106);
            int RomRange_pos_z = UnityEngine.Random.Range(-200, 201);
            GameObject Temp = Instantiate(GoldPrefab);
            Temp.transform.SetParent(transform);
            Temp.transform.localPosition = new Vector3(RomRange_pos_x, 0, RomRange_pos_z);
            GlodCloseList.Add(Temp);
        }
    }
    public void CreateEnemy()
    {
        // Uses < so exactly RomdomEnmeyCount enemies appear: 5 at first, 6 after the first leap,
        // and so on. The index 0..4 needs five EnemyList entries.
        for (int i = 0; i < RomdomEnmeyCount; i++)
        {
            //随机子对象id
            int Rom_EnemyClid = UnityEngine.Random.Range(0, 5);
            int RomRange_pos_x = UnityEngine.Random.Range(-83, 106);
            int RomRange_pos_z = UnityEngine.Random.Range(-200, 201);
            GameObject temp = Instantiate(EnemyList[Rom_EnemyClid]);
            temp.transform.SetParent(transform);
            temp.transform.localPosition = new Vector3(RomRange_pos_x, 0, RomRange_pos_z);
            // Unparenting after setting the local position keeps the world placement but frees the
            // enemy from the segment, so later leaps neither move nor destroy it.
            temp.transform.SetParent(null);
        }
    }
}
