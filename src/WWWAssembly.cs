using System.Reflection;
using UnityEngine;

/// <summary>
/// 从服务器加载的代码集合.
/// </summary>
public class WWWAssembly
{
    /// <summary>
    /// 代码地址.
    /// </summary>
    private string m_URL;
    
    /// <summary>
    /// 代码集合.
    /// </summary>
    private Assembly m_Assembly;

    /// <summary>
    /// Initializes a new instance of the <see cref="WWWAssembly"/> class.
    /// </summary>
    /// <param name="url">.</param>
    /// <param name="assembly">.</param>   
    public WWWAssembly(string url, Assembly assembly)
    {
        // Pairs the address the code came from with the assembly loaded from it; neither can
        // change after construction, since both properties are read-only.
        m_URL = url;
        m_Assembly = assembly;
    }

    /// <summary>
    /// Gets.
    /// </summary>
    public string URL
    {
        get
        {
            return m_URL;
        }
    }

    /// <summary>
    /// Gets.
    /// </summary>
    public Assembly Assembly
    {
        get
        {
            return m_Assembly;
        }
    }
}
