using System.Windows;

namespace EditorsUndoRedo
{
	public partial class App : Application
	{
	}
}
