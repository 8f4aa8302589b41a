/*
 * Contract for a host that raises cancellable next-button events, enables its next, back and
 * cancel buttons, and sets a title.
 */
namespace RepositoryManager.Utilities
{
    public interface IWizard
    {
        event ButtonPressedDelegate NextButtonPressed;

        void EnableNextButton(bool bEnable);

        void EnableBackButton(bool bEnable);

        void EnableCancelButton(bool bEnable);

        void SetTitle(string strTitle);
    }
}
