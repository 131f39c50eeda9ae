using System.Windows;
namespace MoonPhase3000 {
    public partial class AboutWindow:Window{public AboutWindow(){InitializeComponent();}}
}
