using System;

using UnityEngine;
using FrameWork;

namespace GameLogic
{
	/// <summary>
	/// 资源管理模块
	/// </summary>
    public class ResourceModule : CModule, IResourceModule
    {
		/// <summary>
		/// 构造函数
		/// </summary>
		public ResourceModule():base(enmModuleID.MI_RESOURCE)
        {
        }

		/// <summary>
		/// 开始模块
		///  同时会加入消息管理并指定模块的上下文环境
		/// </summary>
		/// <param name="iFrameHost">模块接口</param>
        public override void Init(IFrameWork iFrameHost)
        {
            base.Init(iFrameHost);
        }

		/// <summary>
		/// 卸载模块
		/// </summary>
		public override void Uninit()
		{
			base.Uninit();
		}

		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="fCurTime">fCurTime.</param>
        public override void Update(float fCurTime)
        {
        }

		/// <summary>
		/// 加载shader
		/// </summary>
		/// <returns>shader.</returns>
		/// <param name="shaderName">Shader name.</param>
		public UnityEngine.Object LoadShader(string shaderName)
		{
			UnityEngine.Object loadedShaderObject = null;

			return loadedShaderObject;
		}
		
		/// <summary>
		/// 加载材质球
		/// </summary>
		/// <returns>材质球.</returns>
		/// <param name="materailName">Materail name.</param>
		public UnityEngine.Object LoadShanderMaterial(string materailName)
		{
			UnityEngine.Object loadMaterailObject = null;
			
			return loadMaterailObject;
		}
		
		/// <summary>
		/// 加载贴图
		/// </summary>
		/// <returns>贴图.</returns>
		/// <param name="textureName">Texture name.</param>
		public UnityEngine.Object LoadShanderTexture(string textureName)
		{
			UnityEngine.Object loadTextureObject = null;
			
			return loadTextureObject;
		}

		/// <summary>
		/// 加载粒子资源
		/// </summary>
		/// <returns>The particle.</returns>
		/// <param name="particleName">Particle name.</param>
		public UnityEngine.Object LoadParticle(string particleName)
		{
			UnityEngine.Object loadParticleObject = null;
			
			return loadParticleObject;
		}
    }
}
