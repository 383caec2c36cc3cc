/*
 * Starts Unity WWW downloads as coroutines on a caller-supplied MonoBehaviour and hands the
 * results to callbacks, with an optional on-screen progress box. The www class wraps one request,
 * and each of its getters returns null, zero or false when no request exists. Once DoGUI has run,
 * new requests go into a shared list that DoGUI averages for the box and disposes after each
 * coroutine marks its request Used; before that, each coroutine disposes its own request when it
 * ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

public class www {
	
	public WWW httpserver;
	/// <summary>
	/// Set by the loading coroutines once a request has finished; DoGUI then removes and disposes
	/// requests marked Used.
	/// </summary>
	private bool _Used;
	
	public www(string url) {
		httpserver = new WWW(url);
	}
	
	public bool Used {
		get{return _Used;}
		set{_Used = value;}
	}
	
	public void Dispose() {
		if (httpserver != null) {
			httpserver.Dispose();
		}
	}
	
	/// <summary>
	/// 供用户调用获取当前下载进度的接口。
	/// </summary>
	public float progress {
		get {
			if (httpserver != null) {
				return httpserver.progress;
			}
			return 0;
		}
	}
	
	//判断是否下载完成
	public bool isDone {
		get {
			if (httpserver != null) {
				return httpserver.isDone;             
			}    
			return false;
		}
	}	
	
	/// <summary>
	/// 获取二进制数据资源
	/// </summary>
	public byte[] bytes {
		get {
			if (httpserver != null) {
				return httpserver.bytes;
			}
			return null;
		}
	}
	
	/// <summary>
	/// 获取字符串资源
	/// </summary>
	public string data {
		get {
			if (httpserver != null) {
				return httpserver.text;
			}
			return null;
		}
	}
	
	/// <summary>
	/// 获取错误信息
	/// </summary>
	public string error {
		get {
			if (httpserver != null) {
				return httpserver.error;
			}
			return null;
		}
	}
	
	/// <summary>
	/// 获取图片的二进制数据
	/// </summary>
	public Texture2D texture {
		get {
			if (httpserver != null) {
				return httpserver.texture;
			}
			return null;
		}
	}
	
	/// <summary>
	/// 使用WWW类获取得到的AssetBundle。
	/// </summary>
	public AssetBundle assetBundle {
		get {
			if (httpserver != null) {
				return httpserver.assetBundle;
			}
			return null;
		}
	}
	
	/// <summary>
	/// oggVorbis的音频资源
	/// </summary>
	public AudioClip oggVorbis {
		get {
			if (httpserver != null) {
				return httpserver.audioClip;
			}
			return null;
		}
	}
}	

public class LoadHelp {
	
    private static List<www> proList = new List<www>();
    /// <summary>
    /// Turned on only by DoGUI and never turned off; it decides whether a request is tracked in
    /// proList or disposed by its own coroutine.
    /// </summary>
    private static bool enable = false;
    private static int process = 0;
	
    public static void LoadObject<T>(MonoBehaviour thread, string url, LoadDelegate<T> asset) where T : UnityEngine.Object{
        thread.StartCoroutine(_LoadObject<T>(url, asset));
    }

    public static void DoGUI()
    {
        enable = true;
        if (proList.Count > 0)
        {
            float pro = 0;
            // A copy is iterated because finished entries are removed from proList inside the
            // loop.
            www[] temp = proList.ToArray();
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].Used)
                {
                    proList.Remove(temp[i]);
                    temp[i].Dispose();
                    temp[i] = null;
                }
                else
                {
                    pro += temp[i].progress;
                }
            }
            // Averages per-request progress as a percentage; two requests at 0.5 and 1.0 give
            // (int)150 / 2 = 75.
            process = (int)(pro * 100) / temp.Length;
	        // A 150 by 37 box, centred horizontally and 70 pixels above the bottom edge.
	        GUI.Box(new Rect((Screen.width - 150) / 2, Screen.height - 70, 150, 37), "Loading...\n" + process + "%");
        }
    }

    public static void LoadBytes(MonoBehaviour thread, string url, Action<string> GetString,Action<byte[]> GetBytes)
    {
        thread.StartCoroutine(_LoadBytes(url, GetString, GetBytes));
    }

    
	private static IEnumerator _LoadBytes( string url, Action<string> GetString,Action<byte[]> GetBytes)
    {
		
		www rerquest =  new www(url);
		if (enable)
		{
			proList.Add(rerquest);
		}
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return rerquest.httpserver;
        try
        {
			// On an error or an unfinished download no callback runs; bytes are handed over before
			// text.
			if(rerquest.isDone && string.IsNullOrEmpty(rerquest.error))
			{
				if(GetBytes!=null){
					GetBytes(rerquest.bytes);
				}
				if(GetString!=null){
					GetString(rerquest.data);
				}
			}
			
        }
        catch (Exception e)
        {
			Debug.LogError(e.Message);
        }finally
        {
			// Runs even when a callback throws, so a failed request is still marked for DoGUI or
			// disposed here.
			rerquest.Used =true;
			if(!enable)
			{
				rerquest.Dispose();
				rerquest = null;
			}
        }
    }
    
	public static IEnumerator _LoadObject<T>(string url, LoadDelegate<T> asset) where T : UnityEngine.Object
    {
		www rerquest =  new www(url);
		
		if (enable)
		{
			proList.Add(rerquest);
		}
        yield return rerquest.httpserver;
        
		try
        {
			
			if (rerquest.isDone && string.IsNullOrEmpty(rerquest.error))
			{
				// Each branch matches T exactly, so any other type argument, subclasses included,
				// never gets a callback.
				if (typeof(T) == typeof(Texture2D))
				{
					Texture2D tex = rerquest.texture;
				
					if (tex != null && asset != null)
					{
						asset(tex as T);
					}
				}
				
				// Unlike the other branches, this one passes the bundle on without a null check.
				if (typeof(T) == typeof (AssetBundle) && asset != null) {
					asset(rerquest.assetBundle as T);
				}
				
				if (typeof(T) == typeof(GameObject))
				{
					GameObject mod = rerquest.assetBundle.mainAsset as GameObject;
					if (mod != null && asset != null)
					{
						asset(mod as T);
					}
				}	 
				
				if(typeof(T) == typeof(UnityEngine.Object)) {
					UnityEngine.Object mod = rerquest.assetBundle.mainAsset;
					if(mod != null && asset != null) {
						asset(mod as T);
					}
				}
				
				
				if (typeof(T) == typeof(AudioClip))
				{
					AudioClip aud = rerquest.oggVorbis;
					if (aud != null && asset != null)
					{
						asset(aud as T);
					}
				}
			}
        }
        catch (Exception e)
        {
			Debug.LogError(e.Message);
        }finally
        {
			rerquest.Used =true;
			if(!enable)
			{
				rerquest.Dispose();
				rerquest = null;
			}
        }
    }
}
