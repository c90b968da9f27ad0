/*
 * Serializable skin progress: a level starting at 0 and the current skin id, defaulting to 2001.
 */
using System;
[Serializable]
public class SkinData
{
    public int Skin_Level = 0;
    public int CurSkinId = 2001;

}
