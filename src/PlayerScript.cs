/*
 * Moves the player sideways from the Horizontal input axis, wraps it between the camera's left and
 * right screen edges, and fires bullets when space is pressed. Each shot and each sphere contact
 * changes counters in SphereGenerator's static fields, which that class checks on every frame to
 * end the round.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PlayerScript : MonoBehaviour
{
    public int speed;

    public Rigidbody Bullet;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 position;
        float single;

        float leftEdge = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float rightEdge = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        // The edges are checked on every frame before the move, so a step past an edge is
        // corrected on the next frame by a jump to the opposite edge.
        if ((transform.position.x < leftEdge)) 
        {
            position = transform.position;
            position.x = rightEdge;
            transform.position = position;
        }

        if ((transform.position.x > rightEdge)) 
        {
            position = transform.position;
            position.x = leftEdge;
            transform.position = position;
        }

        single = speed*Input.GetAxis("Horizontal")*Time.deltaTime;
        transform.Translate(Vector3.right * single);
        if (Input.GetKeyDown("space") == true)
        {
            Rigidbody rigidbody = null;
            Quaternion quaternion = transform.rotation;
            // Half a turn about y, so the bullet's left points along +x in the player's plane.
            quaternion.y = 1;
            quaternion.w = 0;
            rigidbody = (Rigidbody)Object.Instantiate(Bullet, transform.position, quaternion);
            // Each shot spends one of SphereGenerator's bullets; when the count reaches 0, the
            // generator ends the round.
            SphereGenerator.maximumBullets = SphereGenerator.maximumBullets - 1;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "Sphere")) 
        {
            SphereGenerator.lives = SphereGenerator.lives - 1;
            Object.Destroy(other.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
