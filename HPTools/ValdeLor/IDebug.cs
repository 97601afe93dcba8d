/*
 * Declares debug output operations: writing text lines with optional format arguments, setting a
 * title, and showing or clearing a display.
 */
namespace Com.HP.App.HPTools.ValdeLor
{
	internal interface IDebug
	{
		void WriteLine();
		void WriteLine( string msg );
		void WriteLine( string msg, params object[] formatParams );
		void Write( string msg );
		void Write( string msg, params object[] formatParams );
		void SetTitle( string title );
		void ShowDisplay();
		void Clear();
	}
}
