/*
 * Carries the source and destination repositories of an update; the constructor is internal, so
 * instances come from inside this assembly.
 */
using Interfaces.Applications.Objects;

namespace RMDataModels.UpdaterDataModels
{
	public class UpdateSummaryDataModel
	{
		private IRepository destinationRepository;
		private IRepository sourceRepository;

		internal UpdateSummaryDataModel() { }

		public IRepository DestinationRepository
		{
			get { return destinationRepository; }
			set { destinationRepository = value; }
		}

		public IRepository SourceRepository
		{
			get { return sourceRepository; }
			set { sourceRepository = value; }
		}
	}
}
