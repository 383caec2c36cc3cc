/*
 * A lighter variant of the sound manager that Instance chooses on some devices. It sets a
 * performance level on the jukebox and handles stereo sources by hand. Every source gets a fixed
 * 50-unit range, and its volume falls off linearly with squared distance to the AudioListener on
 * the object named "MainCamera". One-shot sounds are judged once, when they are played. Looping
 * sources are only registered by PlayAudio, and Update then starts them, sets their volume and
 * stops them each frame. m_bPauseSound links the pause and resume methods to Update so that paused
 * loops are not restarted.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class SoundManagerSimple : SoundManager
{
	public bool m_bPauseSound;

	/// <summary>
	/// Square of MAX_DIS, compared against squared distances so no square root is needed.
	/// </summary>
	private float MAX_DIS_SQR = 2500f;

	private float MAX_DIS = 50f;

	protected ArrayList m_LoopAudios = new ArrayList();

	public override void Init()
	{
		XmlDocument xmlDocument = new XmlDocument();
		TextAsset textAsset = Resources.Load("Config/xmlConfig/SoundConfig") as TextAsset;
		xmlDocument.LoadXml(textAsset.text);
		GameObject jukeboxRoot = new GameObject("Jukebox");
		jukeboxRoot.transform.parent = transform;
		m_jukebox = new JukeboxController(jukeboxRoot);
		// Set before ReadFile runs.
		m_jukebox.m_bPerformanceLevel = 1;
		m_jukebox.ReadFile(xmlDocument);
	}

	public override void Shutdown()
	{
	}

	public override void PlaySound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.PlayClip(id);
		}
	}

	public override void StopSound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.StopClip(id);
		}
	}

	public override void PauseSound(int id)
	{
		if (m_jukebox != null)
		{
			m_jukebox.PauseClip(id);
		}
	}

	/// <summary>
	/// Looks the camera up by name on every call, including each frame from Update. It returns null
	/// when the camera is absent, and in that case PlayAudio and Update skip their work.
	/// </summary>
	private AudioListener GetListener()
	{
		GameObject mainCamera = GameObject.Find("MainCamera");
		if (mainCamera != null)
		{
			return mainCamera.GetComponent<AudioListener>();
		}
		return null;
	}

	private float GetDistanceSqr(Transform from, Transform to)
	{
		return (from.position - to.position).sqrMagnitude;
	}

	public override AudioSource AddAudio(GameObject obj, int id)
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
		// Rolloff and Doppler stay at the component defaults. playOnAwake is off, so only
		// PlayAudio or Update starts the source.
		audioSource.maxDistance = MAX_DIS;
		audioSource.playOnAwake = false;
		m_Audios.Add(audioSource);
		return audioSource;
	}

	public override void PlayAudio(GameObject obj, AudioSource source, int priority)
	{
		if (source != null)
		{
			if (!source.loop)
			{
				AudioListener listener = GetListener();
				if (listener != null)
				{
					// Distance is measured to obj, not to the source's own object. For example, 30
					// units away gives 900 / 2500, so the volume is 1 - 0.36 = 0.64. At 50 units
					// or more nothing plays, and below a volume of 0.1 (beyond about 47.4 units)
					// the shot is dropped.
					float distanceSqr = GetDistanceSqr(listener.transform, obj.transform);
					if (distanceSqr >= MAX_DIS_SQR)
					{
						return;
					}
					float volume = Mathf.Clamp01(1f - distanceSqr / MAX_DIS_SQR);
					if (volume > 0.1f)
					{
						source.volume = volume;
						source.PlayOneShot(source.clip);
					}
				}
			}
			else if (source.loop)
			{
				// Loops are not started here; Update starts them on a later frame once they are in
				// range. The Contains check keeps a source from being listed twice.
				if (!m_LoopAudios.Contains(source))
				{
					m_LoopAudios.Add(source);
				}
			}
		}
	}

	public void Update()
	{
		// While paused, loops are left alone so that Update does not restart them.
		if (m_bPauseSound || m_LoopAudios.Count <= 0)
		{
			return;
		}
		AudioListener listener = GetListener();
		if (listener == null)
		{
			return;
		}
		foreach (AudioSource item in m_LoopAudios)
		{
			float distanceSqr = GetDistanceSqr(listener.transform, item.transform);
			if (distanceSqr >= MAX_DIS_SQR)
			{
				if (item.isPlaying)
				{
					item.Stop();
				}
				continue;
			}
			float volume = Mathf.Clamp01(1f - distanceSqr / MAX_DIS_SQR);
			// When the volume is 0.1 or less, for example at 48 units, the old volume is kept but
			// the loop still plays.
			if (volume > 0.1f)
			{
				item.volume = volume;
			}
			if (!item.isPlaying)
			{
				item.Play();
			}
		}
	}

	public override void StopAudio(AudioSource source)
	{
		if (source != null)
		{
			if (!source.loop)
			{
				source.Stop();
			}
			else
			{
				source.Stop();
				// Removing the source from the loop list stops Update from starting it again on
				// the next frame.
				m_LoopAudios.Remove(source);
			}
		}
	}

	public override void FadeSoundToStop(int id, float deltaTime)
	{
		if (m_jukebox != null)
		{
			m_jukebox.FadeSoundToStop(id, deltaTime);
		}
	}

	public override void RemoveAudio(AudioSource audio)
	{
		if ((null == audio && m_Audios == null) || m_Audios.Count == 0)
		{
			return;
		}
		m_Audios.Remove(audio);
		m_LoopAudios.Remove(audio);
	}

	public override void ClearSteroAudios()
	{
		if (m_Audios != null)
		{
			m_Audios.Clear();
		}
		m_LoopAudios.Clear();
	}

	public override void PauseSteroSound()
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
		m_bPauseSound = true;
	}

	public override void ContiueSteroSound()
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
		m_PauseAudios.Clear();
		m_bPauseSound = false;
	}

	public override void StopBackgroundMusic(bool isPause)
	{
		if (m_jukebox != null)
		{
			m_jukebox.StopBackgroundMusic(isPause);
		}
	}

	public override void PlayBackgroundMusic()
	{
		if (m_jukebox != null)
		{
			m_jukebox.PlayBackgroundMusic();
		}
	}

	public override void PauseBackgroundMusic()
	{
		if (m_jukebox != null)
		{
			m_jukebox.PauseBackgroundMusic();
		}
	}

	public override void LoadLevelSounds(int iLevel)
	{
		base.LoadLevelSounds(iLevel);
		// A new level clears the pause flag so that Update manages the loops again.
		m_bPauseSound = false;
	}

	public override void FreeLevelSounds(int iLevel)
	{
		base.FreeLevelSounds(iLevel);
	}
}
