using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Singletons;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
		/// <summary>
		/// Rebuilds the legend from GraphOptions, ProductInfo, HasHumidity and the legend flags.
		/// Entries appear in the order they are appended here: the reading entries first, then the
		/// flag-driven marker entries.
		/// </summary>
		private void SetChartLegend()
		{
			LegendAlignmentSetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24788)), (StringAlignment)ConstantTable.GetEnumValue(24792));
			LegendBackColorSetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24796)), ColorFromArgbChannels.Create(ConstantTable.GetScaledInt(24800), ConstantTable.GetScaledInt(24804), ConstantTable.GetScaledInt(24808), ConstantTable.GetScaledInt(24812)));
			LegendBorderWidthSetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24816)), ConstantTable.GetEnumValue(24820));
			LegendBorderColorSetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24824)), ColorGrayGetter.Create());
			// This acts on the same LegendCustomItemsGetter collection that every entry below is
			// appended to, and it runs before the first append.
			LegendItemsClear.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24828))));
			LegendItem firstLegendItem = NewLegendItem.Create();
			LegendItemNameSetter.Invoke(firstLegendItem, SeriesLegendTextGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24832))));
			LegendImageOps.Invoke(firstLegendItem, (LegendImageStyle)ConstantTable.GetEnumValue(24836));
			LegendItemBorderWidthSetter.Invoke(firstLegendItem, ConstantTable.GetEnumValue(24840));
			// When ChartOptionsShowMarkersGetter is true, the marker style comes from GraphOptions and a size and
			// LegendMarkerBorderWidthSetter value are set. Otherwise a fixed style from ConstantTable is used
			// and no size is set.
			if (ChartOptionsShowMarkersGetter.Invoke(GraphOptions))
			{
				LegendItemMarkerStyleSetter.Invoke(firstLegendItem, (MarkerStyle)ChartOptionsGraphMarkerStyleGetter.Invoke(GraphOptions));
				MarkerSizeOps.Invoke(firstLegendItem, ConstantTable.GetEnumValue(24844));
				LegendMarkerBorderWidthSetter.Invoke(firstLegendItem, ConstantTable.GetEnumValue(24848));
			}
			else
			{
				LegendItemMarkerStyleSetter.Invoke(firstLegendItem, (MarkerStyle)ConstantTable.GetEnumValue(24852));
			}
			// Below this threshold, cells, visibility and marker color are taken from the
			// ChartPaletteColorsGetter collection. At or above it, they are taken from the ChartSeriesAt
			// lookup through SeriesColorGetter. Both branches must set the same three properties.
			if (ChartOptionsGraphCyclesGetter.Invoke(GraphOptions) < ConstantTable.GetEnumValue(24856))
			{
				LegendItemCellsOps.Invoke(firstLegendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24860)]);
				LegendItemMarkerBorderColorSetter.Invoke(firstLegendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24864)]);
				MarkerColorOps.Invoke(firstLegendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24868)]);
			}
			else
			{
				LegendItemCellsOps.Invoke(firstLegendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24872))));
				LegendItemMarkerBorderColorSetter.Invoke(firstLegendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24876))));
				MarkerColorOps.Invoke(firstLegendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24880))));
			}
			// Without humidity, only firstLegendItem is appended (in the else branch), so neither
			// legendItem nor legendItem2 can appear.
			if (HasHumidity)
			{
				LegendItem legendItem = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legendItem, SeriesLegendTextGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24884))));
				LegendImageOps.Invoke(legendItem, (LegendImageStyle)ConstantTable.GetEnumValue(24888));
				LegendItemBorderWidthSetter.Invoke(legendItem, ConstantTable.GetEnumValue(24892));
				if (ChartOptionsShowMarkersGetter.Invoke(GraphOptions))
				{
					LegendItemMarkerStyleSetter.Invoke(legendItem, (MarkerStyle)ChartOptionsGraphMarkerStyleGetter.Invoke(GraphOptions));
					// This gives legendItem the style from ChartOptionsInspectMarkerStyleGetter instead of
					// ChartOptionsGraphMarkerStyleGetter, so the second entry matches its own series. It must
					// stay after the earlier assignment, or it would be overwritten.
					LegendItemMarkerStyleSetter.Invoke(legendItem, (MarkerStyle)ChartOptionsInspectMarkerStyleGetter.Invoke(GraphOptions));
					MarkerSizeOps.Invoke(legendItem, ConstantTable.GetEnumValue(24896));
					LegendMarkerBorderWidthSetter.Invoke(legendItem, ConstantTable.GetEnumValue(24900));
				}
				else
				{
					LegendItemMarkerStyleSetter.Invoke(legendItem, (MarkerStyle)ConstantTable.GetEnumValue(24904));
				}
				// Uses the same threshold split as for firstLegendItem, so both entries always take their
				// values from the same source.
				if (ChartOptionsGraphCyclesGetter.Invoke(GraphOptions) < ConstantTable.GetEnumValue(24908))
				{
					LegendItemCellsOps.Invoke(legendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24912)]);
					LegendItemMarkerBorderColorSetter.Invoke(legendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24916)]);
					MarkerColorOps.Invoke(legendItem, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24920)]);
				}
				else
				{
					LegendItemCellsOps.Invoke(legendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24924))));
					LegendItemMarkerBorderColorSetter.Invoke(legendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24928))));
					MarkerColorOps.Invoke(legendItem, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24932))));
				}
				// firstLegendItem is appended before legendItem so the first entry keeps its place. Each
				// path appends firstLegendItem exactly once, here or in the else branch.
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24936))), firstLegendItem);
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24940))), legendItem);
				// This third entry depends on ChartOptions from a fresh
				// UserProfileInstanceGetter.Create(), not on GraphOptions. The ChartOptionsShowMarkersGetter setting
				// therefore does not affect it, and its marker style is always the fixed one.
				if (ChartOptionsShowInspectionMarksGetter.Invoke(UserProfileInstanceGetter.Create().ChartOptions))
				{
					LegendItem legendItem2 = NewLegendItem.Create();
					// The label is a resource formatted with readingsscale, so a change of scale
					// changes the text.
					LegendItemNameSetter.Invoke(legendItem2, MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27123)), StringResources.GetString(27079), readingsscale));
					LegendImageOps.Invoke(legendItem2, (LegendImageStyle)ConstantTable.GetEnumValue(24944));
					LegendItemBorderWidthSetter.Invoke(legendItem2, ConstantTable.GetEnumValue(24948));
					LegendItemMarkerStyleSetter.Invoke(legendItem2, (MarkerStyle)ConstantTable.GetEnumValue(24952));
					if (ChartOptionsGraphCyclesGetter.Invoke(GraphOptions) < ConstantTable.GetEnumValue(24956))
					{
						LegendItemCellsOps.Invoke(legendItem2, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24960)]);
						LegendItemMarkerBorderColorSetter.Invoke(legendItem2, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24964)]);
						MarkerColorOps.Invoke(legendItem2, ChartPaletteColorsGetter.Invoke(LoggerChartView)[ConstantTable.GetEnumValue(24968)]);
					}
					else
					{
						LegendItemCellsOps.Invoke(legendItem2, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24972))));
						LegendItemMarkerBorderColorSetter.Invoke(legendItem2, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24976))));
						MarkerColorOps.Invoke(legendItem2, SeriesColorGetter.Invoke(ChartSeriesAt.Invoke(ChartSeriesGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24980))));
					}
					LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24984))), legendItem2);
				}
			}
			else
			{
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(24988))), firstLegendItem);
			}
			// Each flag adds at most one entry, appended after the reading entries. The order of
			// these blocks is the order shown in the legend.
			if (legenddownload)
			{
				LegendItem legend4 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend4, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27461)));
				LegendImageOps.Invoke(legend4, (LegendImageStyle)ConstantTable.GetEnumValue(24992));
				LegendItemMarkerStyleSetter.Invoke(legend4, (MarkerStyle)ChartOptionsDownloadMarkerStyleGetter.Invoke(GraphOptions));
				MarkerSizeOps.Invoke(legend4, ConstantTable.GetEnumValue(24996));
				// The color comes from GraphOptions, wrapped by ColorFromArgbValue. Visibility uses a fresh
				// ColorSilverGetter value, the same pattern as the inspect, calibrated and paused
				// entries.
				MarkerColorOps.Invoke(legend4, ColorFromArgbValue.Create(ChartOptionsDownloadColorGetter.Invoke(GraphOptions)));
				LegendItemMarkerBorderColorSetter.Invoke(legend4, ColorSilverGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25000))), legend4);
			}
			if (legendinspect)
			{
				LegendItem legend5 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend5, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22086)));
				LegendImageOps.Invoke(legend5, (LegendImageStyle)ConstantTable.GetEnumValue(25004));
				LegendItemMarkerStyleSetter.Invoke(legend5, (MarkerStyle)ChartOptionsInspectMarkerStyleReader.Invoke(GraphOptions));
				MarkerSizeOps.Invoke(legend5, ConstantTable.GetEnumValue(25008));
				MarkerColorOps.Invoke(legend5, ColorFromArgbValue.Create(ChartOptionsInspectColorGetter.Invoke(GraphOptions)));
				LegendItemMarkerBorderColorSetter.Invoke(legend5, ColorSilverGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25012))), legend5);
			}
			if (legendinvalid)
			{
				LegendItem legend6 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend6, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27504)));
				LegendImageOps.Invoke(legend6, (LegendImageStyle)ConstantTable.GetEnumValue(25016));
				LegendItemMarkerStyleSetter.Invoke(legend6, (MarkerStyle)InvalidMarkerProvider.Invoke(GraphOptions));
				MarkerSizeOps.Invoke(legend6, ConstantTable.GetEnumValue(25020));
				MarkerColorOps.Invoke(legend6, ColorFromArgbValue.Create(ChartOptionsInvalidColorGetter.Invoke(GraphOptions)));
				// Color and visibility are both given the same ChartOptionsInvalidColorGetter value.
				LegendItemMarkerBorderColorSetter.Invoke(legend6, ColorFromArgbValue.Create(ChartOptionsInvalidColorGetter.Invoke(GraphOptions)));
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25024))), legend6);
			}
			if (legendalarm)
			{
				LegendItem legend7 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend7, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27555)));
				LegendImageOps.Invoke(legend7, (LegendImageStyle)ConstantTable.GetEnumValue(25028));
				// The alarm entry sets a dash style and ColorTransparentGetter cells instead of a
				// marker style, size and color. The clock entry below is built the same way.
				LegendItemBorderDashStyleSetter.Invoke(legend7, (ChartDashStyle)ConstantTable.GetEnumValue(25032));
				LegendItemBorderWidthSetter.Invoke(legend7, ConstantTable.GetEnumValue(25036));
				LegendItemCellsOps.Invoke(legend7, ColorTransparentGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25040))), legend7);
			}
			if (legendcalibrated)
			{
				LegendItem legend9 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend9, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27592)));
				LegendImageOps.Invoke(legend9, (LegendImageStyle)ConstantTable.GetEnumValue(25044));
				LegendItemMarkerStyleSetter.Invoke(legend9, (MarkerStyle)ConstantTable.GetEnumValue(25048));
				MarkerSizeOps.Invoke(legend9, ConstantTable.GetEnumValue(25052));
				// The calibrated entry is the only one whose color comes from ColorBlueGetter.
				// Its marker style is fixed, not taken from GraphOptions.
				MarkerColorOps.Invoke(legend9, ColorBlueGetter.Create());
				LegendItemMarkerBorderColorSetter.Invoke(legend9, ColorSilverGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25056))), legend9);
			}
			if (legendpaused)
			{
				LegendItem legend10 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend10, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27631)));
				LegendImageOps.Invoke(legend10, (LegendImageStyle)ConstantTable.GetEnumValue(25060));
				LegendItemMarkerStyleSetter.Invoke(legend10, (MarkerStyle)ChartOptionsPausedMarkerStyleGetter.Invoke(GraphOptions));
				MarkerSizeOps.Invoke(legend10, ConstantTable.GetEnumValue(25064));
				MarkerColorOps.Invoke(legend10, ColorFromArgbValue.Create(ChartOptionsPausedColorGetter.Invoke(GraphOptions)));
				LegendItemMarkerBorderColorSetter.Invoke(legend10, ColorSilverGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25068))), legend10);
			}
			// The clock entry needs both legendclock and a matching product. The product matches
			// two ProductInfoDeviceModelGetter values or eleven DeviceTypeReader values. For any other
			// product, legendclock has no effect.
			if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25072) || (int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25076) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25080) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25084) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25088) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25092) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25096) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25100) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25104) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25108) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25112) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25116) || (int)DeviceTypeReader.Invoke(ProductInfo) == ConstantTable.GetEnumValue(25120))
			{
				if (legendclock)
				{
					LegendItem legend11 = NewLegendItem.Create();
					LegendItemNameSetter.Invoke(legend11, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27670)));
					LegendImageOps.Invoke(legend11, (LegendImageStyle)ConstantTable.GetEnumValue(25124));
					LegendItemBorderDashStyleSetter.Invoke(legend11, (ChartDashStyle)ConstantTable.GetEnumValue(25128));
					LegendItemBorderWidthSetter.Invoke(legend11, ConstantTable.GetEnumValue(25132));
					LegendItemCellsOps.Invoke(legend11, ColorTransparentGetter.Create());
					LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25136))), legend11);
				}
			}
			// The min/max-clear entry has a fixed style and a ColorCrimsonGetter color, and it is
			// always the last entry appended.
			if (legendminmaxclear)
			{
				LegendItem legend13 = NewLegendItem.Create();
				LegendItemNameSetter.Invoke(legend13, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(27717)));
				LegendImageOps.Invoke(legend13, (LegendImageStyle)ConstantTable.GetEnumValue(25140));
				LegendItemMarkerStyleSetter.Invoke(legend13, (MarkerStyle)ConstantTable.GetEnumValue(25144));
				MarkerSizeOps.Invoke(legend13, ConstantTable.GetEnumValue(25148));
				MarkerColorOps.Invoke(legend13, ColorCrimsonGetter.Create());
				LegendItemMarkerBorderColorSetter.Invoke(legend13, ColorSilverGetter.Create());
				LegendItemsAdd.Invoke(LegendCustomItemsGetter.Invoke(LegendAt.Invoke(ChartLegendsGetter.Invoke(LoggerChartView), ConstantTable.GetEnumValue(25152))), legend13);
			}
		}
	}
}
