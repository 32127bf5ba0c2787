using UnityEngine;

/// <summary>
/// Flies a bullet or flame in a straight line from spawnPoint toward targetPoint at speed, with a
/// random spread of ±accuracy degrees, and lets it drop while gravity is above 0. Hits and lifetime
/// are left to bullet and fire.
/// </summary>
public class shootBullet : MonoBehaviour
{
    public Vector3 spawnPoint;
    public Vector3 targetPoint;
    public float speed;
    public float accuracy;
    public float gravity;

    private Rigidbody2D thisRigidbody;
    private float ankathete;
    private float gegenkathete;
    private float gravityCounter;

    /// <summary>
    /// The shooter sets the fields right after Instantiate, so the direction is fixed here, once,
    /// the same way rocket aims its straight flight.
    /// </summary>
    private void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();

        float smallAnkathete = targetPoint.x - spawnPoint.x;
        float smallGegenkathete = targetPoint.y - spawnPoint.y;

        // Angle measured from the vertical (dx/dy), hence Sin for x and Cos for y; the spread is
        // turned from degrees into radians.
        float alpha = Mathf.Atan(smallAnkathete / smallGegenkathete);
        alpha += (Mathf.PI / 180) * Random.Range(-1f * accuracy, accuracy);

        ankathete = Mathf.Sin(alpha) * speed;
        gegenkathete = Mathf.Cos(alpha) * speed;

        // Atan only covers the upper half, so a target below flips both components and the sprite
        // turns the other way round.
        float shootingRotation = 90 - alpha * (180 / Mathf.PI);
        if (smallGegenkathete < 0)
        {
            ankathete *= -1;
            gegenkathete *= -1;
            shootingRotation = -90 - alpha * (180 / Mathf.PI);
        }

        transform.rotation = Quaternion.Euler(0, 0, shootingRotation);
    }

    private void FixedUpdate()
    {
        Vector3 move = new Vector3(ankathete, gegenkathete, 0);

        // The drop grows with flight time as rocket's does: gravity 0.5 lowers the vertical speed
        // by 0.5 after 3 s.
        if (gravity > 0)
        {
            move.y -= gravity * (gravityCounter / 3f);
        }
        gravityCounter += Time.fixedDeltaTime;

        thisRigidbody.MovePosition(transform.position + move * Time.fixedDeltaTime);
    }
}
