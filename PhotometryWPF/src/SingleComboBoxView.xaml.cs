/*
 * Wraps a caption label and a combo box into one reusable control. The caption, label width, item
 * source, display and value paths, selection and both styles are exposed as dependency properties,
 * so a parent view can bind, style or animate them. The constructor loads the control's XAML
 * markup. Each CLR property only forwards to GetValue or SetValue on its registered counterpart
 * and holds no state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Photometry.WPF
{
    /// <summary>
    /// Interaktionslogik für SingleComboBoxView.xaml
    /// </summary>
    public partial class SingleComboBoxView : UserControl
    {
        #region Variables & Properties

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so an unset width reads as the boxed int 0 rather than
        /// null, and the int cast in the getter does not fail.
        /// </summary>
        public int LabelWidth
        {
            get { return (int)GetValue(LabelWidthProperty); }
            set
            {
                // Bindings, styles and XAML attributes call SetValue on the dependency property
                // directly and skip this setter, so logic added here would not run for them.
                SetValue(LabelWidthProperty, value);
            }
        }

        /// <summary>
        /// Registered with plain default metadata, like ComboBoxSelectedItem, so a parent binding
        /// on either defaults to one-way. It must ask for Mode=TwoWay to get back values set inside
        /// the control.
        /// </summary>
        public object ComboBoxSelectedValue
        {
            get
            {
                return GetValue(ComboBoxSelectedValueProperty);
            }
            set
            {
                SetValue(ComboBoxSelectedValueProperty, value);
            }
        }

        public object ComboBoxSelectedItem
        {
            get { return GetValue(ComboBoxSelectedItemProperty); }
            set { SetValue(ComboBoxSelectedItemProperty, value); }
        }

        /// <summary>
        /// The registered type is IEnumerable, so SetValue with a value that is not enumerable
        /// throws instead of being stored.
        /// </summary>
        public IEnumerable ComboBoxItemSource
        {
            get { return (IEnumerable)GetValue(ComboBoxItemSourceProperty); }
            set { SetValue(ComboBoxItemSourceProperty, value); }
        }

        public string ComboBoxDisplayMemberPath
        {
            get { return (string)GetValue(ComboBoxDisplayMemberPathProperty); }
            set { SetValue(ComboBoxDisplayMemberPathProperty, value); }
        }

        public string ComboBoxSelectedValuePath
        {
            get { return (string)GetValue(ComboBoxSelectedValuePathProperty); }
            set { SetValue(ComboBoxSelectedValuePathProperty, value); }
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

        public Style ComboBoxStyle
        {
            get { return (Style)GetValue(ComboBoxStyleProperty); }
            set { SetValue(ComboBoxStyleProperty, value); }
        }

        #endregion Variables & Properties

        /// <summary>
        /// InitializeComponent loads the XAML markup and creates the child elements, so it must run
        /// before any of them are used.
        /// </summary>
        public SingleComboBoxView()
        {
            InitializeComponent();
        }

        #region DependencyProperties

        /// <summary>
        /// Static field initializers run in the type initializer, so
        /// GetCurrentMethod().DeclaringType gives this class as the owner. The registered name must
        /// match the CLR wrapper's name for XAML and bindings to line up.
        /// </summary>
        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty LabelWidthProperty =
            DependencyProperty.Register("LabelWidth", typeof(int), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty ComboBoxSelectedValueProperty =
            DependencyProperty.Register("ComboBoxSelectedValue", typeof(object), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty ComboBoxSelectedItemProperty =
            DependencyProperty.Register("ComboBoxSelectedItem", typeof(object), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty ComboBoxItemSourceProperty =
            DependencyProperty.Register("ComboBoxItemSource", typeof(IEnumerable), MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The explicit null default is the same value a string property would get without
        /// metadata. Unset paths read as null here and in ComboBoxSelectedValuePath.
        /// </summary>
        public static readonly DependencyProperty ComboBoxDisplayMemberPathProperty =
            DependencyProperty.Register("ComboBoxDisplayMemberPath", typeof(string), MethodBase.GetCurrentMethod().DeclaringType, new PropertyMetadata(null));

        public static readonly DependencyProperty ComboBoxSelectedValuePathProperty =
            DependencyProperty.Register("ComboBoxSelectedValuePath", typeof(string), MethodBase.GetCurrentMethod().DeclaringType, new PropertyMetadata(null));

        /// <summary>
        /// Both style properties default to null when unset.
        /// </summary>
        public static readonly DependencyProperty LabelStyleProperty =
            DependencyProperty.Register("LabelStyle", typeof(Style), MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly DependencyProperty ComboBoxStyleProperty =
            DependencyProperty.Register("ComboBoxStyle", typeof(Style), MethodBase.GetCurrentMethod().DeclaringType);

        #endregion DependencyProperties
    }
}
