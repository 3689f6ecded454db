/*
 * Drives a ShellToolBar on an ExampleShell form and checks the result in the CommandBar that the
 * shell's BarManager docks on the form, not only in the toolbar's own answers. xUnit makes a new
 * instance of the class for each test, so every test gets its own shown shell and bar manager, and
 * Dispose closes them after. Build, Strip and Drawn turn a word layout into items and read the
 * docked strip back as text, so an expectation reads like "A | B". Bar.Redraw disposes and
 * rebuilds every drawn item on each change, so tests fetch Strip().Items again after each change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sage.UI.AppShell.Example;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace Sage.UI.AppShell.Tests
{
	/// <summary>
	/// The jobs of shared/JOBS.md, each through a ShellToolBar on the example's shell, shown.
	/// </summary>
	public class ShellToolBarTests : IDisposable
	{
		readonly ExampleShell	_shell		= new ExampleShell();
		readonly ShellToolBar	_toolBar;

		public ShellToolBarTests()
		{
			_shell.Show();
			_toolBar = new ShellToolBar("Standard", "standard", "main", _shell.BarManager, _shell);
		}

		public void Dispose()
		{
			// Disposing the form also disposes its child controls, the docked strip among them.
			_shell.Dispose();
		}

		IToolBarButton Button(string text)
		{
			// The item ID is the word itself, so IndexOf and Remove can find a button by the word
			// it was built from.
			return _toolBar.CreateButton(0, text, "msg." + text, "main", text);
		}

		/// <summary>
		/// Appends a button for each word, a separator for "|", and activates the toolbar.
		/// </summary>
		void Build(string layout)
		{
			// "A | B C |" splits into five words, so a trailing "|" still adds a separator to the
			// list even though nothing is drawn after it.
			foreach(string word in layout.Split(' '))
			{
				_toolBar.Append(word == "|" ? _toolBar.CreateSeparator("main") : Button(word));
			}
			_toolBar.Activate();
		}

		CommandBar Strip()
		{
			// Each test has one toolbar, so the first CommandBar found is its strip; null comes
			// back once DeActivate has undocked it.
			foreach(Control control in _shell.Controls)
			{
				if(control is CommandBar)
				{
					return (CommandBar)control;
				}
			}
			return null;
		}

		/// <summary>
		/// The bar as drawn: each item's text, "|" for a separator.
		/// </summary>
		string Drawn()
		{
			string drawn = "";
			foreach(ToolStripItem item in Strip().Items)
			{
				// A button, a separator and a button render as "A | B".
				drawn += (drawn.Length > 0 ? " " : "") + (item is ToolStripSeparator ? "|" : item.Text);
			}
			return drawn;
		}

		[Fact]
		public void MakeToolBarReadsBackAndRefusesMissingArguments()
		{
			Assert.Equal("Standard", _toolBar.Name);
			Assert.Equal("standard", _toolBar.ID);
			Assert.Equal("main", _toolBar.OwnerID);

			Assert.Throws<ArgumentNullException>(() => new ShellToolBar("", "id", "owner", _shell.BarManager, _shell));
			Assert.Throws<ArgumentNullException>(() => new ShellToolBar("name", null, "owner", _shell.BarManager, _shell));
			Assert.Throws<ArgumentNullException>(() => new ShellToolBar("name", "id", "owner", null, _shell));
			Assert.Throws<ArgumentNullException>(() => new ShellToolBar("name", "id", "owner", _shell.BarManager, null));
		}

		[Fact]
		public void ActivateShowsAndDeActivateTakesOffAndResetsVisible()
		{
			_toolBar.Append(Button("A"));
			Assert.False(_toolBar.Visible);

			_toolBar.Activate();
			// The second Activate must leave the state unchanged; BarCollection.Add ignores a bar
			// it already holds, so no second strip is docked.
			_toolBar.Activate();
			Assert.True(_toolBar.Visible);
			Assert.True(Strip().Visible);
			Assert.Equal("A", Drawn());

			_toolBar.Visible = false;
			Assert.False(Strip().Visible);
			_toolBar.Visible = true;
			Assert.True(_toolBar.Visible);

			_toolBar.Visible = false;
			_toolBar.DeActivate();
			_toolBar.DeActivate();
			Assert.Null(Strip());
			Assert.False(_toolBar.Visible);

			_toolBar.Activate();
			Assert.True(_toolBar.Visible);
		}

		[Fact]
		public void FactoryItemsRegisterDrawAndRefuseBadStrings()
		{
			int registered = _shell.BarManager.Items.Count;
			IToolBarButton button = _toolBar.CreateButton(2, "Open", "msg.open", "main", "open");
			IToolBarItem separator = _toolBar.CreateSeparator("main");
			IToolBarCombo combo = _toolBar.CreateCombo(0, "Zoom", "msg.zoom", "main", "zoom");
			// Only the button and the combo add to the manager's Items; the separator adds
			// nothing.
			Assert.Equal(registered + 2, _shell.BarManager.Items.Count);
			Assert.Equal("msg.open", button.MessageID);
			Assert.Equal("main", separator.OwnerID);
			_toolBar.Append(button);
			_toolBar.Activate();

			ToolStripItem drawn = Strip().Items[0];
			Assert.Equal("Open", drawn.Text);
			// Each placeholder image is one solid colour, so the centre pixel is enough to tell
			// which image was drawn.
			Assert.Equal(Pixel(_shell.SmallAppImages.Images[2]), Pixel(drawn.Image));

			button.Text = "Open file";
			button.ToolTip = "Opens a file";
			button.ImageIndex = 1;
			button.Enabled = false;
			// The old drawn item was disposed by the redraw, so the new one is read.
			drawn = Strip().Items[0];
			Assert.Equal("Open file", drawn.Text);
			Assert.Equal("Opens a file", drawn.ToolTipText);
			Assert.Equal(Pixel(_shell.SmallAppImages.Images[1]), Pixel(drawn.Image));
			Assert.False(drawn.Enabled);
			Assert.Equal("Opens a file", button.ToolTip);
			Assert.Equal(1, button.ImageIndex);

			button.Visible = false;
			// Bar.Redraw skips invisible items, so hiding the only button leaves the strip empty.
			Assert.Empty(Strip().Items);
			Assert.False(button.Visible);

			Assert.Throws<ArgumentNullException>(() => _toolBar.CreateButton(0, "Open", "", "main", "open"));
			Assert.Throws<ArgumentNullException>(() => _toolBar.CreateCombo(0, "Zoom", "msg.zoom", "main", ""));
			Assert.Throws<ArgumentNullException>(() => _toolBar.CreateSeparator(null));
		}

		static Color Pixel(Image image)
		{
			return ((Bitmap)image).GetPixel(8, 8);
		}

		[Fact]
		public void AppendDrawsGroupBreaksAndIndexesAreChecked()
		{
			// On an empty bar even index 0 is refused, and index 3 is refused on a three-item bar,
			// so insertAt takes only an existing position and never appends.
			Assert.Throws<ArgumentOutOfRangeException>(() => _toolBar.insertAt(Button("C"), 0));
			Assert.Equal(0, _toolBar.Append(Button("A")));
			Assert.Equal(1, _toolBar.Append(_toolBar.CreateSeparator("main")));
			Assert.Equal(2, _toolBar.Append(Button("B")));
			_toolBar.Activate();

			Assert.Equal("A | B", Drawn());
			Assert.Equal(3, _toolBar.Count);
			Assert.Equal("B", _toolBar.Item(2).ID);
			Assert.Throws<ArgumentOutOfRangeException>(() => _toolBar.Item(3));
			Assert.Throws<ArgumentOutOfRangeException>(() => _toolBar.insertAt(Button("C"), 3));
			Assert.Throws<ArgumentOutOfRangeException>(() => _toolBar.RemoveAt(-1));
			Assert.Throws<ArgumentNullException>(() => _toolBar.Append(null));
		}

		/// <summary>
		/// In "| A", C inserted at 1 lands after the separator, yet no break is drawn, because
		/// Bar.Redraw adds one only when the strip already holds an item.
		/// </summary>
		[Theory]
		[InlineData("A | B", "C", 2, "A | C B")]
		[InlineData("A | B D", "C", 3, "A | B C D")]
		[InlineData("| A", "C", 1, "C A")]
		[InlineData("A B", "C", 0, "C A B")]
		[InlineData("A B", "|", 1, "A | B")]
		public void InsertAtDrawsTheItemWhereTheListPutsIt(string layout, string inserted, int index, string expected)
		{
			Build(layout);
			_toolBar.insertAt(inserted == "|" ? _toolBar.CreateSeparator("main") : Button(inserted), index);

			Assert.Equal(expected, Drawn());
		}

		[Fact]
		public void FindAndRemoveItemsAndSeparators()
		{
			Build("A | B C |");
			Assert.Equal(3, _toolBar.IndexOf("C"));
			// An unknown ID throws and leaves all five items in place.
			Assert.Throws<ArgumentException>(() => _toolBar.Remove("D"));
			Assert.Equal(5, _toolBar.Count);

			// The later index goes first so that index 1 still points to the first separator: 0 A,
			// 1 |, 2 B, 3 C, 4 |.
			_toolBar.RemoveAt(4);
			_toolBar.RemoveAt(1);
			Assert.Equal("A B C", Drawn());

			_toolBar.Remove("A");
			Assert.Equal("B C", Drawn());
			Assert.Equal(2, _toolBar.Count);
		}

		[Fact]
		public void SetVisibleByOwnerHidesAndShowsOneModulesItems()
		{
			_toolBar.Append(Button("A"));
			_toolBar.Append(_toolBar.CreateButton(0, "B", "msg.B", "other", "B"));
			_toolBar.Append(_toolBar.CreateCombo(0, "C", "msg.C", "main", "C"));
			_toolBar.Activate();
			Assert.Equal(3, Strip().Items.Count);

			// Button A and combo C belong to "main" and are hidden; B, owned by "other", stays
			// drawn.
			_toolBar.SetVisibleByOwner("main", false);
			Assert.Equal("B", Drawn());

			_toolBar.SetVisibleByOwner("main", true);
			Assert.Equal(3, Strip().Items.Count);
		}

		[Fact]
		public void ClickOnAButtonOrComboPostsItsMessage()
		{
			_toolBar.Append(_toolBar.CreateButton(0, "Open", "file&open", "main", "open"));
			_toolBar.Append(_toolBar.CreateCombo(0, "Zoom", "view.zoom", "main", "zoom"));
			_toolBar.Activate();

			Strip().Items[0].PerformClick();
			Strip().Items[1].PerformClick();

			Assert.Equal(2, _shell.Messages.Count);
			// XmlElement.OuterXml escapes "&" as "&amp;", and the data is null, so nothing follows
			// "data: ".
			Assert.Equal("<MessageTypeDescriptor MessageId=\"file&amp;open\" /> data: ", _shell.Messages[0]);
			Assert.Equal("<MessageTypeDescriptor MessageId=\"view.zoom\" /> data: ", _shell.Messages[1]);
		}

		[Fact]
		public void ComboChoicesTextAndWidthAreDrawn()
		{
			IToolBarCombo combo = _toolBar.CreateCombo(0, "Zoom", "msg.zoom", "main", "zoom");
			// The combo is made first but appended after "A |", so it is drawn at strip index 2.
			Build("A |");
			_toolBar.Append(combo);
			combo.Add("50%");
			combo.Add("100%");
			combo.Width = 150;

			// Selecting choice 1 sets the text box value to "100%"; with two choices, index 2 is
			// out of range.
			combo.SelectItem(1);
			ToolStripComboBox drawn = (ToolStripComboBox)Strip().Items[2];
			Assert.Equal("100%", combo.TextBoxValue);
			Assert.Equal("100%", drawn.Text);
			Assert.Equal(2, drawn.Items.Count);
			Assert.Equal(150, drawn.Width);
			Assert.Equal(150, combo.Width);
			Assert.Throws<ArgumentOutOfRangeException>(() => combo.SelectItem(2));

			combo.Editable = false;
			drawn = (ToolStripComboBox)Strip().Items[2];
			Assert.Equal(ComboBoxStyle.DropDownList, drawn.DropDownStyle);
			Assert.False(combo.Editable);

			combo.Editable = true;
			combo.TextBoxValue = "75%";
			Assert.Equal("75%", ((ToolStripComboBox)Strip().Items[2]).Text);

			combo.Clear();
			Assert.Empty(((ToolStripComboBox)Strip().Items[2]).Items);
			// After Clear there are no choices, so even index 0 is refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => combo.SelectItem(0));
		}
	}
}
