using UnityEngine;

public class GoldRotation : MonoBehaviour
{
    private float RotateSpeed = 100.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        GoldRotate();
    }

    private void GoldRotate()
    {
        // Spins the coin about the world up axis at 100 degrees per second, framerate-independent
        // through deltaTime.
        transform.Rotate(new Vector3(0, 1, 0) * RotateSpeed * Time.deltaTime);
    }
}
