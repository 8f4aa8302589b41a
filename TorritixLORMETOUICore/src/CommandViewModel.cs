using System;
using System.Windows.Input;
namespace Torritix.LORMETO.UI.Core
{
    /// <summary>
    /// Menu or toolbar entry that pairs a display name and description with the command it invokes,
    /// plus image resource names for its button states.
    /// </summary>
    public class CommandViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of CommandViewModel class.
        /// </summary>
        /// <param name="displayName">The menu item display name.</param>
        /// <param name="description">A description of the command.</param>
        /// <param name="command">The command to invoke.</param>
        public CommandViewModel(string displayName, string description, ICommand command)
        {
            // Only the command is required; a null display name or description is accepted as
            // given.
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            DisplayName = displayName;
            Description = description;
            Command = command;
            // New entries show a separator after them by default; callers clear this to merge
            // adjacent items.
            IsNextSeparatorVisible = true;
        }

        /// <summary>
        /// With no separate description, the display name is reused as the description text.
        /// </summary>
        public CommandViewModel(string displayName, ICommand command)
            : this(displayName, displayName, command)
        {
        }

        /// <summary>
        /// Gets the command to invoke.
        /// </summary>
        public ICommand Command { get; private set; }

        /// <summary>
        /// Gets the description of the Command.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets or sets the up image resource name.
        /// </summary>
        /// <value>The up image resource.</value>
        public string UpImageResource { get; set; }

        /// <summary>
        /// Gets or sets the down image resource name.
        /// </summary>
        /// <value>The down image resource.</value>
        public string DownImageResource { get; set; }

        /// <summary>
        /// Gets or sets the hover image resource name.
        /// </summary>
        /// <value>The hover image resource.</value>
        public string HoverImageResource { get; set; }

        /// <summary>
        /// Gets or sets the disable image resource name.
        /// </summary>
        /// <value>The disable image resource.</value>
        public string DisableImageResource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is next separator visible.
        /// </summary>
        /// <value>
        ///     <c>true</c> if is next separator visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsNextSeparatorVisible { get; set; }
    }
}
