/*
 * Data grid column style that paints a date cell as text and edits it with one shared
 * DateTimePicker laid over the current cell. Edit records the cell's text, loads it into the
 * picker and marks editing; Commit writes the picker's value back, or DBNull when its check box is
 * cleared; Abort restores the picker from the recorded text. The editing and blnModificato flags,
 * cleared by EndEdit and ConcedeFocus, make Commit a no-op outside an edit and limit
 * ColumnStartedEditing to once per edit. Painting turns each value into text through GetText, can
 * paint past dates red, and applies Format when set.
 */
namespace MivaLor
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	public class asDataGridDateTimePickerColumn : DataGridColumnStyle 
	{
		/// <summary>
		/// Single picker reused for every row; it is hosted in the grid's Controls and moved and
		/// shown over the cell being edited.
		/// </summary>
		private	DateTimePicker picker;
		private bool editing;
		/// <summary>
		/// Cell text at the start of the edit, used by RollBack.
		/// </summary>
		private string originalText;
		private bool _redIfInPast;
		private bool blnModificato;
		/// <summary>
		/// Same string as Format, also read by PaintText to format displayed values.
		/// </summary>
		private string formattazione;

		public asDataGridDateTimePickerColumn() : this(false, false)
		{
		}

		public asDataGridDateTimePickerColumn(bool checkBox) : this(checkBox, false)
		{
		}

		public asDataGridDateTimePickerColumn(bool checkBox, bool redIfInPast) : base()
		{
			this.picker			 = new DateTimePicker();
			this.picker.Visible  = false;
			this.picker.ShowCheckBox = checkBox;
			this.picker.Format   = DateTimePickerFormat.Short;
			this.RedIfInPast	 = redIfInPast;
			
		}

		public bool RedIfInPast
		{
			get { return this._redIfInPast; }
			set { this._redIfInPast = value; }
		}

		public bool ShowCheckBox
		{
			get { return this.picker.ShowCheckBox; }
			set { this.picker.ShowCheckBox = value; }
		}
		public string Format
		{
			get {return this.picker.CustomFormat;}
			set 
			{
				this.formattazione = value;
				this.picker.CustomFormat = this.formattazione;
				// A null or empty format switches the picker back to the Short format.
				if(this.formattazione!="" && this.formattazione!=null)
					this.picker.Format = DateTimePickerFormat.Custom;
				else
					this.picker.Format = DateTimePickerFormat.Short;
			}
		}

		private int DataGridTableGridLineWidth
		{
			get
			{
				if(this.DataGridTableStyle.GridLineStyle == DataGridLineStyle.Solid)
					return 1;
				return 0;
			}
		}


		protected override void Abort(int row)
		{
			RollBack();
			HideDatePicker();
			EndEdit();
		}

		protected override bool Commit(CurrencyManager cm, int row)
		{
			HideDatePicker();
			// Outside an edit there is nothing to write, so success is reported without touching
			// the row.
			if (!this.editing)
				return true;
			try
			{
				// An unchecked picker means no date, stored as DBNull.
				if(this.picker.Checked)
					SetColumnValueAtRow(cm, row, this.picker.Value);
				else
					SetColumnValueAtRow(cm, row, DBNull.Value);
			}
			catch
			{
				// On failure EndEdit is skipped, so editing stays true.
				return false;
			}
			EndEdit();
			return true;			
		}
	

		

		protected override void ConcedeFocus()
		{
			this.editing=false;
			this.blnModificato=false;
			HideDatePicker();
		}

		protected override void Edit(CurrencyManager cm,int row,Rectangle rect,bool readOnly,string text,bool visible)
		{
			this.originalText = this.GetText(this.GetColumnValueAtRow(cm, row));
			this.picker.Bounds = rect;
			this.picker.Visible = visible;
			// Same text as originalText, read again for parsing.
			string columnValue = GetText(GetColumnValueAtRow(cm, row));
			// Empty text leaves the picker's previous Checked and Value. Text equal to "(None)"
			// or to NullText, which a DBNull cell shows, unchecks it.
			if(columnValue.Length!=0)
			{
				if(columnValue == "(None)" || columnValue == NullText)
					this.picker.Checked = false;
				else
				{
					// Parsing uses the current culture, the same one DateTime.ToString uses in
					// GetText.
					this.picker.Checked = true;
					this.picker.Value = DateTime.Parse(columnValue);	
				}
			}
			if (this.picker.Visible)
				this.DataGridTableStyle.DataGrid.Invalidate(rect);
			this.picker.Enabled = !this.ReadOnly && !readOnly;
			// ColumnStartedEditing is called only on the first Edit until EndEdit or ConcedeFocus
			// clears the flag.
			if(!this.blnModificato)
			{
				this.blnModificato=true;
				this.ColumnStartedEditing(this.picker);
			}
			editing = true;
			
		}

		protected override int GetMinimumHeight()
		{
			return 0;
		}

		protected override int GetPreferredHeight(Graphics g,object o)
		{
			return 0;
		}

		protected override Size GetPreferredSize(Graphics g,object o)
		{
			return new Size(0,0);
		}

		protected override void Paint(Graphics g,Rectangle rect,CurrencyManager cm,int row)
		{
			Paint(g, rect, cm, row, false);
		}

		protected override void Paint(Graphics g,Rectangle rect,CurrencyManager cm,int row,bool alignToRight)
		{
			this.PaintText(g, rect, GetText(GetColumnValueAtRow(cm, row)), alignToRight);		
		}
		protected override void Paint(Graphics g, Rectangle rect, CurrencyManager cm, int row, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			PaintText(g, rect, GetText(GetColumnValueAtRow(cm, row)), backBrush, foreBrush, alignToRight);
		}

		protected override void SetDataGridInColumn(DataGrid dg)
		{
			base.SetDataGridInColumn (dg);
			// Takes the picker out of any previous grid before adding it to the new one, so one
			// grid hosts it at a time.
			if (this.picker.Parent != dg && this.picker.Parent != null)
				this.picker.Parent.Controls.Remove(this.picker);
			if (dg != null)
				dg.Controls.Add(this.picker);
		}
		
		
		
		protected override void UpdateUI (CurrencyManager cm,int row,string text)
		{
			// Null or NullText leaves the picker's value unchanged.
			if (text != null && text != NullText)
			{
				this.picker.Value = DateTime.Parse(text);
			}
		}


		private void HideDatePicker()
		{
			// Focus returns to the grid before hiding, so keyboard input is not left on a hidden
			// control.
			if (this.picker.Focused)
				this.DataGridTableStyle.DataGrid.Focus();
			this.picker.Visible=false;
		}


		public void EndEdit()
		{
			this.editing = false;
			this.blnModificato=false;
			Invalidate();
		}

		/// <summary>
		/// Turns a cell value into display text: DBNull gives NullText, null an empty string, a
		/// DateTime its ToString, and any other value, once the cast throws, its own ToString.
		/// </summary>
		private string GetText(object o)
		{
			if(o==DBNull.Value)
				return NullText;
			string retValue;

			if(o != null)
			{
				try
				{
				retValue = ((DateTime)o).ToString();
				}
				catch
				{
					retValue = o.ToString();
				}
			}
			else
				return string.Empty;
 
			return retValue;
		}

		protected virtual void PaintText(Graphics g, Rectangle rect, string text, bool alignToRight) 
		{
			// Brushes from the table style are created and disposed around each call.
			using(Brush backBrush	= new SolidBrush(this.DataGridTableStyle.BackColor))
			using(Brush foreBrush	= new SolidBrush(this.DataGridTableStyle.ForeColor))
				this.PaintText(g, rect, text, backBrush, foreBrush, alignToRight);
		}

		protected virtual void PaintText(Graphics g, Rectangle rect, string text, Brush backBrush, Brush foreBrush, bool alignToRight) 
		{
			StringFormat format = new StringFormat();
						
			if(alignToRight)
				format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
			switch(Alignment)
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
			format.FormatFlags	|= StringFormatFlags.NoWrap;
			
			// With RedIfInPast, any date before now paints in red; NullText is skipped.
			if(this.RedIfInPast && text!=NullText && DateTime.Parse(text)<DateTime.Now)
				foreBrush = Brushes.Red;

			g.FillRectangle(backBrush, rect);
			string finalText = text;
			// Without Format the text is cut to the short date; with Format, the bound DataSet
			// column's type picks how the text is parsed, e.g. format dd/MM/yyyy on a DateTime
			// column gives the date in that pattern. Any failure leaves the unformatted text.
			try
			{
				if(this.formattazione == null || this.formattazione=="")
					finalText = DateTime.Parse(finalText).ToShortDateString();
				else
				{
					if(((DataSet)this.DataGridTableStyle.DataGrid.DataSource).Tables[this.DataGridTableStyle.DataGrid.DataMember].Columns[this.MappingName].DataType.IsAssignableFrom(typeof(DateTime)))
						finalText = string.Format("{0:" + this.formattazione+ "}", DateTime.Parse(text));
					else if(((DataSet)this.DataGridTableStyle.DataGrid.DataSource).Tables[this.DataGridTableStyle.DataGrid.DataMember].Columns[this.MappingName].DataType.IsAssignableFrom(typeof(Double)))
						finalText = string.Format("{0:" + this.formattazione +"}", double.Parse(text));
					else
						finalText = string.Format("{0:" + this.formattazione+ "}", text);
				}
			}
			catch
			{
			}
			g.DrawString(finalText, this.DataGridTableStyle.DataGrid.Font, foreBrush, rect, format);
			format.Dispose();
		}

		private void RollBack()
		{
			// Restores the picker to the cell as it was when Edit began: unchecked for a null
			// cell, otherwise the parsed date.
			if(this.originalText == "(None)" || this.originalText == NullText)
				this.picker.Checked = false;
			else 
				this.picker.Value = DateTime.Parse(this.originalText);
		}


	}
}
