using System;
using UnityEngine;

/// <summary>
/// This is just an extended version of the UnityEngine.Debug class, it can disable
/// all debug stuffs if need.
/// </summary>
public static class DebugEx
{
    private static bool consoleDebug = true;
    private static bool gameDebug = true;
	
    /// <summary>
    /// In non-debug builds, console output, Break, line drawing and GUI labels are all switched off
    /// for the rest of the run.
    /// </summary>
    static DebugEx()
    {
        consoleDebug = true;
        gameDebug = true;

        if (!Debug.isDebugBuild)
        {
            consoleDebug = false;
            gameDebug = false;
        }
    }

    /// <summary>
    /// Pauses the editor.
    /// </summary>
    public static void Break()
    {
        if (consoleDebug)
        {
            Debug.Break();
        }
    }

    /// <summary>
    /// Logs the message to the Unity Console.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void Log(object message)
    {
        // A null message is neither logged nor stored.
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.Log(message);
            }
            // Stored even when console output is off. Concatenating with String.Empty stores the
            // object's ToString text.
            lastDebugMessage = String.Empty + message;
        }
    }
	
    /// <summary>
    /// Logs the message to the Unity Console.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void Log(object message, UnityEngine.Object context)
    {
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.Log(message, context);
            }
            lastDebugMessage = String.Empty + message;
        }
    }

    /// <summary>
    /// Logs the message to the Unity Console as an error.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogError(object message)
    {
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.LogError(message);
            }
            lastDebugMessage = String.Empty + message;
        }
    }
	
    /// <summary>
    /// Logs the message to the Unity Console as an error.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.LogError(message, context);
            }
            lastDebugMessage = String.Empty + message;
        }
    }
	
    /// <summary>
    /// Logs the message to the Unity Console as an warning.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogWarning(object message)
    {
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.LogWarning(message);
            }
            lastDebugMessage = String.Empty + message;
        }
    }
	
    /// <summary>
    /// Logs the message to the Unity Console as an warning.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="message">Message.</param>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (message != null)
        {
            if (consoleDebug)
            {
                Debug.LogWarning(message, context);
            }
            lastDebugMessage = String.Empty + message;
        }
    }

    /// <summary>
    /// Draws a line from start to end with color.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    /// <param name="col">Col.</param>
    public static void DrawLine(Vector3 start, Vector3 end, Color col)
    {
        if (consoleDebug)
        {
            Debug.DrawLine(start, end, col);
        }
    }// DrawLine()

    /// <summary>
    /// Draws a line from start to start + dir in world coordinates.
    /// Can be disabled by this class at runtime (not editor time).
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="dir">Direction.</param>
    /// <param name="col">Col.</param>
    public static void DrawRay(Vector3 start, Vector3 dir, Color col)
    {
        if (consoleDebug)
        {
            Debug.DrawRay(start, dir, col);
        }
    }

    /// <summary>
    /// Draws the last log message with GUI
    /// </summary>
    public static void UseGUI()
    {
        if (gameDebug && lastDebugMessage != null)
        {
            // GUI calls only work inside OnGUI. The label spans the full screen width, 20 px tall,
            // starting 3 px above the top edge.
            GUI.Label(new Rect(5, -3, Screen.width, 20), lastDebugMessage);
        }
    }
	
    /// <summary>
    /// Logs message and draws it as GUI at the position
    /// </summary>
    /// <param name="position">Position.</param>
    /// <param name="message">Message.</param>
    public static void UseGUI(Rect position, string message)
    {
        if (gameDebug && message != null)
        {
            // Goes through Log, so this message also becomes lastDebugMessage.
            Log(message);
            GUI.Label(position, message);
        }
    }

    /// <summary>
    /// Stays null until the first non-null message, so UseGUI() draws nothing before then.
    /// </summary>
    private static string lastDebugMessage = null;

} //ENDCLASS
