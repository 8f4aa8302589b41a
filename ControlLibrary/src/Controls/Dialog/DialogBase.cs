/*
 * Defines a templated dialog control whose look comes from its default style and whose state lives
 * in dependency properties that the template can bind to. Two of those properties are kept in step
 * by the control itself: IsContentAString follows whether MainContent is a string, and
 * HasFooterContent follows whether FooterContent has any items. HasFooterContent is recomputed on
 * each change to the constructor's collection and again when the template is applied. If the
 * template has an element named uiMasthead of type Torritix_Masthead, dragging it with the left
 * button moves the hosting window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// The two attributes keep the type out of the designer's property browser and out of editor
    /// completion lists; it is still public and usable from code and XAML.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DialogBase : Control
    {
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(DialogTypes), typeof(DialogBase), new FrameworkPropertyMetadata(DialogTypes.Normal));
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register("IconType", typeof(IconType), typeof(DialogBase), new FrameworkPropertyMetadata(IconType.Warning));
        public static readonly DependencyProperty HeaderContentProperty = DependencyProperty.Register("HeaderContent", typeof(object), typeof(DialogBase));
        /// <summary>
        /// The change callback is what keeps IsContentAString current; without it the flag would
        /// stay at its false default.
        /// </summary>
        public static readonly DependencyProperty MainContentProperty = DependencyProperty.Register("MainContent", typeof(object), typeof(DialogBase), new PropertyMetadata(OnMainContentChanged));
        /// <summary>
        /// The metadata default is one collection shared by every instance, so the constructor
        /// gives each instance its own collection. Only that constructor-made collection is
        /// watched; a collection assigned later is picked up only when OnApplyTemplate recomputes
        /// the flag.
        /// </summary>
        public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(ObservableCollection<UIElement>), typeof(DialogBase), new FrameworkPropertyMetadata(new ObservableCollection<UIElement>()));
        public static readonly DependencyProperty HasFooterContentProperty = DependencyProperty.Register("HasFooterContent", typeof(bool), typeof(DialogBase), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty HasCloseProperty = DependencyProperty.Register("HasClose", typeof(bool), typeof(DialogBase), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(DialogBase));
        public static readonly DependencyProperty EnableDoNotShowThisAgainProperty = DependencyProperty.Register("EnableDoNotShowThisAgain", typeof(bool), typeof(DialogBase), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// True only when MainContent holds a string, so null or any element gives false.
        /// </summary>
        public static readonly DependencyProperty IsContentAStringProperty = DependencyProperty.Register("IsContentAString", typeof(bool), typeof(DialogBase), new FrameworkPropertyMetadata(false));

        public DialogTypes Type
        {
            get { return (DialogTypes)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public IconType IconType
        {
            get { return (IconType)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        public object HeaderContent
        {
            get { return GetValue(HeaderContentProperty); }
            set { SetValue(HeaderContentProperty, value); }
        }

        /// <summary>
        /// Runs on every MainContent change; for example, setting "Saved" gives true, while setting
        /// a TextBlock or null gives false.
        /// </summary>
        static void OnMainContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DialogBase c = d as DialogBase;
            c.IsContentAString = c.MainContent is string;
        }

        public object MainContent
        {
            get { return GetValue(MainContentProperty); }
            set { SetValue(MainContentProperty, value); }
        }

        public ObservableCollection<UIElement> FooterContent
        {
            get { return (ObservableCollection<UIElement>)GetValue(FooterContentProperty); }
            set { SetValue(FooterContentProperty, value); }
        }

        public bool HasFooterContent
        {
            get { return (bool)GetValue(HasFooterContentProperty); }
            set { SetValue(HasFooterContentProperty, value); }
        }

        public bool HasClose
        {
            get { return (bool)GetValue(HasCloseProperty); }
            set { SetValue(HasCloseProperty, value); }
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

        public bool EnableDoNotShowThisAgain
        {
            get { return (bool)GetValue(EnableDoNotShowThisAgainProperty); }
            set { SetValue(EnableDoNotShowThisAgainProperty, value); }
        }

        public bool IsContentAString
        {
            get { return (bool)GetValue(IsContentAStringProperty); }
            set { SetValue(IsContentAStringProperty, value); }
        }

        static DialogBase()
        {
            // Points the default style key at DialogBase, so WPF looks up the theme style for this
            // type instead of the one for Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogBase), new FrameworkPropertyMetadata(typeof(DialogBase)));
        }

        public DialogBase()
        {
            FooterContent = new ObservableCollection<UIElement>();
            // Subscribing here keeps HasFooterContent in step as items are added to or removed
            // from this collection.
            FooterContent.CollectionChanged += FooterContent_CollectionChanged;
        }

        void FooterContent_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Adding the first item turns the flag on; removing the last item turns it off.
            HasFooterContent = FooterContent.Count > 0;
        }

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName searches the applied template's name scope; the as-cast yields null when
            // the element is missing or is another type, and then no drag handler is attached.
            Torritix_Masthead masthead = Template.FindName("uiMasthead", this) as Torritix_Masthead;
            if (masthead != null)
            {
                masthead.MouseMove += new MouseEventHandler(DragArea_MouseMove);
            }
            // Recomputed so the flag matches whatever collection FooterContent holds at the time
            // the template is applied.
            HasFooterContent = FooterContent.Count > 0;
        }

        private void DragArea_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove may only be called while the left button is down. The window is reached two
            // logical parents up, so the control must sit inside an element that is itself the
            // content of a Window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ((Window)((FrameworkElement)Parent).Parent).DragMove();
            }
        }

        #endregion
    }
}
