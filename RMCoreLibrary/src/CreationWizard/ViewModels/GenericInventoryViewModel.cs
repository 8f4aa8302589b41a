/*
 * Backs the wizard step that takes an inventory XML file. Setting Filename validates the file
 * against RMinventory.xsd in the executable's folder, and only a file that passes is stored as the
 * data model's InventoryPath. Validation messages build up in ValidationMessage, with the newest
 * placed in front of earlier ones, and change notifications let the view show them. Completion
 * depends on the data model's HasData, not on the filename alone.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class GenericInventoryViewModel : CreationStepViewModel
    {
        private GenericInventoryDataModel dataModel;
        private string filename;
        private string validationMessage;
        /// <summary>
        /// Set by ValidationCallBack on any error-severity event and reset at the start of each
        /// validation run.
        /// </summary>
        private bool hasSchemaError;

        public string Filename
        {
            get
            {
                return this.filename;
            }

            set
            {
                this.filename = value;
                // Clearing first limits the message to this file's results. On failure the
                // filename becomes empty, while the data model keeps any path stored by an earlier
                // valid file.
                this.ValidationMessage = "";
                bool success = ValidateInventoryFile(this.filename);

                if (success)
                {
                    dataModel.InventoryPath = this.filename;
                    OnPropertyChanged("IsRequiredComplete");
                }
                else
                {
                    this.filename = "";
                }
            }
        }
        public string ValidationMessage
        {
            get
            {
                return validationMessage;
            }

            set
            {
                this.validationMessage = value;
                OnPropertyChanged("ValidationMessage");
            }
        }

        /// <summary>
        /// Reads the whole file through a schema-validating reader; returns false when an
        /// exception is thrown or a schema error is reported, while warnings reported to the
        /// callback still count as success.
        /// </summary>
        private bool ValidateInventoryFile(string inventoryFile)
        {
            bool rtn = true;
            this.hasSchemaError = false;

            try
            {
                string parent = Path.GetDirectoryName(Application.ExecutablePath);

                XmlReaderSettings settings = new XmlReaderSettings();
                // Any exception from loading the schema, opening the file or reading it ends up in
                // the catch below and makes the result false.
                settings.Schemas.Add(null, parent + "\\RMinventory.xsd");
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema;
                settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationCallBack);

                XmlTextReader inventoryReader = new XmlTextReader(inventoryFile);
                // With no resolver, external resources referenced by the inventory file, such as
                // DTDs, are not fetched while reading.
                inventoryReader.XmlResolver = null;
                XmlReader validatingReader = XmlReader.Create(inventoryReader, settings);

                // Reading every node is what drives validation; ValidationCallBack fires as the
                // reader advances past each problem.
                while (validatingReader.Read()) { }
            }
            catch (System.Exception e)
            {
                this.ValidationMessage = e.Message;
                rtn = false;
            }

            // The header goes in front after the callbacks and the catch have written theirs; for
            // a file named inv.xml the result starts with "inv.xml validation complete", then a
            // blank line, then the collected messages.
            ValidationMessage = inventoryFile + " validation complete\r\n\r\n" + validationMessage;
            return rtn && !this.hasSchemaError;
        }

        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // Warnings are recorded in the message too, but only error severity makes the
            // validation fail.
            ValidationMessage = args.Exception.Message + "\r\n" + validationMessage;
            if (args.Severity == XmlSeverityType.Error)
            {
                this.hasSchemaError = true;
            }
        }

        public override object StepModel
        {
            get
            {
                return dataModel;
            }

            set
            {
                dataModel = value as GenericInventoryDataModel;
            }
        }

        public bool UseInventory
        {
            get
            {
                return dataModel.UseInventory;
            }

            set
            {
                dataModel.UseInventory = value;
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                // A null data model, for example after StepModel was given another type, counts as
                // incomplete.
                return dataModel != null && dataModel.HasData;
            }
        }
        
        /// <summary>
        /// Defaults to true and is kept here, so the getter works with no data model set; each set
        /// copies the value into the model only when one is present at that moment.
        /// </summary>
        bool getAllDevupdates = true;

        public bool GetAllDeviceUpdates
        {
            get
            {
                return getAllDevupdates;
            }

            set
            {
                getAllDevupdates = value;

                if (dataModel != null)
                {
                    dataModel.GetAllDeviceUpdates = value;
                }
            }
        }
    }
}
