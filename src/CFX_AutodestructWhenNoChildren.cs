using UnityEngine;

//Auto-destructs the gameObject if all children are destroyed

public class CFX_AutodestructWhenNoChildren : MonoBehaviour 
{

    private void Update()
    {
		// Checked every frame, so an object that starts without children is destroyed at once.
		if(transform.childCount == 0)
			GameObject.Destroy(gameObject);
    }
}
