/// <summary>
/// Collects debug text in two string buffers, each with its own line count, and filters entries
/// with the bit mask iDebug. strMessage joins both buffers, and Clear and ClearX empty them
/// separately.
/// </summary>
public class NiLog
{
	public static int iDebug = 0;
	
	private static int m_iLines = 0;
	private static int m_iLinesX = 0;

	/// <summary>
	/// Grows with every accepted line until Clear runs.
	/// </summary>
	private static string ms_strLogMessage = string.Empty;
	private static string ms_strLogMessageX = string.Empty;
	public static string strMessage { get { return ms_strLogMessage + ms_strLogMessageX; } }
	
	public static void Log(string strNewLine)
	{
		Log(strNewLine, 1);
	}
	public static void Log(string strNewLine, int iLevel)
	{
		// Logs only if every bit of iLevel is set in iDebug. With iDebug 3, level 2 passes and
		// level 4 does not; with the default 0, level 1 is dropped.
		if (((iDebug & iLevel) == iLevel))
		{
			strNewLine+="\r\n";
			ms_strLogMessage+=strNewLine;	
			m_iLines++;
		}
	}
	public static void LogX(string strNewLine)
	{
		LogX(strNewLine, 1);
	}
	public static void LogX(string strNewLine, int iLevel)
	{
		if (((iDebug & iLevel) == iLevel))
		{
			strNewLine+="\r\n";
			ms_strLogMessageX+=strNewLine;	
			m_iLinesX++;
		}
	}	
	
	static public void NIASSERT( bool condition )
	{
		
		if ( !condition )
		{
			// Pause the editor when debugging is on
			if (iDebug >0)
				UnityEngine.Debug.Break();

			// Throw an exception so that 
			// a client program can decide what to do.
			throw new System.Exception( "Condition not true.");
		}
	}

	public static void Clear()
	{
		m_iLines = 0;
		ms_strLogMessage =string.Empty;
	}
	public static void ClearX()
	{
		m_iLinesX = 0;
		ms_strLogMessageX =string.Empty;
	}
	
	public static int GetLinesNumber()
	{
		return m_iLines;
	}
	public static int GetLinesNumberX()
	{
		return m_iLinesX;
	}
}
