/*
 * Runs a gacha machine screen. A click starts the machine animation, lights and sound, and 5.3
 * seconds later StopAtr charges 10 gold, rolls a prize, shows it in prizePanel and saves. Badge
 * prizes add to AllManage.PlyaerBadgeCountList, keyed by the badge sprite names that Start loads.
 * The gold label is refreshed every frame, and the OK button hides the prize window again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NiuDanManage : MonoBehaviour
{
    public Text PlayerNiuDanUIGold;
    public Animator laoHuaji;

    public GameObject light1;
    public GameObject light2;
    public GameObject light3;

    GameObject buttonAudio;
    GameObject laoHuJiAudio;
    GameObject errorAudio;
    GameObject Audio;
    //消息窗口
    public GameObject prizePanel;//窗口
    public Image logoImage;//标识图片
    public Text msgText;//消息文本
    public Image goldTextImage;//数量图片
    //徽标
    List<Sprite> BadgeSpriteList=new List<Sprite>();
    public string keySprite;//实例对象的值
    private Sprite GoldlogoSprite;//金币标识
    private Sprite _10Sprite;//十个
    private Sprite _25Sprite;//二十五个
    private Sprite _50Sprite;//五十

    /// <summary>
    /// Cleared on click and set again in StopAtr, so a second spin cannot start before the first
    /// result appears.
    /// </summary>
    bool IsClike = true;//按钮防重复点击
    void Start()
    {
        laoHuaji = GameObject.Find("LaoHuJi").GetComponent<Animator>();
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;
        errorAudio = Resources.Load("ErrorAudio") as GameObject;
        laoHuJiAudio = Resources.Load("LaohujiAudio") as GameObject;
        GoldlogoSprite = Resources.Load<Sprite>("Gold");
        _10Sprite= Resources.Load<Sprite>("10");
        _25Sprite = Resources.Load<Sprite>("25");
        _50Sprite = Resources.Load<Sprite>("50");
        // Loads Badge/Badge0 to Badge4 in index order and seeds a zero count per name only while
        // the shared dictionary has fewer than five entries, so counts already loaded are kept.
        for (int i = 0; i < 5; i++)
        {
            BadgeSpriteList.Add(Resources.Load<Sprite>("Badge/Badge"+i));
            if (AllManage.PlyaerBadgeCountList.Count < 5)
            {
                AllManage.PlyaerBadgeCountList.Add(BadgeSpriteList[i].name, 0);
            }
            foreach (var item in AllManage.PlyaerBadgeCountList)
            {
            }
        }
    }

    void Update()
    {
        // Adding an empty string turns the int into text.
        PlayerNiuDanUIGold.text = AllManage.PlayerGold + string.Empty;

    }
    public void OnNiuDanButton()
    {
        // Gold is not checked on click; StopAtr takes the cost when the animation ends.
        if (IsClike)
        { IsClike = false;
            GameObject audio1 = Instantiate(buttonAudio);
            Destroy(audio1, 1f);
            GameObject audio2 = Instantiate(laoHuJiAudio);
            Destroy(audio2, 5f);
            laoHuaji.SetBool("Play", true);
            light1.SetActive(true);
            light2.SetActive(true);
            light3.SetActive(true);
            // Fires just after the 5-second machine sound object is destroyed.
            Invoke("StopAtr", 5.3f);
        }
       
    }
    public void OnNiuDanReturnButton()
    {
        GameObject audio1 = Instantiate(buttonAudio);
        Destroy(audio1, 1f);
        // Returns to the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    void StopAtr()
    {
        // A spin costs 10 gold; with less, nothing is rolled and the not-enough-gold message is
        // shown.
        if (AllManage.PlayerGold >= 10)
        {
            AllManage.PlayerGold -= 10;
            GameObject audio1 = Instantiate(buttonAudio);
            Destroy(audio1, 1f);
            laoHuaji.SetBool("Play", false);
            light1.SetActive(false);
            light2.SetActive(false);
            light3.SetActive(false);
            IsClike = true;
            // The integer Range leaves out its upper bound, so value runs from 0 to 11. 0 to 3 (4
            // in 12) gives nothing; 4, 5 and 6 give 10, 25 and 50 gold; 7 to 11 (5 in 12) give a
            // badge.
            int value = UnityEngine.Random.Range(0, 12);
            if (value<=3)
            {
                msgText.text = "谢 谢 惠 顾  ！";
            }
            else
            {
                msgText.text = "恭 喜 您 获 得";
                if (value==4)
                {
                    logoImage.sprite = GoldlogoSprite;
                    goldTextImage.gameObject.SetActive(true);
                    goldTextImage.sprite = _10Sprite;
                    AllManage.PlayerGold += 10;
                }
                else if(value == 5)
                    {
                    logoImage.sprite = GoldlogoSprite;
                    goldTextImage.gameObject.SetActive(true);
                    goldTextImage.sprite = _25Sprite;
                    AllManage.PlayerGold += 25;
                }else if (value == 6)
                {
                    logoImage.sprite = GoldlogoSprite;
                    goldTextImage.gameObject.SetActive(true);
                    goldTextImage.sprite = _50Sprite;
                    AllManage.PlayerGold += 50;

                }
               
                else
                {
                    // Picks one of the five badges evenly and increments the entry whose key
                    // equals that sprite's name; keySprite keeps the last key won.
                    int randomNum = UnityEngine.Random.Range(0, 5);
                    logoImage.sprite = BadgeSpriteList[randomNum];
                    foreach (var item in AllManage.PlyaerBadgeCountList)
                    {
                        if (BadgeSpriteList[randomNum].name.Equals(item.Key))
                        {
                            keySprite = item.Key;
                            AllManage.PlyaerBadgeCountList[keySprite]++;
                            break;
                        }
                    }

                }
            }



        }
        else
        {
            GameObject audio1 = Instantiate(errorAudio );
            Destroy(audio1, 2f);
            laoHuaji.SetBool("Play", false);
            light1.SetActive(false);
            light2.SetActive(false);
            light3.SetActive(false);
            IsClike = true;
            msgText.text = "您 的 金 币 不 足  ！";
        }
        //开启消息窗口
        prizePanel.SetActive(true);
        // Both branches open the prize window just above and save here, so the charge and the win
        // are stored at once.
        StartManage._instance.SaveJson();
    }
    public void OnNiuDanOKButton()
    {
        // The amount image is hidden along with the window because only gold prizes turn it on.
        GameObject audio1 = Instantiate(buttonAudio);
        Destroy(audio1, 1f);
        //隐藏数量图片
        goldTextImage.gameObject.SetActive(false);
        prizePanel.SetActive(false);
    }
}
