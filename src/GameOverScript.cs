/*
 * Shows the end-of-round panel, takes a player name and records SphereGenerator.score in a
 * five-entry high-score table. The table is kept in PlayerPrefs under keys name0 to name4 and
 * score0 to score4. On Submit, saveScore runs before the shared score is reset to 0 and scene 0
 * loads, because saveScore reads that score.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameOverScript : MonoBehaviour
{
    [NonSerialized]
    public static string textfield = System.String.Empty;

    [NonSerialized]
    public static string title;

    public string textinputed;

    [NonSerialized]
    public static int currentScore;

    public GameOverScript()
    {
        textinputed = System.String.Empty;
    }

    public virtual void Start()
    {
        title = "Game Over";
        textfield = "";
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.Box(new Rect((float)(Screen.width / 2 - 70), (float)5, (float)200, (float)200), title);
        GUI.Label(new Rect((float)(Screen.width / 2 - 65), (float)30, (float)50, (float)20), "Name:");
        // The field holds at most 20 characters, and Submit does nothing while it is empty.
        textfield = GUI.TextField(new Rect((float)(Screen.width / 2 - 20), (float)30, (float)148, (float)20), textfield, 20);
        GUI.Label(new Rect((float)(Screen.width / 2 - 65), (float)100, (float)200, (float)20), RuntimeServices.op_Addition("Score: ", (object)SphereGenerator.score));
        if (GUI.Button(new Rect((float)(Screen.width / 2 - 65), (float)60, (float)100, (float)20), "Submit") && textfield.Length >= 1)
        {
            for (int i = 0; i < textfield.Length; i++)
            {
                // Copies the typed text one character at a time onto textinputed, which the
                // constructor set to empty.
                textinputed = (string)RuntimeServices.op_Addition(textinputed, (object)textfield[i]);
            }
            saveScore();
            SphereGenerator.score = 0;
            Application.LoadLevel(0);
        }
    }

    /// <summary>
    /// Sorts the five stored entries plus the new one by descending score and writes the first five
    /// back. For stored scores 50, 40, 30, 20, 10 and a new 35, the list becomes 50, 40, 35, 30,
    /// 20, 10, and 10 is dropped.
    /// </summary>
    public virtual void saveScore()
    {
        List<Person> myList = new System.Collections.Generic.List<Person>();
        for (int i = 0; i < 5; i++)
        {
            Person p = new Person();
            p.name = (string)PlayerPrefs.GetString((string)RuntimeServices.op_Addition("name", (object)i));
            p.score = (int)PlayerPrefs.GetInt((string)RuntimeServices.op_Addition("score", (object)i));
            myList.Add(p);
        }
        Person e = new Person();
        e.name = textinputed;
        e.score = SphereGenerator.score;
        myList.Add(e);
        myList.Sort(delegate(Person a, Person b)
        {
            return comparePerson(a, b);
        });
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt((string)RuntimeServices.op_Addition("score", (object)i), (int)myList[i].score);
            PlayerPrefs.SetString((string)RuntimeServices.op_Addition("name", (object)i), (string)myList[i].name);
        }
    }

    public virtual int comparePerson(Person a, Person b)
    {
        int p1 = a.score;
        int p2 = b.score;
        // Comparing b to a puts higher scores first: with a = 10 and b = 30 the result is
        // positive, so a sorts after b.
        return (int)p2.CompareTo(p1);
    }

    public new virtual void Main()
    {
    }
}
