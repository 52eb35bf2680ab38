/*
 * Plays button sounds, one-shot effects and per-scene background music through two AudioSources
 * added in Start, one for effects and one for music. Awake publishes the instance. Start keeps the
 * object across scene loads, mutes each source according to SystemConfig and starts the login
 * music. The Turn methods mute and unmute the sources, and turning music back on replays the track
 * for the current scene or quest.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance;
	
	public AudioClip defaultButtonAudio;
	
	AudioSource soundSource;
	AudioSource musicSource;

	
	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	public static SoundManager Instance()
	{
		return instance;
	}
	
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		soundSource = gameObject.AddComponent<AudioSource>();
		if( SystemConfig.Instance().IsSoundOn )
		{
			soundSource.mute = false;
		}
		else
		{
			soundSource.mute = true;
		}
		
		musicSource = gameObject.AddComponent<AudioSource>();
		if( SystemConfig.Instance().IsMusicOn )
		{
			musicSource.mute = false;
		}
		else
		{
			musicSource.mute = true;
		}
		
		PlayMusic( Consts.LOGIN_SCENE_ID, false );
	}
	
	public void PlayButtonSound( AudioClip audioClip )
	{
		// Playback is gated by the config flag, not by the source's mute state; a null clip falls
		// back to defaultButtonAudio.
		if( SystemConfig.Instance().IsSoundOn )
		{
			if( audioClip == null )
			{
				soundSource.PlayOneShot( defaultButtonAudio );
			}
			else
			{
				soundSource.PlayOneShot( audioClip );
			}
		}		
	}
	
	public void PlaySound( AudioClip audioClip )
	{
		if( SystemConfig.Instance().IsSoundOn )
		{
			if( audioClip != null )
			{
				soundSource.PlayOneShot( audioClip );
			}
			else
			{
				Debug.LogError( "Sound not set!" );
			}
		}
	}
	
	private void PlayMusic( int sceneId, bool isQuest )
	{
		// musicSource is null until Start runs, so earlier calls do nothing.
		if( musicSource == null )
		{
			return;
		}
		
		if( !SystemConfig.Instance().IsMusicOn )
		{
            TurnOffMusic();
			return;
		}
		
		AudioClip audioClip;
		// Scene 0 uses SceneAudio[0] and returns before the volume line below, so only the other
		// branches set the volume to 0.7.
		if( sceneId == 0 )	//登陆
		{
			audioClip = Resources.Load( Consts.AudioPath + Consts.SceneAudio[0], typeof( AudioClip ) ) as AudioClip;
			musicSource.clip = audioClip;
			musicSource.Play();
			musicSource.loop = true;
			return;
		}
		else if( sceneId > Consts.MAX_SCENE_ID )
		{
			Debug.LogError( "Wrong sceneId: " + sceneId );
			return;
		}
		else
		{
			// Quest tracks are indexed one lower than scene tracks: for scene 3 a quest loads
			// QuestAudio[2], while the scene itself loads SceneAudio[3].
			if( isQuest )	//任务
			{
				if( Consts.QuestAudio[sceneId-1] == null )
				{
					Debug.LogError( "Quest music not found: " + sceneId );
					return;
				}
				audioClip = Resources.Load( Consts.AudioPath + Consts.QuestAudio[sceneId-1], typeof( AudioClip ) ) as AudioClip;
				musicSource.clip = audioClip;
				musicSource.Play();
				musicSource.loop = true;
			}
			else	//场景
			{
				if( Consts.SceneAudio[sceneId] == null )
				{
					Debug.LogError( "Scene music not found: " + sceneId );
					return;
				}
				audioClip = Resources.Load( Consts.AudioPath + Consts.SceneAudio[sceneId], typeof( AudioClip ) ) as AudioClip;
				musicSource.clip = audioClip;
				musicSource.Play();
				musicSource.loop = true;
			}
		}
		
		musicSource.volume=0.7f;
	}
	
	public void TurnOffMusic()
	{
		if ( musicSource )
		{
			musicSource.Stop();
			musicSource.mute = true;
		}
	}
	
	public void TurnOnMusic()
	{
		if( musicSource == null )
		{
			return;
		}
		
		musicSource.mute = false;
		bool isQuest = false;
		if( NewQuestPanel.Instance() != null )
		{
			isQuest = NewQuestPanel.Instance().IsOn;
		}
		
		PlayMusic( SceneLoader.Instance().NowSceneId, isQuest );
	}
	
	public void TurnOffSound()
	{
		if ( soundSource )
		{
			soundSource.Stop();
			soundSource.mute = true;
		}
	}
	
	/// <summary>
	/// Stops current effects but leaves the source unmuted, unlike TurnOffSound.
	/// </summary>
	public void StopSound()
	{
		if ( soundSource )
		{
			soundSource.Stop();
		}	
	}
	
	public void TurnOnSound()
	{
		if ( soundSource )
		{
			soundSource.mute = false;
		}
	}
}
