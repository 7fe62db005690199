/*
 * Pairs a caption label with a text box in one reusable control. The caption, label width, text,
 * both styles and a read-only switch are exposed as dependency properties that a parent view can
 * bind or style. The constructor loads the XAML markup, and each CLR property is a thin GetValue
 * or SetValue wrapper holding no state of its own.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Photometry.WPF
{
    /// <summary>
    /// Interaktionslogik für SinglePropertyView.xaml
    /// </summary>
    public partial class SinglePropertyView : UserControl
    {
        #region Variables & Properties

        public string LabelText
        {
            get
            {
                return (string)GetValue(LabelTextProperty);
            }
            set
            {
                SetValue(LabelTextProperty, value);
            }
        }

        /// <summary>
        /// Without metadata, an unset width reads as 0, so the int cast in the getter never meets
        /// null.
        /// </summary>
        public int LabelWidth
        {
            get
            {
                return (int)GetValue(LabelWidthProperty);
            }
            set
            {
                // XAML, styles and bindings write through SetValue directly, bypassing this
                // setter, so code added here would not run for them.
                SetValue(LabelWidthProperty, value);
            }
        }

        /// <summary>
        /// Registered with default metadata, so a parent binding on the text is one-way unless it
        /// sets Mode=TwoWay. Without that, values set inside the control do not reach the parent's
        /// source.
        /// </summary>
        public string TextBoxText
        {
            get
            {
                return (string)GetValue(TextBoxTextProperty);
            }
            set
            {
                SetValue(TextBoxTextProperty, value);
            }
        }

        public Style LabelStyle
        {
            get
            {
                return (Style)GetValue(LabelStyleProperty);
            }
            set
            {
                SetValue(LabelStyleProperty, value);
            }
        }

        public Style TextBoxStyle
        {
            get
            {
                return (Style)GetValue(TextBoxStyleProperty);
            }
            set
            {
                SetValue(TextBoxStyleProperty, value);
            }
        }

        /// <summary>
        /// Unset, this reads as false, the default WPF gives a bool property registered without
        /// metadata.
        /// </summary>
        public bool IsReadOnly
        {
            get 
            { 
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set 
            { 
                SetValue(IsReadOnlyProperty, value);
            }
        }

        #endregion Variables & Properties

        /// <summary>
        /// InitializeComponent builds the child elements from the XAML and must run before they are
        /// used.
        /// </summary>
        public SinglePropertyView()
        {
            InitializeComponent();
        }

        #region DependencyProperties

        /// <summary>
        /// Evaluated in the type initializer, so DeclaringType is this class. Each registered name
        /// has to match its CLR wrapper.
        /// </summary>
        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.Register("LabelWidth", typeof(int), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty TextBoxTextProperty =
            DependencyProperty.Register("TextBoxText", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty LabelStyleProperty =
            DependencyProperty.Register("LabelStyle", typeof(Style), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty TextBoxStyleProperty =
            DependencyProperty.Register("TextBoxStyle", typeof(Style), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType);

        #endregion DependencyProperties
    }
}
