/*
 * Serializable record of a name and its custom Transform references.
 */
using System;

[Serializable]
public class tmpfornow

{
    public tmpfornow()
    {
        // Two slots, both null until assigned.
        this.Custom = new UnityEngine.Transform[2];
    }

    public string name;
    public UnityEngine.Transform[] Custom;
}
