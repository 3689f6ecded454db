using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Sage.Messaging;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for ShellToolBar.
	/// </summary>
	[ComVisible(false)]
	public class ShellToolBar : IToolBar, IToolBarItemFactory
	{		
		readonly string							_id				= null;
		readonly string							_ownerID		= null;
		readonly string							_name			= null;
		readonly Syncfusion.Windows.Forms.Tools.XPMenus.Bar		_internalBar	= null;
		readonly IShellHost						_host			= null;
		readonly Syncfusion.Windows.Forms.Tools.XPMenus.BarManager _toolBarManager	= null;
		readonly ArrayList						_toolBarItems	= new ArrayList();
		bool									_activated		= false;

		public ShellToolBar( string name, string ID, string ownerID, Syncfusion.Windows.Forms.Tools.XPMenus.BarManager toolBarManager, IShellHost host)
		{
			//validate our passed in parameters

			ValidateStringParam("name", name);
			ValidateStringParam("ID", ID);
			ValidateStringParam("ownerID", ownerID);
			ValidateReference("host", host);
			ValidateReference("toolBarManager", toolBarManager);

			_name = name;
			_id = ID;
			_ownerID = ownerID;
			_host = host;
			_toolBarManager = toolBarManager;
			// The bar is bound to the manager here but is not in the manager's Bars until
			// Activate.
			_internalBar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(_toolBarManager, name);
			_internalBar.BarStyle = Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.UseWholeRow
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible;
		}
		#region ToolBar Methods

		public string ID
		{
			get { return _id; }
		}

		public string OwnerID
		{
			get { return _ownerID; }
		}

		public string Name
		{
			get	{ return _name;	}
		}

		public int Count
		{
			get { return _toolBarItems.Count; }
		}

		public bool Visible
		{
			get 
			{
				//Ok, we can not get a dynmaically loaded toolbar's visible property with bar.Visible
				//Syncfusion does not set or track that.  The only way to know if a dynamic toolbar
				//is visible is to check its bar control's visible property.
				bool barVisible = false;
				// Before Activate the manager has no control for this bar, so this returns null
				// and the toolbar reports itself as not visible.
				Syncfusion.Windows.Forms.Tools.CommandBar barControl = _toolBarManager.GetBarControl(_internalBar);
					
				if(barControl != null)
				{
					barVisible = barControl.Visible;
				}
				return barVisible;
			}
			set
			{
				// Visible is a flag inside BarStyle. Each branch changes it only when it differs
				// from the requested value, so subtracting the flag can never clear a bit that is
				// not set.
				if(value && ((_internalBar.BarStyle & Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible) <= 0))
				{
					_internalBar.BarStyle = _internalBar.BarStyle | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible;
				}
				else if(!value && ((_internalBar.BarStyle & Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible) > 0))
				{
					_internalBar.BarStyle -= Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible;
				}
			}
	}

		public void Activate()
		{
			// The flag keeps the bar from being added twice; a repeated Activate or DeActivate
			// does nothing.
			if(!_activated)
			{
				_toolBarManager.Bars.Add(_internalBar);
				_activated = true;
			}
		}

		public void DeActivate()
		{
			if(_activated)
			{
				_toolBarManager.Bars.Remove(_internalBar);
				_activated = false;

				// A bar that is taken off the manager is set back to visible, so the next Activate
				// shows it even if it was hidden before.
				Visible = true;
			}
		}

		public IToolBarItem Item( int index)
		{
			ValidateIndex(index);

			return (IToolBarItem)_toolBarItems[index];
		}

		/// <summary>
		/// This method will try and add the given toolbar item to the end of our toolbar.
		/// The toolbar item to add must be fully populated with a valid ID, ownerID, text etc.
		/// </summary>
		/// <param name="item">IToolBarItem to add.  This method throws if item or any of its
		/// properties are invalid</param>
		/// <returns>returns the index of the new item</returns>
		public int Append( IToolBarItem item)
		{
			ValidateReference("item", item);

			// ArrayList.Add returns the new entry's position, which the caller gets back as the
			// item's index.
			int ret = _toolBarItems.Add(item);

			//this is a silly way to do this, but syncfuction can not handle if
			//we send in an IToolBarItem we need to manually cast it to ToolBarItemBase ourselves.  It should
			//be smart enough to do this for us... but apparently not.
			if(item is ToolBarItemBase && ((ToolBarItemBase)item).InternalItem != null)
			{											
				// Only items with a Syncfusion item go on the bar. Separators are kept in the list
				// alone and act through the item that comes after them.
				_internalBar.Items.Add(((ToolBarItemBase)item).InternalItem);

				// A separator has no Syncfusion item of its own, so when the previous entry in the
				// list is a separator, the group break is drawn by marking this new item as the
				// start of a group.
				if( ret - 1 >= 0 && _toolBarItems[ret - 1] is ToolBarSeparator )
				{
					_internalBar.BeginGroupAt( ((ToolBarItemBase)item).InternalItem);			

					// Combo items only, because their width is what is lost when a group begins;
					// the decrement and increment leave MinWidth at its old value but make
					// Syncfusion measure it again.
					if( ((ToolBarItemBase)item).InternalItem is Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem)
					{	//Itemsize is calculated when a separator is added, this is a problem
						//for us since we are hide/show items, the hide works great, but show doesn't
						//because it never set the width.  This is our fix... counteracting it override
						((Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem)((ToolBarItemBase)item).InternalItem).MinWidth --;
						((Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem)((ToolBarItemBase)item).InternalItem).MinWidth ++;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Inserts a toolbar item at the given index.  This method will throw if the index
		/// is invalid or if the given item is bad.  Valid item properties are:
		/// item not invalid/null
		/// item ID not null and not empty
		/// item OwnerID not null and not empty
		/// </summary>
		/// <exception cref="ArgumentException">ArgumentException thrown if the given index is bad</exception>
		/// <exception cref="ArgumentNullException">ArgumentNullException thrown if the given item or
		/// it's ID or ownerID is bad.</exception>
		/// <param name="item">item to put in the toolbar. this must be a valid item</param>
		/// <param name="index">index to put the item at.  Must be greater than 0 and less than count</param>
		public void insertAt( IToolBarItem item, int index)
		{
			ValidateIndex(index);
			ValidateReference("item", item);

			// The list is updated first so that the index + 1 lookup below sees the new layout.
			_toolBarItems.Insert(index, item);

			//Ok, syncfusion plays VERY poorly with inserting before a separator (they insert after as demonstrated)
			//The workaround is to manually find the next item in the items array and call BeginGroupAt()
			//on it.  This will draw the separator but before the item we are inserting.  Note: they will never 
			//insert at 0 index even if we ask them so we have to fake it with this work around
			if(item is ToolBarSeparator && index < _toolBarItems.Count - 1)
			{
				// The list insert above already ran, so index + 1 is the item that used to sit at
				// index.
				_internalBar.BeginGroupAt(((ToolBarItemBase)_toolBarItems[index + 1]).InternalItem);
			}
			else
			{	//insert item at the bar's index, which does not count the separators before it
				_internalBar.Items.Insert(BarIndex(index),((ToolBarItemBase)item).InternalItem);

				if(index - 1 >= 0 && _toolBarItems[index - 1] is ToolBarSeparator)
				{	//insert separator before item
					//the item that used to follow the separator no longer starts the group
					_internalBar.RemoveGroupAt(((ToolBarItemBase)_toolBarItems[index + 1]).InternalItem);
					_internalBar.BeginGroupAt(((ToolBarItemBase)item).InternalItem);
				}
			}
		}

		private int BarIndex(int index)
		{
			int barIndex = 0;
			for(int listIndex = 0; listIndex < index; listIndex++)
			{
				if(!(_toolBarItems[listIndex] is ToolBarSeparator))
				{
					barIndex++;
				}
			}
			return barIndex;
		}

		public void Remove( string ID)
		{
			RemoveAt(IndexOf(ID));
		}

		public void RemoveAt( int index)
		{
			ValidateIndex(index);

			IToolBarItem item =	(IToolBarItem)_toolBarItems[ index ];

			// have to be able to remove a separator any where, so check here before removing an item.
			if (item is ToolBarSeparator && index + 1 < _toolBarItems.Count)
			{	//we need to go one past the item since the separator is really the first element of the 
				//items collection, not the bar itsel
					_internalBar.RemoveGroupAt(((ToolBarItemBase)_toolBarItems[index + 1]).InternalItem);
			}
			else
			{	//remove item normally
				_internalBar.Items.Remove(((ToolBarItemBase)_toolBarItems[index]).InternalItem);
			}

			// The list entry is removed last because the bar calls above read the following entry
			// through this list.
			_toolBarItems.RemoveAt(index);
		}

		public int IndexOf(string ID)
		{
			for(int index = 0; index < _toolBarItems.Count; index++)
			{
				// The IDs are compared with ordinary string equality, so the match is
				// case-sensitive and the first match wins when IDs repeat.
				if(((IToolBarItem)_toolBarItems[index]).ID == ID)
				{
					return index;
				}
			}
			// An unknown ID throws instead of returning -1, so Remove with a bad ID fails here
			// before anything is changed.
			throw new ArgumentException(string.Format("No toolbar item with the ID of {0} exists in the collection", ID), "ID");
		}

		public void SetVisibleByOwner(string ownerId, bool visible)
		{
			// Only buttons and combos have a Visible setting. Separators owned by the module are
			// left as they are.
			foreach(IToolBarItem item in _toolBarItems)
			{
				if(item.OwnerID == ownerId)
				{
					if(item is IToolBarButton)
					{
						((IToolBarButton)item).Visible = visible;
					}
					else if(item is IToolBarCombo)
					{
						((IToolBarCombo)item).Visible = visible;
					}
				}
			}
		}

		#endregion

		#region ToolBarItemFactory Methods

		public IToolBarButton CreateButton(int imageIndex, string text, string messageID, string ownerID, string ID)
		{
			return new ToolBarButton(imageIndex, text, messageID, ownerID, ID, _host);
		}

		public IToolBarItem CreateSeparator(string ownerID)
		{
			// NOTE: We are just creating a ToolBarSeparator class, and letting the
			// ToolBar class use the InternalItem (in this case null) to 
			// figure out what Syncfusion functions to call.

			return new ToolBarSeparator( ownerID, System.Guid.NewGuid().ToString() );
		}

		public IToolBarCombo CreateCombo(int imageIndex, string text, string messageID, string ownerID, string ID)
		{
			return new ToolBarComboBox(imageIndex, text, messageID, ownerID, ID, _host);
		}

		#endregion

		#region Validation

		#region Bar Validation
		
		private void ValidateIndex(int index)
		{
			// The valid range is 0 to Count - 1, so an empty toolbar rejects every index,
			// including 0 for insertAt.
			if(index < 0 || index >= _toolBarItems.Count )
			{
				throw new ArgumentOutOfRangeException("index", index, string.Format("The provided index of {0} is out of range. Valid indexes must be greater than 0 and less than {1}", index, _toolBarItems.Count));
			}
		}

		#endregion


		#region Bar Item Validation

		protected void ValidateReference(string paramName, object reference)
		{
			if(reference == null)
			{
				string errorMsg = string.Format("A null {0} parameter was passed to a toolbar", paramName);
				throw new ArgumentNullException(paramName, errorMsg);
			}
		}

		protected void ValidateStringParam(string paramName, string param)
		{
			// An empty string is rejected together with null, and both cases throw
			// ArgumentNullException.
			if(param == null || param.Length == 0 )
			{
				string errorMsg = string.Format("The parameter {0} passed to a toolbar item was empty or null", paramName);
				throw new ArgumentNullException(paramName, errorMsg);
			}
		}
		#endregion
		#endregion
	}

	abstract class ToolBarItemBase
	{
		#region ToolBarItemBase Methods

		/// <summary>
		/// ShellToolBar casts every list entry to this type to reach the Syncfusion item, so every
		/// item type must derive from it.
		/// </summary>
		public abstract Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get;
		}

		#endregion
		#region Validation
		protected void ValidateHost(IShellHost host)
		{
			if(host == null)
			{
				string errorMsg = "A null host interface was passed to a toolbar item";
				throw new ArgumentNullException("host", errorMsg);
			}
		}

		protected void ValidateStringParam(string paramName, string param)
		{
			if(param == null || param.Length == 0 )
			{
				string errorMsg = string.Format("The parameter {0} passed to a toolbar item was empty or null", paramName);
				throw new ArgumentNullException(paramName, errorMsg);
			}
		}
		#endregion
	}

	class ToolBarButton : ToolBarItemBase, IToolBarButton
	{
		readonly string								_id				= null;
		readonly IShellHost							_host			= null;
		readonly string								_messageID		= null;
		readonly string								_ownerID		= null;
		readonly Syncfusion.Windows.Forms.Tools.XPMenus.BarItem	_item			= null;

		public ToolBarButton( int imageIndex,
			string text, 
			string messageID, 
			string ownerID, 
			string ID,
			IShellHost host)
		{
			//First validate our passed in params as best we can
			ValidateHost(host);
			_host = host;

			//validate our string params and store them if they are valid
			ValidateStringParam("messageID", messageID);
			_messageID = messageID;

			ValidateStringParam("ownerID", ownerID);
			_ownerID = ownerID;

			ValidateStringParam("ID", ID);
			_id = ID;

			//Our item looks good, so lets add this to the ToolBar Manager
			_item = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem(text, new EventHandler(OnToolBarButtonClick));
			// The image index refers to the host's small image list, which is shared by all
			// toolbar items.
			_item.ImageList = _host.SmallAppImages;
			_item.ImageIndex = imageIndex;

			// The item is registered with the host's bar manager when it is built. It appears on a
			// toolbar only once a ShellToolBar appends or inserts it.
			_host.BarManager.Items.Add( _item );
		}

		#region ToolBarButton Methods

		public string ID
		{
			get { return _id; }
		}

		public string OwnerID
		{
			get { return _ownerID; }
		}


		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get { return _item; }
		}

		public string MessageID
		{
			get	{ return _messageID; }
		}

		public string Text
		{
			get
			{
				return _item.Text;
			}
			set
			{
				_item.Text = value;
			}
		}

		public string ToolTip
		{
			get
			{
				return _item.Tooltip;
			}
			set
			{
				_item.Tooltip = value;
			}
		}

		public int ImageIndex
		{
			get 
			{
				return _item.ImageIndex;
			}
			set
			{
				_item.ImageIndex = value;
			}
		}

		public bool Enabled
		{
			get 
			{
				return _item.Enabled;
			}
			set
			{
				_item.Enabled = value;
			}
		}

		#endregion

		public bool Visible
		{
			get 
			{
				return _item.Visible;
			}
			set
			{
				_item.Visible = value;
			}
		}
		void OnToolBarButtonClick(object sender, EventArgs arguments)
		{
		    IMessageTypeDescriptor messageDesc = new MessageTypeDescriptor();
			messageDesc.MessageId = _messageID;
			((IAppShell)_host).LocalMessageBoard.SendMessage(messageDesc.Xml, _item.Tag);
		}
	}

	class ToolBarComboBox : ToolBarItemBase, IToolBarCombo
	{
		readonly string									_id				= null;
		readonly IShellHost								_host			= null;
		readonly string									_messageID		= null;
		readonly string									_ownerID		= null;
		readonly Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem	_item			= null;

		public ToolBarComboBox( int imageIndex,
			string text, 
			string messageID, 
			string ownerID, 
			string ID,
			IShellHost host)
		{
			//First validate our passed in params as best we can
			ValidateHost(host);
			_host = host;

			//validate our string params and store them if they are valid
			ValidateStringParam("messageID", messageID);
			_messageID = messageID;

			ValidateStringParam("ownerID", ownerID);
			_ownerID = ownerID;

			ValidateStringParam("ID", ID);
			_id = ID;

			//Our item looks good, so lets add this to the ToolBar Manager
			_item = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			// A combo raises its message on Click, the same way a button does; it does not raise
			// one on a change of text.
			_item.Click += new EventHandler(OnToolBarComboClick);
			_item.ImageList = _host.SmallAppImages;
			_item.ImageIndex = imageIndex;
			_item.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnly;
			_item.Visible = true;

			_host.BarManager.Items.Add( _item );
		}

		#region ToolBarComboBox Methods

		public string ID
		{
			get { return _id; }
		}

		public string OwnerID
		{
			get { return _ownerID; }
		}


		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get { return _item; }
		}

		public string MessageID
		{
			get	{ return _messageID; }
		}

		public string Text
		{
			get
			{
				return _item.Text;
			}
			set
			{
				_item.Text = value;
			}
		}

		public string ToolTip
		{
			get
			{
				return _item.Tooltip;
			}
			set
			{
				_item.Tooltip = value;
			}
		}

		public int ImageIndex
		{
			get 
			{
				return _item.ImageIndex;
			}
			set
			{
				_item.ImageIndex = value;
			}
		}

		public bool Enabled
		{
			get 
			{
				return _item.Enabled;
			}
			set
			{
				_item.Enabled = value;
			}
		}

		#endregion

		public bool Visible
		{
			get 
			{
				return _item.Visible;
			}
			set
			{
				_item.Visible = value;
			}
		}

		public bool Editable
		{
			get {return _item.Editable;}
			set {_item.Editable = value;}
		}


		public void Clear()
		{
			_item.ChoiceList.Clear();
		}

		public void Add( string text)
		{
			_item.ChoiceList.Add(text);
		}

		public string TextBoxValue
		{
			get { return _item.TextBoxValue; }
			set { _item.TextBoxValue = value;}
		}


		public void SelectItem( int listIndex)
		{
			// The index must fall between 0 and the number of choices minus 1, so an empty choice
			// list rejects every index.
			if(listIndex < 0 || listIndex >= _item.ChoiceList.Count)
			{
				string msg = "Invalid index";
				throw new ArgumentOutOfRangeException("listIndex", listIndex, msg);
			}
			else
			{
				// Selecting a choice copies its text into the text box; the choice list itself
				// stays the same.
				_item.TextBoxValue = _item.ChoiceList[listIndex];
			}
		}

		public int Width
		{
			// The width is read from and written to MinWidth, the value that Append adjusts for
			// combos after a separator.
			get { return _item.MinWidth; }
			set { _item.MinWidth = value;}

		}

		void OnToolBarComboClick(object sender, EventArgs arguments)
		{
			IMessageTypeDescriptor messageDesc = new MessageTypeDescriptor();
			messageDesc.MessageId = _messageID;
			((IAppShell)_host).LocalMessageBoard.SendMessage(messageDesc.Xml, _item.Tag);
		}

	}

	class ToolBarSeparator : ToolBarItemBase, IToolBarItem
	{
		readonly string								_id				= null;
		readonly string								_ownerID		= null;

		public ToolBarSeparator( string ownerID, string ID)
		{
			ValidateStringParam("ownerID", ownerID);
			_ownerID = ownerID;

			ValidateStringParam("ID", ID);
			_id = ID;

			// Since Syncfusion puts the separator on the element following the separator,
			// we will wait until the toolbar adds this item before doing anything with it.
		}

		public string ID
		{
			get { return _id; }
		}

		public string OwnerID
		{
			get { return _ownerID; }
		}

		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			// A null here is what tells ShellToolBar to treat this entry as a group break on the
			// next item instead of as a bar item.
			get { return null; }
		}
	}
}
