/*
 * Handles the select screen's return and start buttons, both of which stamp AllManage.TimeValue in
 * whole minutes.
 */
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
        AllManage.TimeValue = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute);
        // Off then on restarts the door panel even if it is already shown; ShowStartUI brings up
        // the start UI 2 seconds later.
        dorrPanel.SetActive(false);
        dorrPanel.SetActive(true);
        Invoke("ShowStartUI", 2f);

    }
  
    public void OnStartGame()
    {
        GameObject audio = Instantiate(buttonAudio);
        // Clearing the stop flag lets SnowMove move again in the scene at build index 1.
        AllManage.IsStop = false;
        Destroy(audio, 1f);
        AllManage.TimeValue = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMinute);
        SceneManager.LoadScene(1);
    }
   
    void ShowStartUI()
    {
        StartUI.SetActive(true);
    }
}
