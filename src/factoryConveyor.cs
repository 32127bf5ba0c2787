using UnityEngine;

/// <summary>
/// Stops the conveyor animation once either factory object has been destroyed.
/// </summary>
public class factoryConveyor : MonoBehaviour
{
    public GameObject factoryLeft;
    public GameObject factoryRight;

    // Update is called once per frame
    void Update()
    {
        // Conveyor speed - linear motion only on usable machine
        if (factoryLeft == null || factoryRight == null)
        {
            // The speed is never restored here, so the conveyor stays stopped for good.
            GetComponent<Animator>().speed = 0;
        }
    }
}
