/*
 * Builds one repository with its contents from a RepositoryCoreModel and writes it to the
 * database, either as a new repository or merged into an existing one. The constructor or
 * MergeRepository picks the target entity and sets isMerge. CreateRepository copies the header
 * onto that entity, then walks inventory components, components and bundles; helper classes add
 * rows for each to one shared RepositoryTables. The two component loops also save an UpdateFile
 * row for each MD5 hash not yet stored. Unless cancellation was requested, a LoadContext finally
 * writes the gathered tables and is told whether this is a merge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;
using Utilities;




namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbRepository
    {
        /// <summary>
        /// Source model, read by every step of the build.
        /// </summary>
        private RepositoryCoreModel repositoryCoreModel;
        private Repository repository;
        /// <summary>
        /// Collects every row built for this repository so LoadContext can write them together at
        /// the end.
        /// </summary>
        private RepositoryTables repositoryTables;
        /// <summary>
        /// True only when the target repository was found in the database; it stops CreateRepoAttr
        /// from replacing the Id and is passed to BeginLoading.
        /// </summary>
        private bool isMerge;

        /// <summary>
        /// A default token never signals, so a caller must assign a token from a
        /// CancellationTokenSource before CreateRepository to be able to stop it.
        /// </summary>
        public global::System.Threading.CancellationToken CancelToken;

        

        public CreateDbRepository(RepositoryCoreModel repositoryCoreModel)
            : this(repositoryCoreModel, false) { }

        public CreateDbRepository(RepositoryCoreModel repositoryCoreModel, bool merge)
        {
            this.CancelToken = new global::System.Threading.CancellationToken();
            this.repositoryCoreModel = repositoryCoreModel;
            this.isMerge = merge;
            this.repositoryTables = new RepositoryTables();
            
            // A merge looks up the repository whose Id equals the model's header Id; if none
            // exists the build quietly becomes a new repository.
            if (isMerge)
            {
                using (var db = DatabaseSetup.CreateContext())
                {
                    repository = db.Repositories.FirstOrDefault(repo => repo.Id == repositoryCoreModel.RepoHeader.Id);

                    if (repository == null)
                    {
                        isMerge = false;
                    }
                }
            }

            if (!isMerge)
            {
                repository = new Repository() { Id = Guid.NewGuid() };
            }
        }



        /// <summary>
        /// The header must be copied first because every Iterate method passes repository.Id to its
        /// helper; a cancelled build returns Guid.Empty.
        /// </summary>
        public Guid CreateRepository()
        {
            CreateRepoAttr(repositoryCoreModel.RepoHeader);
            
            repositoryTables.Repositories.Add(repository);

            // Each loop checks the token before each item, so a cancel leaves the later items and
            // lists unprocessed.
            IterateInvComponents(repositoryCoreModel.InvComponents);
            IterateComponents(repositoryCoreModel.Components);
            IterateBundles(repositoryCoreModel.Bundles);

            // Rows gathered so far are dropped without loading, but UpdateFile rows already saved
            // by the component loops stay in the database.
            if(CancelToken.IsCancellationRequested)
            {
                return new Guid();
            }

            using (var db = DatabaseSetup.CreateContext())
            {
                LoadContext loader = new LoadContext(db, this.repositoryTables);
                loader.CancelToken = this.CancelToken;
                loader.BeginLoading(isMerge);               
            }            

            // This is the header Id, because CreateRepoAttr has replaced the Guid generated in the
            // constructor, or in a merge the Id of the target fetched.
            return repository.Id;
        }

        /// <summary>
        /// Replaces the target with another existing repository and builds into it as a merge, so
        /// the header Id does not overwrite the target's Id; when no such repository exists nothing
        /// is built and isMerge stays false.
        /// </summary>
        public void MergeRepository(Guid repositoryToMergeIntoId)
        {
            using(var db = DatabaseSetup.CreateContext())
            {
                repository = db.Repositories.FirstOrDefault(repo => repo.Id == repositoryToMergeIntoId);

                if(repository == null)
                {
                    isMerge = false;
                    return;
                }
            }
            isMerge = true;
            CreateRepository();
        }




        private void CreateRepoAttr(RepoHeaderCoreModel repoHeaderCoreModel)
        {
            // Overwrites the Id set in the constructor, so a new entry takes the header's Id; a
            // merge keeps the Id of the target fetched.
            if (!isMerge)
            {
                repository.Id = repoHeaderCoreModel.Id;   
            }
            repository.BaseLocation = repoHeaderCoreModel.BaseLocation;   
            // An empty Location is stored as null rather than as an empty string.
            repository.Location = String.IsNullOrEmpty(repoHeaderCoreModel.Location) ? null : repoHeaderCoreModel.Location;
            repository.CreationDate = repoHeaderCoreModel.CreationDate;
            repository.ModifiedDate = repoHeaderCoreModel.ModifiedDate;
            repository.Description = repoHeaderCoreModel.Description;
            // Comes after the Id is settled, because the Id is the last-resort name.
            repository.Name = SetRepoName(repoHeaderCoreModel.Name, repository.Id, repoHeaderCoreModel.RepoCode);
            repository.ReleaseId = repoHeaderCoreModel.ReleaseId;
            repository.RepoType = repoHeaderCoreModel.RepoType;
            repository.RepoCode = repoHeaderCoreModel.RepoCode;
        }

        /// <summary>
        /// Keeps the suggested name when no repository has that name with the same RepoCode;
        /// otherwise it gathers every name containing it, of any RepoCode, and returns the first
        /// free "name-i" for i from 1 to 254. For example, with "Main" and "Main-1" taken it
        /// returns "Main-2"; if all 254 suffixes are taken it returns the repository Id as text.
        /// </summary>
        private static string SetRepoName(string suggestedName, Guid repositoryId, int repoCode)
        {
            List<string> repoNames;
            using (var db = DatabaseSetup.CreateContext())
            {
                var repoNamesQuery = db.Repositories
                    .Where(repo => repo.Name == suggestedName && repo.RepoCode == repoCode)
                    .Select(repo => repo.Name);
                    


                repoNames = repoNamesQuery
                .ToList();

                if (repoNames.Count == 0)
                {
                    return suggestedName;
                }

                repoNames = db.Repositories
                    .Where(repo => repo.Name.Contains(suggestedName))
                    .Select(repo => repo.Name)
                    .ToList();
            }

            const int MAX_INC = 255;
            for(int i = 1; i < MAX_INC; i++)
            {
                const string formatString = "{0}-{1}";
                var repoNameCandidate = string.Format(formatString, suggestedName, i);
                if (repoNames.Contains(repoNameCandidate) == false)
                {
                    return string.Format(formatString, suggestedName, i);
                }
            }
            return repositoryId.ToString();
        }


        /// <summary>
        /// For each component, CreateDbComponent adds its rows to the shared tables, then a
        /// separate context looks for an UpdateFile whose MD5 matches ignoring case and adds a
        /// placeholder with an empty ActualLocation and size DupSizer.UPDATING_SIZE if none exists.
        /// </summary>
        private void IterateComponents(List<ComponentCoreModel> componentCoreModels)
        {
            foreach(var componentCoreModel in componentCoreModels)
            {
                if(CancelToken.IsCancellationRequested)
                {
                    return;
                }
                var createDbComponent = new CreateDbComponent(this.repositoryTables, this.repositoryCoreModel);
                createDbComponent.CreateComponentRepo(componentCoreModel, repository.Id);

                using (var db = DatabaseSetup.CreateContext())
                {
                    ComponentCoreModel ccm = componentCoreModel;
                    var updatefile = db.UpdateFiles.FirstOrDefault(f =>  
                        String.Compare(f.MD5Hash, ccm.HashMd5, StringComparison.InvariantCultureIgnoreCase) ==  0);
                    if (updatefile == null)
                    {

                        var update = new UpdateFile()                        
                        {
                            ActualLocation = String.Empty,
                            Size = DupSizer.UPDATING_SIZE,
                            Path = componentCoreModel.Path,
                            BaseLocation = formatUpdateFilebaseLoc(this.repositoryCoreModel.RepoHeader),
                            MD5Hash = componentCoreModel.HashMd5,
                            Id = Guid.NewGuid()
                        };

                        db.UpdateFiles.AddObject(update);
                        
                    }
                    // Saving inside each pass means a later component with the same hash finds
                    // this row, so duplicate hashes yield one UpdateFile.
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Same steps as IterateComponents, for inventory components through CreateDbInvComponent;
        /// both loops share the UpdateFile table, so a hash met in either one is stored once.
        /// </summary>
        private void IterateInvComponents(List<InvComponentCoreModel> invComponentsCoreModels)
        {
            foreach(var invComponentCoreModel in invComponentsCoreModels)
            {
                if(CancelToken.IsCancellationRequested)
                {
                    return;
                }
                var createDbInvComponent = new CreateDbInvComponent(this.repositoryTables, this.repositoryCoreModel);
                createDbInvComponent.CreateInvComponentRepo(invComponentCoreModel, repository.Id);

                using (var db = DatabaseSetup.CreateContext())
                {
                    InvComponentCoreModel model = invComponentCoreModel;
                    var updatefile = db.UpdateFiles.FirstOrDefault(f =>
                        String.Compare(f.MD5Hash, model.HashMd5, StringComparison.InvariantCultureIgnoreCase) == 0);
                    if (updatefile == null)
                    {

                        var update = new UpdateFile()
                        {
                            ActualLocation = String.Empty,
                            Size = DupSizer.UPDATING_SIZE,
                            Path = invComponentCoreModel.Path,
                            BaseLocation =  formatUpdateFilebaseLoc(this.repositoryCoreModel.RepoHeader),
                            MD5Hash = invComponentCoreModel.HashMd5,
                            Id = Guid.NewGuid()
                        };

                        db.UpdateFiles.AddObject(update);
                    }
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Bundles only add rows to the shared tables and create no UpdateFile entries.
        /// </summary>
        private void IterateBundles(List<BundleCoreModel> bundleCoreModels)
        {
            foreach(var bundleCoreModel in bundleCoreModels)
            {
                if(CancelToken.IsCancellationRequested)
                {
                    return;
                }
                var createDbBundle = new CreateDbBundle(this.repositoryTables, this.repositoryCoreModel);
                createDbBundle.CreateBundleRepo(bundleCoreModel, repository.Id);
            }
        }

        /// <summary>
        /// Picks BaseLocation, falling back to Location and then to an empty string, and returns a
        /// null header as "".
        /// </summary>
        private static string formatUpdateFilebaseLoc(RepoHeaderCoreModel header)
        {
            if (header == null)
            {
                return "";
            }

            var fileBase = (String.IsNullOrEmpty(header.BaseLocation) ? header.Location : header.BaseLocation) ?? String.Empty;           
            
            Uri uri;
            if (Uri.TryCreate(fileBase, UriKind.Absolute, out uri))
            {
                return new FileInfo(uri.LocalPath).DirectoryName;
            }
            else if (fileBase.EndsWith("\\") || fileBase.EndsWith("/"))
            {
                // A relative path loses only its single trailing separator, e.g. "repo/" becomes
                // "repo".
                return fileBase.Substring(0, fileBase.Length-1);
            }
            else
                return fileBase;
            
        }
    }
}
