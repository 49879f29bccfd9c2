using System;
using System.Drawing;
using System.Windows.Forms;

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
		private bool _beingEdited				= false;
		private bool _premuto					= false;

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

		/// <summary>
		/// Each click on a cell of this column, or space on its current cell, arms one toggle: the
		/// grid may call Edit and Paint several times for the same press, and Edit also runs when
		/// the current cell only moves there.
		/// </summary>
		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn(value);
			if(value == null) return;
			value.MouseDown += delegate(object sender, MouseEventArgs e)
			{
				DataGrid.HitTestInfo hti = value.HitTest(e.X, e.Y);
				_premuto = hti.Type == DataGrid.HitTestType.Cell && hti.Column == this.DataGridTableStyle.GridColumnStyles.IndexOf(this);
			};
			value.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				_premuto = e.KeyCode == Keys.Space && value.CurrentCell.ColumnNumber == this.DataGridTableStyle.GridColumnStyles.IndexOf(this);
				if(_premuto) value.Invalidate(value.GetCellBounds(value.CurrentCell));
			};
		}

		protected override void Edit(CurrencyManager source, int rowNum, 
			Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			_beingEdited = true;
			_SaveRow = rowNum;
			// A click that makes this cell current flips it here; the base column then starts its
			// edit from the stored value.
			if(_premuto)
			{
				_premuto = false;
				LanciaEvento(source, rowNum, this._SaveValue);
			}
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
		}

		protected override void Paint(Graphics g, Rectangle bounds, 
			CurrencyManager source, int rowNum, 
			Brush backBrush, Brush foreBrush, 
			bool alignToRight)
		{
			// A press on the cell already being edited flips it once, on the first paint of the
			// edited row after it. Paint runs for every row, so only the row saved by Edit may
			// toggle; the base column then starts again from the stored value.
			if(this._premuto && this._beingEdited && this._SaveRow == rowNum)
			{
				this._premuto = false;
				this._SaveValue = !this._SaveValue;
				LanciaEvento(source, rowNum, this._SaveValue);
				base.Edit(source, rowNum, bounds, false, null, true);
			}

			base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			// Commit ends the edit so that repaints after it cannot toggle the committed value.
			this._beingEdited = false;
			return base.Commit(dataSource,rowNum);
		}

		private void LanciaEvento(CurrencyManager source, int rowNum, bool Valore)
		{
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
