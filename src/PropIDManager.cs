/*
 * Singleton counter for prop-use IDs that keeps server, client and offline play in step.
 */
using UnityEngine; 

public class PropIDManager
{
	private int m_ID;
	public int m_OtherCarUsePropID;
	private PropIDManager() {}

	private static PropIDManager instance = null;
	public static PropIDManager Instance
	{
		get
		{
			if ( instance == null ) 
				instance = new PropIDManager();
			return instance;
		}
	}
	
	/// <summary>
	/// For example, offline, three calls return 1, 2, 3. Online on a client the counter is not
	/// advanced, and a non-hero car gets m_OtherCarUsePropID.
	/// </summary>
	public int GetID( Car car = null)
	{
		//在线:(服务器或客户端是自己)ID++服务器才有独立生成是否用道具ID依次生成是否用道具,发送有道具的对象Car.DropProp对方才能收到LockProp
		//在线:（客户端非自己）只用被攻击的对象car.propid，本地不生成ID（攻击方给自己增加ID无效后面几步）
		//非在线：本地生成ID
		if( AppMain.Instance.IsServer || !AppMain.Instance.IsOnlineMode)
			m_ID++;
		if( AppMain.Instance.IsOnlineMode && (car != null) && !car.isHero)
		{
			return m_OtherCarUsePropID;
		}
		return m_ID;
	}
	
	public void ResetID()
	{
		m_ID = 0;
		m_OtherCarUsePropID = 0;
	}
	
	public void RequestID()
	{
		SendMessageHandler.Instance.RequestID();
	}
	public void SetID( int id )
	{
		// Only a client takes an ID from outside; elsewhere the local counter is kept.
		if( AppMain.Instance.IsClient )
		{
			m_ID = id;
		}
	}
}
