/*
 * Loads audio configuration from XML and manages sound playback by integer id. ReadFile parses the
 * AudioTable into soundTablet, then LoadMusicTablet reads the common and per-level id lists and
 * loads the common sounds. LoadLevelSounds and FreeLevelSounds later add and remove one level's
 * sounds. Loading goes through LoadSoundResource, which picks a resource path by
 * m_bPerformanceLevel and hands the clip to AddClip, the only method that adds entries to jukebox.
 * Playback calls look sounds up in jukebox and act only on entries that have an AudioSource, with
 * one exclusive slot for priority-based playback and a pause list shared by PauseAllClip and
 * ContinueAllClip.
 */
using UnityEngine;

using System.Collections;
using System.Xml;
using System;
using System.Globalization;


/// <summary>
/// 音乐盒控制
/// </summary>
public class JukeboxController 
{
	/// <summary>
	/// Loaded sounds keyed by id, filled by AddClip and emptied per id by RemoveClip; only ids
	/// found here can be played, paused, stopped or faded.
	/// </summary>
	private Hashtable jukebox;//用于存放背景音乐和音效的容器
	private GameObject root;//存放背景音乐和音效的根节点
    /// <summary>
    /// Sounds paused by PauseAllClip, keyed by id, so ContinueAllClip resumes just those;
    /// StopAllMonoClip and ClearPauseMonoSound empty it without resuming.
    /// </summary>
    private Hashtable playingSounds = new Hashtable();
    /// <summary>
    /// Sound ids from the Common config section, loaded once during ReadFile; FreeLevelSounds does
    /// not consult this list.
    /// </summary>
    private ArrayList common = new ArrayList();
    /// <summary>
    /// Every parsed AudioTable entry keyed by id; these hold configuration but no clip until
    /// LoadSoundResource wraps one into jukebox.
    /// </summary>
    private Hashtable soundTablet = new Hashtable();
    /// <summary>
    /// Maps a level id to an ArrayList of sound ids that are loaded and freed together.
    /// </summary>
    private Hashtable levelTablet = new Hashtable();
    /// <summary>
    /// The single exclusive slot; it starts with no audio, so the first PlayExclusiveClip call
    /// always takes it.
    /// </summary>
    private Sound exclusiveSound = new Sound();
    /// <summary>
    /// 1 loads each sound from its configured path; 0 chooses between that path and a 2D variant
    /// and honours perfLevel; LoadSoundResource loads nothing for any other value.
    /// </summary>
    public int m_bPerformanceLevel = 1;
    char[] splits = new char[] { '/' };

