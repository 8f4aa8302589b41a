/*
 * Builds the updater's data models lazily and keeps one instance of each, so every caller of a
 * getter shares the same model. Dispose clears the cached references it lists, and a later getter
 * call then builds a new instance.
 */
using System;

namespace RMDataModels.UpdaterDataModels
{
	public class UpdaterModelManager : IDisposable
	{
		private AddDevicesDataModel addDevicesDataModel;
		private AddSystemsDataModel addSystemsDataModel;
		private ChangedFilesDataModel changedFilesDataModel;
		private RemoveFilesDataModel removeFilesDataModel;
		private UpdateSummaryDataModel updateSummaryDataModel;
		private UpdateVersionDataModel updateVersionDataModel;

		internal UpdaterModelManager() { }

		public AddDevicesDataModel GetAddDevicesDataModel()
		{
			// The first call stores a new model in the field; later calls return that stored
			// instance until Dispose sets the field back to null.
			return addDevicesDataModel ?? (addDevicesDataModel = new AddDevicesDataModel());
		}

		public AddSystemsDataModel GetAddSystemsDataModel()
		{
			return addSystemsDataModel ?? (addSystemsDataModel = new AddSystemsDataModel());
		}

		public ChangedFilesDataModel GetChangedFilesDataModel()
		{
			return changedFilesDataModel ?? (changedFilesDataModel = new ChangedFilesDataModel());
		}

		public RemoveFilesDataModel GetRemoveFilesDataModel()
		{
			return removeFilesDataModel ?? (removeFilesDataModel = new RemoveFilesDataModel());
		}

		public UpdateSummaryDataModel GetUpdateSummaryDataModel()
		{
			return updateSummaryDataModel ?? (updateSummaryDataModel = new UpdateSummaryDataModel());
		}

		public UpdateVersionDataModel GetUpdateVersionDataModel()
		{
			return updateVersionDataModel ?? (updateVersionDataModel = new UpdateVersionDataModel());
		}

		public void Reset()
		{
		}

		public void Dispose()
		{
			// Setting the fields to null only drops references; the models hold no unmanaged
			// resources here, and anyone still holding one keeps using it.
			addDevicesDataModel = null;
			addSystemsDataModel = null;
			changedFilesDataModel = null;
			removeFilesDataModel = null;
			updateVersionDataModel = null;
		}
	}
}
