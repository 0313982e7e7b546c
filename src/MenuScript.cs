/*
 * Runs the main menu: it loads the five-entry high-score table from PlayerPrefs into myList, draws
 * the table beside a title box, and offers three difficulty buttons that load scenes by build
 * index. The table uses the same name0 to name4 and score0 to score4 keys that
 * GameOverScript.saveScore reads and rewrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuScript : MonoBehaviour
{
    public GUISkin skin;

    public List<Person> myList;

    public MenuScript()
    {
        myList = new System.Collections.Generic.List<Person>();
    }

    public virtual void Start()
    {
        // The key score0 marks a table that has already been written. Without it, the five slots
        // are seeded with score 0 and the name "n/a" so that later reads find every key, and
        // myList gets no rows on this run.
        if (PlayerPrefs.HasKey("score0"))
        {
            for (int i = 0; i < 5; i++)
            {
                Person p = new Person();
                p.name = (string)PlayerPrefs.GetString((string)RuntimeServices.op_Addition("name", (object)i));
                p.score = (int)PlayerPrefs.GetInt((string)RuntimeServices.op_Addition("score", (object)i));
                myList.Add(p);
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt((string)RuntimeServices.op_Addition("score", (object)i), (int)0);
                PlayerPrefs.SetString((string)RuntimeServices.op_Addition("name", (object)i), "n/a");
            }
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;
        GUI.Box(new Rect((float)5, (float)5, (float)210, (float)250), "High Scores");
        int x = 10;
        int y = 40;
        Person person2;
        // Rows are drawn in stored order, which saveScore keeps sorted by descending score. They
        // start at y = 40 and are 15 pixels apart, so the fifth row sits at y = 100.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(myList);
        while (enumerator.MoveNext())
        {
            object person = enumerator.Current;
            if (!(person is Person))
            {
                person = RuntimeServices.Coerce(person, typeof(Person));
            }
            person2 = (Person)person;
            GUI.Label(new Rect((float)x, (float)y, (float)250, (float)20), 
                RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" Name: ", person2.name), " - "), (object)person2.score));
            UnityRuntimeServices.Update(enumerator, person2);
            y = y + 15;
        }
        GUI.Box(new Rect((float)(Screen.width / 2 - 70), (float)5, (float)200, (float)50), "FaTTi BomBeRRR");
        GUI.Box(new Rect((float)(Screen.width / 2 - 70), (float)100, (float)200, (float)250), "Difficulty");
        // The level buttons load build indices 1, 3 and 4; index 2 is the scene that
        // SphereGenerator loads when a round ends.
        if (GUI.Button(new Rect((float)(Screen.width / 2 - 20), (float)150, (float)100, (float)30), "Level 1"))
        {
            Application.LoadLevel(1);

        }
        if (GUI.Button(new Rect((float)(Screen.width / 2 - 20), (float)200, (float)100, (float)30), "Level 2"))
        {
            Application.LoadLevel(3);
        }
        if (GUI.Button(new Rect((float)(Screen.width / 2 - 20), (float)250, (float)100, (float)30), "Level 3"))
        {
            Application.LoadLevel(4);
        }
    }

    public new virtual void Main()
    {
    }
}
