/*
 * Code-behind for a user control whose only code loads its XAML markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Photometry.WPF
{
    /// <summary>
    /// Interaktionslogik für UGRView.xaml
    /// </summary>
    public partial class UGRView : UserControl
    {
        public UGRView()
        {
            InitializeComponent();
        }
    }
}
