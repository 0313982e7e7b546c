/*
 * Sets up and drives one sphere. It starts at scale 1, which BulletScript tests to decide whether
 * a hit shrinks or destroys it. It drifts left under a constant force while held to a fixed z
 * plane, and it removes itself once no camera sees it.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SphereScript : MonoBehaviour
{
    public Material Material1;

    public Material Material2;

    public Material Material3;

    public Material Material4;

    public virtual void Start()
    {
        // change material
        int num2 = 1;
        // num2 is 1 here, so Material1 is the material assigned.
        if (num2 == 1)
        {
            renderer.material = Material1;
        }
        else if (num2 == 2)
        {
            renderer.material = Material2;
        }
        else if (num2 == 3)
        {
            renderer.material = Material3;
        }
        else if (num2 == 4)
        {
            renderer.material = Material4;
        }
        // change size
        int num = 1;
        Vector3 localScale = transform.localScale;
        float single;
        int num1 = 1;
        int num3 = 1;
        single = num;
        localScale.x = single;
        transform.localScale = localScale;
        num1 = 1;
        localScale = transform.localScale;
        localScale.y = num1;
        transform.localScale = localScale;
        num3 = 1;
        localScale = transform.localScale;
        localScale.z = num3;
        transform.localScale = localScale;
    }

    public virtual void Update()
    {
        rigidbody.AddForce(Vector3.left * 2f);
        Vector3 position = transform.position;
        // z is reset on every frame, so neither forces nor collisions move the sphere out of this
        // fixed plane.
        position.z = -2.694192f;
        transform.position = position;
    }

    public virtual void FixedUpdate()
    {
        rigidbody.AddForce(Vector3.up * 5f);
    }

    public virtual void OnBecameInvisible()
    {
        Object.Destroy(gameObject);
    }

    public new virtual void Main()
    {
    }
}
