using UnityEngine;
using UnityEngine.SceneManagement;
public class SeleManage : MonoBehaviour
{
    public GameObject dorrPanel;
    public GameObject StartUI;
    GameObject buttonAudio;
    void Start()
    {
        buttonAudio = Resources.Load("ButtonAudioObj") as GameObject;

    }
    public void OnReturn()
    {
        GameObject audio1 = Instantiate(buttonAudio);
        Destroy(audio1, 1f);
        AllManage.TimeValue = System.DateTime.Now.Month * 30 * 24 * 60 + System.DateTime.Now.Day * 24 * 60 + System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute;
        dorrPanel.SetActive(false);
        dorrPanel.SetActive(true);
        Invoke("ShowStartUI", 2f);

    }
  
    public void OnStartGame()
    {
        GameObject audio = Instantiate(buttonAudio);
        AllManage.IsStop = false;
        Destroy(audio, 1f);
        AllManage.TimeValue = System.DateTime.Now.Month * 30 * 24 * 60 + System.DateTime.Now.Day * 24 * 60 + System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute;
        SceneManager.LoadScene(1);
    }
   
    void ShowStartUI()
    {
        StartUI.SetActive(true);
    }
}
