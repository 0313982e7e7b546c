/*
 * A serializable record of a name and an integer score.
 */
using System;

[Serializable]
public class Person
{
    public string name;

    public int score;
}
