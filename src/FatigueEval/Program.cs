/*
 * Entry point that opens Form1 and runs its message loop until it closes.
 */
using System;
using System.Windows.Forms;

namespace FatigueEval{
	static class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
