/*
 * Fills the settings form's chart, language and palette controls and handles two of its UI events.
 * Menu items insert their text into the text box held in their Tag. The chart options grid is
 * rebuilt from AddChartOptions. The language and palette drop-downs select entries that match the
 * stored appData.Default values. Calling LoadChartOptions with ResetGrid needs a selected grid
 * row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
	public partial class Settings : RadForm
	{
		/// <summary>
		/// Maps the marker drop-down index through a fixed offset, scale and base, so every step of
		/// the index changes the size by the same amount.
		/// </summary>
		private int ConvertMarkSize()
		{
			return (ChartMarkerSizeDropDown.SelectedIndex + IntTable.GetEnumValue(193096)) * IntTable.GetEnumValue(193100) + IntTable.GetEnumValue(193104);
		}

		private void DragDropService_PreviewDragHint(object sender, PreviewDragHintEventArgs e)
		{
			e.UseDefaultHint = IntTable.GetEnumValue(193108) != 0;
		}

		private void DropDownButtonClick(object sender, EventArgs e)
		{
			// The sender must be a RadMenuItem whose Tag is a RadTextBox, or these casts throw.
			RadTextBox radTextBox = (RadTextBox)((RadMenuItem)sender).Tag;
			string text = ((RadMenuItem)sender).Text;
			// When the item text contains the separator string, only the text before its first
			// occurrence is inserted.
			if (text.IndexOf(StringTable.GetString(37268)) != IntTable.GetEnumValue(193112))
			{
				text = ((RadMenuItem)sender).Text.Substring(IntTable.GetEnumValue(193116), text.IndexOf(StringTable.GetString(37268)));
			}
			radTextBox.Text = radTextBox.Text.Insert(radTextBox.SelectionStart, text);
			// Moves the selection start to the end of the text after the insertion.
			radTextBox.Select(radTextBox.Text.Length, IntTable.GetEnumValue(193120));
			// The date format is refreshed only while the date and time page is selected.
			if (SettingsPages.SelectedPage == SettingsDateTime)
			{
				UpdateDateFormat();
			}
		}

		private void LoadChartOptions(bool ResetGrid = false)
		{
			int index = IntTable.GetEnumValue(193124);
			if (ResetGrid)
			{
				// The row index is read before the rows are cleared, because clearing removes the
				// selection; this throws if no row is selected.
				index = DefaultChartOptionsGrid.SelectedRows[IntTable.GetEnumValue(193128)].Index;
				DefaultChartOptionsGrid.Rows.Clear();
			}

			foreach (DataRow row in AddChartOptions().Rows)
			{
				var newRow = DefaultChartOptionsGrid.Rows.AddNew();
				newRow.Cells[IntTable.GetEnumValue(193132)].Value = row[IntTable.GetEnumValue(193136)];
				newRow.Cells[IntTable.GetEnumValue(193140)].Value = row[IntTable.GetEnumValue(193144)];
				newRow.Cells[IntTable.GetEnumValue(193148)].Value = row[IntTable.GetEnumValue(193152)];
				// This column must hold a boxed int, or the cast throws.
				newRow.Cells[IntTable.GetEnumValue(193156)].Value = (int)row[IntTable.GetEnumValue(193160)];
				// Row height is scaled by the main form's display scale.
				newRow.Height = (int)(IntTable.GetScaledInt(193164) * MainForm.ScaleValue);
			}

			if (ResetGrid)
			{
				DefaultChartOptionsGrid.Rows[index].IsCurrent = IntTable.GetEnumValue(193168) != 0;
			}

			DefaultChartOptionsGrid.Columns[IntTable.GetEnumValue(193172)].Width = IntTable.GetEnumValue(193176);
		}

		private void LoadLanguage()
		{
			if (LanguageDropDown.Items.Count > IntTable.GetEnumValue(193180))
			{
				// Selects a fallback item first, so one item is selected even when no culture
				// below matches.
				LanguageDropDown.Items[IntTable.GetEnumValue(193184)].Selected = IntTable.GetEnumValue(193188) != 0;
			}

			foreach (var item in LanguageDropDown.Items)
			{
				if ((string)item.Value == appData.Default.CultureInfo)
				{
					item.Selected = IntTable.GetEnumValue(193192) != 0;
				}
			}
		}

		private void LoadPalettes()
		{
			// Removes items from the end while the count stays above a threshold, which keeps the
			// leading items.
			for (int num = ChartPaletteDropDown.Items.Count; num > IntTable.GetEnumValue(193208); num -= IntTable.GetEnumValue(193204))
			{
				if (num > IntTable.GetEnumValue(193196))
				{
					ChartPaletteDropDown.Items.RemoveAt(num - IntTable.GetEnumValue(193200));
				}
			}
			ChartPaletteDropDown.Items.Sort();
			// These two fixed entries are added after the sort, ahead of the enum palettes.
			ChartPaletteDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(196638))));
			ChartPaletteDropDown.Items.Add(new RadListDataItem(InternalConstants.ResM.GetString(StringTable.GetString(196669))));
			Array values = Enum.GetValues(typeof(ChartColorPalette));
			int num2 = IntTable.GetEnumValue(193212);
			foreach (object obj in values)
			{
				// The counter starts at a table value and grows on each pass, so enum values are
				// skipped while it is zero.
				if (num2 != 0)
				{
					if (obj.ToString() != InternalConstants.ResM.GetString(StringTable.GetString(162756)) && obj.ToString() != StringTable.GetString(196700))
					{
						ChartPaletteDropDown.Items.Add(new RadListDataItem(obj.ToString()));
					}
					if (Convert.ToInt32(appData.Default.ChartOptions.CurrentColourPalette) > IntTable.GetEnumValue(193216) && ((ChartColorPalette)Convert.ToInt32(appData.Default.ChartOptions.CurrentColourPalette)).ToString() == obj.ToString())
					{
						ChartPaletteDropDown.Items.Last().Selected = IntTable.GetEnumValue(193220) != 0;
					}
				}
				num2 += IntTable.GetEnumValue(193224);
			}
			// These two stored palette values select a fixed entry by index instead of an enum
			// name.
			if (Convert.ToInt32(appData.Default.ChartOptions.CurrentColourPalette) == IntTable.GetEnumValue(193228))
			{
				ChartPaletteDropDown.SelectedIndex = IntTable.GetEnumValue(193232);
			}
			if (Convert.ToInt32(appData.Default.ChartOptions.CurrentColourPalette) == IntTable.GetEnumValue(193236))
			{
				ChartPaletteDropDown.SelectedIndex = IntTable.GetEnumValue(193240);
			}
		}
	}
}
