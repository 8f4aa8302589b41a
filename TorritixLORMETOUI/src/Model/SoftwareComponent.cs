using System;

namespace Torritix.LORMETO.UI.Model
{
    /// <summary>
    /// Plain data holder for a component of a SoftwareBundle.
    /// </summary>
    public class SoftwareComponent
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Path { get; set; }
    }
}
