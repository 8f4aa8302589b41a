/*
 * Holds one plugin entry read from the online version XML by PluginUtils.LoadPluginXmlData.
 * Properties whose element or attribute is missing keep their defaults: null strings and
 * DateTime.MinValue.
 */
using System;

namespace PluginPayload
{
   public class OnlinePlugin
    {
        private string m_type;
        private string m_filename;
        private DateTime m_releasedate;
        private string m_version;
        private string m_description;

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string Filename
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public string Desc
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Filled by DateTime.Parse on the ReleaseDate element, which follows the current culture;
        /// a date that fails to parse makes the loader return null for the whole list.
        /// </summary>
        public DateTime ReleaseDate
        {
            get { return m_releasedate; }
            set { m_releasedate = value; }
        }
    }
}
