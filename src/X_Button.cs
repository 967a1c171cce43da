/*
 * Closes the window this button sits in by deactivating its parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class X_Button : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }
    ///// <summary>
    ///// XX按钮 关闭礼包窗口
    ///// </summary>
    public void OnClose_LiBaoUI()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
