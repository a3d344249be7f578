using System.Windows;
using System.Windows.Controls;
using SOLLATRA.Hardware;
using SOLLATRA.SeaTag.Tags;

namespace SOLLATRA.SeaTag
{
    /// <summary>
    /// Interaction logic for DataTransmitModeUI.xaml
    /// </summary>
    public partial class DataTransmitModeUI : UserControl
    {
        /// <summary>
        /// The hardware property this panel edits; it has no default, so it stays null until the
        /// host or a binding sets it.
        /// </summary>
        public static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.Register(nameof(TargetProperty), typeof(HardwareProperty), typeof(DataTransmitModeUI));
        public HardwareProperty TargetProperty
        {
            get => (HardwareProperty)GetValue(TargetPropertyProperty);
            set => SetValue(TargetPropertyProperty, value);
        }

        public DataTransmitModeUI()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            //When a checkbox is checked, invalidate the target property
            TargetProperty?.Invalidate();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            //When a checkbox is unchecked, invalidate the target property
            TargetProperty?.Invalidate();
        }

        /// <summary>
        /// Losing focus also invalidates, as checking and unchecking do; the null check makes all
        /// three handlers do nothing while no property is bound.
        /// </summary>
        private void CheckBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TargetProperty?.Invalidate();
        }
    }
}
