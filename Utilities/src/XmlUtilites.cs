/*
 * Builds a new XmlDocument whose only child is a version 1.0 declaration naming UTF-8 or UTF-16;
 * callers append the root element themselves.
 */
using System.Xml;

namespace Utilities
{
    /// <summary>
    /// Starts XML documents that carry only their declaration.
    /// </summary>
    public static class XmlUtilites
    {
        public static XmlDocument GenerateEmptyUTF8XmlDocument()
        {
            return GenerateEmptyXmlDocument("utf-8");
        }

        public static XmlDocument GenerateEmptyUTF16XmlDocument()
        {
            return GenerateEmptyXmlDocument("utf-16");
        }

        private static XmlDocument GenerateEmptyXmlDocument(string strEncoding)
        {
            XmlDocument doc = new XmlDocument();
            // Standalone is null, so the declaration carries no standalone attribute.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", strEncoding, null));
            return doc;
        }
    }
}
