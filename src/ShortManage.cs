/*
 * Opens and closes two recharge panels. It forwards the two recharge choices to LiBaoManage by
 * setting the static LiBao_Serial to 0 or 1 and then calling Buy_Request. Every button handler
 * first spawns the button-sound prefab loaded in Start and destroys the clone after one second.
 */
using UnityEngine;


public class ShortManage : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; SelectPlayer.On_ChouZhi reaches OnShortShowButton through this handle.
    /// </summary>
    public static ShortManage _instance;
    public GameObject shortPanel1;
    public GameObject shortPanel2;

    GameObject buttonAudio;
    private void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        //加载按钮音效
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;
    }
    /// <summary>
    /// 点击充值按钮
    /// </summary>
    public void OnStartShortShowButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        shortPanel1.SetActive(true);
    }
    public void OnStartShortReturnButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        shortPanel1.SetActive(false);
    }

    public void OnShortShowButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        shortPanel2.SetActive(true);
    }

    public void OnShortReturnButton()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        shortPanel2.SetActive(false);
    }
    //选择第一个充值选项
    public void OnShortButton1()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        // Selects the first option by writing 0 to the static serial just before the purchase
        // request.
        LiBaoManage.LiBao_Serial = 0;
        LiBaoManage._instance.Buy_Request();

    }
    //选择第二个充值选项
    public void OnShortButton2()
    {
        GameObject audio = GameObject.Instantiate(buttonAudio);
        GameObject.Destroy(audio, 1);
        LiBaoManage.LiBao_Serial = 1;
        LiBaoManage._instance.Buy_Request();
    }
}
