using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	/// <summary>
	/// Static, so toggling it starts or stops every instance at once.
	/// </summary>
	public static bool rotating = true;	//Bool to detect if the camera rotation is activated

	public Transform rotationCenter;	//The parent to rotate around
	public float speed = 30f;			//The rotation speed

	void Update()
	{
		if (rotating) transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
