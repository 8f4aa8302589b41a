/*
 * Holds one software bundle's release details and its collection of components as plain settable
 * properties, with no logic or validation.
 */
using System;
using System.Collections.Generic;


namespace Torritix.LORMETO.UI.Model
{
    public class SoftwareBundle
    {
        public string ReleaseId { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public DateTime ReleaseDate { get; set; }
        public string Author { get; set; }
        public int Id { get; set; }
        public ICollection<SoftwareComponent> SoftwareComponents { get; set; }
    }

}
