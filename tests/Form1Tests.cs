/*
 * Drives a shown Form1 as a user would, then checks what it displays and stores. Fixture setup
 * seeds the message and channel tables once. Each test opens a new Form1, reaches its controls by
 * designer name, selects tree nodes or clicks buttons, and reads back controls, message boxes or
 * the REPORTSTATION table. Teardown closes every open form between tests.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Solrivan.Tests
{
	/// <summary>
	/// Each feature of Form1, run as Program runs it, on the SQL Server stand-in that App.config names.
	/// </summary>
	[TestFixture, RequiresSTA]
	public class Form1Tests
	{
		/// <summary>
		/// An HTML snippet sits where other rows keep a stream address, so choosing this channel
		/// should show the web browser rather than the player.
		/// </summary>
		private const String Iframe = "<iframe src=\"http://example.test/live\"></iframe>";
		private Form1 form;
		private TreeView tree;

		/// <summary>
		/// Values fill each table's columns by position. Gone TV and Old News are off, Flash Sports
		/// has a .swf address, and Zeta TV is inserted before Alpha TV. Together these rows let the
		/// tests check filtering and name order.
		/// </summary>
		[TestFixtureSetUp]
		public void FillDatabase()
		{
			Query("INSERT INTO ScreenMessage VALUES (@p0)", "Message from the channel server");
			Query("INSERT INTO tvcountries VALUES (@p0, @p1, @p2, @p3, @p4), (@p5, @p6, @p7, @p8, @p9), (@p10, @p11, @p12, @p13, @p14), (@p15, @p16, @p17, @p18, @p19)",
				"Spain", "Zeta TV", "http://example.test/zeta.asx", "on", "Media Player",
				"Spain", "Alpha TV", "http://example.test/alpha.asx", "on", "Media Player",
				"Spain", "Gone TV", "http://example.test/gone.asx", "off", "Media Player",
				"Italy", "Rai", "mms://example.test/rai", "on", "Media Player");
			Query("INSERT INTO TVS VALUES (@p0, @p1, @p2, @p3, @p4), (@p5, @p6, @p7, @p8, @p9), (@p10, @p11, @p12, @p13, @p14), (@p15, @p16, @p17, @p18, @p19)",
				"Euronews", "http://example.test/euronews.asx", "NEWSCHANNEL", "on", "Media Player",
				"Web News", Iframe, "NEWSCHANNEL", "on", "Media Player",
				"Old News", "http://example.test/old.asx", "NEWSCHANNEL", "off", "Media Player",
				"Flash Sports", "http://example.test/player.swf", "SPORTS", "on", "Media Player");
		}

		[SetUp]
		public void StartForm1()
		{
			this.form = new Form1();
			// Showing the form raises its Load event before the tree is looked up.
			this.form.Show();
			this.tree = (TreeView)this.form.Controls["treeView1"];
		}

		[TearDown]
		public void CloseForms()
		{
			// The forms are copied to a list first because closing one removes it from
			// Application.OpenForms during enumeration. This also closes Form2 windows left by the
			// share test.
			foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
			{
				open.Close();
			}
		}

		private static DataTable Query(String sql, params String[] values)
		{
			SqlDataAdapter adapter = new SqlDataAdapter(sql, ConfigurationManager.ConnectionStrings["channeldb"].ConnectionString);
			for (int i = 0; i < values.Length; i++)
			{
				adapter.SelectCommand.Parameters.AddWithValue("@p" + i, values[i]);
			}
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table;
		}

		/// <summary>
		/// Walks down one level per text, as in World Channels, Spain, Alpha TV. Single throws if a
		/// level has no node or several nodes with that text. An empty path gives null.
		/// </summary>
		private TreeNode Node(params String[] path)
		{
			TreeNodeCollection nodes = this.tree.Nodes;
			TreeNode node = null;
			foreach (String text in path)
			{
				node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
				nodes = node.Nodes;
			}
			return node;
		}

		private String[] Children(params String[] path)
		{
			// Text and tag are joined by a space, so an untagged country node reads "Italy " with
			// a trailing space.
			return this.Node(path).Nodes.Cast<TreeNode>().Select(n => n.Text + " " + n.Tag).ToArray();
		}

		private Control Find(String name)
		{
			return this.form.Controls[name];
		}

		/// <summary>
		/// Runs the action and gives the text of the message box it shows, closed from a timer, or null.
		/// </summary>
		private static String MessageShownBy(Action action)
		{
			String text = null;
			// A Windows Forms timer ticks on the UI thread. It still fires while the modal box
			// runs its own loop and action is blocked inside it.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// The box is found by its internal type name and its text is read from a private
				// field. This depends on the Windows Forms implementation in use.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box != null)
				{
					text = (String)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
					box.Close();
				}
			};
			timer.Start();
			action();
			timer.Dispose();
			return text;
		}

		[Test]
		public void StartShowsTheScreenMessage()
		{
			Assert.AreEqual("Message from the channel server", this.Find("label1").Text);
		}

		[Test]
		public void TreeListsCountriesAndCategoriesOfChannelsThatAreOn()
		{
			Assert.AreEqual(new[] { "Italy ", "Spain " }, this.Children("World Channels"));
			Assert.AreEqual(new[] { "Alpha TV http://example.test/alpha.asx", "Zeta TV http://example.test/zeta.asx" }, this.Children("World Channels", "Spain"));
			Assert.AreEqual(new[] { "Euronews http://example.test/euronews.asx", "Web News " + Iframe }, this.Children("News"));
			Assert.AreEqual("About", this.tree.Nodes[this.tree.Nodes.Count - 1].Text);
		}

		[Test]
		public void SelectingAChannelPlaysItsStream()
		{
			AxWMPLib.AxWindowsMediaPlayer player = (AxWMPLib.AxWindowsMediaPlayer)this.Find("axWindowsMediaPlayer1");
			this.tree.SelectedNode = this.Node("World Channels", "Spain", "Alpha TV");
			Assert.AreEqual("http://example.test/alpha.asx", player.URL);
			Assert.IsTrue(player.Visible);

			this.tree.SelectedNode = this.Node("Sports", "Flash Sports");
			Assert.AreEqual("http://example.test/alpha.asx", player.URL, "a .swf stream is not for the player");
		}

		[Test]
		public void SelectingAnEmbeddedStreamShowsTheWebBrowser()
		{
			this.tree.SelectedNode = this.Node("News", "Web News");
			Assert.IsFalse(this.Find("axWindowsMediaPlayer1").Visible);
			Assert.IsTrue(this.Find("webBrowser1").Visible);
			Assert.IsTrue(((WebBrowser)this.Find("webBrowser1")).AllowNavigation, "the snippet is handed on though the browser has no document yet");

			this.tree.SelectedNode = this.Node("News", "Euronews");
			Assert.IsTrue(this.Find("axWindowsMediaPlayer1").Visible);
		}

		[Test]
		public void SelectingAboutShowsTheAboutMessage()
		{
			String text = MessageShownBy(delegate { this.tree.SelectedNode = this.Node("About"); });
			StringAssert.StartsWith("Solrivan Version 1.0.2", text);
		}

		[Test]
		public void ReportRecordsTheSelectedStation()
		{
			// With nothing selected, the report button must show no box and write no row.
			this.tree.SelectedNode = null;
			Assert.IsNull(MessageShownBy(((Button)this.Find("button1")).PerformClick));
			Assert.AreEqual(0, Query("SELECT * FROM REPORTSTATION").Rows.Count);

			this.tree.SelectedNode = this.Node("News", "Euronews");
			String text = MessageShownBy(((Button)this.Find("button1")).PerformClick);
			Assert.AreEqual("Station Euronews has beed reported. Thank you.", text);
			DataRow report = Query("SELECT * FROM REPORTSTATION").Rows.Cast<DataRow>().Single();
			Assert.AreEqual("Euronews", report["NAME"]);
			Assert.AreEqual("http://example.test/euronews.asx", report["STATIONID"]);
			// DATETIME is stored as text: two one- or two-digit date parts, a four-digit year,
			// then two-digit hours, minutes and seconds.
			StringAssert.IsMatch(@"^\d{1,2}/\d{1,2}/\d{4} \d{2}:\d{2}:\d{2}$", (String)report["DATETIME"]);
		}

		[Test]
		public void ShareButtonsOpenForm2ForTheirNetwork()
		{
			this.tree.SelectedNode = this.Node("World Channels", "Italy", "Rai");
			((Button)this.Find("button2")).PerformClick();
			((Button)this.Find("button3")).PerformClick();
			// The expected order assumes OpenForms keeps opening order, with button2 opening
			// Twitter and button3 Facebook. Form2 builds each title from the network, a dash and
			// the station name.
			String[] titles = Application.OpenForms.OfType<Form2>().Select(f => f.Text).ToArray();
			Assert.AreEqual(new[] { "TWITTER - Rai", "FACEBOOK - Rai" }, titles);
		}
	}
}
