namespace InvCollectors.SpectreConnectionProfile {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConnectionProfilePortClient : System.ServiceModel.ClientBase<ConnectionProfilePort>, ConnectionProfilePort {

        public ConnectionProfilePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public addConnectionProfileResponse addConnectionProfile(addConnectionProfileRequest request) {
            return base.Channel.addConnectionProfile(request);
        }

        public updateConnectionProfileResponse updateConnectionProfile(updateConnectionProfileRequest request) {
            return base.Channel.updateConnectionProfile(request);
        }

        public deleteConnectionProfileResponse deleteConnectionProfile(deleteConnectionProfileRequest request) {
            return base.Channel.deleteConnectionProfile(request);
        }

        public getAllConnectionProfileResponse getAllConnectionProfile(getAllConnectionProfileRequest request) {
            return base.Channel.getAllConnectionProfile(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getConnectionProfilesByConsoleResponse ConnectionProfilePort.getConnectionProfilesByConsole(getConnectionProfilesByConsoleRequest request) {
            return base.Channel.getConnectionProfilesByConsole(request);
        }

        public ProfileEntityMap[] getConnectionProfilesByConsole(string consoleName) {
            getConnectionProfilesByConsoleRequest inValue = new getConnectionProfilesByConsoleRequest();
            inValue.consoleName = consoleName;
            getConnectionProfilesByConsoleResponse retVal = ((ConnectionProfilePort)(this)).getConnectionProfilesByConsole(inValue);
            return retVal.ProfileEntityMap;
        }

        public ConnectionTestResult TestConnectionProfile(string HostName) {
            return base.Channel.TestConnectionProfile(HostName);
        }

        public TestConnectionProfileBeforeSaveResponse TestConnectionProfileBeforeSave(TestConnectionProfileBeforeSaveRequest request) {
            return base.Channel.TestConnectionProfileBeforeSave(request);
        }

        public removeHostConnectionProfileResponse removeHostConnectionProfile(removeHostConnectionProfileRequest request) {
            return base.Channel.removeHostConnectionProfile(request);
        }

        public getConnectionProfileResponse getConnectionProfile(getConnectionProfileRequest request) {
            return base.Channel.getConnectionProfile(request);
        }

        public deleteManagementDataResponse deleteManagementData(deleteManagementDataRequest request) {
            return base.Channel.deleteManagementData(request);
        }
    }
}
