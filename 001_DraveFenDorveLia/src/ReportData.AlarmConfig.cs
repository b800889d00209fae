/*
 * Builds a report table of alarm settings from the AlertControl flags and AlertDelay values held
 * in DraveFenInfo. GetAlarmConfig adds the columns and then walks a range of row indices. The
 * start, end and step of that range, every column index, array slot and comparison value come
 * through AlarmConfigValue from the shared IntTable, and all text comes from StringTable or the
 * resource manager. Row index 0 and one looked-up index get alarm state text. Two other looked-up
 * indices get delay descriptions. HasAlertControl and AlarmStateText are the shared flag test and
 * text builder used by each branch.
 */
#pragma warning disable IDE1005
#pragma warning disable IDE1006
#pragma warning disable IDE0028
#pragma warning disable IDE0044
#pragma warning disable IDE0060
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using Microsoft.VisualBasic;
using Singletons;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
namespace DraveFen.DorveLia
{
	public partial class ReportData
	{
		/// <summary>
		/// The Select attribute lets data-source designers pick this method as the one that reads
		/// the table.
		/// </summary>
		[DataObjectMethod(DataObjectMethodType.Select)]
		public DataTable GetAlarmConfig()
		{
			// The first column comes from TableColumnAdder. The other four are plain string
			// columns whose names are taken from StringTable.
			DataTable table = new DataTable();
			TableColumnAdder.AddColumn(table, Singletons.StringTable.GetString(166515));
			table.Columns.Add(Singletons.StringTable.GetString(166540), typeof(string));
			table.Columns.Add(Singletons.StringTable.GetString(166565), typeof(string));
			table.Columns.Add(Singletons.StringTable.GetString(166588), typeof(string));
			table.Columns.Add(Singletons.StringTable.GetString(166613), typeof(string));
			// Turns an AlertDelay count into time. For example, an interval of 600 divided by a
			// looked-up 60 gives a factor of 10. The int cast drops any fraction.
			int delayFactor = (int)(ProductInfoLogIntervalGetter.GetValue(DraveFenInfo) / (uint)AlarmConfigValue(161088));
			// Each pass adds exactly one row. A row whose index matches none of the branches below
			// is still added, with every cell left as DBNull.
			for (int rowIndex = AlarmConfigValue(161092); rowIndex < AlarmConfigValue(161640); rowIndex += AlarmConfigValue(161636))
			{
				DataRow row = table.NewRow();
				// Row 0 is tested by literal value, so this block runs only if the looked-up start
				// index is 0 or less.
				if (rowIndex == 0)
				{
					// The first two cells take raw text read for this instance, not the
					// tab-prefixed form.
					row[AlarmConfigValue(161096)] = ReportDataAlarmStateText.Read(this, AlarmConfigValue(161100));
					row[AlarmConfigValue(161104)] = ReportDataAlarmStateText.Read(this, AlarmConfigValue(161108));
					// The outer flag decides whether this cell is written at all. Inside it, the
					// first test that passes wins, so the inner flag outranks the delay comparison
					// and the second flag. The final else is the fallback text.
					if (HasAlertControl(161112, 161116))
					{
						if (HasAlertControl(161120, 161124))
						{
							row[AlarmConfigValue(161128)] = AlarmStateText(166636);
						}
						else if (DraveFenInfo.AlertDelay[AlarmConfigValue(161132)] == AlarmConfigValue(161136))
						{
							row[AlarmConfigValue(161140)] = AlarmStateText(166671);
						}
						else if (HasAlertControl(161144, 161148))
						{
							row[AlarmConfigValue(161152)] = AlarmStateText(166700);
						}
						else
						{
							row[AlarmConfigValue(161156)] = AlarmStateText(166733);
						}
					}
					// Same decision chain for a second AlertControl/AlertDelay entry, writing its
					// own column.
					if (HasAlertControl(161160, 161164))
					{
						if (HasAlertControl(161168, 161172))
						{
							row[AlarmConfigValue(161176)] = AlarmStateText(166636);
						}
						else if (DraveFenInfo.AlertDelay[AlarmConfigValue(161180)] == AlarmConfigValue(161184))
						{
							row[AlarmConfigValue(161188)] = AlarmStateText(166671);
						}
						else if (HasAlertControl(161192, 161196))
						{
							row[AlarmConfigValue(161200)] = AlarmStateText(166700);
						}
						else
						{
							row[AlarmConfigValue(161204)] = AlarmStateText(166733);
						}
					}
				}
				// Delay-description row: the first two cells are set to empty strings so they show
				// blank rather than DBNull.
				if (rowIndex == AlarmConfigValue(161208))
				{
					row[AlarmConfigValue(161212)] = "";
					row[AlarmConfigValue(161216)] = "";
					if (HasAlertControl(161220, 161224))
					{
						// Text is built only when the inner flag is clear and the delay differs
						// from the looked-up value. Otherwise the cell stays DBNull.
						if (!HasAlertControl(161228, 161232) && DraveFenInfo.AlertDelay[AlarmConfigValue(161236)] != AlarmConfigValue(161240))
						{
							// Slots are filled by looked-up index, and string.Concat joins them in
							// array order. So the slot numbers, not the statement order, set the
							// text order. Any slot left unset is null, which Concat treats as
							// empty.
							string[] values = new string[AlarmConfigValue(161248)];
							values[AlarmConfigValue(161252)] = tab;
							// The delay count times delayFactor (e.g. 3 × 10 = 30) goes through
							// TimeSpanFromIntSeconds and is then formatted. The second argument is
							// true when a looked-up value is non-zero.
							values[AlarmConfigValue(161256)] = ParsingFormatTimeSpan.Format(TimeSpanFromIntSeconds.ToText(DraveFenInfo.AlertDelay[AlarmConfigValue(161260)] * delayFactor), AlarmConfigValue(161264) != 0);
							values[AlarmConfigValue(161268)] = Singletons.StringTable.GetString(43357);
							// The unscaled delay count is shown next to the formatted time.
							values[AlarmConfigValue(161272)] = DraveFenInfo.AlertDelay[AlarmConfigValue(161276)].ToString();
							values[AlarmConfigValue(161280)] = Singletons.StringTable.GetString(17924);
							values[AlarmConfigValue(161284)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, Singletons.StringTable.GetString(166764));
							values[AlarmConfigValue(161288)] = Singletons.StringTable.GetString(43792);
							row[AlarmConfigValue(161244)] = string.Concat(values);
						}
					}
					// Same delay text for the second entry, written to its own column.
					if (HasAlertControl(161292, 161296))
					{
						if (!HasAlertControl(161300, 161304) && DraveFenInfo.AlertDelay[AlarmConfigValue(161308)] != AlarmConfigValue(161312))
						{
							string[] values2 = new string[AlarmConfigValue(161320)];
							values2[AlarmConfigValue(161324)] = tab;
							values2[AlarmConfigValue(161328)] = ParsingFormatTimeSpan.Format(TimeSpanFromIntSeconds.ToText(DraveFenInfo.AlertDelay[AlarmConfigValue(161332)] * delayFactor), AlarmConfigValue(161336) != 0);
							values2[AlarmConfigValue(161340)] = Singletons.StringTable.GetString(43357);
							values2[AlarmConfigValue(161344)] = DraveFenInfo.AlertDelay[AlarmConfigValue(161348)].ToString();
							values2[AlarmConfigValue(161352)] = Singletons.StringTable.GetString(17924);
							values2[AlarmConfigValue(161356)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, Singletons.StringTable.GetString(166764));
							values2[AlarmConfigValue(161360)] = Singletons.StringTable.GetString(43792);
							row[AlarmConfigValue(161316)] = string.Concat(values2);
						}
					}
				}
				// Repeats the row-0 state-text layout, using a different set of looked-up indices
				// and flags.
				if (rowIndex == AlarmConfigValue(161364))
				{
					row[AlarmConfigValue(161368)] = ReportDataAlarmStateText.Read(this, AlarmConfigValue(161372));
					row[AlarmConfigValue(161376)] = ReportDataAlarmStateText.Read(this, AlarmConfigValue(161380));
					if (HasAlertControl(161384, 161388))
					{
						if (HasAlertControl(161392, 161396))
						{
							row[AlarmConfigValue(161400)] = AlarmStateText(166636);
						}
						else if (DraveFenInfo.AlertDelay[AlarmConfigValue(161404)] == AlarmConfigValue(161408))
						{
							row[AlarmConfigValue(161412)] = AlarmStateText(166671);
						}
						else if (HasAlertControl(161416, 161420))
						{
							row[AlarmConfigValue(161424)] = AlarmStateText(166700);
						}
						else
						{
							row[AlarmConfigValue(161428)] = AlarmStateText(166733);
						}
					}
					if (HasAlertControl(161432, 161436))
					{
						if (HasAlertControl(161440, 161444))
						{
							row[AlarmConfigValue(161448)] = AlarmStateText(166636);
						}
						else if (DraveFenInfo.AlertDelay[AlarmConfigValue(161452)] == AlarmConfigValue(161456))
						{
							row[AlarmConfigValue(161460)] = AlarmStateText(166671);
						}
						else if (HasAlertControl(161464, 161468))
						{
							row[AlarmConfigValue(161472)] = AlarmStateText(166700);
						}
						else
						{
							row[AlarmConfigValue(161476)] = AlarmStateText(166733);
						}
					}
				}
				// Repeats the delay-description layout for another looked-up row index.
				if (rowIndex == AlarmConfigValue(161480))
				{
					row[AlarmConfigValue(161484)] = "";
					row[AlarmConfigValue(161488)] = "";
					if (HasAlertControl(161492, 161496))
					{
						if (!HasAlertControl(161500, 161504) && DraveFenInfo.AlertDelay[AlarmConfigValue(161508)] != AlarmConfigValue(161512))
						{
							string[] values3 = new string[AlarmConfigValue(161520)];
							values3[AlarmConfigValue(161524)] = tab;
							values3[AlarmConfigValue(161528)] = ParsingFormatTimeSpan.Format(TimeSpanFromIntSeconds.ToText(DraveFenInfo.AlertDelay[AlarmConfigValue(161532)] * delayFactor), AlarmConfigValue(161536) != 0);
							values3[AlarmConfigValue(161540)] = Singletons.StringTable.GetString(43357);
							values3[AlarmConfigValue(161544)] = DraveFenInfo.AlertDelay[AlarmConfigValue(161548)].ToString();
							values3[AlarmConfigValue(161552)] = Singletons.StringTable.GetString(17924);
							values3[AlarmConfigValue(161556)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, Singletons.StringTable.GetString(166764));
							values3[AlarmConfigValue(161560)] = Singletons.StringTable.GetString(43792);
							row[AlarmConfigValue(161516)] = string.Concat(values3);
						}
					}
					if (HasAlertControl(161564, 161568))
					{
						if (!HasAlertControl(161572, 161576) && DraveFenInfo.AlertDelay[AlarmConfigValue(161580)] != AlarmConfigValue(161584))
						{
							string[] values4 = new string[AlarmConfigValue(161592)];
							values4[AlarmConfigValue(161596)] = tab;
							values4[AlarmConfigValue(161600)] = ParsingFormatTimeSpan.Format(TimeSpanFromIntSeconds.ToText(DraveFenInfo.AlertDelay[AlarmConfigValue(161604)] * delayFactor), AlarmConfigValue(161608) != 0);
							values4[AlarmConfigValue(161612)] = Singletons.StringTable.GetString(43357);
							values4[AlarmConfigValue(161616)] = DraveFenInfo.AlertDelay[AlarmConfigValue(161620)].ToString();
							values4[AlarmConfigValue(161624)] = Singletons.StringTable.GetString(17924);
							values4[AlarmConfigValue(161628)] = ResourceManagerGetString.GetResource(InternalConstants.ResM, Singletons.StringTable.GetString(166764));
							values4[AlarmConfigValue(161632)] = Singletons.StringTable.GetString(43792);
							row[AlarmConfigValue(161588)] = string.Concat(values4);
						}
					}
				}
				// The row is added whether or not any branch wrote to it.
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// Static lookup used for every index, bound and constant in this class. The same id always
		/// maps to whatever IntTable returns for it.
		/// </summary>
		private static int AlarmConfigValue(int id)
		{
			return Singletons.IntTable.GetEnumValue(id);
		}

		/// <summary>
		/// The first id chooses which AlertControl entry to read. The second id is cast to the
		/// ALERT_CONTROL flag tested in that entry.
		/// </summary>
		private bool HasAlertControl(int indexId, int valueId)
		{
			return EnumFlagChecker.IsSet(DraveFenInfo.AlertControl[AlarmConfigValue(indexId)], (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)AlarmConfigValue(valueId));
		}

		/// <summary>
		/// Returns object so the result can go straight into a DataRow cell. The text is tab
		/// combined with the resource string named by the StringTable entry.
		/// </summary>
		internal object AlarmStateText(int textId)
		{
			return StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, Singletons.StringTable.GetString(textId)));
		}
	}
}
