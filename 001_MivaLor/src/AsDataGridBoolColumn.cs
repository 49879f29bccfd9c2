using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MivaLor
{
	/// <summary>
	/// Summary description for AsDataGridBoolColumn.
	/// </summary>
	public class AsDataGridBoolColumn : DataGridBoolColumn
	{
		/// <summary>
		/// Replaces DataGridBoolColumn's toggle handling: each click or space press on the current
		/// cell flips the stored value itself and raises BoolValueChanged with the new value.
		/// </summary>
		public AsDataGridBoolColumn()
		{	
		}
		
		// Costanti
		public const int VK_SPACE = 0x20;
		
		// Delegate
		private BoolValueChangedEventHandler BoolValueChangedEvent;	
		
		// Variabili di classe
		private bool _SaveValue				= false;
		private int _SaveRow					= -1;
		private bool _lockValue				= false;
		private bool _beingEdited				= false;
		private bool _edit					= false;
		private bool _primo_primo_Edit		= true;
		
		[DllImport("user32.dll")]
		private static extern short GetKeyState(int nVirtKey);

		public event BoolValueChangedEventHandler BoolValueChanged 
		{
			add 
			{
				BoolValueChangedEvent = (BoolValueChangedEventHandler)
					Delegate.Combine(BoolValueChangedEvent, value);
			}
			remove 
			{
				BoolValueChangedEvent = (BoolValueChangedEventHandler)
					Delegate.Remove(BoolValueChangedEvent, value);
			}
		}

		protected override void Edit(CurrencyManager source, int rowNum, 
			Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			// _lockValue stops the next Paint from toggling again for the same activation, since
			// Edit already flips the value below.
			_lockValue = true;
			_beingEdited = true;
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			// _edit makes the first Paint of this edit skip its toggle; only later repaints while
			// the mouse or space is still down flip the value.
			_edit = true;
			_SaveRow = rowNum;
			LanciaEvento(source, rowNum, this._SaveValue);
		}

		protected override void Paint(Graphics g, Rectangle bounds, 
			CurrencyManager source, int rowNum, 
			Brush backBrush, Brush foreBrush, 
			bool alignToRight)
		{
			Point p = this.DataGridTableStyle.DataGrid.PointToClient(Control.MousePosition);
			DataGrid grid = this.DataGridTableStyle.DataGrid;
			bool editactive = ( Control.MouseButtons == MouseButtons.Left 
				&& grid.GetCellBounds(grid.CurrentCell).Contains(p));
			// GetKeyState returns a negative short while the key is held, so a space press counts
			// as an ongoing edit like a left click inside the current cell.
			bool still_in_edit = (grid.Focused && (editactive || GetKeyState(VK_SPACE) < 0));

			if(!this._lockValue && this._beingEdited)
			{
				// Paint runs for every row, so only the row saved by Edit may toggle.
				if(still_in_edit && this._SaveRow == rowNum)
				{
					if(!this._edit)
					{
						this._SaveValue = !this._SaveValue;
						LanciaEvento(source, rowNum, this._SaveValue);
					}
					else
					{
						this._edit = false;
					}
				}
			}

			// The lock is released only after the edited row has painted once, so other rows'
			// repaints never clear it early.
			if(this._SaveRow == rowNum)
			{
				this._lockValue = false;
			}

			base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// Commit ends the edit so that repaints after it cannot toggle the committed value.
			this._lockValue = true;
			this._beingEdited = false;
			return base.Commit(dataSource,rowNum);
		}

		private void LanciaEvento(CurrencyManager source, int rowNum, bool Valore)
		{
			this._lockValue = false;
			bool recordvalue;
			// The stored value is inverted from its string form: "false" in any case becomes true,
			// and anything else, DBNull included, becomes false. The Valore argument is not used.
			if(this.GetColumnValueAtRow( source , rowNum).ToString().ToLower() == "false" )
				recordvalue = true;
			else
				recordvalue = false;
			  
			this.SetColumnValueAtRow(source,rowNum , recordvalue );
			BoolValueChangedEventArgs e = 
				new BoolValueChangedEventArgs (rowNum, recordvalue);
			if(BoolValueChangedEvent != null)
				BoolValueChangedEvent (this, e);

			// Pumps messages so the grid repaints the flipped value before the handler returns.
			Application.DoEvents();
		}
	}
}
