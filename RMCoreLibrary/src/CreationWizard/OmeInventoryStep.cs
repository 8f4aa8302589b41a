/*
 * Marks the OME inventory step; it adds nothing to CreationStep.
 */
namespace RMCoreLibrary.CreationWizard
{
    public class OmeInventoryStep : CreationStep
    {
    }
}
