/*
 * Provides one persistent sound service for the game, split into two paths. "Mono" calls pass a
 * sound id to a JukeboxController that Init builds from the SoundConfig XML, and each of them does
 * nothing until Init has run. "Stereo" calls work on AudioSource components that AddAudio attaches
 * to game objects and records in m_Audios, so the pause, resume and stop-all methods can reach
 * them later. Most members are virtual so that the Instance getter can hand back a
 * SoundManagerSimple subclass instead.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Created lazily by Instance and not reset anywhere in this class.
	/// </summary>
	protected static SoundManager instance;

	protected JukeboxController m_jukebox;

	protected ArrayList m_Audios = new ArrayList();

	protected ArrayList m_PauseAudios = new ArrayList();

	public static SoundManager Instance
	{
		get
		{
			// On first access this picks the class: the "iphone" platform or an iPad1Gen device
			// gets SoundManagerSimple, and every other platform gets the base class.
			if (instance == null)
			{
				string currentPlatform = AppMain.Instance.GetCurrentPlatform();
				if (currentPlatform == "iphone" || iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
				{
					instance = new GameObject("SoundManager").AddComponent<SoundManagerSimple>();
				}
				else if (currentPlatform == "ipad")
				{
					instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				}
				else
				{
					instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				}
				// Keeps the manager's GameObject alive across scene loads, so the jukebox child
				// and the tracked sources survive a level change.
				UnityEngine.Object.DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}

	/// <summary>
	/// Must run before any id-based call has an effect, and needs the SoundConfig text asset under
	/// Resources. The jukebox root is parented under this object so it shares the DontDestroyOnLoad
	/// lifetime.
	/// </summary>
	public virtual void Init()
	{
		XmlDocument xmlDocument = new XmlDocument();
		TextAsset textAsset = Resources.Load("Config/xmlConfig/SoundConfig") as TextAsset;
		xmlDocument.LoadXml(textAsset.text);
		GameObject jukeboxRoot = new GameObject("Jukebox");
		jukeboxRoot.transform.parent = transform;
		m_jukebox = new JukeboxController(jukeboxRoot);
		m_jukebox.ReadFile(xmlDocument);
	}

	public virtual void Shutdown()
	{
	}

	public virtual void PlaySound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.PlayClip(id);
		}
	}

	public virtual void PlaySoundEx(int id)
	{
		PlaySound(id);
	}

	public virtual void StopSound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.StopClip(id);
		}
	}

	public virtual void PauseSound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.PauseClip(id);
		}
	}

	public bool IsPlaying(int id)
	{
		if (m_jukebox != null)
		{
			return m_jukebox.IsPlaying(id);
		}
		return false;
	}

	public void PauseAllMonoSound()
	{
		if (m_jukebox != null)
		{
			m_jukebox.PauseAllClip();
		}
	}

	public void ContinueAllMonoSound()
	{
		if (m_jukebox != null)
		{
			m_jukebox.ContinueAllClip();
		}
	}

	public void ClearPauseMonoSound()
	{
		if (m_jukebox != null)
		{
			m_jukebox.ClearPauseMonoSound();
		}
	}

	public virtual void FadeSoundToStop(int id, float deltaTime)
	{
		if (m_jukebox != null)
		{
			m_jukebox.FadeSoundToStop(id, deltaTime);
		}
	}

	public void SetVolumn(int id, float volumn)
	{
		if (m_jukebox != null)
		{
			m_jukebox.SetVolumn(id, volumn);
		}
	}

	/// <summary>
	/// Returns a Sound with id -1 as a not-found marker when there is no jukebox, and AddAudio
	/// checks for that marker.
	/// </summary>
	protected Sound GetSoundByID(int id)
	{
		if (m_jukebox != null)
		{
			return m_jukebox.GetSoundByID(id);
		}
		return new Sound { id = -1 };
	}

	/// <summary>
	/// Copies the configured clip, loop, rolloff and max distance onto a new AudioSource and turns
	/// Doppler off. It tracks the source so the stereo pause and stop methods can reach it. Returns
	/// null for a null object or an unknown id.
	/// </summary>
	public virtual AudioSource AddAudio(GameObject obj, int id)
	{
		if (null == obj)
		{
			return null;
		}
		Sound soundByID = GetSoundByID(id);
		if (soundByID.id == -1)
		{
			return null;
		}
		AudioSource audioSource = obj.AddComponent<AudioSource>();
		audioSource.clip = soundByID.clip;
		audioSource.loop = soundByID.loop;
		audioSource.rolloffMode = soundByID.rolloff;
		audioSource.maxDistance = soundByID.maxDis;
		audioSource.dopplerLevel = 0f;
		m_Audios.Add(audioSource);
		return audioSource;
	}

	public virtual void PlayAudio(GameObject obj, AudioSource source, int priority)
	{
		if (source != null)
		{
			source.Play();
		}
	}

	public virtual void StopAudio(AudioSource source)
	{
		if (null != source)
		{
			source.Stop();
		}
	}

	public virtual void RemoveAudio(AudioSource audio)
	{
		if ((null == audio && m_Audios == null) || m_Audios.Count == 0)
		{
			return;
		}
		m_Audios.Remove(audio);
	}

	public virtual void ClearSteroAudios()
	{
		if (m_Audios != null)
		{
			m_Audios.Clear();
		}
	}

	/// <summary>
	/// Pauses only sources that are playing and remembers them in m_PauseAudios, so
	/// ContiueSteroSound resumes just those and not sources that were already stopped.
	/// </summary>
	public virtual void PauseSteroSound()
	{
		for (int i = 0; i < m_Audios.Count; i++)
		{
			if (m_Audios[i] == null)
			{
				continue;
			}
			AudioSource audioSource = (AudioSource)m_Audios[i];
			if (!(null == audioSource) && audioSource.isPlaying)
			{
				audioSource.Pause();
				m_PauseAudios.Add(audioSource);
			}
		}
	}

	public virtual void ContiueSteroSound()
	{
		for (int i = 0; i < m_PauseAudios.Count; i++)
		{
			if (m_PauseAudios[i] == null)
			{
				continue;
			}
			AudioSource audioSource = (AudioSource)m_PauseAudios[i];
			if (!(null == audioSource))
			{
				audioSource.Play();
			}
		}
		// Emptied after resuming so that a second call does nothing.
		m_PauseAudios.Clear();
	}

	public void StopAllMonoSound()
	{
		if (m_jukebox != null)
		{
			m_jukebox.StopAllMonoClip();
		}
	}

	/// <summary>
	/// Stops the tracked sources but keeps them in m_Audios; only ClearSteroAudios or RemoveAudio
	/// drop them.
	/// </summary>
	public void StopAllSteroSound()
	{
		for (int i = 0; i < m_Audios.Count; i++)
		{
			if (m_Audios[i] != null)
			{
				AudioSource audioSource = (AudioSource)m_Audios[i];
				if (!(null == audioSource) && audioSource.isPlaying)
				{
					audioSource.Stop();
				}
			}
		}
	}

	public void StopAllSound()
	{
		StopAllSteroSound();
		StopAllMonoSound();
	}

	public virtual void StopBackgroundMusic(bool isPause)
	{
		if (m_jukebox != null)
		{
			m_jukebox.StopBackgroundMusic(isPause);
		}
	}

	public virtual void PlayBackgroundMusic()
	{
		if (m_jukebox != null)
		{
			m_jukebox.PlayBackgroundMusic();
		}
	}

	public virtual void PauseBackgroundMusic()
	{
		if (m_jukebox != null)
		{
			m_jukebox.PauseBackgroundMusic();
		}
	}

	public virtual void LoadLevelSounds(int iLevel)
	{
		if (m_jukebox != null)
		{
			m_jukebox.LoadLevelSounds(iLevel);
		}
	}

	public virtual void FreeLevelSounds(int iLevel)
	{
		if (m_jukebox != null)
		{
			m_jukebox.FreeLevelSounds(iLevel);
		}
	}
}
