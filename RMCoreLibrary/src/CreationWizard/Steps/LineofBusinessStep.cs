/*
 * Declares an empty internal class with no fields or methods.
 */
namespace RMCoreLibrary.CreationWizard.Steps
{
    class LineofBusinessStep
    {
    }
}
