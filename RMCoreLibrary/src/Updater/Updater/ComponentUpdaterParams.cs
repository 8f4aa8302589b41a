using System.Collections.Generic;

using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMDataModels;
using RMDataModels.UpdaterDataModels;

namespace RMCoreLibrary.Updater.Updater
{
    /// <summary>
    /// Container holding passed in values which drive the execution of different ComponentUpdaters
    /// </summary>
    public class ComponentUpdaterParams
    {
        /// <summary>
        /// Plain holder shared by all actions of one ComponentUpdater. Actions read it and change
        /// it in turn, for example by clearing DeletedComponent.
        /// </summary>
        private Interfaces.Applications.Objects.IComponent sourceComponent;
        private Interfaces.Applications.Objects.IComponent destComponent;
        private Interfaces.Applications.Objects.IComponent deletedComponent;
        private IList<Interfaces.Applications.Objects.IBundle> destBundles;
        private Interfaces.Applications.Objects.IRepository destRepository;
        private UpdateVersionComponentInfo componentInfo;
        private ComponentDM componentDm;

        /// <summary>
        /// Change information
        /// </summary>
        public UpdateVersionComponentInfo ComponentInfo
        {
            get
            {
                return componentInfo;
            }
            set
            {
                componentInfo = value;
            }
        }
        
        /// <summary>
        /// Data model of the component being updated
        /// </summary>
        public ComponentDM ComponentDm
        {
            get
            {
                return componentDm;
            }
            set
            {
                componentDm = value;
            }
        }
        
        /// <summary>
        /// Source Component to Update to
        /// </summary>
        public Interfaces.Applications.Objects.IComponent SourceComponent
        {
            get
            {
                return sourceComponent;
            }
            set
            {
                sourceComponent = value;
            }
        }
        
        /// <summary>
        /// Component being modified within the Destination Repository
        /// </summary>
        public Interfaces.Applications.Objects.IComponent DestComponent
        {
            get
            {
                return destComponent;
            }
            set
            {
                destComponent = value;
            }
        }
        
        /// <summary>
        /// A copy of the component to be removed to be used for references and for future rollback implementation.
        /// </summary>
        public Interfaces.Applications.Objects.IComponent DeletedComponent
        {
            get
            {
                return deletedComponent;
            }
            set
            {
                deletedComponent = value;
            }
        }
        
        /// <summary>
        /// Bundles that contain DestComponent
        /// </summary>
        public IList<IBundle> DestBundles
        {
            get
            {
                return destBundles;
            }
            set
            {
                destBundles = value;
            }
        }

        /// <summary>
        /// Destination Repository
        /// </summary>
        public Interfaces.Applications.Objects.IRepository DestRepository
        {
            get
            {
                return destRepository;
            }
            set
            {
                destRepository = value;
            }
        }

        /// <summary>
        /// Component update error log
        /// </summary>
        public IList<UpdateActionError> Errors
        {
            get
            {
                return errors;
            }
            set
            {
                errors = value;
            }
        }
        /// <summary>
        /// Starts as an empty list so that actions can Add to it without a null check.
        /// </summary>
        private IList<UpdateActionError> errors = new List<UpdateActionError>();
    }
}
