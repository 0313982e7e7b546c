/*
 * Spawns spheres on a timer and holds the round's shared state. Lives, remaining bullets and score
 * are static, so the bullet, player and game-over scripts can change or read them. Start schedules
 * Countdown every Interval seconds and resets lives and bullets, while Update checks those
 * counters each frame and loads the next scene once the round ends.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SphereGenerator : MonoBehaviour
{
    public Rigidbody Sphere;

    public int Interval;

    public int seconds;

    public GUISkin skin;

    [NonSerialized]
    public static int lives;

    public string levelname;

    [NonSerialized]
    public static int maximumBullets;

    [NonSerialized]
    public static int score;

    public SphereGenerator()
    {
        // seconds counts the spheres still to spawn; 60 is the default, and a value set in the
        // Inspector replaces it.
        seconds = 60;
    }

    public virtual void Start()
    {
        InvokeRepeating("Countdown", (float)Interval, (float)Interval);
        maximumBullets = 60;
        lives = 3;
    }

    public virtual void Update()
    {
        if (seconds == 0) 
        {
            Application.LoadLevel(2);
        }
        else if (maximumBullets == 0)
        {
            Application.LoadLevel(2);
        }
        else if (lives == 0 && score == 0)
        {
            Application.LoadLevel(0);
        }
        else if (lives == 0)
        {
            Application.LoadLevel(2);
        }
    }

    public virtual void Countdown()
    {
        Rigidbody rigidbody = null;
        rigidbody = (Rigidbody)Object.Instantiate(Sphere, new Vector3(16.30895f, 16.34046f, -4.084867f), Quaternion.identity);
        if ((seconds = seconds - 1) == 0)
        {
            CancelInvoke("Countdown");
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;

        GUI.Box(new Rect(5f, 5f, 200f, 160f), levelname);
        GUI.Label(new Rect(8f, 30f, 150f, 20f), RuntimeServices.op_Addition("Score: ", (object)score));
        GUI.Label(new Rect(8f, 60f, 150f, 20f), RuntimeServices.op_Addition("Lives: ", (object)lives));
        GUI.Label(new Rect(8f, 90f, 150f, 20f), RuntimeServices.op_Addition("Balls: ", (object)seconds));
        GUI.Label(new Rect(8f, 120f, 150f, 20f), RuntimeServices.op_Addition("Bullets: ", (object)maximumBullets));
    }

    public new virtual void Main()
    {
    }
}
