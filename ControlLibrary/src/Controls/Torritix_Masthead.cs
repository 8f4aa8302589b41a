/*
 * A title bar control with Title and SubTitle text and three flags for minimize, maximize and
 * close, all exposed as dependency properties for its default style. Double-clicking it finds the
 * nearest Window ancestor, walking logical and then visual parents, and falls back to the
 * application's main window. It then sends the routed MaximizeCommand to that window, unless the
 * window can't be resized or sizes itself to its content.
 */
namespace ControlLibrary.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using ControlLibrary.Commands;

    public class Torritix_Masthead : ContentControl
    {
        /// <summary>
        /// Registered in the static constructor rather than in the field initializers; the CLR
        /// properties below only wrap GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty TitleProperty;
        public static readonly DependencyProperty SubTitleProperty;
        public static readonly DependencyProperty HasMaximizeProperty;
        public static readonly DependencyProperty HasCloseProperty;
        public static readonly DependencyProperty HasMinimizeProperty;

        static Torritix_Masthead()
        {
            // The two text properties default to an empty string, and the three Has flags default
            // to true.
            TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Torritix_Masthead), new FrameworkPropertyMetadata(""));
            SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(Torritix_Masthead), new FrameworkPropertyMetadata(""));
            HasMaximizeProperty = DependencyProperty.Register("HasMaximize", typeof(bool), typeof(Torritix_Masthead), new FrameworkPropertyMetadata(true));
            HasCloseProperty = DependencyProperty.Register("HasClose", typeof(bool), typeof(Torritix_Masthead), new FrameworkPropertyMetadata(true));
            HasMinimizeProperty = DependencyProperty.Register("HasMinimize", typeof(bool), typeof(Torritix_Masthead), new FrameworkPropertyMetadata(true));
            // Makes WPF look up the default style keyed by Torritix_Masthead rather than by
            // ContentControl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_Masthead), new FrameworkPropertyMetadata(typeof(Torritix_Masthead)));
        }

        public Torritix_Masthead()
        {
            this.MouseDoubleClick += new MouseButtonEventHandler(this.Torritix_Masthead_MouseDoubleClick);
        }

        private void Torritix_Masthead_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Falls back to the main window when the masthead is not inside a Window, for example
            // before it has been connected to one.
            Window window = FindAncestorOrSelf<Window>(this);
            Window toMaximize = window ?? System.Windows.Application.Current.MainWindow;

            // The user can't maximize NoResize or CanMinimize windows, and windows that size to
            // content are skipped too. The event is marked handled so that nothing further acts on
            // it.
            if ((toMaximize.ResizeMode == ResizeMode.NoResize) ||
                (toMaximize.ResizeMode == ResizeMode.CanMinimize) ||
                (toMaximize.SizeToContent != SizeToContent.Manual))
            {
                e.Handled = true;
                return;
            }

            // The routed command only has an effect where a binding exists, such as
            // Torritix_Window. Its handler toggles between Maximized and Normal, so a second
            // double-click restores the window.
            WindowCommands.MaximizeCommand.Execute(null, toMaximize);
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public bool HasMaximize
        {
            get { return (bool)GetValue(HasMaximizeProperty); }
            set { SetValue(HasMaximizeProperty, value); }
        }

        public bool HasClose
        {
            get { return (bool)GetValue(HasCloseProperty); }
            set { SetValue(HasCloseProperty, value); }
        }

        public bool HasMinimize
        {
            get { return (bool)GetValue(HasMinimizeProperty); }
            set { SetValue(HasMinimizeProperty, value); }
        }

        /// <summary>
        /// Prefers the logical parent and uses the visual parent only when there is no logical one.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject obj)
        {
            if (obj == null)
                return null;

            ContentElement ce = obj as ContentElement;

            // A ContentElement is not a Visual, and VisualTreeHelper.GetParent throws for
            // non-visuals, so this branch returns without falling through.
            if (ce != null)
            {
                DependencyObject parent = ContentOperations.GetParent(ce);
                if (parent != null)
                    return parent;

                FrameworkContentElement fce = ce as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            FrameworkElement fe = obj as FrameworkElement;

            if (fe != null)
            {
                DependencyObject parent = fe.Parent;
                if (parent != null)
                    return parent;
            }

            // Used when the logical Parent is null, as for elements created from a template, so
            // the walk can still climb out of the template.
            return VisualTreeHelper.GetParent(obj);
        }

        /// <summary>
        /// Checks obj itself first, then each parent in turn. It returns the nearest match, or null
        /// after passing the root.
        /// </summary>
        private static T FindAncestorOrSelf<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                T objTest = obj as T;
                if (objTest != null)
                    return objTest;
                obj = GetParent(obj);
            }
            return null;
        }
    }
}
