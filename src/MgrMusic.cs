using UnityEngine;

public enum BgmBase
{
    Main = 1,
    Click = 3,
}

public enum MusicEffectIndex
{
    Main_Screen_Close = 5,
}

/// <summary>
/// Music and sound effects. The background music plays while the music setting is on; effects play
/// while the effect setting is on. Nothing is heard here: what plays is kept as state.
/// </summary>
public class MgrMusic : BaseMgrSingleton<MgrMusic>
{
    public enum SoundType
    {
        Sound2D,
        Sound3D,
    }

    public bool isPlayBGM;
    public bool isPlayClip;
    public bool BattleOpType = PlayerPrefs.GetInt("BattleOpTypeKey", 1) == 1;
    public long CurrentBGM;
    public bool BGMPlaying;
    public float BGMVolume;
    public string LastSound;

    public MgrMusic()
    {
        ResetIsOn();
    }

    /// <summary>
    /// Reads the music and effect settings again.
    /// </summary>
    public void ResetIsOn()
    {
        isPlayBGM = GameDataManager.SystemMusic == "1";
        isPlayClip = GameDataManager.SystemMusicBg == "1";
    }

    public void BGMPlay(long _id, float _volume = 1f)
    {
        CurrentBGM = _id;
        BGMVolume = _volume;
        BGMPlaying = isPlayBGM;
    }

    public void BGMPause()
    {
        BGMPlaying = false;
    }

    public void SoundPlayShot(long _id, float _volume = 1f)
    {
        Play(_id.ToString());
    }

    public void SoundPlay(long _id)
    {
        Play(_id.ToString());
    }

    public void PlaySound(Vector3 _pos, AudioClip _clip, float _volume, SoundType _type)
    {
        Play(_clip.name);
    }

    public void PlaySound(Vector3 _pos, string _clipName, float _volume, SoundType _type)
    {
        Play(_clipName);
    }

    public void SoundAllPause()
    {
        LastSound = null;
    }

    private void Play(string _name)
    {
        if (isPlayClip)
        {
            LastSound = _name;
        }
    }
}
