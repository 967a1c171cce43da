/*
 * Moves its object forward in world space each physics step and halts it while AllManage.IsStop is
 * true.
 */
using UnityEngine;

public class SnowMove : MonoBehaviour
{
    public int speed = 30;
    bool isSpeed;
    void Start()
    {

    }
    void Update()
    {

    }
    void FixedUpdate()
    {
        if (AllManage.IsStop)
        {
            speed = 0;
            isSpeed = true;
        }
        // isSpeed makes the reset to 30 happen once after each stop, so any other speed set in
        // between is kept.
        if (!AllManage.IsStop&&isSpeed)
        {
            isSpeed=false;
            speed = 30;
        }
        transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);//滑雪速度
    }
    void StopThis(Collider o)
    {
        speed = 0;
    }
}
