/// <summary>
/// Base class that only declares OnDownloadFinished, the callback type taking a ResourceObject.
/// </summary>
public class IUTResourceManager
{
    #region EVENTS

	public delegate void OnDownloadFinished(ResourceObject resourceObject);
    #endregion
}
