/*
 * Wraps a single settable path string as an IFileAsset.
 */
namespace LinuxIsoCreation 
{
    class FilePath : Interfaces.Applications.Objects.IFileAsset
    {

        /// <summary>
        /// Not validated, and null until it is set.
        /// </summary>
        public string FullPath { get; set; }
    }
}