	/// <summary>
	/// Needs soundTablet already filled, because it ends by loading every common sound from it.
	/// When LevelConfig exists, its Common child is read unconditionally. Duplicate ids within
	/// Common or within one Level are logged and skipped, but a repeated Level id makes
	/// Hashtable.Add throw.
	/// </summary>
	private void LoadMusicTablet(XmlDocument levelxml)
	{
		XmlNode root = levelxml.SelectSingleNode("Levels/LevelConfig");
		
		if(root != null)
		{
			XmlNode node = root.SelectSingleNode("Common");
			XmlNodeList list = node.SelectNodes("id");
			foreach(XmlNode n in list)
			{
				int id = int.Parse(n.InnerText);
				if(common.Contains(id))
				{
					Debug.LogWarning("JukeboxController--->common error!"+id+"duplicated key");
					continue;
				}
				common.Add(id);
			}
			list = root.SelectNodes("Level");
			foreach(XmlNode n in list)
			{
				int levelID = int.Parse(n.Attributes["id"].Value);
				ArrayList wake = new ArrayList();
				XmlNodeList nlist = n.SelectNodes("id");
				foreach(XmlNode id in nlist)
				{
					int soundId = int.Parse(id.InnerText);
					if(wake.Contains(soundId))
					{
						Debug.LogWarning("JukeboxController--->Level "+levelID+" error!duplicated key "+soundId);
						continue;
					}
					wake.Add(soundId);
				}
				levelTablet.Add(levelID,wake);
			}
		}
		
		// Runs even when LevelConfig is absent; common then keeps whatever earlier calls put in
		// it.
		foreach(int id in common)
		{
			if(soundTablet.Contains(id))
			{
				Sound sound = (Sound)soundTablet[id];
				LoadSoundResource(sound);
			}else{
				Debug.LogError("Couldn't find sound "+id+"Sound Tablet!");
			}
		}
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Ids already in jukebox are returned early by AddClip, so calling this twice or listing a
	/// common id adds no duplicate entries; an unknown level only unloads unused assets.
	/// </summary>
	public void LoadLevelSounds(int iLevel)
	{
		if(levelTablet.Contains(iLevel))
		{
			ArrayList curLevel = levelTablet[iLevel] as ArrayList;
			foreach(int id in curLevel)
			{
				if(soundTablet.Contains(id))
				{
					Sound sound = (Sound)soundTablet[id];
					LoadSoundResource(sound);
				}else{
					Debug.LogError("Couldn't find sound "+id+"Sound Tablet!");
				}
			}
		}
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Removes every id listed for the level, including any that also appears in common.
	/// </summary>
	public void FreeLevelSounds(int iLevel)
	{
		if(levelTablet.Contains(iLevel))
		{
			ArrayList curLevel = levelTablet[iLevel] as ArrayList;
			foreach(int id in curLevel)
			{
				RemoveClip(id);
			}
		}
		// Runs after the audio objects are destroyed so the clips they referenced can be released.
		Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// node becomes the parent of every audio GameObject that AddClip creates; configuration
    /// arrives later through ReadFile.
    /// </summary>
    public JukeboxController(GameObject node)
	{
		jukebox = new Hashtable();
		root = node;
	}
    // 添加一个播放快
    public void AddClip(int id, int priority, int type, string path, int mode, AudioClip clip, float maxDis, float volumn, float bTime, float sTime)
	{
		Debug.LogWarning("id = "+id);
		if(jukebox.Contains(id))
		{
			return;
		}
        // mode 1 means looping and any other mode plays once; fLength is read from clip, so clip
        // must not be null.
        Sound temp;
		temp = new Sound();
        temp.id = id;
        temp.priority = priority;
		temp.path = path;
		temp.loop = (mode == 1) ? true : false; 
        temp.fLength = clip.length;
        temp.type = type;
        temp.clip = clip;
		temp.rolloff = AudioRolloffMode.Linear;
        temp.maxDis = maxDis;
        temp.volumn = volumn;
		// Only type 0 gets a GameObject named by its id and an AudioSource; other types are stored
		// without a source and are ignored by play, pause, stop, volume and IsPlaying calls.
		if(type == 0)
		{
			//Create game object
			temp.audioObj = new GameObject(""+id);
			//Adjust object item
			temp.audioObj.transform.parent = root.transform;
			//Create audio source
			temp.audio = temp.audioObj.AddComponent<AudioSource>();
			//Set audio clip
			temp.audio.clip = temp.clip;
			//Adjust audio spec
			temp.audio.rolloffMode = temp.rolloff;
			temp.audio.loop = temp.loop;
			temp.audio.playOnAwake = false;
			temp.audio.volume = temp.volumn;
            // Playback begins bTime seconds into the clip.
            temp.audio.time = bTime;
            // The AudioListener's global volume does not scale this source.
            temp.audio.ignoreListenerVolume = true;
		}
        // An id already loaded keeps its existing entry.
        jukebox.Add(id, temp);
	}
    /// <summary>
    /// Same as the plain AddClip except that a sound whose perfLevel is 1 is skipped;
    /// LoadSoundResource takes this path when m_bPerformanceLevel is 0.
    /// </summary>
    public void AddClip(int id, int priority, int type, string path, int mode, AudioClip clip, float maxDis, float volumn, float bTime, float sTime, int plevel)
    {
        if (plevel == 1)
        {
            return;
        }
        AddClip(id, priority, type, path, mode, clip, maxDis, volumn, bTime, sTime);
    }

    // 去除一个播放队列
    public void RemoveClip(int id)
	{
		// DestroyImmediate with allowDestroyingAssets set removes the audio GameObject and its
		// source at once; the clip asset is freed only by a later Resources.UnloadUnusedAssets.
		if(jukebox.Contains(id))
		{
			Sound sound = (Sound)jukebox[id];
			Debug.Log("Remove Clip = "+sound.path);
			UnityEngine.Object.DestroyImmediate(sound.audioObj, true);
			jukebox.Remove(id);
		}
	}

	// 播放一个音效
	public void PlayClip(int id)
	{
		// Unknown ids and non-type-0 sounds are ignored; a source that is already playing is not
		// restarted, so repeated calls do not rewind it.
		if(false == jukebox.Contains(id))
		{
			return ;
		}

		if(null == jukebox[id])
		{
			return ;
		}

		if(((Sound)jukebox[id]).type == 0)
		{
			if(((Sound)jukebox[id]).audio.isPlaying == false)
			{
				((Sound)jukebox[id]).audio.Play();
			}
			
		}
	}
    /// <summary>
    /// The exclusive slot is taken when it is empty or its holder has finished. While the holder
    /// plays, a request wins only with a strictly higher priority, which stops the holder. For
    /// example, with priority 3 playing, another priority 3 is dropped and priority 5 replaces it.
    /// </summary>
    public void PlayExclusiveClip(int id)
    {
        if (false == jukebox.Contains(id))
            return;

        if (null == jukebox[id])
            return;

        Sound sound = (Sound)jukebox[id];
        // Sounds without an AudioSource, meaning any type other than 0, cannot take the slot.
        if (sound.audio == null)
            return;
        int priority = sound.priority;
        if(exclusiveSound.audio == null)
        {
            exclusiveSound = sound;
            exclusiveSound.priority = priority;
            exclusiveSound.audio.Play();

            return;
        }

        if(exclusiveSound.audio.isPlaying == false)
        {
            exclusiveSound = sound;
            exclusiveSound.priority = priority;
            exclusiveSound.audio.Play();
        }else{
            if(exclusiveSound.priority < priority)
            {
                exclusiveSound.audio.Stop();
                exclusiveSound = sound;
                exclusiveSound.priority = priority;
                exclusiveSound.audio.Play();
            }
        }

    }

    /// <summary>
    /// Same rules as the id version, but for a bare AudioSource: it overwrites the audio and
    /// priority of the object held in exclusiveSound instead of swapping in a Sound.
    /// </summary>
    public void PlayExclusiveClip(AudioSource source, int priority)
    {
        if (exclusiveSound.audio == null)
        {
            exclusiveSound.audio = source;
            exclusiveSound.priority = priority;
            exclusiveSound.audio.Play();

            return;
        }

        if (exclusiveSound.audio.isPlaying == false)
        {
            
            exclusiveSound.audio = source;
            exclusiveSound.priority = priority;
            exclusiveSound.audio.Play();
        }
        else
        {
            if (exclusiveSound.priority < priority)
            {
                exclusiveSound.audio.Stop();
                exclusiveSound.audio = source;
                exclusiveSound.priority = priority;
                exclusiveSound.audio.Play();
            }
        }
    }

    //音效状态转为渐停

    public void FadeSoundToStop(int id,float deltaTime)
    {
        if (false == jukebox.Contains(id))
            return;

        if (null == jukebox[id])
            return;

        Sound sound = (Sound)jukebox[id];
        if (sound.type == 0)
        {
            if (sound.audio.isPlaying == true)
            {
                // Called once per frame, this lowers volume by 1 over deltaTime seconds. For
                // example, deltaTime 2 with 0.02 s frames removes 0.01 per frame, taking a volume
                // of 0.5 to zero in 50 frames.
                sound.audio.volume -= 1f*Time.deltaTime/deltaTime;
            }
            // The clip stops once volume hits zero, and its configured volume is restored for later plays.
            if (sound.audio.volume <= 0)
            {
                StopClip(id);
                sound.audio.volume = sound.volumn;
            }
        }
    }

	// 终止一个音效
	public void StopClip(int id)
	{
		if(false == jukebox.Contains(id))
		{
			return ;
		}

		if(null == jukebox[id])
		{
			return ;
		}

		if(((Sound)jukebox[id]).type == 0)
		{
			if(((Sound)jukebox[id]).audio.isPlaying == true)
			{
				((Sound)jukebox[id]).audio.Stop();
			}
		}
	}

	// 暂停一个音效 
	public void PauseClip(int id)
	{
		if(false == jukebox.Contains(id))
		{
			return ;
		}

		if(null == jukebox[id])	
		{
			return ;
		}

		if(((Sound)jukebox[id]).type == 0)
		{
			if(((Sound)jukebox[id]).audio.isPlaying == true)
			{
				((Sound)jukebox[id]).audio.Pause();
			}
		}
	}

    // 停止所有3D单音
    public void StopAllMonoClip()
    {
        // Stops every loaded sound that has a source, background music included, and forgets the
        // paused list, so a later ContinueAllClip resumes nothing.
        foreach (DictionaryEntry elem in jukebox)
        {
            Sound tmp = (Sound)elem.Value;
            if (tmp.audio != null)
            {
                Sound soundTmp = (Sound)elem.Value;
                soundTmp.audio.Stop();
            }
        }

        playingSounds.Clear();
    }

    // 暂停所有3D单音，并记录下被暂停的音效
    public void PauseAllClip()
    {
        // Only sounds that IsPlaying reports as playing are paused and recorded; sounds already
        // paused or stopped stay out of playingSounds and are not resumed later.
        foreach (DictionaryEntry elem in jukebox)
        {
            int key = (int)elem.Key;
            if (IsPlaying(key))
            {
                Sound tmp = (Sound)elem.Value;
                tmp.audio.Pause();
                playingSounds.Add(elem.Key, elem.Value);
            }
        }
    }

    // 继续所有3D单音
    public void ContinueAllClip()
    {
        if (jukebox != null)
        {
            // Resumes only what PauseAllClip recorded, then clears the record.
            foreach (DictionaryEntry elem in playingSounds)
            {
                Sound tmp = (Sound)elem.Value;
                if (tmp.audio != null)
                {
                    Sound soundTmp = (Sound)elem.Value;
                    soundTmp.audio.Play();
                }
            }

            playingSounds.Clear();
        }
    }

    public void PauseBackgroundMusic()
    {
        int musicId;

        // Scene ids 1101 to 1109 map to music ids by the pattern 11NN to 10N01, so 1105 gives
        // 10501; any other scene falls back to 10101. PlayBackgroundMusic and StopBackgroundMusic
        // carry the same table, so any change must be made in all three.
        switch (SceneManager.Instance.CurGameSceneId)
        {
            case 1101: musicId = 10101; break;
            case 1102: musicId = 10201; break;
            case 1103: musicId = 10301; break;
            case 1104: musicId = 10401; break;
            case 1105: musicId = 10501; break;
            case 1106: musicId = 10601; break;
            case 1107: musicId = 10701; break;
            case 1108: musicId = 10801; break;
            case 1109: musicId = 10901; break;
            default: musicId = 10101; break;
        }

        PauseClip(musicId);
    }

    public void PlayBackgroundMusic()
    {
        int musicId;

        switch (SceneManager.Instance.CurGameSceneId)
        {
            case 1101: musicId = 10101; break;
            case 1102: musicId = 10201; break;
            case 1103: musicId = 10301; break;
            case 1104: musicId = 10401; break;
            case 1105: musicId = 10501; break;
            case 1106: musicId = 10601; break;
            case 1107: musicId = 10701; break;
            case 1108: musicId = 10801; break;
            case 1109: musicId = 10901; break;
            default: musicId = 10101; break;
        }

        PlayClip(musicId);
    }

    public void StopBackgroundMusic(bool isPause)
    {
        int musicId;

        switch (SceneManager.Instance.CurGameSceneId)
        {
            case 1101: musicId = 10101; break;
            case 1102: musicId = 10201; break;
            case 1103: musicId = 10301; break;
            case 1104: musicId = 10401; break;
            case 1105: musicId = 10501; break;
            case 1106: musicId = 10601; break;
            case 1107: musicId = 10701; break;
            case 1108: musicId = 10801; break;
            case 1109: musicId = 10901; break;
            default: musicId = 10101; break;
        }

        // Pausing keeps the track's position for a later resume; stopping does not.
        if (isPause)
            PauseClip(musicId);
        else
            StopClip(musicId);
    }

    public void ClearPauseMonoSound()
    {
        playingSounds.Clear();
    }

	// 判断音效是否正在播放
	public bool IsPlaying(int id)
	{
		// Returns false for unknown ids and for any type other than 0, so it reports only on
		// sounds that have an AudioSource.
		if(false == jukebox.Contains(id))
		{
			return false;
		}

		if(((Sound)jukebox[id]).type == 0)
		{
			return ((Sound)jukebox[id]).audio.isPlaying;
		}

		return false;
	}
	// 设置音效或背景音的音量大小
	public void SetVolumn(int id, float volumn)
	{
		// Changes only the live AudioSource; the configured volumn in the Sound stays, so
		// FadeSoundToStop later restores that value, not this one.
		if(false == jukebox.Contains(id))
		{
			return ;
		}

		if(null == jukebox[id])
		{
			return ;
		}

		if(((Sound)jukebox[id]).type == 0)
		{
			((Sound)jukebox[id]).audio.volume = volumn;
		}
	}
	
	// 启动时读取配置表：先读取音效表，再读取各关卡的音效列表
	// 参数：XmlDocument-- 配置表
	public bool ReadFile(XmlDocument levelxml)
	{
		// Returns true only when an AudioTable element exists. LoadMusicTablet runs either way and
		// needs soundTablet filled first, hence this order.
		bool ret = false;
		XmlNode root = levelxml.SelectSingleNode("Levels/AudioTable");
		if(root != null)
		{
			XmlNodeList list = root.SelectNodes("AudioClip");
			foreach(XmlNode n in list)
			{
                ParseSound(n);
			}
			ret = true;
		}
		LoadMusicTablet(levelxml);
		
		return ret;
	}
	
	/// <summary>
	/// id, path, mode, type, maxDis, volumn, beginTime and stopTime are required; priority and
	/// perfLevel default to 0 when absent. maxDis must be a whole number because it is parsed as
	/// int. Floats are parsed with the invariant culture, so a '.' decimal point works on any
	/// locale. A repeated id makes soundTablet.Add throw.
	/// </summary>
	private void ParseSound(XmlNode node)
	{
		XmlNode id = node.SelectSingleNode("id");
		XmlNode priority = node.SelectSingleNode("priority");
		XmlNode path = node.SelectSingleNode("path");
		XmlNode mode = node.SelectSingleNode("mode");
		XmlNode type = node.SelectSingleNode("type");
		XmlNode maxDis = node.SelectSingleNode("maxDis");
		XmlNode volumn = node.SelectSingleNode("volumn");
        XmlNode fbTime = node.SelectSingleNode("beginTime");
        XmlNode fsTime = node.SelectSingleNode("stopTime");
        XmlNode perfLevel = node.SelectSingleNode("perfLevel");
		int iId = int.Parse(id.InnerText);
		int iPriority = 0;
		if (priority != null)
		{
			iPriority = int.Parse(priority.InnerText);
		}
		int iMode = int.Parse(mode.InnerText);
		int iType = int.Parse(type.InnerText);
		int iMaxDis = int.Parse(maxDis.InnerText);
        float fVolumn = float.Parse(volumn.InnerText, CultureInfo.InvariantCulture);
        float fBTime = float.Parse(fbTime.InnerText, CultureInfo.InvariantCulture);
        float fSTime = float.Parse(fsTime.InnerText, CultureInfo.InvariantCulture);
        int iPerformance = 0;
        if (perfLevel != null)
        {
            iPerformance = int.Parse(perfLevel.InnerText);
        }
        Sound temp;
        temp = new Sound();
        temp.id = iId;
        temp.priority = iPriority;
        temp.path = path.InnerText;
        temp.type = iType;

        temp.maxDis = iMaxDis;
        temp.volumn = fVolumn;
        temp.loop = (iMode == 1) ? true : false;
        temp.iPerformance = iPerformance;
        soundTablet.Add(iId, temp);
       
	}
    /// <summary>
    /// At level 1 the configured path is loaded directly. At level 0 the path is split on '/', the
    /// second segment is read as a number and divided by 10000; a result of 1 or 6 keeps the path,
    /// and any other result loads the same name under the first segment plus "2D". For example,
    /// A/30105 gives 3 and loads A2D/30105. The path then needs a numeric second segment.
    /// </summary>
    private void LoadSoundResource(Sound sound)
    {
        AudioClip clip = null;
        if (m_bPerformanceLevel == 1)
        {
            clip = Resources.Load(sound.path) as AudioClip;
        }
        else if (m_bPerformanceLevel == 0)
        {
            string[] splitName = sound.path.Split(splits);
            int iPerfomanceLvl = int.Parse(splitName[1]) / 10000;
            if (iPerfomanceLvl == 1 || iPerfomanceLvl == 6)
            {
                clip = Resources.Load(sound.path) as AudioClip;
            }
            else
            {
                string sName = splitName[0] + "2D/" + splitName[1];
                clip = Resources.Load(sName) as AudioClip;
            }
        }
        if (m_bPerformanceLevel == 1)
        {
            AddClip(sound.id, sound.priority, sound.type, sound.path, sound.loop ? 1 : 0, clip, sound.maxDis, sound.volumn, sound.fbTime, sound.fsTime);
        }
        else if (m_bPerformanceLevel == 0)
        {
            AddClip(sound.id, sound.priority, sound.type, sound.path, sound.loop ? 1 : 0, clip, sound.maxDis, sound.volumn, sound.fbTime, sound.fsTime, sound.iPerformance);
        }
        
    }
    /// <summary>
    /// A missing id yields a new Sound with id -1 rather than null, so callers test the id.
    /// </summary>
    public Sound GetSoundByID(int id)
    {
        Sound sound;
        sound = new Sound();
        sound.id = -1;
        if(false == jukebox.Contains(id))
        {
            return sound;
        }

        if(null == jukebox[id])
        {
            return sound;
        }
        
        return (Sound)jukebox[id];
    }
}
