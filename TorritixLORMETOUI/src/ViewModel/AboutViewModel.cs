using System;
using System.Reflection;


namespace Torritix.LORMETO.UI.ViewModel
{
    public class AboutViewModel
    {
        public string BuildVersion
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                string versionString = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
                return ("v" + versionString);
            }
        }
    }
}
