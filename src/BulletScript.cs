/*
 * Moves a fired bullet, scores its hits on spheres and removes it. Each hit on a Sphere-tagged
 * collider adds 10 to the shared SphereGenerator.score. A full-size sphere shrinks to 0.8 and a
 * 0.8 sphere is destroyed, so a sphere that SphereScript set to scale 1 takes two hits.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class BulletScript : MonoBehaviour
{
    public int speed;

    public Material Material1;

    public Material Material2;

    public Material Material3;

    public Material Material4;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float single;
        // Movement is scaled by frame time, so speed is in units per second; bullets travel toward
        // their own negative x, which the player's half turn points along world +x.
        single = speed*Time.deltaTime;
        transform.Translate(Vector3.left * single);
        // Past x = 3 the bullet's material switches to Material2, and it is reassigned on every
        // frame after that.
        if (!(transform.position.x <= 3))
        {
            transform.renderer.material = Material2;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Any hit on a sphere scores and uses up the bullet, whatever the sphere's scale; a sphere
        // at a scale other than 1 or 0.8 only adds to the score.
        if ((other.tag == "Sphere")) 
        {
            SphereGenerator.score = SphereGenerator.score + 10;
            if ((other.gameObject.transform.localScale.x == 1f))
            {
                Vector3 localScale = other.gameObject.transform.localScale;
                localScale.x = 0.8f;
                other.gameObject.transform.localScale = localScale;
                localScale = other.gameObject.transform.localScale;
                localScale.y = 0.8f;
                other.gameObject.transform.localScale = localScale;
                localScale = other.gameObject.transform.localScale;
                localScale.z = 0.8f;
                other.gameObject.transform.localScale = localScale;
                other.gameObject.renderer.material = Material3;
            }
            else if ((other.gameObject.transform.localScale.x == 0.8f))
            {
                Object.Destroy(other.gameObject);
            }
            Object.Destroy(gameObject);
        }
    }

    public virtual void OnBecameInvisible()
    {
        Object.Destroy(gameObject);
    }

    public new virtual void Main()
    {
    }
}
