/*
 * Serializable save data holding one flag, NoAds, which defaults to false.
 */
using System;

[Serializable]
public class SaveClass

{
    public SaveClass()
    {
    }

    public bool NoAds;
}
