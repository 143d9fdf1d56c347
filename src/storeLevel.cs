/*
 * Holds gem count, sound flags and skin choice in memory, loading them from PlayerPrefs on Start.
 * Save writes gems and the sound flags back; the skin is never written. Music changes are
 * forwarded as messages to the object tagged Music.
 */
using System;
using UnityEngine;

[Serializable]
public class storeLevel : MonoBehaviour
{
    public int gems;

    public int soundEffects;

    public int soundMusic;

    public int skin;

    public void Start()
    {
        this.gems = PlayerPrefs.GetInt("gems", 0);
        // A default of 1 means sound is on when nothing is stored.
        this.soundEffects = PlayerPrefs.GetInt("soundEffects", 1);
        this.soundMusic = PlayerPrefs.GetInt("soundMusic", 1);
        this.skin = PlayerPrefs.GetInt("character", 0);
        if (this.soundMusic == 0)
        {
            GameObject.FindGameObjectWithTag("Music").SendMessage("MuteMusic");
        }
    }

    public void SaveAll()
    {
        // Reaches Save on this object and its children, which includes this component's own Save.
        base.BroadcastMessage("Save");
    }

    public void Save()
    {
        PlayerPrefs.SetInt("gems", this.gems);
        PlayerPrefs.SetInt("soundEffects", this.soundEffects);
        PlayerPrefs.SetInt("soundMusic", this.soundMusic);
    }

    public void AddGems(int gemCount)
    {
        // The new total stays only in memory until SaveAll runs.
        this.gems += gemCount;
    }

    public void SetGems(int total)
    {
        // Unlike AddGems, this saves at once.
        this.gems = total;
        this.SaveAll();
    }

    public void UnMusic()
    {
        this.soundMusic = 1;
        GameObject.FindGameObjectWithTag("Music").SendMessage("UnMusic");
    }

    public void MuteMusic()
    {
        this.soundMusic = 0;
        GameObject.FindGameObjectWithTag("Music").SendMessage("MuteMusic");
    }

    public void UnMute()
    {
        this.soundEffects = 1;
    }

    public void Mute()
    {
        this.soundEffects = 0;
    }

    public void SelectSkin(int skinIndex)
    {
        this.skin = skinIndex;
    }

    public void Main()
    {
    }
}
