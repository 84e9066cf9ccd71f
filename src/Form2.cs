/*
 * Opens a browser window on a Twitter status or Facebook share page, with a message naming the
 * station filled in.
 */
using System;

namespace Solrivan
{
	/// <summary>
	/// Shares the station that is being watched on Twitter or Facebook.
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser1;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.TabIndex = 0;
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 440);
			this.Controls.Add(this.webBrowser1);
			this.Name = "Form2";
			this.ResumeLayout(false);

		}
		#endregion

		public Form2(String station, String network)
		{
			InitializeComponent();

			// TreeNode.ToString gives "TreeNode: " plus the node text, so removing that prefix
			// leaves the name; "TreeNode: Rai" becomes "Rai".
			String stationname = station.Replace("TreeNode: ","");
			String message = Uri.EscapeDataString("I am watching " + stationname + " on SolriVan Free Online TV - www.tvplayer.example");
			this.Text = network + " - " + stationname;

			// Any other network value leaves the browser on no page.
			if (network == "TWITTER")
			{
				this.webBrowser1.Navigate("http://twitter.com/home?status=" + message);
			}
			else if (network == "FACEBOOK")
			{
				this.webBrowser1.Navigate("http://www.facebook.com/sharer.php?u=" + Uri.EscapeDataString("http://www.tvplayer.example") + "&t=" + message);
			}
		}
	}
}
