/*
 * A lazily created singleton host keeps modules in a dictionary keyed by their ID and forwards
 * Update, FixedUpdate and OnGUI to each one. Modules derive from CModule, whose Init stores the
 * host and registers the module and whose Uninit removes it again. Only one module per ID can be
 * registered; a second registration is refused and logged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FrameWork
{
    public class CFrameWork : IFrameWork
    {
        private Dictionary<enmModuleID, IModule> ModuleMap = new Dictionary<enmModuleID, IModule>();
        static private CFrameWork instance = null;
        public CFrameWork()
        {
        }
        /// <summary>
        /// Creates the instance on the first call with no locking; later calls return the same
        /// object.
        /// </summary>
        static public IFrameWork GetFrameWork()
        {
            if (instance == null)
            {
                instance = new CFrameWork();
            }
            return instance;
        }



        /// <summary>
        /// Returns null for an unregistered ID rather than throwing.
        /// </summary>
        public IModule GetModule(enmModuleID moduleid)
        {
            if (ModuleMap.ContainsKey(moduleid))
            {
                return ModuleMap[moduleid];
            }
            return null;
        }
        /// <summary>
        /// Returns false and keeps the existing module when the ID is already taken.
        /// </summary>
        public bool RegisterModule(IModule module)
        {
            enmModuleID moduleid = module.GetID();
            if (ModuleMap.ContainsKey(moduleid))
            {
                Debug.Log("RegisterModule" + moduleid + "Already exist!");
                return false;
            }
            ModuleMap.Add(moduleid, module);
            return true;
        }

        /// <summary>
        /// Removal goes by ID, so a different object with the same ID removes the registered entry.
        /// </summary>
        public void UnregisterModule(IModule module)
        {
            enmModuleID moduleid = module.GetID();
            if (ModuleMap.ContainsKey(moduleid))
            {
                ModuleMap.Remove(moduleid);
                Debug.Log("UnregisterModule" + moduleid + " successfully!");
            }
            else
            {
                Debug.Log("UnregisterModule" + moduleid + " failed!");
            }
        }

        /// <summary>
        /// Modules must not register or unregister during these loops, because changing a
        /// Dictionary while enumerating it throws InvalidOperationException.
        /// </summary>
        public void Update(float fCurTime)
        {
            foreach (var item in ModuleMap)
            {
                item.Value.Update(fCurTime);
            }
        }

        public void FixedUpdate()
        {
            foreach (var item in ModuleMap)
            {
                item.Value.FixedUpdate();
            }
        }

        public void OnGUI()
        {
            foreach (var item in ModuleMap)
            {
                item.Value.OnGUI();
            }
        }
    }
    
    public class CModule : IModule
    {   
        public enmModuleID moduleid;
        public IFrameWork framework;

        /// <summary>
        /// Protected, so only subclasses create modules; framework stays null until Init.
        /// </summary>
        protected CModule(enmModuleID moduleid)
        {
            framework = null;
            this.moduleid = moduleid;
        }
        public enmModuleID GetID()
        {
            return moduleid;
        }

        /// <summary>
        /// Overrides should call the base method so the module is registered; the result of
        /// RegisterModule is ignored here.
        /// </summary>
        virtual public void Init(IFrameWork iFrameHost)
        {
            framework = iFrameHost;
            framework.RegisterModule(this);
        }

        virtual public void Update(float fCurTime)
        {
        }

        virtual public void FixedUpdate()
        {

        }

        virtual public void OnGUI()
        {

        }

        /// <summary>
        /// Does nothing before Init; framework is not cleared, so a second call logs a failed
        /// unregistration.
        /// </summary>
        virtual public void Uninit()
        {
            if (framework != null)
            {
                framework.UnregisterModule(this);
            }
        }
    }
}
