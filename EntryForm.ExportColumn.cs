using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

public sealed partial class EntryForm : Form
{
	/// <summary>
	/// One field of an exported entry line. The export writes the fields in the positions of the
	/// import profile, so an exported file reads back with the same profile.
	/// </summary>
	private sealed class ExportColumn
	{
		/// <summary>Returns the field's text for one grid row.</summary>
		public Func<DataGridViewRow, DetailRecord, string> Getter;

		private ExportColumn(Func<DataGridViewRow, DetailRecord, string> getter)
		{
			Getter = getter;
		}

		/// <summary>
		/// Returns the columns for positions 1 up to the highest configured one; a position the
		/// profile leaves unused is written empty. The date column of the import is not exported.
		/// </summary>
		public static ExportColumn[] GetForView(EntryForm form, DetailRecord options)
		{
			SortedDictionary<int, ExportColumn> byPosition = new SortedDictionary<int, ExportColumn>();
			Add(byPosition, options.GetWidth(), Text(-415593741));
			Add(byPosition, options.GetHeight(), Text(-415504440));
			Add(byPosition, options.GetDepth(), Text(-415504657));
			Add(byPosition, options.GetOffset(), Text(-415504656));
			// The total is written only where the profile reads it, which is without price and quantity.
			if (options.GetDepth() == 0 && options.GetOffset() == 0)
			{
				Add(byPosition, options.GetLimit(), new ExportColumn(GetTotal));
			}
			Add(byPosition, options.GetMinimum(), Text(-415504868));
			Add(byPosition, options.GetMaximum(), Text(-415504397));
			Add(byPosition, options.GetStep(), Text(-415504628));
			Add(byPosition, options.GetMode(), Text(-415504462));
			Add(byPosition, options.GetStart(), Text(-415504693));
			Add(byPosition, options.GetEnd(), Text(-415504861));
			int count = 0;
			foreach (int position in byPosition.Keys)
			{
				count = Math.Max(count, position);
			}
			ExportColumn[] columns = new ExportColumn[count];
			for (int i = 0; i < count; i++)
			{
				ExportColumn column;
				columns[i] = byPosition.TryGetValue(i + 1, out column) ? column : new ExportColumn((row, profile) => string.Empty);
			}
			return columns;
		}

		private static void Add(SortedDictionary<int, ExportColumn> byPosition, int position, ExportColumn column)
		{
			if (position > 0)
			{
				byPosition[position] = column;
			}
		}

		/// <summary>A column that writes one value of the row's entry as text.</summary>
		private static ExportColumn Text(int key)
		{
			string name = ResourceStore.ResolveString(key);
			return new ExportColumn((row, profile) =>
			{
				DataRowView view = row.DataBoundItem as DataRowView;
				if (view == null || view.Row[name] == DBNull.Value)
				{
					return string.Empty;
				}
				return Convert.ToString(view.Row[name]);
			});
		}

		/// <summary>Writes quantity times price, as the import's total reads it back.</summary>
		private static string GetTotal(DataGridViewRow row, DetailRecord profile)
		{
			DataRowView view = row.DataBoundItem as DataRowView;
			if (view == null)
			{
				return string.Empty;
			}
			return ((decimal)view.Row[ResourceStore.ResolveString(-415504657)] * (decimal)view.Row[ResourceStore.ResolveString(-415504656)]).ToString();
		}
	}
}
