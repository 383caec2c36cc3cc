namespace CyvoRio
{
	/// <summary>
	/// 提供一个建造了的网络.
	/// </summary>
	class LocalNetFactory
	{
		public LocalNetFactory()
		{
		}
		
		private static LocalNetFactory instance = null;
		
		public static LocalNetFactory Instance
		{
			get {
				if(instance == null)
				{
					instance = new LocalNetFactory();
				}
				return instance;
			}
		}
		
		/// <summary>
		/// Only one network exists at a time; asking for another type uninitialises the old one
		/// first.
		/// </summary>
		private ILocalNetInterface localNet;//可以用来保证每次只有一个localNetWork.
				
		private NetworkType _netType;
		
		// 获得一个合适的LocalNetWork;
		public ILocalNetInterface CreateLocalNet(string gameName, NetworkType netType)
		{	// 如果类型变换了.
			// An existing network of the NET_GARVOBEX type is kept even when a different type is
			// requested.
			if(_netType != netType && _netType != NetworkType.NET_GARVOBEX && localNet != null)
			{
				localNet.Uninit();
				localNet = null;
			}
			
			if(localNet == null) {
				this._netType = netType;
				localNet = new IpLocalNetwork();
			}
			
			// 先uninit;
			localNet.Uninit();
			localNet.Init(gameName);
			return localNet;
        }
		public ILocalNetInterface LocalNet{
			get { return localNet; }
		}

		public void SetSendHeartbeat(bool isSend)
		{
			if(localNet != null){
				localNet.SetSendHeartbeat(isSend);
			}
		}
	}
}
