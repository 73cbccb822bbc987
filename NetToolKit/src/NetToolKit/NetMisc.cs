using System;
using System.Windows.Forms;

namespace NetToolKit
{
	/// <summary>
	/// Small helpers shared by the controls and their dialogs.
	/// </summary>
	public class NetMisc
	{
		/// <summary>
		/// Limits value to the range min..max.
		/// </summary>
		public static T NetClamp<T>(T value, T min, T max) where T : IComparable<T>
		{
			if (value.CompareTo(min) < 0)
				return min;
			if (value.CompareTo(max) > 0)
				return max;
			return value;
		}

		/// <summary>
		/// Adds each comma-separated item of data to the combo box.
		/// </summary>
		public static void PopulateCombo(ComboBox comboBox, string data)
		{
			foreach (string item in data.Split(','))
			{
				comboBox.Items.Add(item);
			}
		}
	}
}
