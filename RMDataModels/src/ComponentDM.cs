/*
 * Each value property checks whether a component is wrapped and reads from it if so, otherwise
 * from the fields set by the second constructor. The wizard state flags (IsSelected, IsSuccessful,
 * IsCompleted) live on this object in both modes and raise PropertyChanged, so a view can bind to
 * them. Size is the only read-through property that can also be written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Interfaces.Applications.Objects;
using IComponent = Interfaces.Applications.Objects.IComponent;

namespace RMDataModels
{
    /// <summary>
    /// Wraps an IComponent for selection in the wizards and reads through to it. Built from plain
    /// values instead, it stands for a component that no longer exists and its other members are
    /// empty.
    /// </summary>
    public class ComponentDM : IComponent, INotifyPropertyChanged
    {
        /// <summary>
        /// Null only when the plain-values constructor was used; every read-through property
        /// branches on this.
        /// </summary>
        private readonly IComponent component;
        /// <summary>
        /// Used only when component is null.
        /// </summary>
        private readonly string fileName;
        private readonly string urgency;
        private readonly string updateType;
        private readonly string version;
        private readonly string date;
        private readonly string releaseID;
        private long size;
        /// <summary>
        /// Kept here in both modes and never forwarded, so two ComponentDM objects wrapping the
        /// same component are selected separately.
        /// </summary>
        private bool isSelected;
        private bool isSuccessful;
        private bool isCompleted;

        public ComponentDM(IComponent component)
        {
            // Rejecting null keeps a null field meaning the plain-values mode, rather than
            // silently turning a wrapper into an empty entry.
            if (component == null)
                throw new ArgumentNullException("component");
            this.component = component;
        }

        /// <summary>
        /// Arguments are stored as given, null included; every member without a matching argument
        /// reads as null, or as Guid.Empty for ID.
        /// </summary>
        public ComponentDM(string fileName, string urgency, string updateType, string version, string date, string releaseID)
        {
            this.fileName = fileName;
            this.urgency = urgency;
            this.updateType = updateType;
            this.version = version;
            this.date = date;
            this.releaseID = releaseID;
        }

        /// <summary>
        /// The wrapped component; null for one built from plain values.
        /// </summary>
        public IComponent Component
        {
            get { return component; }
        }

        /// <summary>
        /// For example, built as ComponentDM("a.exe", ...), FileName returns "a.exe"; built around
        /// a component, it returns that component's FileName.
        /// </summary>
        public string FileName { get { return component != null ? component.FileName : fileName; } }
        public string Urgency { get { return component != null ? component.Urgency : urgency; } }
        public string UpdateType { get { return component != null ? component.UpdateType : updateType; } }
        public string Version { get { return component != null ? component.Version : version; } }
        public string Date { get { return component != null ? component.Date : date; } }
        public string ReleaseID { get { return component != null ? component.ReleaseID : releaseID; } }

        /// <summary>
        /// These have no plain-value counterpart, so callers get null in that mode and must allow
        /// for it.
        /// </summary>
        public string ShortName { get { return component != null ? component.ShortName : null; } }
        public string Description { get { return component != null ? component.Description : null; } }
        public string UpdateTypeCode { get { return component != null ? component.UpdateTypeCode : null; } }
        public string Category { get { return component != null ? component.Category : null; } }
        public string CategoryDescription { get { return component != null ? component.CategoryDescription : null; } }
        public string TorritixVersion { get { return component != null ? component.TorritixVersion : null; } }
        public string MD5Hash { get { return component != null ? component.MD5Hash : null; } }
        public string SupportLink { get { return component != null ? component.SupportLink : null; } }
        public string SubCode { get { return component != null ? component.SubCode : null; } }
        public string SubCodeDisplay { get { return component != null ? component.SubCodeDisplay : null; } }
        public string PackageType { get { return component != null ? component.PackageType : null; } }
        public string FullPath { get { return component != null ? component.FullPath : null; } }
        public ICollection<IPlatform> Platforms { get { return component != null ? component.Platforms : null; } }
        /// <summary>
        /// All plain-value entries share Guid.Empty, so ID cannot tell them apart.
        /// </summary>
        public Guid ID { get { return component != null ? component.ID : Guid.Empty; } }

        public long Size
        {
            get { return component != null ? component.Size : size; }
            set
            {
                // Writes through to the wrapped component, so anyone else holding it sees the new
                // size.
                if (component != null)
                    component.Size = value;
                else
                    size = value;
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Raises the event on every set, even when the value has not changed.
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Set by the updater once the component has been handled; a component that was updated
        /// successfully is no longer available for selection.
        /// </summary>
        public bool IsSuccessful
        {
            get { return isSuccessful; }
            set
            {
                isSuccessful = value;
                OnPropertyChanged("IsSuccessful");
                // IsAvailable is derived from isSuccessful, so its listeners are told as well or
                // their bindings would go stale.
                OnPropertyChanged("IsAvailable");
            }
        }

        public bool IsAvailable
        {
            get { return !isSuccessful; }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
            set
            {
                // Independent of IsSuccessful: changing it leaves IsAvailable as it is.
                isCompleted = value;
                OnPropertyChanged("IsCompleted");
            }
        }

        protected void OnPropertyChanged(string property)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // null reference.
            var eh = PropertyChanged;
            if (eh != null)
                eh(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Raised only by the three flag setters; Size and the read-through properties raise
        /// nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
