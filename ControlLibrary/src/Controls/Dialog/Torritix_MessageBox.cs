/*
 * Shows modal message dialogs that stand in for the system MessageBox, using the library's
 * DialogBox window. Each Show overload wraps the same steps in a lambda: CreateDialog builds the
 * window, its buttons and its icon, then the overload sets the title, size and header style, shows
 * the dialog modally and returns the result stored on it. The lambda runs through the application
 * dispatcher when one exists, and otherwise runs on the calling thread. Clicking a footer button
 * finds its DialogBox through GetDialogBox, stores the matching MessageBoxResult and closes the
 * window, which ends ShowDialog.
 */
namespace ControlLibrary.Controls.Dialog
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Torritix custom MessageBox This is intended to be used in place of the shell MessageBox.
    /// </summary>
    public static class Torritix_MessageBox
    {
        /// <summary>
        /// Shows text only: no header or footer, an OK button, a Warning icon, and a window sized
        /// to its content.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            // Wrapping the body in a Func lets the same code run through Dispatcher.Invoke or be
            // called directly.
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, null, MessageBoxImage.Warning);

                dialog.Type = DialogTypes.NoHeaderOrFooter;
                // NaN is WPF's Auto size, so with WidthAndHeight the window is measured from the
                // message and buttons.
                dialog.Width = double.NaN;
                dialog.Height = double.NaN;
                dialog.SizeToContent = SizeToContent.WidthAndHeight;

                // Blocks until the window closes; the result read next is the value a button
                // handler stored before calling Close.
                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            // Dispatcher.Invoke blocks the caller until the lambda has run on the dispatcher's
            // thread, and runs it inline when called from that thread. With no Application, the
            // dialog opens on the caller's thread, which must be STA to create WPF windows.
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// Like the text-only overload, but the caller sets the size: NaN gives Auto, a number
        /// gives a fixed size, and sizeToContent decides which dimensions follow the content.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, double width, double height, SizeToContent sizeToContent)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, null, MessageBoxImage.Warning);

                dialog.Type = DialogTypes.NoHeaderOrFooter;
                dialog.Width = width;
                dialog.Height = height;
                dialog.SizeToContent = sizeToContent;

                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// Always uses NoFooter here, even for an empty caption; only the overloads that take
        /// buttons check for an empty caption.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, null, MessageBoxImage.Warning);

                dialog.Title = caption;
                dialog.Type = DialogTypes.NoFooter;
                dialog.Width = double.NaN;
                dialog.Height = double.NaN;
                dialog.SizeToContent = SizeToContent.WidthAndHeight;

                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, double width, double height, SizeToContent sizeToContent)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, null, MessageBoxImage.Warning);

                dialog.Title = caption;
                dialog.Type = DialogTypes.NoFooter;
                dialog.Width = width;
                dialog.Height = height;
                dialog.SizeToContent = sizeToContent;

                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// The caller chooses the buttons; the icon stays Warning.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, buttons, MessageBoxImage.Warning);

                dialog.Title = caption;
                dialog.Width = double.NaN;
                dialog.Height = double.NaN;
                dialog.SizeToContent = SizeToContent.WidthAndHeight;

                //  Simple test for determining whether to use header
                if (caption == "")
                {
                    // Only the exact empty string removes the header. A null caption does not
                    // equal "", so it falls to NoFooter.
                    dialog.Type = DialogTypes.NoHeaderOrFooter;
                }
                else
                {
                    dialog.Type = DialogTypes.NoFooter;
                }

                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// Combines caller-chosen buttons with an explicit size; the header rule is the same as in
        /// the other button overloads.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, double width, double height, SizeToContent sizeToContent)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, buttons, MessageBoxImage.Warning);

                dialog.Title = caption;
                dialog.Width = width;
                dialog.Height = height;
                dialog.SizeToContent = sizeToContent;

                //  Simple test for determining whether to use header
                if (caption == "")
                {
                    dialog.Type = DialogTypes.NoHeaderOrFooter;
                }
                else
                {
                    dialog.Type = DialogTypes.NoFooter;
                }

                dialog.ShowDialog();
                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// The caller also chooses the icon; MessageBoxImage.None gives no icon.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage Icon)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, buttons, Icon);

                dialog.Title = caption;
                dialog.Width = double.NaN;
                dialog.Height = double.NaN;
                dialog.SizeToContent = SizeToContent.WidthAndHeight;

                //  Simple test for determining whether to use header
                if (caption == "")
                {
                    dialog.Type = DialogTypes.NoHeaderOrFooter;
                }
                else
                {
                    dialog.Type = DialogTypes.NoFooter;
                }

                dialog.ShowDialog();

                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// The most complete overload: buttons, icon and explicit size all come from the caller.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton buttons,
                                                MessageBoxImage Icon, double width, double height, SizeToContent sizeToContent)
        {
            Func<MessageBoxResult> messageBox = () =>
            {
                DialogBox dialog = CreateDialog(messageBoxText, buttons, Icon);

                dialog.Title = caption;
                dialog.Width = width;
                dialog.Height = height;
                dialog.SizeToContent = sizeToContent;

                //  Simple test for determining whether to use header
                if (caption == "")
                {
                    dialog.Type = DialogTypes.NoHeaderOrFooter;
                }
                else
                {
                    dialog.Type = DialogTypes.NoFooter;
                }

                dialog.ShowDialog();

                return dialog.MessageBoxResult;
            };

            // It's important that the message box be created on the main UI thread.
            Application app = Application.Current;
            if (app != null && app.Dispatcher != null)
                return (MessageBoxResult)app.Dispatcher.Invoke(messageBox);

            return messageBox();
        }

        /// <summary>
        /// Builds a dialog that is ready to show but not yet sized or typed for a particular
        /// overload. A null buttons value acts like OK, and a null icon gives no icon.
        /// </summary>
        private static DialogBox CreateDialog(string messageBoxText, MessageBoxButton? buttons,
                                                 MessageBoxImage? icon)
        {
            // The SizeToContent set a few lines below is only a starting value, since every Show
            // overload assigns its own value afterward.
            DialogBox dialog = new DialogBox();
            dialog.MainContent = messageBoxText;

            //  Set default configuration of dialog box
            dialog.SizeToContent = SizeToContent.WidthAndHeight;
            dialog.VerticalContentAlignment = VerticalAlignment.Center;
            dialog.HorizontalAlignment = HorizontalAlignment.Left;
            dialog.EnableDoNotShowThisAgain = false;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Set button collection based on which button options were chosen.
            if ((buttons == null) || (buttons == MessageBoxButton.OK))
            {
                //  Default display, only display OK button

                Button okButton;
                // This branch covers both null, which is passed by the overloads without a buttons
                // parameter, and an explicit OK.
                okButton = new Button();

                // Uses a string resource keyed "OK" when an application exists and the resource is
                // a string. Otherwise it uses the English literal, for example when there is no
                // Application.Current or the key is missing.
                okButton.Content = (System.Windows.Application.Current?.TryFindResource("OK") as string) ?? "OK";
                // Keeps the padding above and below the text that the style gives, and changes
                // only the left and right padding to 16 and 20.
                okButton.Padding = new Thickness(16, okButton.Padding.Top, 20, okButton.Padding.Bottom);
                // IsDefault makes Enter click OK.
                okButton.IsDefault = true;
                okButton.Click += OKButton_Click;
                dialog.FooterContent.Add(okButton);
            }
            else if (buttons == MessageBoxButton.OKCancel)
            {
                Button okButton;
                okButton = new Button();

                okButton.Content = (System.Windows.Application.Current?.TryFindResource("OK") as string) ?? "OK";
                okButton.Padding = new Thickness(16, okButton.Padding.Top, 20, okButton.Padding.Bottom);
                okButton.IsDefault = true;
                okButton.Click += OKButton_Click;

                Button cancelButton;
                cancelButton = new Button();

                cancelButton.Content = (System.Windows.Application.Current?.TryFindResource("Cancel") as string) ?? "Cancel";
                cancelButton.Click += CancelButton_Click;

                dialog.FooterContent.Add(okButton);
                dialog.FooterContent.Add(cancelButton);

            }
            else if (buttons == MessageBoxButton.YesNo)
            {
                Button yesButton;
                yesButton = new Button();

                yesButton.Content = (System.Windows.Application.Current?.TryFindResource("Yes") as string) ?? "Yes";
                yesButton.Padding = new Thickness(16, yesButton.Padding.Top, 20, yesButton.Padding.Bottom);
                yesButton.Click += YesButton_Click;

                Button noButton;
                noButton = new Button();

                noButton.Content = (System.Windows.Application.Current?.TryFindResource("No") as string) ?? "No";
                noButton.Padding = new Thickness(16, noButton.Padding.Top, 20, noButton.Padding.Bottom);
                // In YesNo, No is the default button, so Enter answers No.
                noButton.IsDefault = true;
                noButton.Click += NoButton_Click;

                dialog.FooterContent.Add(yesButton);
                dialog.FooterContent.Add(noButton);
            }
            else if (buttons == MessageBoxButton.YesNoCancel)
            {
                Button yesButton;
                yesButton = new Button();

                yesButton.Content = (System.Windows.Application.Current?.TryFindResource("Yes") as string) ?? "Yes";
                yesButton.Padding = new Thickness(16, yesButton.Padding.Top, 20, yesButton.Padding.Bottom);
                // In YesNoCancel, Yes is the default button instead.
                yesButton.IsDefault = true;
                yesButton.Click += YesButton_Click;

                Button noButton;
                noButton = new Button();

                noButton.Content = (System.Windows.Application.Current?.TryFindResource("No") as string) ?? "No";
                noButton.Padding = new Thickness(16, noButton.Padding.Top, 20, noButton.Padding.Bottom);
                noButton.Click += NoButton_Click;

                Button cancelButton;
                cancelButton = new Button();

                cancelButton.Content = (System.Windows.Application.Current?.TryFindResource("Cancel") as string) ?? "Cancel";
                cancelButton.Click += CancelButton_Click;

                // Any MessageBoxButton value outside these four cases adds no buttons.
                dialog.FooterContent.Add(yesButton);
                dialog.FooterContent.Add(noButton);
                dialog.FooterContent.Add(cancelButton);
            }

            //  Set icon based on user selection, default is no icon
            if ((icon == MessageBoxImage.Information) || (icon == MessageBoxImage.Asterisk))
            {
                // Asterisk is WPF's alias for Information, Exclamation for Warning, and Hand and
                // Stop for Error, so each alias maps to the same IconType.
                dialog.IconType = IconType.Information;
            }
            else if (icon == MessageBoxImage.Question)
            {
                dialog.IconType = IconType.Question;
            }
            else if ((icon == MessageBoxImage.Warning) || (icon == MessageBoxImage.Exclamation))
            {
                dialog.IconType = IconType.Warning;
            }
            else if ((icon == MessageBoxImage.Error) || (icon == MessageBoxImage.Hand) || (icon == MessageBoxImage.Stop))
            {
                dialog.IconType = IconType.Failure;
            }
            else
            {
                // Reached for null, MessageBoxImage.None and any value not matched above.
                dialog.IconType = IconType.None;
            }

            return dialog;
        }

        /// <summary>
        /// The click handlers share one pattern. Each finds the owning dialog, returns early if
        /// none is found, stores its result, then closes the dialog.
        /// </summary>
        private static void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogBox dialog = GetDialogBox(sender);

            if (dialog == null)
                return;

            // The result is set before Close, so it is already in place when ShowDialog returns
            // and the lambda reads it.
            dialog.MessageBoxResult = MessageBoxResult.OK;
            dialog.Close();
        }

        private static void YesButton_Click(object sender, RoutedEventArgs e)
        {
            DialogBox dialog = GetDialogBox(sender);

            if (dialog == null)
                return;

            dialog.MessageBoxResult = MessageBoxResult.Yes;
            dialog.Close();
        }

        private static void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogBox dialog = GetDialogBox(sender);

            if (dialog == null)
                return;

            dialog.MessageBoxResult = MessageBoxResult.Cancel;
            dialog.Close();
        }

        private static void NoButton_Click(object sender, RoutedEventArgs e)
        {
            DialogBox dialog = GetDialogBox(sender);

            if (dialog == null)
                return;

            dialog.MessageBoxResult = MessageBoxResult.No;
            dialog.Close();
        }

        /// <summary>
        /// Returns null for any sender that is not a DependencyObject, so that nothing is cast or
        /// looked up.
        /// </summary>
        private static DialogBox GetDialogBox(object sender)
        {
            if ((sender == null) || !(sender is DependencyObject))
                return null;

            // GetWindow returns the Window that hosts the button. A null result passes through the
            // cast as null, which the handlers check. The cast expects the host window to be a
            // DialogBox.
            return (DialogBox)System.Windows.Window.GetWindow((DependencyObject)sender);
        }


    }
}
