/*
 * Carries a row index and a boolean value to handlers of BoolValueChangedEventHandler. Both
 * properties are settable, so a handler can change the values that later handlers or the raiser
 * read.
 */
using System;

namespace MivaLor
{
	public delegate void BoolValueChangedEventHandler(object sender, BoolValueChangedEventArgs e);

	/// <summary>
	/// Summary description for BoolValueChangedEventArgs.
	/// </summary>
	public class BoolValueChangedEventArgs : EventArgs
	{
		#region Private members
		private int _row;
		private bool _value;
        #endregion
        #region Constructors

        public BoolValueChangedEventArgs(int row, bool val)
		{
			_row = row;
			_value = val;
        }

        #endregion
        #region Public methods

        public int Row
		{
			get
			{
				return _row;
			}
			set
			{
				_row = value;
			}
		}

        public bool BoolValue
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
        }

        #endregion
    }
}
