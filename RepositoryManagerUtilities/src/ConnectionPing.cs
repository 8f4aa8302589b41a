namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Encapsulates the functionality of pinging the sore to check for connection status.
    //It has to be done in a separate thread so as to keep the UI thread from blocking.
    //The object exposes the core functionality i.e. PingConnection and also a function to
    //notify that the pinging session has completed.
    //===========================================================================
    public class ConnectionPing
    {
        /// <summary>
        /// The check runs on a new foreground thread, so a slow connection check can keep the
        /// process alive after the UI closes.
        /// </summary>
        public void StartPinging()
        {
            System.Threading.Thread ctThread = new System.Threading.Thread(new System.Threading.ThreadStart(PingConnection));
            ctThread.Start();
        }

        public event PingCompletedDelegate PingCompleted;
        
        private void PingConnection()
        {
            string errorMsg = "";
            bool bConnected = false;
            try
            {
                bConnected = Utility.CheckConnection(ref errorMsg);
            }
            catch (System.Exception)
            {
                // A thrown check counts as no connection; errorMsg keeps whatever the check set
                // before it threw.
                bConnected = false;
            }
            // Raised on the worker thread, not the UI thread, so handlers must marshal before
            // touching controls; exceptions from handlers are swallowed.
            if (PingCompleted != null)
            {
                try
                {
                    PingCompleted(bConnected, errorMsg);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }



}
