/*
 * Download source choice. Remote is 0, the enum's default value, and Local is 1.
 */
using UnityEngine;

public enum DownloadMode
{
	Remote,
	Local
}
