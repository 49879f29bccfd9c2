/*
 * A DataGrid column style for secret text that places one hidden TextBox with PasswordChar '*'
 * over a cell while it is edited. Edit loads the row's text into the box, selects all of it and
 * focuses it. Commit writes the box text back, turning text equal to NullText into DBNull, and
 * Abort restores the text the box held before Edit. Both PaintText overloads replace the text with
 * five asterisks, so painted cells show neither the value nor its length.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;


namespace MivaLor
{
	/// <summary>
	/// Sommario di asDataGridTextBoxPassword.
	/// </summary>
	public class asDataGridTextBoxPassword : DataGridColumnStyle
	{
		/// <summary>
		/// Set by Edit and cleared by EndEdit and ConcedeFocus; while it is false, Commit writes
		/// nothing and reports success.
		/// </summary>
		bool editing;
		string originalText;
		private TextBox CasellaDiTesto = new TextBox();

		public asDataGridTextBoxPassword()
		{
			// The box stays hidden until Edit positions it over a cell.
			CasellaDiTesto.Visible = false;
			CasellaDiTesto.PasswordChar = '*';
		}
		protected override void Abort(int row) 
		{
			RollBack();
			NascondeControllo();
			EndEdit();
		}

		protected override bool Commit(CurrencyManager cm, int row) 
		{
			NascondeControllo();
			if (!editing)
				return true;
			try 
			{
				// The typed text is stored unchanged, so an empty box writes an empty string; only
				// text equal to NullText becomes DBNull.
				object valore = CasellaDiTesto.Text;
				if (NullText.Equals(valore))
					valore = System.Convert.DBNull;
				SetColumnValueAtRow(cm, row, valore);
			} 
			catch 
			{
				// A failed write returns false and skips EndEdit, leaving editing set.
				return false;
			}
			EndEdit();
			return true;
		}

		protected override void ConcedeFocus() 
		{
			editing = false;
			NascondeControllo();
		}

		protected override void Edit(CurrencyManager cm, int row, 
			Rectangle rect, bool readOnly, string text, bool visible) 
		{
		
			// Saved before the box is cleared, so RollBack can restore the text that was showing
			// before this edit.
			originalText = CasellaDiTesto.Text;
			CasellaDiTesto.Text = string.Empty;
			CasellaDiTesto.Bounds = rect;
            CasellaDiTesto.RightToLeft = this.DataGridTableStyle.DataGrid.RightToLeft;
			CasellaDiTesto.Visible = visible;
			CasellaDiTesto.Text = GetText(GetColumnValueAtRow(cm, row));
		
			if (text != null)
					CasellaDiTesto.Text = text;
			// A null cell would otherwise open with the NullText string, masked, as its content;
			// clearing it starts the edit empty.
			if (CasellaDiTesto.Text == NullText)
				CasellaDiTesto.Text = "";
            // Selecting all the text lets the first keystroke replace the whole password.
            CasellaDiTesto.Select(0, CasellaDiTesto.Text.Length);
            CasellaDiTesto.Focus();
			if (CasellaDiTesto.Visible)
				DataGridTableStyle.DataGrid.Invalidate(CasellaDiTesto.Bounds);
			// The box is shown but disabled when either the column or this call is read-only.
			CasellaDiTesto.Enabled = !ReadOnly && !readOnly;
			editing = true;
		}

		protected override int GetMinimumHeight() 
		{ 
			return CasellaDiTesto.PreferredHeight; 
		}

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
			// Moves the box out of any earlier grid before adding it to the new one.
			if (CasellaDiTesto.Parent != dg && CasellaDiTesto.Parent != null) 
				CasellaDiTesto.Parent.Controls.Remove(CasellaDiTesto);
			if (dg != null)
				dg.Controls.Add(CasellaDiTesto);
		}

		protected override void UpdateUI(CurrencyManager cm, int row, string text) 
		{
			CasellaDiTesto.Text = GetText(GetColumnValueAtRow(cm, row));
			if (text != null)
				CasellaDiTesto.Text = text;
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

		void NascondeControllo() 
		{
			// Focus returns to the grid before the box is hidden, so keyboard input does not go to
			// an invisible control.
			if (CasellaDiTesto.Focused)
				DataGridTableStyle.DataGrid.Focus();
			CasellaDiTesto.Visible = false;
		}

		void RollBack() 
		{
			CasellaDiTesto.Text = originalText;
		}

		protected virtual void PaintText(Graphics g, Rectangle rect,
			string text, bool alignToRight) 
		{
			// The real value is discarded here, before brushes are made, so it never reaches
			// DrawString.
			text="*****";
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
			// Masked again because callers can reach this overload directly with the real text,
			// for example through the brush overload of Paint.
			text="*****";
			g.DrawString(text, 
				DataGridTableStyle.DataGrid.Font,
				foreBrush, 
				rect, 
				format);
			format.Dispose();
		}
	}
}
