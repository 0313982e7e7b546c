/*
 * Attaches no behavior: its Start, Update and Main methods are all empty.
 */
using System;
using Boo.Lang;
using UnityEngine;


[Serializable]
public class ScoreScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
