/*
 * Checks an XML catalog against five XSD schemas embedded in this assembly. Each schema is loaded
 * under one target namespace. The document's root is given that namespace as its default. The
 * document is then re-read as text through a validating reader. Every validation event is recorded
 * in Messages and turns the result false.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Utilities.BRIVOVO
{
    public class SchemaValidator
    {
        bool m_bSuccess = true;
        /// <summary>
        /// Messages returns this same list, not a copy, so callers see entries added by later
        /// validations.
        /// </summary>
        List<string> m_strLstEventMessages = new List<string>();

        /// <summary>
        /// List of messages from validating events.  Messages empty if validation succeeds.
        /// </summary>
        public List<string> Messages
        {
            get { return m_strLstEventMessages; }
        }

        /// <summary>
        /// Validate Catalog based on predefined schema.
        /// </summary>
        /// <param name="strCatalogURI">Full URI of the Catalog File</param>
        /// <returns>true = success</returns>
        public bool ValidateCatalog(string strCatalogURI)
        {
            XmlDocument catDoc = new XmlDocument();
            // With no resolver, loading fetches no external resources such as DTDs or entities.
            catDoc.XmlResolver = null;

            catDoc.Load(strCatalogURI);

            return ValidateCatalog(catDoc);
        }

        public bool ValidateCatalog(XmlDocument doc)
        {
            // The flag is reset for each validation. The message list is not.
            m_bSuccess = true;
            XmlReaderSettings settings = new XmlReaderSettings();

            System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            string[] all = thisExe.GetManifestResourceNames();

            // This declares the namespace - originally has default namespace
            string strNS = "openmanage/cm/dm";
            // Setting xmlns on the root changes only the serialized text. Re-reading InnerXml
            // below is what actually puts the unprefixed elements in the schemas' namespace so
            // they can match.
            XmlAttribute xsiAttribute = doc.CreateAttribute("xmlns");
            xsiAttribute.Value = strNS;
            doc.DocumentElement.SetAttributeNode(xsiAttribute);

            // Load the schema from the embedded resource.
            Stream stream = thisExe.GetManifestResourceStream("Utilities.BRIVOVO.schema.Manifest.xsd");
            // If a resource name is not embedded, the stream is null and XmlReader.Create throws
            // ArgumentNullException.
            XmlReader xsdreader = XmlReader.Create(stream);
            settings.Schemas.Add(strNS, xsdreader);

            stream = thisExe.GetManifestResourceStream("Utilities.BRIVOVO.schema.InventoryComponent.xsd");
            xsdreader = XmlReader.Create(stream);
            settings.Schemas.Add(strNS, xsdreader);

            stream = thisExe.GetManifestResourceStream("Utilities.BRIVOVO.schema.Bundle.xsd");
            xsdreader = XmlReader.Create(stream);
            settings.Schemas.Add(strNS, xsdreader);

            stream = thisExe.GetManifestResourceStream("Utilities.BRIVOVO.schema.DataModelCore.xsd");
            xsdreader = XmlReader.Create(stream);
            settings.Schemas.Add(strNS, xsdreader);

            stream = thisExe.GetManifestResourceStream("Utilities.BRIVOVO.schema.package.xsd");
            xsdreader = XmlReader.Create(stream);
            settings.Schemas.Add(strNS, xsdreader);

            // Setup the validation settings.
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += new ValidationEventHandler(MyValidationEventHandler);

            // Validation runs on a fresh parse of the serialized document, so the xmlns added
            // above takes effect.
            XmlReader reader = XmlReader.Create(new StringReader(doc.InnerXml), settings);

            // Read and Validate XML Data
            while (reader.Read()) ;

            return m_bSuccess;
        }

        public void MyValidationEventHandler(object sender, ValidationEventArgs args)
        {
            m_strLstEventMessages.Add(args.Message);

            // A single event of any kind makes the whole validation fail.
            m_bSuccess = false;
        }
    }
}
