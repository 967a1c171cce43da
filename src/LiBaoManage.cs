/*
 * Shows the gift-pack panel that matches the strategy ID and pack type, asks the Android activity
 * for payment, and credits gold once a purchase or reissue comes in. The chosen pack is kept in
 * the static LiBao_Serial, so ShowLiBao must run before Buy_Request and DownDJ, which both read
 * it. Delivery adds gold to AllManage.PlayerGold, closes every child panel, refreshes SelectPlayer
 * and saves.
 */
using UnityEngine;
using System;
public class LiBaoManage : MonoBehaviour
{
    /// <summary>
    /// Each instance's Awake overwrites this, so it points to the most recent one.
    /// </summary>
    public static LiBaoManage _instance;
    public GameObject CL2_liBao1;//第二次登陆游戏
    public GameObject CL2_liBao2;
    public GameObject CL3_liBao1;
    public GameObject CL3_liBao2;
    public GameObject CL4_liBao1;
    public GameObject CL4_liBao2;

    //购买道具弹出框
    public GameObject LiBao1_DaoJuK;//遮罩
    public GameObject LiBao2_DaoJuK;//遮罩

    public GameObject PaymentSuccessTs_Img;//支付成功提示
    public GameObject PaymentFailure_Img;//支付失败提示
    /// <summary>
    /// 0 for pack one and 1 for pack two; being static, it keeps its value across scenes until the
    /// next ShowLiBao.
    /// </summary>
    public static int LiBao_Serial;//存储购买商品

    public GameObject caven;
    void Awake()
    {
        _instance = this;
        // Keeps this object and caven through scene loads, so the pack panels outlive scene
        // changes.
        DontDestroyOnLoad(this.gameObject);
        DontDestroyOnLoad(caven);//侧边栏
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    ///// <summary>
    ///// 显示礼包
    ///// </summary>
    ///// <param name="liBaoType"></param>
    public void ShowLiBao(LiBaoType liBaoType)
    {
        // Valid strategy IDs are 1 to 4; any other value is logged and nothing is shown.
        if (AllManage.CLID < 1 || AllManage.CLID > 4)
        {
            Debug.LogError("策码有误：" + AllManage.CLID);
            return;
        }
        if (AllManage.CLID == 1)
        {
            Debug.LogError("策略一无礼包");
            return;
        }
        // Example: CLID 3 with LIBAO2 sets LiBao_Serial to 1 and shows CL3_liBao2.
        if (liBaoType == LiBaoType.LIBAO1)
        {
            //第几个商品
            LiBao_Serial = 0;
            if (AllManage.CLID == 2)
            {
                CL2_liBao1.gameObject.SetActive(true);
            }
            else if (AllManage.CLID == 3)
            {
                CL3_liBao1.gameObject.SetActive(true);
            }
            else if (AllManage.CLID == 4)
            {
                CL4_liBao1.gameObject.SetActive(true);
            }

        }
        else if (liBaoType == LiBaoType.LIBAO2)
        {
            LiBao_Serial = 1;
            if (AllManage.CLID == 2)
            {
                CL2_liBao2.gameObject.SetActive(true);
            }
            else if (AllManage.CLID == 3)
            {
                CL3_liBao2.gameObject.SetActive(true);
            }
            else if (AllManage.CLID == 4)
            {
                CL4_liBao2.gameObject.SetActive(true);
            }

        }
        else
        {
            print("策略参数异常" + AllManage.CLID);
        }
    }
    /// <summary>
    /// 商品请求
    /// </summary>
    public void Buy_Request()
    {

        // Price and label follow the serial; any serial other than 0 or 1 keeps the default price
        // of 10 and an empty label.
        int id = LiBao_Serial;
        float price=10;
        string GoodInfo=string.Empty;
        if (LiBao_Serial == 0)
        {
            GoodInfo = "10000金币";
            price = 10.00f; 
        }
        else if (LiBao_Serial == 1) 
        {
            GoodInfo = "30000金币";
            price = 20.00f;
        }
        print("ID:"+id);
        // Calls Pay on the current Unity Android activity with id, price and label as strings, for
        // example "1", "20" and "30000金币", since float ToString drops the trailing zeros of
        // 20.00f. This path needs the Android player runtime.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("Pay", new object[] { id.ToString(), price.ToString(), GoodInfo});
            }
        }
        print("发起购买请求，下发道具ID：" + LiBao_Serial + ",道具价格：" + price + "，道具名称" + GoodInfo + "");
    }
    /// <summary>
    /// 关闭礼包
    /// </summary>
    void ColseLiBao()
    {
        // Deactivates every direct child of this object, whichever pack panels happen to be
        // showing.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 下发道具
    /// </summary>
    /// <param name="i"></param>
    public void DownDJ(string i)
    {
        // The amount depends only on LiBao_Serial: 10000 gold and mask one for 0, 30000 gold and
        // mask two for 1.
        try
        {
            //购买道具开启遮罩
            if (LiBao_Serial == 0)
            {
                AllManage.PlayerGold += 10000;
                LiBao1_DaoJuK.SetActive(true);
                StartManage._instance.SaveJson();
                print("下发道具：10000金币");
            }
            else if (LiBao_Serial == 1)
            {
                AllManage.PlayerGold += 30000;
                LiBao2_DaoJuK.SetActive(true);
                StartManage._instance.SaveJson();
                print("下发道具：30000金币");
            }

            // Panels close and SelectPlayer refreshes whatever the serial is.
            ColseLiBao();
            SelectPlayer._instance.UpdatePlayerMsg();
            StartManage._instance.SaveJson();
            print("支付完成,保存数据,道具ID为：" + LiBao_Serial);
        }
        catch (Exception ex)
        {
            // An exception from any step above is logged, and the steps after it are skipped.
            Debug.LogError("礼包弹出异常信息：" + ex.Message);
        }
    }

    /// <summary>
    /// Credits by the given ID instead of LiBao_Serial, with the same amounts as DownDJ but no
    /// mask.
    /// </summary>
    public void Reissue_DownDJ(int RsId)
    {
        try
        {
            if (RsId == 0)
            {
                ColseLiBao();
                AllManage.PlayerGold += 10000;
                StartManage._instance.SaveJson();
                print("下发道具：10000金币”");
            }
            else if (RsId == 1)
            {
                ColseLiBao();
                AllManage.PlayerGold += 30000;
                StartManage._instance.SaveJson();
                print("下发道具:30000金币”");
            }
            SelectPlayer._instance.UpdatePlayerMsg();
            StartManage._instance.SaveJson();
            print("补发道具完成,保存数据,补发Id" + RsId);
        }
        catch (Exception ex)
        {
            Debug.LogError("礼包弹出异常信息：" + ex.Message);
        }
    }
    public void PaymentSuccessTs()
    {
        // Turning the prompt off before on replays its enable-time behaviour even when it is
        // already visible.
        PaymentSuccessTs_Img.SetActive(false);
        PaymentSuccessTs_Img.SetActive(true);
        print("显示支付成功");
    }
    /// <summary>
    /// 支付失败消息
    /// </summary>
    /// <param name="str"></param>
    public void  PaymentFailure(string str)
    {
        // Uses the same off-then-on restart as the success prompt.
        PaymentFailure_Img.SetActive(false);
        PaymentFailure_Img.SetActive(true);
    }
    

}
