/*
 * Plain data for sounds: CSoundInfo holds a loaded clip with its id and flags, and CSoundPlay
 * pairs one with an AudioSource for a playback slot.
 */
using UnityEngine;
using System;

public class CSoundInfo
{
	public int 			        _soundid ;
    public AudioClip	        _clip ;
	public bool 		        _bLocked ;
    public bool                 _loadPlay;          // 加载完成后播放
	public bool 		        _bLoop ;
	public float		        _volume = 1.0f ;
    public string               _resName = string.Empty;

	public CSoundInfo()
	{
	}

	public void Destroy()
	{
		_clip = null ;
	}

	public void InitSound(int id, UnityEngine.Object obj)
	{
        _soundid = id;
        // An object that is not an AudioClip leaves _clip null, which IsOk then reports.
        _clip = obj as AudioClip;

		// Music is checked first, so an id that is both music and UI sound only loops.
		if( PlaySound.IsMusic(id) )
        {
			_bLoop = true ;
		}
        else if (PlaySound.IsUiSound(id))
        {
			_bLocked = true;
		}
	}

	public bool IsOk()
	{
	    return _clip != null;
	}
}

public class CSoundPlay
{
	public int 				_instID ;
    public AudioSource          _audioSource;
    public CSoundInfo           _soundInfo;
	public int				    _nextSoundID ;
	public bool 			    _bPlaying = true ;
    public float                _fReducePer = 1.5f;         // 减小系数

	public CSoundPlay()
	{
	}

	/// <summary>
	/// Restores _fReducePer to its starting value, but leaves _bPlaying false while a new instance
	/// starts true.
	/// </summary>
	public void Clear()
	{
		if( _audioSource != null )
		{
			_audioSource.clip = null ;
		}

		_soundInfo = null ;

		_bPlaying = false ;

		_fReducePer = 1.5f ;

		_nextSoundID = 0 ;
	}
}
