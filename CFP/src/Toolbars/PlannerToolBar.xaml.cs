using System.Windows.Controls;

namespace CFP.Toolbars
{
	/// <summary>
	/// Interaction logic for PlannerToolBar.xaml
	/// </summary>
	public partial class PlannerToolBar : UserControl
	{
		/// <summary>
		/// Buttons are declared in the XAML with no handlers attached here.
		/// </summary>
		public PlannerToolBar()
		{
			this.InitializeComponent();
		}
	}
}
