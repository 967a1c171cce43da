/*
 * Hides its own object on the first left mouse press while it is active.
 */
using UnityEngine;

public class DJK_Close : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            gameObject.SetActive(false);
        }
	}
}
