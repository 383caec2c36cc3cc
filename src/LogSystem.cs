/*
 * Buffers log text in memory and appends it to per-level or per-module files in a log directory,
 * rolling a module over to its next file sequence number once the current file passes a size
 * limit. The static WriteLog overloads drop messages above the current level, append to a buffer,
 * and call the singleton's private file routines when the buffer passes STR_BUFFER_SIZE characters
 * or writing is forced. Module state lives in four parallel static lists, filled from existing
 * files at init and extended on a new module's first message. Instance or LogInit() must run
 * before any WriteLog, because those read gLog directly.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class LogSystem
{
	
#region module api
    
    public LogSystem ()
    {
		// Default set-up: a log directory under the current directory, every level kept, and the
		// default file size, file count and file prefix.
		LogInit(null, LOG_LEVEL_DEBUG, -1,-1 ,"GarvoBex");
	}
    

#endregion
	
	
	/// <summary>
	/// One pending-text buffer per level, indexed by level number, used by the WriteLog overload
	/// that takes no module name.
	/// </summary>
	public static string[] s_strWtiteBuffer = new string[]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty	
	};
	
	/// <summary>
	/// Lower numbers are more severe: EMERG is 0 and DEBUG is 7, and MAX (8) is one past the last
	/// valid level.
	/// </summary>
	public static int LOG_LEVEL_EMERG = 0;
    public static int LOG_LEVEL_ALERT = LOG_LEVEL_EMERG + 1;
	public static int LOG_LEVEL_CRIT  = LOG_LEVEL_ALERT + 1;
    public static int LOG_LEVEL_ERROR = LOG_LEVEL_CRIT  + 1;
	public static int LOG_LEVEL_WARING    = LOG_LEVEL_ERROR  + 1;
	public static int LOG_LEVEL_NOTICE    = LOG_LEVEL_WARING + 1;
	public static int LOG_LEVEL_INFO      = LOG_LEVEL_NOTICE + 1;
	public static int LOG_LEVEL_DEBUG     = LOG_LEVEL_INFO   + 1;
	public static int LOG_LEVEL_MAX       = LOG_LEVEL_DEBUG  + 1;
	
	/// <summary>
	/// Buffered text is written out once it exceeds this many characters.
	/// </summary>
	public static int STR_BUFFER_SIZE   = 256; //string length
	/// <summary>
	/// Default number of rotating files per module, so sequence numbers run from 0 to 2.
	/// </summary>
	public static int SEQUENCE_NUMBER   = 3;
	public static int LOG_FILE_SIZE     = 10 * 1024 * 1024; //10M
	public static string STR_ERROR = "__error";
	
	/// <summary>
	/// Parallel lists: entry i of each describes the same module's name, pending text, current file
	/// sequence number and the level used when flushing it.
	/// </summary>
	public static List<string> moduleLogFileNames     = new List<string>();
	public static List<string> moduleLogFileBuffers   = new List<string>();
	public static List<int>    moduleLogSequenceNO    = new List<int>();
	public static List<int>    moduleLogLevelIndex    = new List<int>();
	/// <summary>
	/// While set, every WriteLog call writes its buffer at once; FlushAllLogBuffer sets it around
	/// its loop.
	/// </summary>
	private static bool s_bForceWrite = false;
	
	
	
#region Singleton
    
	public static LogSystem Instance {
        get {
            if (gLog == null) {
                gLog = new LogSystem ();
            }
            return gLog;
        }
    }
	
	
	~LogSystem()
	{
		UnityEngine.Debug.Log("~LogSystem:()");
	}
	
    private static LogSystem gLog = null;
    
#endregion
	private string[] logNames          =
	{ 
		"emerg",
		"alert",
		"crit",
		"error",
		"warn",
		"notice",
		"info",
		"debug"
	};

	private int[] logSequenceNO = new int[8];
    private int currentLogLevel = LOG_LEVEL_DEBUG;
	private int logFileSize     = LOG_FILE_SIZE;
	private int logSeqSize      = SEQUENCE_NUMBER;
	private string logFilePreName = string.Empty;
	
    private long GetFileSize(string filepath)
	{
		long len = 0; 
		using(FileStream fsr = new FileStream(filepath, FileMode.Open))
		{
			len = fsr.Length;
		}
		return len;
	}
	
	private bool checkFileFull(string file)
	{
		string filepath;
		filepath = Path.Combine(storeLogDir , file);
		if(GetFileSize(filepath) > logFileSize)
		{
			return true;
		}
		return false;
	}
	
	
	private void InitLogDirInfo()
	{
		if(Directory.Exists(storeLogDir))
		{
			string[] files = Directory.GetFiles(storeLogDir);
			foreach(string file in files)
			{
				// Paths without a '_' that has a single digit just before it are skipped. Example:
				// "GarvoBex_error1_net" gives module "net" and sequence
				// 1.
				int nindex = file.LastIndexOf('_');
				if(nindex < 1 || !char.IsDigit(file[nindex-1])) continue;
				string filename = file.Substring(nindex + 1);
				int seqNO = Convert.ToInt32(file.Substring(nindex-1,1));
				// The first file seen for a module registers it, starting at that file's sequence
				// number, or at 0 if that file is already full.
				if(!moduleLogFileNames.Contains(filename))
				{
					moduleLogFileNames.Add(filename);
					moduleLogFileBuffers.Add(string.Empty);
					int lvlStart = file.LastIndexOf('_', nindex - 1) + 1;
					// The level word between the previous '_' and the digit is looked up in
					// logNames; a word that is not found gives -1.
					moduleLogLevelIndex.Add(Array.IndexOf(logNames, file.Substring(lvlStart, nindex - 1 - lvlStart)));
					if(!checkFileFull(file))
						moduleLogSequenceNO.Add(seqNO);
					else
						moduleLogSequenceNO.Add(0);
				}
				else if(moduleLogFileNames.Contains(filename) && !checkFileFull(file))
				{
					// A later non-full file of the same module overwrites the sequence number, so
					// the last one listed wins.
					int index = moduleLogFileNames.IndexOf(filename,0);
					if(index != -1)
					{
						moduleLogSequenceNO[index] = seqNO;
					}
				}
			}			
			    
		}
		
	}
	

    private string storeLogDir = null;
	private int LogInit(string dir, int lvl, int size ,int maxfiles, string pre_name)
	{
		
		// A null or empty dir means a Log folder under the process's current directory.
		if(dir == null || dir == string.Empty)
		{
			string currentPath = Directory.GetCurrentDirectory();
			string logPath     = Path.Combine(currentPath,"Log");
			storeLogDir      = logPath;
			Console.WriteLine("Dir :" + storeLogDir);
		}
		else
		{
			storeLogDir = dir;
		}
		currentLogLevel  = lvl;
		// -1 selects the defaults for both the file size and the file count.
		if(size == -1)
			this.logFileSize = LOG_FILE_SIZE;
		else
			this.logFileSize = size;
		
		if(maxfiles == -1)
			this.logSeqSize = SEQUENCE_NUMBER;
		else
			this.logSeqSize = maxfiles;
		
		logFilePreName = pre_name;
		
		InitLogDirInfo();
		return 0;
	}

	public static void LogInit()
	{
		UnityEngine.Debug.Log("LogSystem:LogInit()");
		Instance.LogInit(null, LOG_LEVEL_DEBUG, -1,-1 ,"GarvoBex");
	}
	
	public static void LogShutdown()
	{
		FlushAllLogBuffer();
	}
	
	private string GetLogFileName(int levelId)
	{
		if(levelId < 0 || levelId > LOG_LEVEL_MAX -1) return null;
		return logNames[levelId] + logSequenceNO[levelId];	
	}	
	
	private string GetLogFileName(int levelId, string moduleName)
	{
		if(levelId < 0 || levelId > LOG_LEVEL_MAX -1) return STR_ERROR;
		
		int nameIndex = moduleLogFileNames.IndexOf(moduleName,0);
		if(nameIndex == -1) return STR_ERROR;
		// Example: level 3, sequence 1, module "net" gives "error1_net". WriteFile then adds the
		// "GarvoBex_" prefix.
		return logNames[levelId] + moduleLogSequenceNO[nameIndex] + "_" +  moduleName;
	}


	private void SetSeqNO(int level, string moduleName)
	{
		int nameIndex = moduleLogFileNames.IndexOf(moduleName,0);
		if(nameIndex == -1) return;
		// Wraps around: with 3 files, sequence 2 becomes 0.
		moduleLogSequenceNO[nameIndex]  = (moduleLogSequenceNO[nameIndex] + 1) % logSeqSize;
	}
	
	private static string GetStrSuffix()
    {
        return " \r\n";
    }
	
    enum LOG_DEST
    {
        LOG_DEST_CONSOLE    = 0x01,       
        LOG_DEST_FILE       = 0x02,
        LOG_DEST_BOTH       = 0x03
    }
	
	private void StreamWriteLog(string s, FileStream fs)
	{
		// Text is written in the gb2312 encoding, and each write is followed by two CRLF pairs.
		using(StreamWriter streamWriter = new StreamWriter(fs, System.Text.Encoding.GetEncoding("gb2312")))
        {
			streamWriter.Write(s);
			streamWriter.Write("\r\n");
            streamWriter.Write("\r\n");
            streamWriter.Flush();
        }
	}
	
	private bool checkSeqNO(int level, string moduleName,string filename)
	{
		if (Directory.Exists(storeLogDir))
		{
			string filepath = Path.Combine(storeLogDir , logFilePreName +"_" + filename);
			// A file larger than logFileSize moves the module to its next sequence number and
			// reports that the next file must be recreated.
			if(File.Exists(filepath) && GetFileSize(filepath) > logFileSize )
			{
				SetSeqNO(level,moduleName);
				return true;
			}	
		}
		return false;
	}
	
	private void WriteFile(string StrBuffer,string filename, bool recreatefile)
	{
		string dirpath = storeLogDir;
		
		if (Directory.Exists(dirpath) == false)
        {
            Directory.CreateDirectory(dirpath);
        }
		string filepath;
		filepath = Path.Combine(dirpath,logFilePreName +"_" +  filename);
		
        FileStream fs = null;
        // File.Create truncates an existing file, which is how a rolled-over sequence file starts
        // fresh.
        if (File.Exists(filepath) == false || recreatefile == true)
        {
            using(fs = File.Create(filepath))
            {
                StreamWriteLog(StrBuffer, fs);
            }
        } else {
            using(fs = File.Open(filepath,FileMode.Append,FileAccess.Write,FileShare.ReadWrite))
            {
                StreamWriteLog(StrBuffer, fs);
            }
        }		
	}
	private void WriteLog2File(int level, string StrBuffer)
	{
		WriteFile( StrBuffer, GetLogFileName(level), false);		
	}
	
	
	private void WriteLog2File(int level, string moduleName, string StrBuffer)
	{
		string filename = GetLogFileName(level, moduleName);
		bool ckrf = checkSeqNO(level, moduleName, filename);
		
		// The name is rebuilt because checkSeqNO may have advanced the sequence; "error2_net" over
		// the limit with 3 files makes this write recreate "error0_net".
		WriteFile( StrBuffer, GetLogFileName(level, moduleName), ckrf);
	}
	
	public static void WriteLog(int level, string logString)
	{
		if(level < 0 || level > LOG_LEVEL_MAX -1)
		{
			UnityEngine.Debug.Log("!!!Error log level!!!");
			return;
		}
		// Levels numbered above the current level are less severe and are dropped.
		if(level > gLog.currentLogLevel)
		{
			return;
		}
		
		s_strWtiteBuffer[level] = s_strWtiteBuffer[level] + logString + GetStrSuffix();
		if(s_strWtiteBuffer[level].Length > STR_BUFFER_SIZE || s_bForceWrite)
		{
			gLog.WriteLog2File(level, s_strWtiteBuffer[level]);
			// Concatenating onto null acts like an empty string, so the next message starts a
			// fresh buffer.
			s_strWtiteBuffer[level] = null;
		}
	}
	
	public static void WriteLog(int level, string moduleName, string logString)
	{
		WriteLog(level,  moduleName,  logString, false);
		return;
	}
	public static void WriteLog(int level, string moduleName, string logString, bool bForce)
	{
		if(level < 0 || level > LOG_LEVEL_MAX -1)
		{
			UnityEngine.Debug.Log("!!!Error log level!!!");
			return;
		}
		if(level > gLog.currentLogLevel)
		{
			return;
		}
		
		// A module is registered the first time its name is seen. An
		// unlisted name gets nameIndex -1 below and its text is not buffered.
		if(!moduleLogFileNames.Contains(moduleName))
		{
			moduleLogFileNames.Add(moduleName);
			string prestr = string.Empty;
			// The module's buffer starts with this banner, so its first flush writes the header
			// before any messages.
			prestr = "--------------------------------------------------------------" + GetStrSuffix();
			prestr = prestr + moduleName + " Module " + GetStrSuffix();
			prestr = prestr + "--------------------------------------------------------------" + GetStrSuffix();
			
			moduleLogFileBuffers.Add(string.Empty);
			moduleLogSequenceNO.Add(0);
			// FlushAllLogBuffer later flushes this module under the level of its first message.
			moduleLogLevelIndex.Add(level);
			moduleLogFileBuffers[moduleLogFileBuffers.Count -1 ] = prestr;
		}
		
		int nameIndex = 0;
		nameIndex = moduleLogFileNames.IndexOf(moduleName,0);
		
		if(nameIndex != -1)
		{
			moduleLogFileBuffers[nameIndex] = moduleLogFileBuffers[nameIndex] + logString + GetStrSuffix();
			if(moduleLogFileBuffers[nameIndex].Length > STR_BUFFER_SIZE || bForce || s_bForceWrite )
			{
				// The whole module buffer, including lines logged at other levels, goes to the
				// file for this call's level.
				gLog.WriteLog2File(level,moduleName,moduleLogFileBuffers[nameIndex]);
				moduleLogFileBuffers[nameIndex] = string.Empty;
			}
		}
	}
	
	public static void FlushAllLogBuffer()
	{
		if(moduleLogFileNames.Count == 0) return;
		
		SetLogWrite(true);
		for(int size = moduleLogFileNames.Count,i = 0; i < size; ++i)
		{
			// An empty message still appends the line suffix, and the force flag makes each
			// module's buffer be written even when it is short.
			WriteLog(moduleLogLevelIndex[i], moduleLogFileNames[i], string.Empty);
		}
		
		SetLogWrite(false);
	}
	
	public static void SetLogWrite(bool b)
	{
		s_bForceWrite = b;
	}
}//end LogSystem
