/*
 * Post-processes the rows already loaded into LoggerDataGrid, rewriting cell values in place.
 * FormatData optionally retitles one column header, then walks the rows. For each visited row it
 * runs the same fixed sequence: a branch chosen by whether one numeric cell is NaN, a humidity
 * bound step, a text search-and-rewrite step, and a trim. Later steps in a row read cells that
 * earlier steps may already have written, so reordering them changes the output. Column indexes,
 * start index, step and bounds all come from ConstantTable.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DraveFen;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Export;
using Singletons;

namespace DraveFen.DorveLia
{
	/// <summary>
	/// The analyzer document object.
	/// </summary>
	public partial class Document : DocumentBase
	{
		// Format the reading
		private void FormatData()
		{
			// The header is renamed only for humidity-capable data, before any rows are touched.
			if (HasHumidity) {
				GridColumnHeaderTextSetter.Invoke(RadGridColumnAt.Invoke(RadGridColumnsGetter.Invoke(LoggerDataGrid), ConstantTable.GetEnumValue(28824)), ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(28505)));
			}
			// The start index and step come from the table, and the row count is re-read on every
			// pass.
			for (int RowIndex = ConstantTable.GetEnumValue(28828); RowIndex < RowCountReader.Invoke(RadGridViewRowsGetter.Invoke(LoggerDataGrid)); RowIndex += ConstantTable.GetEnumValue(29032)) {
				// cellAt looks up the Rows collection again on each call, so every read sees
				// values written earlier in the same iteration. It is used only inside the
				// iteration that built it, so capturing RowIndex is sound.
				Func<int, GridViewCellInfo> cellAt = column => GridCellInfoAt.Invoke(GridRowInfoCellsGetter.Invoke(GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(LoggerDataGrid), RowIndex)), column);

				// This branch needs both a NaN cell and one specific device model. A NaN cell on
				// any other model falls through to the final else.
				if (DoubleIsNaNCheck.Check((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28832))))
					&& (int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == ConstantTable.GetEnumValue(28836)) {
					// The search result is an index into the cell text, and it is reused below as
					// the insertion point.
					int position = StringIndexOfString.Invoke(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28840)))), ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(28534)));
					// The text is rewritten only when the index differs from the table's sentinel
					// value.
					if (position != ConstantTable.GetEnumValue(28844)) {
						CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28848)), StringInsertAt.Invoke(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28852)))), position, StringResources.GetString(28569)));
						CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28856)), MessageFormatter.BuildMessage(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28860)))), StringResources.GetString(28578), ""));
						CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28864)), MessageFormatter.BuildMessage(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28868)))), StringResources.GetString(28593), ""));
					}
				} else if (!DoubleIsNaNCheck.Check((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28872))))) {
					// This setting chooses which pair of sensor bounds applies. Both pairs come
					// from the same sensor, SensorIndex, for every row.
					if (UserProfileLimitToRatedGetter.Invoke(UserProfileInstanceGetter.Get())) {
						// On this path each test compares a cell against the rated bound of sensor
						// SensorIndex and writes that bound shifted by a table offset.
						if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28876))) < ProductSensorUpperRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex))) {
							CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28880)), (object)(ProductSensorUpperRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex)) - ConstantTable.GetDoubleValue(28884)));
						}
						if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28892))) > ProductSensorLowerRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex))) {
							CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28896)), (object)(ProductSensorLowerRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex)) + ConstantTable.GetDoubleValue(28900)));
						}
					} else {
						// This mirrors the rated path but reads the sensor's limit bounds. Each
						// offset is its own table value.
						if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28908))) < ProductSensorUpperLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex))) {
							CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28912)), (object)(ProductSensorUpperLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex)) - ConstantTable.GetDoubleValue(28916)));
						}
						if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28924))) > ProductSensorLowerLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex))) {
							CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28928)), (object)(ProductSensorLowerLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, SensorIndex)) + ConstantTable.GetDoubleValue(28932)));
						}
					}
				} else {
					// The NaN-cell case for other device models. The cell text goes to
					// BuildMessage with the same format string as above, but with a resource
					// string instead of an empty third argument.
					CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28940)), MessageFormatter.BuildMessage(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28944)))), StringResources.GetString(28578), ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(28626))));
				}

				// These two checks compare against fixed table bounds, not sensor data, so they
				// apply the same way to every device.
				if (HasHumidity) {
					if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28948))) < ConstantTable.GetDoubleValue(28952)) {
						CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28960)), (object)ConstantTable.GetEnumValue(28964));
					}
					if ((double)GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28968))) > ConstantTable.GetDoubleValue(28972)) {
						CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28980)), (object)ConstantTable.GetEnumValue(28984));
					}
				}

				// This step runs for every visited row, whichever branch ran above, and it works
				// on the text as those branches left it.
				if (StringIndexOfString.Invoke(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(28988)))), ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(28659))) != ConstantTable.GetEnumValue(28992)) {
					CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(28996)), MessageFormatter.BuildMessage(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(29000)))), ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(28626)), ""));
					CellValueSetter.Invoke(cellAt(ConstantTable.GetEnumValue(29004)), MessageFormatter.BuildMessage(StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(29008)))), StringResources.GetString(28578), ""));
				}

				// cell is fetched before text is read. Both indexes come from the table and may
				// name different columns.
				GridViewCellInfo cell = cellAt(ConstantTable.GetEnumValue(29012));
				string text = StringCaster.Cast(GridCellInfoValueGetter.Invoke(cellAt(ConstantTable.GetEnumValue(29016))));
				// Any element not set on the next line keeps the default '\0', so it also counts
				// as a trim character.
				char[] trimChars = CharArrayCreate.CreateArray(ConstantTable.GetEnumValue(29020));
				trimChars[ConstantTable.GetEnumValue(29024)] = (char)ConstantTable.GetEnumValue(29028);
				CellValueSetter.Invoke(cell, StringTrimCharArray.Invoke(text, trimChars));
			}
		}
	}
}
