/*
 * Spins its object about its local Y axis.
 */
using UnityEngine;

public class PlayerRotate : MonoBehaviour
{

    public float RotateSpeed = 35.0f;

    void Start()
    {

    }
    void Update()
    {
        MyRotate();
    }
    /// <summary>
    /// 玩家旋转
    /// </summary>
    void MyRotate()
    {
        // Scaling by deltaTime makes RotateSpeed degrees per second; 35 gives a full turn in about
        // 10.3 seconds.
        transform.Rotate(new Vector3(0, 1, 0) * RotateSpeed * Time.deltaTime);

    }

}
