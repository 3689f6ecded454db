// Stand-in written for this project, not Syncfusion's code: a small working replacement for the
// few XPMenus members that ShellToolBar calls. Each bar is drawn with WinForms' own ToolStrip.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>
	/// The control that draws one bar, docked at the top of the bar manager's form.
	/// </summary>
	public class CommandBar : ToolStrip
	{
	}
}

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	[Flags]
	public enum BarStyle
	{
		RotateWhenVertical	= 1,
		UseWholeRow			= 2,
		Visible				= 4
	}

	public enum PaintStyle
	{
		Default,
		TextOnly
	}

	/// <summary>
	/// Keeps the registered items and docks a CommandBar on its form for each bar in Bars.
	/// </summary>
	public class BarManager
	{
		readonly BarCollection	_bars;
		readonly ArrayList		_items	= new ArrayList();

		public BarManager(Form form)
		{
			_bars = new BarCollection(form);
		}

		public BarCollection Bars
		{
			get { return _bars; }
		}

		public ArrayList Items
		{
			get { return _items; }
		}

		/// <summary>
		/// The bar's control while the bar is in Bars, null otherwise.
		/// </summary>
		public CommandBar GetBarControl(Bar bar)
		{
			return bar.CommandBar;
		}
	}

	public class BarCollection
	{
		readonly Form		_form;
		readonly ArrayList	_bars	= new ArrayList();

		internal BarCollection(Form form)
		{
			_form = form;
		}

		public void Add(Bar bar)
		{
			if(!_bars.Contains(bar))
			{
				_bars.Add(bar);
				bar.Dock(_form);
			}
		}

		public void Remove(Bar bar)
		{
			if(_bars.Contains(bar))
			{
				_bars.Remove(bar);
				bar.Undock(_form);
			}
		}
	}

	public class Bar
	{
		readonly string				_name;
		readonly ArrayList			_itemList		= new ArrayList();
		readonly BarItemCollection	_items;
		readonly ArrayList			_groupStarts	= new ArrayList();
		BarStyle					_barStyle		= BarStyle.Visible;
		CommandBar					_commandBar		= null;

		public Bar(BarManager manager, string name)
		{
			_name = name;
			_items = new BarItemCollection(this, _itemList);
		}

		public BarStyle BarStyle
		{
			get { return _barStyle; }
			set
			{
				_barStyle = value;
				Redraw();
			}
		}

		public BarItemCollection Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Marks the item as the start of a group: a separator is drawn before it.
		/// </summary>
		public void BeginGroupAt(BarItem item)
		{
			if(!_groupStarts.Contains(item))
			{
				_groupStarts.Add(item);
			}
			Redraw();
		}

		public void RemoveGroupAt(BarItem item)
		{
			_groupStarts.Remove(item);
			Redraw();
		}

		internal CommandBar CommandBar
		{
			get { return _commandBar; }
		}

		internal void Dock(Form form)
		{
			_commandBar = new CommandBar();
			_commandBar.Text = _name;
			form.Controls.Add(_commandBar);
			Redraw();
		}

		internal void Undock(Form form)
		{
			form.Controls.Remove(_commandBar);
			_commandBar.Dispose();
			_commandBar = null;
		}

		internal void OnItemChanged(object sender, EventArgs arguments)
		{
			Redraw();
		}

		void Redraw()
		{
			if(_commandBar == null)
			{
				return;
			}
			_commandBar.Visible = (_barStyle & BarStyle.Visible) != 0;

			ToolStripItem[] drawn = new ToolStripItem[_commandBar.Items.Count];
			_commandBar.Items.CopyTo(drawn, 0);
			_commandBar.Items.Clear();
			foreach(ToolStripItem old in drawn)
			{
				old.Dispose();
			}

			foreach(BarItem item in _itemList)
			{
				if(item.Visible)
				{
					if(_groupStarts.Contains(item) && _commandBar.Items.Count > 0)
					{
						_commandBar.Items.Add(new ToolStripSeparator());
					}
					_commandBar.Items.Add(item.Draw());
				}
			}
		}
	}

	public class BarItemCollection
	{
		readonly Bar		_bar;
		readonly ArrayList	_items;

		internal BarItemCollection(Bar bar, ArrayList items)
		{
			_bar = bar;
			_items = items;
		}

		public void Add(BarItem item)
		{
			Insert(_items.Count, item);
		}

		public void Insert(int index, BarItem item)
		{
			_items.Insert(index, item);
			item.Changed += new EventHandler(_bar.OnItemChanged);
			_bar.OnItemChanged(this, EventArgs.Empty);
		}

		public void Remove(BarItem item)
		{
			if(_items.Contains(item))
			{
				_items.Remove(item);
				item.Changed -= new EventHandler(_bar.OnItemChanged);
				_bar.OnItemChanged(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// A button on a bar. Every change is drawn at once on the bars that hold the item.
	/// </summary>
	public class BarItem
	{
		string		_text			= null;
		string		_tooltip		= null;
		ImageList	_imageList		= null;
		int			_imageIndex		= -1;
		bool		_enabled		= true;
		bool		_visible		= true;
		object		_tag			= null;

		public event EventHandler Click;
		internal event EventHandler Changed;

		public BarItem()
		{
		}

		public BarItem(string text, EventHandler click)
		{
			_text = text;
			Click += click;
		}

		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				OnChanged();
			}
		}

		public string Tooltip
		{
			get { return _tooltip; }
			set
			{
				_tooltip = value;
				OnChanged();
			}
		}

		public ImageList ImageList
		{
			get { return _imageList; }
			set
			{
				_imageList = value;
				OnChanged();
			}
		}

		public int ImageIndex
		{
			get { return _imageIndex; }
			set
			{
				_imageIndex = value;
				OnChanged();
			}
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				OnChanged();
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				OnChanged();
			}
		}

		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		protected internal void OnChanged()
		{
			if(Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		internal ToolStripItem Draw()
		{
			ToolStripItem drawn = CreateStripItem();
			drawn.ToolTipText = _tooltip;
			drawn.Enabled = _enabled;
			drawn.Click += new EventHandler(OnDrawnClick);
			return drawn;
		}

		internal virtual ToolStripItem CreateStripItem()
		{
			Image image = null;
			if(_imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count)
			{
				image = _imageList.Images[_imageIndex];
			}
			ToolStripButton button = new ToolStripButton(_text, image);
			// Mono measures a scaled image too narrow and clips the text; the images are small.
			button.ImageScaling = ToolStripItemImageScaling.None;
			return button;
		}

		protected void OnDrawnClick(object sender, EventArgs arguments)
		{
			if(Click != null)
			{
				Click(this, arguments);
			}
		}
	}

	/// <summary>
	/// A combo box on a bar: a text box with a list of choices.
	/// </summary>
	public class ComboBoxBarItem : BarItem
	{
		readonly ChoiceCollection	_choiceList;
		int							_minWidth		= 100;
		PaintStyle					_paintStyle		= PaintStyle.Default;
		bool						_editable		= true;
		string						_textBoxValue	= null;

		public ComboBoxBarItem()
		{
			_choiceList = new ChoiceCollection(this);
		}

		public int MinWidth
		{
			get { return _minWidth; }
			set
			{
				_minWidth = value;
				OnChanged();
			}
		}

		public PaintStyle PaintStyle
		{
			get { return _paintStyle; }
			set { _paintStyle = value; }
		}

		public bool Editable
		{
			get { return _editable; }
			set
			{
				_editable = value;
				OnChanged();
			}
		}

		public ChoiceCollection ChoiceList
		{
			get { return _choiceList; }
		}

		public string TextBoxValue
		{
			get { return _textBoxValue; }
			set
			{
				_textBoxValue = value;
				OnChanged();
			}
		}

		internal override ToolStripItem CreateStripItem()
		{
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.DropDownStyle = _editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			foreach(string choice in _choiceList)
			{
				combo.Items.Add(choice);
			}
			combo.Width = _minWidth;
			combo.Text = _textBoxValue;
			combo.TextChanged += new EventHandler(OnDrawnTextChanged);
			// Mono's ToolStripComboBox does not pass on a click in its combo box, as WinForms on
			// Windows does, so under Mono the click is taken from the combo box itself.
			if(Type.GetType("Mono.Runtime") != null)
			{
				combo.ComboBox.Click += new EventHandler(OnDrawnClick);
			}
			return combo;
		}

		void OnDrawnTextChanged(object sender, EventArgs arguments)
		{
			// What the user types or picks is the text box value; it is already drawn.
			_textBoxValue = ((ToolStripComboBox)sender).Text;
		}
	}

	public class ChoiceCollection : CollectionBase
	{
		readonly ComboBoxBarItem	_owner;

		internal ChoiceCollection(ComboBoxBarItem owner)
		{
			_owner = owner;
		}

		public string this[int index]
		{
			get { return (string)List[index]; }
		}

		public int Add(string text)
		{
			return List.Add(text);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			_owner.OnChanged();
		}

		protected override void OnClearComplete()
		{
			_owner.OnChanged();
		}
	}
}
