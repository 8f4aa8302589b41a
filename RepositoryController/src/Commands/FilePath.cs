/*
 * Minimal file asset that carries only a settable full path.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands {
    class FilePath : IFileAsset {
        public string FullPath { set; get; }
    }
}
