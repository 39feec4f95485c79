/*
 * Registers the phone view model with the Unity container and, when the module initializes, places
 * a PhoneView named "Phone" into the WorkspaceRegion.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Win7UI.Infrastructure;

namespace Prism.Modules.Phone
{
    [Module(ModuleName = "Phone")]
    public class PhoneModule : IModule
    {
        private readonly IUnityContainer m_Container;
        private readonly string m_WorkspaceBName = "Phone";

        #region Constructors

        public PhoneModule(IUnityContainer container)
        {
            this.m_Container = container;
        }

        #endregion

        #region IModule Members
        public void Initialize()
        {
            Logging.Info("Initialize PhoneModule.");
            // This registration must come before PhoneView is resolved, because the view's
            // constructor asks for an IPhoneViewModel.
            this.m_Container.RegisterType<IPhoneViewModel, PhoneViewModel>();

            IRegionManager regionManager = this.m_Container.Resolve<IRegionManager>();

            // The view is added under the m_WorkspaceBName value so the region can find it by that
            // name.
            regionManager.Regions["WorkspaceRegion"].Add(this.m_Container.Resolve<PhoneView>(), m_WorkspaceBName);
            Logging.Info("Phone module initialized.");
        }
        #endregion
    }
}
