using UnityEngine;

public class StartBuutonEvent : MonoBehaviour {
    // Use this for initialization
    public GameObject startUI;
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Called from an animation event on the door animation; it hides the start UI.
    /// </summary>
    public void DoorAnimationEvent()
    {
        startUI.SetActive(false);
    }
}
