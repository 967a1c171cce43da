/*
 * Shakes a transform for a set time. OnEnable records its local position, and each frame while
 * shake is positive the transform is offset by a random point within shakeAmount. Meanwhile shake
 * drops by deltaTime times decreaseFactor, so the defaults last two seconds, after which the
 * transform snaps back. Setting shake above zero again starts a new shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;		
   private Vector3 originalPos;

    public float shake = 2f;			//控制摇晃时间
    public float shakeAmount = 0.7f;	//控制摇晃距离大小
    public float decreaseFactor = 1.0f;	//控制摇晃衰减值（越大越明显）

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }


    void Start()
    {
    }


    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }
    
   // Update is called once per frame
    void Update()
    {

        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;		
            camTransform.localPosition = originalPos;
        }
    }

}
