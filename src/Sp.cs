/*
 * Closes the splash screen: clears the first-open flag, turns on the main screen's AudioSource and
 * destroys this object.
 */
using UnityEngine;

public class Sp : MonoBehaviour
{
    public StartManage startManage;
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// 关闭Sp界面
    /// </summary>
    public void ColseSp()
    {
        AllManage.isShowSp_Img = false;
        startManage.transform.GetComponent<AudioSource>().enabled = true;//开启主界面音效
        Destroy(this.gameObject);//关闭Sp界面
    }

}
