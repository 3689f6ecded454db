using System;
using System.Windows.Forms;

using Sage.Messaging;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A toolbar of a shell module: its items, where they stand, and whether it is shown.
	/// </summary>
	public interface IToolBar
	{
		string ID { get; }
		string OwnerID { get; }
		string Name { get; }
		int Count { get; }
		bool Visible { get; set; }
		void Activate();
		void DeActivate();
		IToolBarItem Item(int index);
		int Append(IToolBarItem item);
		void insertAt(IToolBarItem item, int index);
		void Remove(string ID);
		void RemoveAt(int index);
		int IndexOf(string ID);
		void SetVisibleByOwner(string ownerId, bool visible);
	}

	/// <summary>
	/// Makes the items that a toolbar holds.
	/// </summary>
	public interface IToolBarItemFactory
	{
		IToolBarButton CreateButton(int imageIndex, string text, string messageID, string ownerID, string ID);
		IToolBarItem CreateSeparator(string ownerID);
		IToolBarCombo CreateCombo(int imageIndex, string text, string messageID, string ownerID, string ID);
	}

	public interface IToolBarItem
	{
		string ID { get; }
		string OwnerID { get; }
	}

	public interface IToolBarButton : IToolBarItem
	{
		string MessageID { get; }
		string Text { get; set; }
		string ToolTip { get; set; }
		int ImageIndex { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
	}

	public interface IToolBarCombo : IToolBarItem
	{
		string MessageID { get; }
		string Text { get; set; }
		string ToolTip { get; set; }
		int ImageIndex { get; set; }
		bool Enabled { get; set; }
		bool Visible { get; set; }
		bool Editable { get; set; }
		void Clear();
		void Add(string text);
		string TextBoxValue { get; set; }
		void SelectItem(int listIndex);
		int Width { get; set; }
	}

	/// <summary>
	/// What the shell hands to its toolbars: the images the items draw from and the bar manager
	/// they register with.
	/// </summary>
	public interface IShellHost
	{
		ImageList SmallAppImages { get; }
		Syncfusion.Windows.Forms.Tools.XPMenus.BarManager BarManager { get; }
	}

	public interface IAppShell
	{
		ILocalMessageBoard LocalMessageBoard { get; }
	}
}
