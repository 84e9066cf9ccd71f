/*
 * Builds a channel browser window from a SQL Server catalog named by the channeldb connection
 * string. At construction it reads one status message, then fills a tree with category roots, plus
 * one node per country under World Channels; each leaf carries its row's STREAMFILE text in Tag.
 * Selecting a leaf sends that text to one of two views that share the same screen area. Markup
 * with a closing object or iframe tag is rendered in the embedded browser, and other text is
 * handed to the media player as a URL. The Report button writes the selected leaf to a report
 * table, and two icon buttons open Form2 with the selected node's text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;


namespace Solrivan
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Only leaf nodes built from database rows carry a Tag, and AfterSelect reads it; category
		/// roots, country nodes and the About node have none.
		/// </summary>
		private System.Windows.Forms.TreeView treeView1;
		/// <summary>
		/// The player and webBrowser1 share the rectangle at (182, 12), 517 by 366, so AfterSelect
		/// hides or disposes one before showing the other.
		/// </summary>
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		/// <summary>
		/// Its designer text is replaced at startup when the ScreenMessage table returns a row.
		/// </summary>
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Starts hidden and can be disposed when a player stream is selected; AfterSelect rebuilds
		/// it when an embed is chosen, so any code touching it must check IsDisposed first.
		/// </summary>
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Places the tree on the left, the player and browser stacked on the right, and the report
		/// and share controls along the bottom. The player's ActiveX state comes from the form's
		/// resources and is applied between BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.label3 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.treeView1.Location = new System.Drawing.Point(5, 12);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(171, 366);
			this.treeView1.TabIndex = 2;
			// 
			// axWindowsMediaPlayer1
			// 
			this.axWindowsMediaPlayer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.axWindowsMediaPlayer1.Enabled = true;
			this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(182, 12);
			this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
			this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
			this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(517, 366);
			this.axWindowsMediaPlayer1.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(212, 399);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(472, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "SolriVan 1.0.2 - New version with more channels available. Please update at www.tvplayer.example";
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button1.Location = new System.Drawing.Point(122, 393);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Report";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 398);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Station not working?";
			// 
			// webBrowser1
			// 
			this.webBrowser1.Location = new System.Drawing.Point(182, 12);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScrollBarsEnabled = false;
			this.webBrowser1.Size = new System.Drawing.Size(517, 366);
			this.webBrowser1.TabIndex = 8;
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 423);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(126, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "What are you watching? ";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button2.BackColor = System.Drawing.SystemColors.Info;
			this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
			this.button2.Location = new System.Drawing.Point(140, 419);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(28, 23);
			this.button2.TabIndex = 10;
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button3.BackColor = System.Drawing.SystemColors.Info;
			this.button3.Image = ((System.Drawing.Image)(resources.GetObject("button3.Image")));
			this.button3.Location = new System.Drawing.Point(168, 419);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(28, 23);
			this.button3.TabIndex = 11;
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(711, 444);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.axWindowsMediaPlayer1);
			this.Controls.Add(this.treeView1);
			this.Name = "Form1";
			this.Text = "SolriVan Free Online TV";
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// InitializeComponent must run first because every later step uses the fields it creates.
		/// All database reads then run synchronously here, so the form appears only after every
		/// query finishes. A missing channeldb entry or an unreachable server makes the constructor
		/// throw.
		/// </summary>
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Create an ImageList.
			ImageList imageList1 = new ImageList();

			// Load the bitmaps and add them to the ImageList.
			imageList1.Images.Add(
				new System.Drawing.Icon("favicon.ico") );
			// Assign the ImageList to the TreeView.
			treeView1.ImageList = imageList1;
			// The browser starts hidden, so the player fills the shared area until an embed-style
			// stream is chosen.
			webBrowser1.Hide();

			axWindowsMediaPlayer1.Show();
			
			// SQL CONNECTION PARAMETERS 
			String connection = System.Configuration.ConfigurationManager.ConnectionStrings["channeldb"].ConnectionString;

			SqlConnection conn = new SqlConnection(connection);
			DataSet ds = new DataSet();

			// ExecuteReader needs an open connection, unlike the SqlDataAdapter.Fill calls below,
			// which open a closed connection themselves and close it again.
			conn.Open();

			//PROVIDE A GENERIC MESSAGE FROM THE SERVER
			System.Data.SqlClient.SqlDataReader inforeader;
			System.Data.SqlClient.SqlCommand infocmd = new System.Data.SqlClient.SqlCommand(
				"SELECT TOP 1 * FROM ScreenMessage", conn);
			inforeader = infocmd.ExecuteReader();

			// TOP 1 returns at most one row, so label1 is set at most once; with an empty table
			// the designer text stays.
			while (inforeader.Read())
			{

				label1.Text = inforeader["screenmessage"].ToString();

			}
			inforeader.Close();

			conn.Close();

			// The NodeMouseClick and AfterCheck handlers have empty bodies, so all selection work
			// happens in AfterSelect.
			treeView1.NodeMouseClick+=new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
			// Turns off the player's right-click menu.
			axWindowsMediaPlayer1.enableContextMenu=false;
			treeView1.AfterCheck+=new TreeViewEventHandler(treeView1_AfterCheck);
			treeView1.AfterSelect+=new TreeViewEventHandler(treeView1_AfterSelect);
			
			//WORLD TV Channels
			conn = new SqlConnection(connection);
			ds = new DataSet();

			conn.Open();

			// The distinct country list drives one more query per country, so 40 countries mean 41
			// round trips for this section.
			SqlDataAdapter daCountries = new SqlDataAdapter("select distinct country from tvcountries order by country", conn);
			daCountries.Fill(ds);

			conn.Close();

			DataTable dCountry = new DataTable();
			dCountry = ds.Tables[0];
			
			TreeNode wtvnode = treeView1.Nodes.Add("World Channels");
			
			foreach (DataRow drCountry in dCountry.Rows){
				
				// Country nodes get no Tag, so selecting one does nothing in AfterSelect.
				TreeNode wtvcountrynode = wtvnode.Nodes.Add(drCountry["country"].ToString());
				
				//ANOTHER QUERY FOR THE TV FROM A SPECIFIC COUNTRY
				DataSet dsWTV = new DataSet();
				// Reuses conn while it is closed: Fill opens it for this query and returns it to
				// closed, so the Close after it has nothing left to do. The country is passed as a
				// parameter, not spliced into the SQL text.
				SqlDataAdapter daWTV = new SqlDataAdapter("SELECT * FROM TVCOUNTRIES WHERE country = @country and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
				daWTV.SelectCommand.Parameters.AddWithValue("@country", drCountry["country"].ToString());
				daWTV.Fill(dsWTV);

				conn.Close();

				DataTable dtWTV = new DataTable();
				dtWTV = dsWTV.Tables[0];
	
				foreach (DataRow drWTV in dtWTV.Rows){

					TreeNode wtvc = wtvcountrynode.Nodes.Add(drWTV["NAME"].ToString());
					// Stores the raw STREAMFILE text; AfterSelect decides from its content whether
					// it is markup or a player URL.
					wtvc.Tag = drWTV["STREAMFILE"].ToString();
				}
				// Each country's dataset, adapter and table are disposed inside the loop, after
				// their rows have been copied into nodes.
				dsWTV.Dispose();
				daWTV.Dispose();
				dtWTV.Dispose();

			}

			dCountry.Dispose();
			ds.Dispose();
			daCountries.Dispose();

			// NEW TV CHANEL QUERY
			TreeNode tvnodenews = treeView1.Nodes.Add("New TV Channels");
			// Index 0 is the favicon, the only image added to the ImageList.
			tvnodenews.ImageIndex = 0;

			ds = new DataSet();
			// Each category block from here down follows one pattern. It filters TVS by one
			// NETONLY value plus status 'on' and tvtype 'Media Player', sorted by name, and adds
			// one child per row with NAME as Text and STREAMFILE as Tag. A category with no
			// matching rows still appears as an empty root.
			SqlDataAdapter danews = new SqlDataAdapter("SELECT NAME,STREAMFILE FROM TVS WHERE NETONLY = 'NewTVChannel' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			danews.Fill(ds);

			conn.Close();

			DataTable dtnews = new DataTable();
			dtnews = ds.Tables[0];

			// BeginUpdate suppresses redraw while children are added; it must be paired with the
			// EndUpdate below or the tree stays frozen.
			treeView1.BeginUpdate();
			
			foreach (DataRow drnews in dtnews.Rows){

				TreeNode newsnode = tvnodenews.Nodes.Add(drnews["NAME"].ToString());
				newsnode.Tag = drnews["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtnews.Dispose();
			ds.Dispose();
			danews.Dispose();
			

			//*************************
			// MOVIES TV CHANNELS
			//*************************
			TreeNode tvnodemv = treeView1.Nodes.Add("Movie Channels");
			tvnodemv.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter damv = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'Movies' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			damv.Fill(ds);

			conn.Close();

			DataTable dtmv = new DataTable();
			dtmv = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drmv in dtmv.Rows){

				TreeNode mvnode = tvnodemv.Nodes.Add(drmv["NAME"].ToString());
				mvnode.Tag = drmv["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();
					
			ds.Dispose();
			damv.Dispose();
			dtmv.Dispose();

			//*************************
			// MOVIES TV CHANNELS HDTV
			//*************************
			TreeNode tvnodemvhdtv = treeView1.Nodes.Add("Movies HDTV");
			tvnodemvhdtv.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter damvhdtv = new SqlDataAdapter("SELECT  NAME,STREAMFILE FROM TVS WHERE NETONLY = 'MOVIESJUSTIN' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			damvhdtv.Fill(ds);

			conn.Close();

			DataTable dtmvhdtv = new DataTable();
			dtmvhdtv = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drmvhdtv in dtmvhdtv.Rows){

				TreeNode mvnodehdtv = tvnodemvhdtv.Nodes.Add(drmvhdtv["NAME"].ToString());
				mvnodehdtv.Tag = drmvhdtv["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();
					
			dtmvhdtv.Dispose();
			ds.Dispose();
			damvhdtv.Dispose();
			

			//*************************
			// TV SHOWS / CHANNELS
			//*************************
			TreeNode tvnodetvshows = treeView1.Nodes.Add("TV Shows");
			tvnodetvshows.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter datv = new SqlDataAdapter("SELECT  NAME,STREAMFILE FROM TVS WHERE NETONLY = 'TVSHOWS' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			datv.Fill(ds);

			conn.Close();

			DataTable dttv= new DataTable();
			dttv = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drtv in dttv.Rows){

				TreeNode tvnodetv = tvnodetvshows.Nodes.Add(drtv["NAME"].ToString());
				tvnodetv.Tag = drtv["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();
					
			dttv.Dispose();
			ds.Dispose();
			datv.Dispose();
			
			//*************************
			// HULU / TV FILMS
			//*************************
			TreeNode tvnodehulu = treeView1.Nodes.Add("Feature Films");
			tvnodehulu.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter dahulu = new SqlDataAdapter("SELECT  NAME,STREAMFILE FROM TVS WHERE NETONLY = 'MOVIESHULU' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			dahulu.Fill(ds);

			conn.Close();

			DataTable dthulu= new DataTable();
			dthulu = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drhulu in dthulu.Rows){

				TreeNode tvnodehuluo = tvnodehulu.Nodes.Add(drhulu["NAME"].ToString());
				tvnodehuluo.Tag = drhulu["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();
					
			dthulu.Dispose();
			ds.Dispose();
			dahulu.Dispose();
			
			//*************************
			// NEWS CHANNELS
			//*************************
			TreeNode tvnodenewsl = treeView1.Nodes.Add("News");
			tvnodenewsl.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter danewsl = new SqlDataAdapter("SELECT  NAME, STREAMFILE FROM TVS WHERE NETONLY = 'NEWSCHANNEL' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			danewsl.Fill(ds);

			conn.Close();

			DataTable dtnewsl = new DataTable();
			dtnewsl = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drnewsl in dtnewsl.Rows){

				TreeNode newsnodem = tvnodenewsl.Nodes.Add(drnewsl["NAME"].ToString());
				newsnodem.Tag = drnewsl["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();
					
			dtnewsl.Dispose();
			ds.Dispose();
			danewsl.Dispose();
			
			//*************************
			// SPORTS TV CHANNELS
			//*************************
			TreeNode tvnodespol = treeView1.Nodes.Add("Sports");
			tvnodespol.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter daspol = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'SPORTS' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			daspol.Fill(ds);

			conn.Close();

			DataTable dtspol = new DataTable();
			dtspol = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drspol in dtspol.Rows){

				TreeNode spolnode = tvnodespol.Nodes.Add(drspol["NAME"].ToString());
				spolnode.Tag = drspol["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtspol.Dispose();
			ds.Dispose();
			daspol.Dispose();
			
			//*************************
			// ENTERTAINMENT
			//*************************
			TreeNode tvnodeenter = treeView1.Nodes.Add("Entertainment");
			tvnodeenter.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter daenter = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'Entertainment' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			daenter.Fill(ds);

			conn.Close();

			DataTable dtenter = new DataTable();
			dtenter = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drenter in dtenter.Rows){

				TreeNode enternode = tvnodeenter.Nodes.Add(drenter["NAME"].ToString());
				enternode.Tag = drenter["STREAMFILE"].ToString();
				
			}
			// Disposing the table and adapter before EndUpdate does not touch the nodes, which
			// already hold their own strings in Text and Tag.
			dtenter.Dispose();
			ds.Dispose();
			daenter.Dispose();
			
			treeView1.EndUpdate();

			//*************************
			// KIDS TV
			//*************************
			TreeNode tvnodekids = treeView1.Nodes.Add("Kids TV");
			tvnodekids.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter dakids = new SqlDataAdapter("SELECT  NAME, STREAMFILE FROM TVS WHERE NETONLY = 'KIDS' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			dakids.Fill(ds);

			conn.Close();

			DataTable dtkids = new DataTable();
			dtkids = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drkids in dtkids.Rows){

				TreeNode kidsnode = tvnodekids.Nodes.Add(drkids["NAME"].ToString());
				kidsnode.Tag = drkids["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtkids.Dispose();
			ds.Dispose();
			dakids.Dispose();

			
			//*************************
			// MUSIC TV CHANNELS
			//*************************
			TreeNode tvnodemusic = treeView1.Nodes.Add("Music");
			tvnodemusic.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter damusic = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'MUSIC' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			damusic.Fill(ds);

			conn.Close();

			DataTable dtmusic = new DataTable();
			dtmusic = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drmusic in dtmusic.Rows){

				TreeNode musicnode = tvnodemusic.Nodes.Add(drmusic["NAME"].ToString());
				musicnode.Tag = drmusic["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtmusic.Dispose();
			ds.Dispose();
			damusic.Dispose();
			
			//*************************
			// DOCUMENTARIES TV
			//*************************
			TreeNode tvnodedoc = treeView1.Nodes.Add("Documentaries");
			tvnodedoc.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter dadoc = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'DOCUMENTARIES' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			dadoc.Fill(ds);

			conn.Close();

			DataTable dtdoc = new DataTable();
			dtdoc = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drdoc in dtdoc.Rows){

				TreeNode docnode = tvnodedoc.Nodes.Add(drdoc["NAME"].ToString());
				docnode.Tag = drdoc["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtdoc.Dispose();
			ds.Dispose();
			dadoc.Dispose();
			
			//*************************
			// EDUCATIONAL TV
			//*************************
			TreeNode tvnodedu = treeView1.Nodes.Add("Educational");
			tvnodedu.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter dadu = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'EDUCATIONAL' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			dadu.Fill(ds);

			conn.Close();

			DataTable dtdu = new DataTable();
			dtdu = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drdu in dtdu.Rows){

				TreeNode dunode = tvnodedu.Nodes.Add(drdu["NAME"].ToString());
				dunode.Tag = drdu["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtdu.Dispose();
			ds.Dispose();
			dadu.Dispose();
			
			//*************************
			// SHOPPING
			//*************************
			TreeNode tvnodeshop = treeView1.Nodes.Add("Shopping");
			tvnodeshop.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter dashop = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'EDUCATIONAL' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			dashop.Fill(ds);

			conn.Close();

			DataTable dtshop = new DataTable();
			dtshop = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drshop in dtshop.Rows){

				TreeNode shopnode = tvnodeshop.Nodes.Add(drshop["NAME"].ToString());
				shopnode.Tag = drshop["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtshop.Dispose();
			ds.Dispose();
			dashop.Dispose();
			
			//*************************
			// RELIGIOUS TV
			//*************************
			TreeNode tvnoderel = treeView1.Nodes.Add("Religious TV");
			tvnoderel.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter darel = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'RELIGIOUS' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			darel.Fill(ds);

			conn.Close();

			DataTable dtrel = new DataTable();
			dtrel = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drrel in dtrel.Rows){

				TreeNode relnode = tvnoderel.Nodes.Add(drrel["NAME"].ToString());
				relnode.Tag = drrel["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtrel.Dispose();
			ds.Dispose();
			darel.Dispose();
			
			//*************************
			// LIFESTYLE TV
			//*************************
			TreeNode tvnodeliv = treeView1.Nodes.Add("Lifestyle Channels");
			tvnodeliv.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter daliv = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'Lifestyle' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			daliv.Fill(ds);

			conn.Close();

			DataTable dtliv = new DataTable();
			dtliv = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow drliv in dtliv.Rows){

				TreeNode livnode = tvnodeliv.Nodes.Add(drliv["NAME"].ToString());
				livnode.Tag = drliv["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtliv.Dispose();
			ds.Dispose();
			daliv.Dispose();
			
			//*************************
			// OTHERS TV
			//*************************
			TreeNode tvnodeoth = treeView1.Nodes.Add("Others/Cams");
			// This is the last category block; the About root is added after it, so it sits at the
			// bottom of the tree.
			tvnodeoth.ImageIndex = 0;

			ds = new DataSet();
			SqlDataAdapter daoth = new SqlDataAdapter("SELECT NAME, STREAMFILE FROM TVS WHERE NETONLY = 'OTHERS' and status = 'on' and tvtype = 'Media Player' Order by Name", conn);
			daoth.Fill(ds);

			conn.Close();

			DataTable dtoth = new DataTable();
			dtoth = ds.Tables[0];
			
			treeView1.BeginUpdate();
			
			foreach (DataRow droth in dtoth.Rows){

				TreeNode othnode = tvnodeoth.Nodes.Add(droth["NAME"].ToString());
				othnode.Tag = droth["STREAMFILE"].ToString();
				
			}

			treeView1.EndUpdate();

			dtoth.Dispose();
			ds.Dispose();
			daoth.Dispose();
			
			//ABOUT SOLRIVAN
			TreeNode tvnodeabout = treeView1.Nodes.Add("About");
		}
		
		protected void treeView1_TreeNodeDataBound(object sender, TreeViewEventArgs e)
		{
			MessageBox.Show("Node: " + e.Node.Text + " : Value Path: " + e.Node.Tag);
		}
		
		private void treeView1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void treeView1_TreeNodeCheckChanged(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
		}
		

		private void treeView1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{

		}

		private void treeView1_AfterExpand(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			MessageBox.Show(e.Node.Text);
		}

		private void treeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{

		}

		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{	
			// Any exception in this handler, from a malformed Tag or from either control, is
			// discarded, so a failed selection shows no message.
			try
			{
				int swfposition = 0;
				int tagposition = 0;

				// TreeNode.ToString returns "TreeNode: " followed by the node text, so this
				// matches any node whose text is exactly About.
				if (treeView1.SelectedNode.ToString() == "TreeNode: About")
				{
					MessageBox.Show("Solrivan Version 1.0.2 - All rights reserved. Free updates and new channels available at http://www.tvplayer.example - contact @ admin@tvplayer.example");
				}

				else if( e.Node.Tag != null ) 
					{ 
					String streamfile = e.Node.Tag.ToString();
					
					// The .swf position matters only for the final branch. Text containing .swf
					// but no closing object or iframe tag matches neither branch, so the current
					// view stays as it is.
					swfposition = streamfile.IndexOf(".swf",0);
					
					tagposition = streamfile.IndexOf("<object", 0);
						
					// The closing iframe tag is searched only when no closing object tag is found.
					tagposition = streamfile.IndexOf("</object>",0);
					if (tagposition == -1) 
					{
						tagposition = streamfile.IndexOf("</iframe>", 0);
					}

					// A closing tag found after index 0 selects the browser. For example, "<iframe
					// ...></iframe>" gives a positive index, while a plain stream URL gives -1 and
					// falls to the player branch.
					if (tagposition > 0)
					{
						axWindowsMediaPlayer1.Hide();
						// close() stops the player and releases its media, so no stream keeps
						// playing behind the hidden control.
						axWindowsMediaPlayer1.close();
						// The player branch disposes the browser, so it is rebuilt with the
						// designer's geometry, the DocumentCompleted hookup and a new entry in
						// Controls before it is shown.
						if (webBrowser1.IsDisposed)
						{
							webBrowser1 = new WebBrowser();
							
							webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
							webBrowser1.Location = new System.Drawing.Point(182, 12);
							webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
							webBrowser1.Name = "webBrowser1";
							webBrowser1.ScrollBarsEnabled = false;
							webBrowser1.Size = new System.Drawing.Size(517, 366);
							webBrowser1.TabIndex = 8;
							webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
							
							this.Controls.Add(webBrowser1);

						}
						webBrowser1.Show();
						// Stops script error dialogs from the embedded markup interrupting the
						// user.
						webBrowser1.ScriptErrorsSuppressed = true;
						
						// Loading the blank page gives the browser a document to clear. Document
						// can still be null right after Navigate, hence the check. Assigning
						// DocumentText then loads the Tag's markup as the page.
						webBrowser1.Navigate("about:blank");

						HtmlDocument doc = webBrowser1.Document;
						if (doc != null)
						{
							doc.Write(String.Empty);
						}
						webBrowser1.AllowNavigation = true;
						webBrowser1.DocumentText = streamfile;
						
					}
					else if (swfposition == -1)
					{
						
						// The browser is torn down only when it exists and has a document;
						// disposing it ends the embedded page, and the embed branch recreates it
						// on demand.
						if (!(webBrowser1.IsDisposed)&&!(webBrowser1.Document==null))
						{
							webBrowser1.Hide();
							HtmlDocument doc = webBrowser1.Document;
							doc.Write(String.Empty);
							webBrowser1.Stop();
							webBrowser1.Dispose();
							
						}
						axWindowsMediaPlayer1.Show();
						// The Tag text goes to the player unchanged as its URL.
						axWindowsMediaPlayer1.URL = e.Node.Tag.ToString();
					}
				}
			}
			catch (Exception)
			{
			}
		}
		
		private void webBrowser1_NewWindow(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
		}
		

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Category, country and About nodes have no Tag, so only channel leaves can be
			// reported.
			if (treeView1.SelectedNode == null || treeView1.SelectedNode.Tag == null)
			{
				return;
			}
		
			DateTime datetimenow = DateTime.Now;
			
			// Day and month have no leading zeros, the year has four digits and the time is
			// 24-hour. The / takes the current culture's date separator, and the value is sent as
			// text, not as a date.
			String datetimeresult = String.Format("{0:d/M/yyyy HH:mm:ss}", datetimenow);
						
			String stationname = treeView1.SelectedNode.ToString();
			// Removes the prefix added by TreeNode.ToString, leaving the text shown in the tree.
			stationname = stationname.Replace("TreeNode: ","");
			String stationfile = treeView1.SelectedNode.Tag.ToString();
			String connection = System.Configuration.ConfigurationManager.ConnectionStrings["channeldb"].ConnectionString;
			SqlConnection conn = new SqlConnection(connection);
			conn.Open();

			SqlCommand cmd = conn.CreateCommand();

			// The INSERT names no columns, so the three values must match REPORTSTATION's column
			// count and order.
			cmd.CommandText = "INSERT INTO REPORTSTATION VALUES( @NAME, @STATIONID, @DATETIME )";

			cmd.Parameters.AddWithValue("@NAME", stationname);
			cmd.Parameters.AddWithValue("@STATIONID", stationfile);
			cmd.Parameters.AddWithValue("@DATETIME", datetimeresult);
			         

			// The finally closes the connection even if the insert throws. The exception still
			// leaves the handler, so the thank-you message appears only after a successful insert.
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
				conn.Close();
			}
			
			MessageBox.Show("Station "+stationname+" has beed reported. Thank you.");
			
		}
		
		private void axShockwaveFlash1_Enter(object sender, System.EventArgs e)
		{
		
		}
		
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				return;
			}

			// Passes the full TreeNode.ToString text, still carrying its "TreeNode: " prefix, plus
			// a fixed tag string. The new form opens modeless, and this form keeps no reference to
			// it.
			Form2 frm2 = new Form2(treeView1.SelectedNode.ToString(),"TWITTER");
			frm2.Show();
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				return;
			}

			// Same as button2_Click except for the fixed tag string.
			Form2 frm2 = new Form2(treeView1.SelectedNode.ToString(),"FACEBOOK");
		
			frm2.Show();
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
