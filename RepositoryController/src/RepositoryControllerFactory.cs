/*
 * Lazily creates one shared RepositoryController on the first call and returns that same instance
 * on every later call.
 */
using Interfaces.Applications;

namespace RepositoryController
{
    public static class RepositoryControllerFactory
    {
        private static IController s_controller;

        public static IController CreateController()
        {
            if (s_controller == null)
                s_controller = new RepositoryController();

            return s_controller;
        }
    }
}
