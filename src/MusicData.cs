/*
 * Serializable volume settings for background music and sound effects, both integers defaulting to
 * 1.
 */
using System;
[Serializable]
public class MusicData
{
    public int BG_Volume = 1;
    public int Sfx_Volume = 1;

    public MusicData()
    {
    }
}
