namespace ixraVel
{
	partial class frmMain
	{
		/// <summary>
		/// Designer variables
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Dispose the form
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
