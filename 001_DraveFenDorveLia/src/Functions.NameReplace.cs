/*
 * Expands placeholder tokens in a saved text template into current values. NameStringReplace runs
 * one long chain of substitutions. It first fills in dates and times from the current clock in
 * several formats, environment values and special folder paths. When a ProductInfo is supplied, it
 * then fills in reading times, identity fields, a sensor text and record-start times. Token texts
 * and format strings all come from StringResources, and the enum and index values come from
 * ConstantTable. Any exception is caught and traced, and the text built so far is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DraveFen;
using DraveFen.SDK.DraveFenIO;
using System.Linq;
using System.Drawing.Imaging;
using Telerik.WinControls.UI.Docking;
using Singletons;
using Color = System.Drawing.Color;
using CalibrationItem = DraveFen.SDK.DraveFenIO.CalibrationItem;

namespace DraveFen.DorveLia
{
    sealed partial class Functions
    {
        /// <summary>
        /// SavedString is the template and is never changed in place; every step reassigns Replace.
        /// SensorIndex defaults to 0, which picks the first product-level text further down. Info
        /// may be null, and the method then stops after the clock and environment tokens.
        /// </summary>
        internal static string NameStringReplace(ProductInfo Info, string SavedString, short SensorIndex = 0)
        {
            // Replace is seeded before the try block so the catch path can still return it. That
            // way a failure on the very first call hands back the untouched template rather than
            // null.
            var Replace = SavedString;
            try
            {
                // The variables dictionary is read once and reused for all six name lookups below.
                // Each lookup goes through ConvertObjectToString, so a missing entry yields
                // whatever text that helper makes of the lookup result.
                IDictionary environmentVariables = EnvironmentVariableSource.GetVariables();
                var chartOptions = UserProfileInstanceGetter.GetInstance().ChartOptions;
                DateTime now = DateTimeNowGetter.GetNow();
                // This date substitution runs before the whole-template checks below. A template
                // made only of this date token is therefore already expanded when those checks
                // compare it.
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(45580),
                    DateTimeToStringFormat.Format(ref now, ChartOptionsDateFormatGetter.GetDateFormat(chartOptions)));
                // This test compares the whole normalized template, not a part of it. It is equal
                // only when the template is exactly this text. The same resource, 116872, is the
                // token used in the environment substitution further down.
                if (StringsAreEqual.AreEqual(StringNormalizer.Normalize(Replace), StringResources.GetString(116872)))
                {
                    // The template is swapped for resource 161660, which is itself the token
                    // substituted from a different variable a few steps later. So a template that
                    // is only the 116872 token takes that other variable's value, not the one
                    // normally paired with it.
                    Replace = StringResources.GetString(161660);
                }
                // As above, a template equal to this text after normalization is replaced
                // wholesale by a fixed resource string. This happens before any token
                // substitution.
                if (StringsAreEqual.AreEqual(StringNormalizer.Normalize(Replace), StringResources.GetString(161685)))
                {
                    Replace = StringResources.GetString(161706);
                }
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161733),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(161756))));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161777),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(161804))));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161829),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(161848))));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(116872),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(116855))));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161865),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(161886))));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161660),
                    ConvertObjectToString.GetExceptionText(DictionaryValueByName.GetValue(environmentVariables, StringResources.GetString(161905))));
                // The enum value from ConstantTable is cast to Environment.SpecialFolder, so the
                // token expands to that folder's path on this machine.
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161928),
                    EnvironmentGetFolderPath.GetFolderPath((Environment.SpecialFolder)ConstantTable.GetEnumValue(155788)));
                // The clock is read again before each formatted value rather than once. Tokens
                // filled moments apart can therefore straddle a second or midnight boundary and
                // disagree slightly.
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161949),
                    DateTimeToStringFormat.Format(ref now, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161960),
                    EnvironmentGetFolderPath.GetFolderPath((Environment.SpecialFolder)ConstantTable.GetEnumValue(155792)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(161995),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(66261)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162006),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162013)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162018),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162029)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162038),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162047)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162054),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162061)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162066),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162077)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162086),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162095)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162102),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162109)));
                now = DateTimeNowGetter.GetNow();
                // The value from DateTimeToOADateCall is truncated toward zero by the int cast,
                // dropping any fractional part. For example, 2.5 becomes 2, so the token gets a
                // whole number.
                int dateNumber = (int)DateTimeToOADateCall.Convert(ref now);
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(17477),
                    IntToString.Format(ref dateNumber));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162114),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162121)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162126),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162131)));
                // The day-of-year number is formatted with a format string from resources rather
                // than a date pattern. This lets the number be padded or styled independently of
                // the date formats above.
                dateNumber = DateTimeDayOfYearGetter.GetValue(DateTimeNowGetter.GetNow());
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162136),
                    IntToStringWithFormat.Format(ref dateNumber, StringResources.GetString(66281)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162147),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(162061)));
                now = DateTimeNowGetter.GetNow();
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162160),
                    DateTimeToStringFormat.Format(ref now, StringResources.GetString(66261)));
                // Without product info, every product, sensor and record token is left as written
                // in the returned text. Only clock, environment and folder tokens have been
                // expanded at this point.
                if (Info == null)
                {
                    return Replace;
                }
                // Each product time goes through InfoDateConverter with the same Info before
                // formatting. Date tokens use the chart options date format, and time tokens use
                // its time format.
                DateTime infoTime = InfoDateConverter.Convert(ProductInfoFirstReadingGetter.GetFirstTime(Info), Info);
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162171),
                    DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162194),
                    DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162215), ProductInfoProductIdGetter.GetProductName(Info));
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162222), ProductInfoSerialNumberGetter.GetText(Info));
                uint infoNumber = ProductInfoNumberOfStartsGetter.GetNumber(Info);
                // The number of starts is read as a uint and formatted through FlagsFormatter
                // before substitution.
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162243), FlagsFormatter.Format(ref infoNumber));
                // The value for this token is the product name with every match of resource 37283
                // substituted by an empty string. So the token gets a trimmed form of the name.
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162268),
                    MessageFormatter.BuildMessage(ProductInfoProductIdGetter.GetProductName(Info), StringResources.GetString(37283), ""));
                infoTime = InfoDateConverter.Convert(ProductInfoFirstReadingGetter.GetFirstTime(Info), Info);
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162289),
                    DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162312),
                    DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                // The sensor-name token is left untouched when SensorIndex equals this constant.
                // Index 0 takes its text from ProductUserInfoGetter, and every other index from
                // ProductUserInfo2Getter.
                if (SensorIndex != ConstantTable.GetEnumValue(155796))
                {
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(23672),
                        SensorIndex == 0 ? ProductUserInfoGetter.GetText(Info) : ProductUserInfo2Getter.GetText(Info));
                }
                // The sensor text is fetched only when its token is actually present in the
                // current text. The fetch is also skipped when SensorIndex equals the excluded
                // ConstantTable value, and in that case the token stays as written.
                if (StringContainsText.Contains(Replace, StringResources.GetString(151514)))
                {
                    if (SensorIndex != ConstantTable.GetEnumValue(155800))
                    {
                        var sensorText = SensorUserInfoGetter.GetText(Info, SensorIndex);
                        Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(151514), sensorText);
                    }
                }
                // A non-zero count fills the six record tokens from the record-start and
                // last-reading times. A zero count substitutes all six with empty strings. Either
                // way, none of those tokens survives as raw text once this branch runs.
                if (ProductInfoDeviceTypeAsUInt.GetCount(Info) != 0u)
                {
                    infoTime = InfoDateConverter.Convert(ProductRecordStartGetter.GetEventTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162333),
                        DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                    infoTime = InfoDateConverter.Convert(ProductRecordStartGetter.GetEventTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162356),
                        DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                    infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162379),
                        DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                    infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162404),
                        DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions)));
                    // The combined tokens are built from a date string and a time string of the
                    // same instant, joined by resource 17924. The time is converted again before
                    // each format call, so each formatted string starts from a fresh conversion.
                    infoTime = InfoDateConverter.Convert(ProductRecordStartGetter.GetEventTime(Info), Info);
                    var eventDate = DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions));
                    infoTime = InfoDateConverter.Convert(ProductRecordStartGetter.GetEventTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162429),
                        StringConcatThree.FormatMessage(eventDate, StringResources.GetString(17924),
                            DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions))));
                    infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                    var lastDate = DateTimeToStringFormat.Format(ref infoTime, ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions));
                    infoTime = InfoDateConverter.Convert(ProductInfoLastReadingGetter.GetLastTime(Info), Info);
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162442),
                        StringConcatThree.FormatMessage(lastDate, StringResources.GetString(17924),
                            DateTimeToStringFormat.Format(ref infoTime, ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions))));
                }
                else
                {
                    // These blanks mirror the six tokens of the branch above one for one. Any
                    // token added there needs a matching empty substitution here to avoid leaking
                    // into the output.
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162333), "");
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162356), "");
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162379), "");
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162404), "");
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162429), "");
                    Replace = MessageFormatter.BuildMessage(Replace, StringResources.GetString(162442), "");
                }
            }
            catch (Exception Ex)
            {
                // The diagnostic message is an array of lines whose size and slot positions come
                // from ConstantTable. Each slot must fall within that size, or this handler would
                // throw itself.
                string[] lines = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(155804));
                lines[ConstantTable.GetEnumValue(155808)] = StringResources.GetString(162457);
                DateTime failureTime = DateTimeNowGetter.GetNow();
                // The failure time is taken at the moment of handling, not when the substitution
                // started.
                lines[ConstantTable.GetEnumValue(155812)] = DateFormatter.FormatTime(ref failureTime);
                lines[ConstantTable.GetEnumValue(155816)] = StringResources.GetString(4113);
                lines[ConstantTable.GetEnumValue(155820)] = ConvertObjectToString.GetExceptionText(Ex);
                lines[ConstantTable.GetEnumValue(155824)] = StringResources.GetString(4178);
                // The joined lines go to the diagnostics trace and the exception is not rethrown.
                // Callers therefore cannot tell a failure from a successful result.
                DiagnosticsTraceWriteLine.ReportError(StringConcatArray.JoinLines(lines));
            }
            // Both the normal path and the catch path end here. After a failure, the text may be
            // partly substituted, keeping every step completed before the exception.
            return Replace;
        }
    }

}
