/*
 * A DataGrid column style that edits every cell through one hidden ComboBox belonging to the
 * column. Edit moves the combo over the cell and selects the row's stored value, Commit writes the
 * selected value member back, and Abort restores the combo's earlier text. Painting never uses the
 * combo: it draws the stored value as text, run through the Format string in a way that depends on
 * the bound column's data type. The editing and blnModificato flags record whether an edit is open
 * and whether ColumnStartedEditing has already been raised for it.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Drawing;

namespace MivaLor
{
	/// <summary>
	/// Summary description for asDataGridComboBoxColumn.
	/// </summary>
	public class asDataGridComboBoxColumn : DataGridColumnStyle
	{
		
		/// <summary>
		/// Column names are looked up by index before the other constructor runs, so an index
		/// outside dt.Columns throws before the combo is bound.
		/// </summary>
		public asDataGridComboBoxColumn(DataTable dt, int displayMember, int valueMember):this(dt, dt.Columns[displayMember].ToString(), dt.Columns[valueMember].ToString())
		{
		}
		/// <summary>
		/// Chaining to the parameterless constructor hides the combo and sets DropDownList style
		/// before the data source is bound.
		/// </summary>
		public asDataGridComboBoxColumn(DataTable dt, string displayMember, string valueMember):this()
		{
			this.combo.DataSource = dt;
			this.combo.DisplayMember = displayMember;
			this.combo.ValueMember = valueMember;
		}
		public asDataGridComboBoxColumn(ArrayList al, string displayMember, string valueMember):this()
		{
			this.combo.DataSource = al;
			this.combo.DisplayMember = displayMember;
			this.combo.ValueMember = valueMember;
		}
		private ComboBox combo = new ComboBox();
		public asDataGridComboBoxColumn()
		{
			combo.Visible = false;
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
		}
		public object DataSource 
		{
			get
			{
				try 
				{
					return combo.DataSource;
				
				}
				catch (Exception exc) 
				{
					MessageBox.Show(exc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			set 
			{
				combo.DataSource = value;
			}
		}
		public ArrayList ArrayList 
		{
			get
			{
				// When the data source is not an ArrayList (for example a DataTable), the cast
				// throws, an error box is shown and null is returned.
				try 
				{
					return (ArrayList) combo.DataSource;
				
				}
				catch (Exception exc) 
				{
					MessageBox.Show(exc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			set 
			{
				combo.DataSource = value;
			}
		}
		public string DisplayMember 
		{
			
			get
			{
				return combo.DisplayMember;
			}
			set 
			{
				combo.DisplayMember = value;
			}
		}
		public string ValueMember 
		{
			
			get
			{
				return combo.ValueMember;
			}
			set 
			{
				combo.ValueMember = value;
			}
		}
		public bool Sorted 
		{
			
			get
			{
				return combo.Sorted;
			}
			set 
			{
				combo.Sorted = value;
			}
		}
		/// <summary>
		/// True from Edit until Commit, Abort or ConcedeFocus; while it is false, Commit writes
		/// nothing and reports success.
		/// </summary>
		bool editing;
		string originalText;
		/// <summary>
		/// Ensures ColumnStartedEditing is raised only once per edit session, even if Edit is
		/// called again before EndEdit or ConcedeFocus clears it.
		/// </summary>
		bool blnModificato = false;
		/// <summary>
		/// A composite format specifier that PaintText inserts as "{0:" + value + "}".
		/// </summary>
		string formattazione;
		public string Format 
		{
			get 
			{
				return formattazione;
			}
			set 
			{
				formattazione = value;
			}
		}
	
		protected override void Abort(int row) 
		{
			RollBack();
			HideComboBox();
			EndEdit();
		}

		protected override bool Commit(CurrencyManager cm, int row) 
		{
			// The combo is hidden first, so focus goes back to the grid even when the write fails.
			HideComboBox();
			if (!editing)
				return true;
			try 
			{
				// The value member, not the displayed text, is written to the row; no chosen item
				// writes DBNull.
				object valore = combo.SelectedValue;
				if (valore == null || NullText.Equals(valore))
					valore = System.Convert.DBNull;
				SetColumnValueAtRow(cm, row, valore);
			} 
			catch 
			{
				// A failed write returns false without calling EndEdit, so editing stays true.
				return false;
			}
			EndEdit();
			return true;
		}

		protected override void ConcedeFocus() 
		{
			editing = false;
			blnModificato = false;
			HideComboBox();
		}

		protected override void Edit(CurrencyManager cm, int row, 
			Rectangle rect, bool readOnly, string text, bool visible) 
		{
		
			// The combo's current text is kept for RollBack, before the row value replaces the
			// selection.
			originalText = combo.Text;
			combo.Text = string.Empty;
			combo.Bounds = rect;
			combo.RightToLeft = DataGridTableStyle.DataGrid.RightToLeft;
			combo.Visible = visible;
			try 
			{
				// The row value itself is matched against the value member, so a numeric key
				// finds its item; if this throws, the error is ignored and the previous selection
				// stays.
				combo.SelectedValue = GetColumnValueAtRow(cm, row);
			}
			catch 
			{
			}
			// Text passed in by the grid is tried as a value member and overrides the row value
			// that was just selected.
			if (text != null)
					combo.SelectedValue = text;
			// Puts the caret after the last character, with nothing selected.
			combo.Select(combo.Text.Length, 0);
			if (combo.Visible)
				DataGridTableStyle.DataGrid.Invalidate(combo.Bounds);
			// The combo is still shown when read-only, but it is disabled.
			combo.Enabled = !ReadOnly && !readOnly;
			if (! blnModificato) { 
				blnModificato = true;
				this.ColumnStartedEditing(combo);
			}
			editing = true;
		}

		protected override int GetMinimumHeight() 
		{ 
			return combo.PreferredHeight; 
		}

		/// <summary>
		/// A zero preferred size leaves row sizing to the grid, with the combo's preferred height
		/// as the minimum.
		/// </summary>
		protected override int GetPreferredHeight(Graphics g, object o) 
		{ 
			return 0; 
		}

		protected override Size GetPreferredSize(Graphics g, object o) 
		{
			return new Size(0, 0);
		}
		
		protected override void Paint(Graphics g, Rectangle rect, 
			CurrencyManager cm, int row) 
		{
			Paint(g, rect, cm, row, false);
		}

		protected override void Paint(Graphics g, Rectangle rect, 
			CurrencyManager cm, int row, bool alignToRight) 
		{
			PaintText(g, rect, GetText(GetColumnValueAtRow(cm, row)), alignToRight);
		}

		protected override void Paint(Graphics g, 
			Rectangle rect, 
			CurrencyManager cm, 
			int row, 
			Brush backBrush, 
			Brush foreBrush, 
			bool alignToRight) 
		{
			PaintText(g, rect, GetText(GetColumnValueAtRow(cm, row)), backBrush, foreBrush, alignToRight);
		}

		protected override void SetDataGridInColumn(DataGrid dg) 
		{
			base.SetDataGridInColumn(dg);
			// Detaches the combo from any earlier grid before adding it to the new one, so it
			// never sits in two control collections.
			if (combo.Parent != dg && combo.Parent != null) 
				combo.Parent.Controls.Remove(combo);
			if (dg != null)
				dg.Controls.Add(combo);
		}

		protected override void UpdateUI(CurrencyManager cm, int row, string text) 
		{
			combo.Text = GetText(GetColumnValueAtRow(cm, row));
			if (text != null)
				combo.Text = text;
		}

		int DataGridTableGridLineWidth 
		{
			get 
			{
				return DataGridTableStyle.GridLineStyle ==
					DataGridLineStyle.Solid ? 1 : 0;
			}
		}

		public void EndEdit() 
		{
			editing = false;
			blnModificato = false;
			Invalidate();
		}

		string GetText(Object o) 
		{
			if (o == System.DBNull.Value) 
				return NullText;
			else if (o != null)
				return o.ToString();
			else
				return string.Empty;
		}

		void HideComboBox() 
		{
			// Focus moves back to the grid before the combo is hidden.
			if (combo.Focused)
				DataGridTableStyle.DataGrid.Focus();
			combo.Visible = false;
		}

		void RollBack() 
		{
			combo.Text = originalText;
		}

		protected virtual void PaintText(Graphics g, Rectangle rect,
			string text, bool alignToRight) 
		{
			// Brushes are made from the table style's colours and disposed once the drawing
			// overload returns.
			using (Brush backBrush = new SolidBrush(
				DataGridTableStyle.BackColor))
			using (Brush foreBrush = new SolidBrush(
				DataGridTableStyle.ForeColor))
				PaintText(g, rect, text, backBrush, foreBrush, alignToRight); 
		}

		protected virtual void PaintText(Graphics g, 
			Rectangle rect,
			string text, 
			Brush backBrush, 
			Brush foreBrush, 
			bool alignToRight) 
		{
			StringFormat format = new StringFormat();
			if (alignToRight) 
				format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			switch (Alignment) 
			{
				case HorizontalAlignment.Left:
					format.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Right:
					format.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					format.Alignment = StringAlignment.Center;
					break;
			}
			format.FormatFlags |= StringFormatFlags.NoWrap;
			g.FillRectangle(backBrush, rect);
		
			string valore;
			valore = text;
			
			try 
			{
				DataTable dt;
				// This assumes the grid's DataSource is a DataSet holding a table named
				// DataMember; any other source throws, the catch swallows it, and the unformatted
				// text is drawn.
				dt = ((DataSet)DataGridTableStyle.DataGrid.DataSource).Tables[DataGridTableStyle.DataGrid.DataMember];
				// IsAssignableFrom also accepts columns of type object, which then take the
				// DateTime branch; text that does not parse throws and is drawn as-is. For
				// example, with Format "N2", a Double column whose text parses as 3.5 is drawn as
				// "3.50" in a culture that uses a dot.
				if (dt.Columns[this.MappingName].DataType.IsAssignableFrom(typeof(DateTime))) 
				{				
					valore = String.Format("{0:" + formattazione + "}", DateTime.Parse(text));
				} 
				else if (dt.Columns[this.MappingName].DataType.IsAssignableFrom(typeof(Double))) 
				{
					valore = String.Format("{0:" + formattazione + "}", Double.Parse(text));
				} 
				else 
				{
					valore = String.Format("{0:" + formattazione + "}", text);
				}
			} 
			catch 
			{
			}
			g.DrawString(valore, 
				DataGridTableStyle.DataGrid.Font,
				foreBrush, 
				rect, 
				format);
			format.Dispose();
		}
	}
}
