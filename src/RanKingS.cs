/*
 * Shows the ten-slot distance leaderboard from AllManage.RankingStringMsgArrat. When
 * AllManage.IsUpdateRanking is set, it inserts the player's entry at slot AllManage.I and saves.
 */
using UnityEngine;
using UnityEngine.UI;
public class RanKingS : MonoBehaviour
{
  
    GameObject buttonAudio;
    public GameObject MinuteUI; //存储距离UI
    Text[] textArray = new Text[10];

    void Start()
    {
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;
        for (int i=0; i < textArray.Length;i++)
        {
           // MinuteUI needs at least ten children, in rank order, each with a Text.
           textArray[i] = MinuteUI.transform.GetChild(i).GetComponent<Text>();
        }
        for (int i = 0; i < AllManage.RankingStringMsgArrat.Length; i++)
        {
            // A null slot keeps the text the scene gives it.
            if (AllManage.RankingStringMsgArrat[i]!=null)
            {
                textArray[i].text = AllManage.RankingStringMsgArrat[i];
            }
           
        }
        SetMinuteForward10();

    }
  
    void Update()
    {

    }
    public void OnRanKingRuturnButton()
    {
        GameObject audio1 = Instantiate(buttonAudio);
        Destroy(audio1, 1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
    /// <summary>
    /// 距离排行榜
    /// </summary>
    void SetMinuteForward10()
    {
        // Clearing the flag first keeps a reload of this scene from inserting the same entry
        // twice.
        if (AllManage.IsUpdateRanking)
        {
            AllManage.IsUpdateRanking = false;
            // A text of exactly "0" marks an empty slot, which is filled without shifting the
            // others.
            if (textArray[AllManage.I].text.Equals("0"))
            {
                textArray[AllManage.I].text = AllManage.PlayerName + ":" + AllManage.RanKing10Array[AllManage.I] + "米";
                AllManage.RankingStringMsgArrat[AllManage.I] = textArray[AllManage.I].text;
            }
            else
            {
                // Moves entries down one place from the bottom and drops the old tenth. Example:
                // with I = 2, slot 8 goes into 9 and so on down to 2 into 3; the loop breaks at i
                // = 3 and writes the player into slot 2. With I = 9, only slot 9 is replaced.
                for (int i = textArray.Length - 1; i > 0; i--)
                {
                    textArray[i].text = textArray[i - 1].text;
                    AllManage.RankingStringMsgArrat[i] = AllManage.RankingStringMsgArrat[i - 1];
                    if ((i - 1) == AllManage.I || i == AllManage.I)
                    {
                        textArray[AllManage.I].text = AllManage.PlayerName + ":" + AllManage.RanKing10Array[AllManage.I] + "米";
                        AllManage.RankingStringMsgArrat[AllManage.I] = textArray[AllManage.I].text;
                        break;
                    }
                }
            }
            StartManage._instance.SaveJson();
        }

    }
}
