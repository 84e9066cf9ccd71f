// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Media Player ActiveX control,
// which has no build for this platform. It plays nothing: it shows the address it would play.
using System;

namespace AxWMPLib
{
	public class AxWindowsMediaPlayer : System.Windows.Forms.Label, System.ComponentModel.ISupportInitialize
	{
		public System.Windows.Forms.AxHost.State OcxState { get; set; }

		public bool enableContextMenu { get; set; }

		public String URL
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public void close()
		{
			this.Text = String.Empty;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
