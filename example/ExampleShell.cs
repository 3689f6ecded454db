using System;
using System.Drawing;
using System.Windows.Forms;

using Sage.Messaging;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell.Example
{
	/// <summary>
	/// Plays the shell that hands itself to its toolbars as their host: a form with a bar
	/// manager, a small image list, and a local message board that lists each message it gets.
	/// </summary>
	public class ExampleShell : Form, IShellHost, IAppShell, ILocalMessageBoard
	{
		readonly BarManager		_barManager;
		readonly ImageList		_smallAppImages	= new ImageList();
		readonly ListBox		_messages		= new ListBox();

		public ExampleShell()
		{
			Text = "Shell toolbar example";
			Size = new Size(480, 300);
			_barManager = new BarManager(this);

			// Blank placeholder images, one colour each.
			Color[] colors = new Color[] { Color.SteelBlue, Color.SeaGreen, Color.IndianRed };
			foreach(Color color in colors)
			{
				Bitmap image = new Bitmap(16, 16);
				using(Graphics graphics = Graphics.FromImage(image))
				{
					graphics.Clear(color);
				}
				_smallAppImages.Images.Add(image);
			}

			_messages.Dock = DockStyle.Fill;
			Controls.Add(_messages);
		}

		public ImageList SmallAppImages
		{
			get { return _smallAppImages; }
		}

		public BarManager BarManager
		{
			get { return _barManager; }
		}

		public ILocalMessageBoard LocalMessageBoard
		{
			get { return this; }
		}

		/// <summary>
		/// The messages the board has got, as the form lists them.
		/// </summary>
		public ListBox.ObjectCollection Messages
		{
			get { return _messages.Items; }
		}

		public void SendMessage(string messageTypeXml, object data)
		{
			string line = string.Format("{0} data: {1}", messageTypeXml, data);
			_messages.Items.Add(line);
			Console.WriteLine(line);
		}

		[STAThread]
		static void Main()
		{
			ExampleShell shell = new ExampleShell();
			ShellToolBar toolBar = new ShellToolBar("Standard", "standard", "example", shell.BarManager, shell);

			toolBar.Append(toolBar.CreateButton(0, "New", "example.new", "example", "new"));
			toolBar.Append(toolBar.CreateButton(1, "Open", "example.open", "example", "open"));
			toolBar.Append(toolBar.CreateButton(2, "Save", "example.save", "example", "save"));
			toolBar.Append(toolBar.CreateSeparator("example"));

			IToolBarCombo zoom = toolBar.CreateCombo(0, "Zoom", "example.zoom", "example", "zoom");
			zoom.Add("50%");
			zoom.Add("100%");
			zoom.Add("200%");
			zoom.SelectItem(1);
			toolBar.Append(zoom);

			toolBar.Activate();
			Application.Run(shell);
		}
	}
}
