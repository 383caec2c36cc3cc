/*
 * Keeps the scene UI root so DisableLoadingUI can switch off its Loading child and all
 * descendants; InitUI must come first.
 */
using UnityEngine;

public class LoadingUI : ISceneUI {
	private Transform m_Transform;
	
	public void InitUI(Transform transform)
	{
		if (null == transform)
		{
			return;
		}
		
		m_Transform = transform;
	}
	
	public void UpdateUI()
	{
		
	}

	public void DisableLoadingUI()
	{
		GameObject loadingUI = m_Transform.FindChild("Loading").gameObject;
		if (null != loadingUI)
		{
			loadingUI.SetActiveRecursively( false );
		}
	}
}
