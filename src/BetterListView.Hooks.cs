using System.Drawing;
using System.Windows.Forms;

namespace ComponentOwl.BetterListView
{
	public partial class BetterListView
	{
		/// <summary>Client point where the left or right button went down.</summary>
		internal Point mouseDownLocation;

		/// <summary>What was under the mouse when the button went down.</summary>
		internal BetterListViewHitTestInfo mouseDownHitTest = BetterListViewHitTestInfo.Empty;

		/// <summary>Columns in the order they are shown.</summary>
		internal readonly System.Collections.Generic.List<BetterListViewColumnHeader> columnOrder = new System.Collections.Generic.List<BetterListViewColumnHeader>();

		/// <summary>A left click ended on an item without a drag; may start a label edit and set handled.</summary>
		partial void LabelEditOnClick(BetterListViewHitTestInfo hitTest, bool wasFocusedAndSelected, ref bool handled);

		/// <summary>A key went down; may start a label edit (F2) and set e.Handled.</summary>
		partial void LabelEditOnKeyDown(KeyEventArgs e);

		/// <summary>The mouse moved with the left button held since a press on an item; may start a drag and set handled.</summary>
		partial void DragOnMouseMove(MouseEventArgs e, ref bool handled);

		/// <summary>A character was typed; may search and set e.Handled.</summary>
		partial void SearchOnKeyPress(KeyPressEventArgs e);

		/// <summary>The part under the mouse changed; may show or hide a tool tip.</summary>
		partial void ToolTipOnHitTestChanged(BetterListViewHitTestInfo hitTest);
	}
}
