/*
 * Holds a settable title, body, status icon and status message for a report.
 */
namespace Interfaces.Applications.Objects
{
    public interface IReport
    {
        string Title { get; set; }
        string Body { get; set; }
        string StatusIcon { get; set; }
        string StatusMessage { get; set; }

    }
}
