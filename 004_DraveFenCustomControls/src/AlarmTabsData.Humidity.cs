/*
 * Manages the humidity alarm tab. It seeds the humidity track bar and the low/high humidity
 * spinners, keeps the two spinners at least 0.1 apart and copies them into the track bar's first
 * range. It also keeps the consecutive count no larger than the accumulative count and refreshes
 * the delay labels. spinactive is raised while the spinners write to the track bar, and the
 * spinner handlers do nothing while slideractive is raised.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.CustomControls.Resources;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : UserControl
    {
        /// <summary>
        /// Fills each label's %s placeholder with loginterval seconds times the count, e.g. 30 and
        /// count 4 give 120 seconds, or with NoTimeLT when that delay is off. Skipped while the
        /// humidity page is hidden.
        /// </summary>
        private void SetDelayedAlarmTextHum()
        {
            if (HumidityAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            };
            if (AccumulativeCheckHum.Checked)
            {
                AccumulativeLabelHum.Text = Resources.Resources.AccumulativeTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * AccumulativeCountHum.Value)), true));
            }
            else
            {
                AccumulativeLabelHum.Text = Resources.Resources.AccumulativeTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            };

            if (ConsecutiveCheckHum.Checked)
            {
                ConsecutiveLabelHum.Text = Resources.Resources.ConsecutiveTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * ConsecutiveCountHum.Value)), true));
            }
            else
            {
                ConsecutiveLabelHum.Text = Resources.Resources.ConsecutiveTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            };
        }

        /// <summary>
        /// Equal bounds are replaced by 20 to 80. Bounds are clamped to the track bar's current
        /// limits and swapped if reversed, e.g. (90, 10) becomes 10 to 90, before being written to
        /// the range and the spinners. The track bar limits are set to 0 to 100 only after that.
        /// </summary>
        private void SetHumidity(double Start, double End)
        {
            if (Start == End)
            {
                Start = 20;
                End = 80;
            }
            if (Start < HumTrackBar.Minimum)
            {
                Start = HumTrackBar.Minimum;
            };
            if (Start > HumTrackBar.Maximum)
            {
                Start = HumTrackBar.Maximum;
            };
            if (End < HumTrackBar.Minimum)
            {
                End = HumTrackBar.Minimum;
            };
            if (End > HumTrackBar.Maximum)
            {
                End = HumTrackBar.Maximum;
            };
            if (Start > End)
            {
                double Temp = Start;
                Start = End;
                End = Temp;
            };

            HumTrackBar.Ranges[0].Start = (float)Start;
            HumTrackBar.Ranges[0].End = (float)End;

            LowHumAlarm.Value = (decimal)Start;
            HighHumAlarm.Value = (decimal)End;

            HumTrackBar.Minimum = 0;
            HumTrackBar.Maximum = 100;
        }

        private void AlarmIndicateCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            HumidityIndicateSetting();
        }

        private void ConsecutiveCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ExtendedAlarmCheckHum();
        }

        private void AccumulativeCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ExtendedAlarmCheckHum();
        }

        /// <summary>
        /// Keeps low at least 0.1 below high by pushing high up, so low 50 with high 50 makes high
        /// 50.1. End is written before Start so a rising Start never briefly passes the old End.
        /// </summary>
        private void LowHumAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (HumTrackBar.Ranges.Count > 0 && !slideractive)
            {
                spinactive = true;
                if (LowHumAlarm.Value > HighHumAlarm.Value - 0.1M)
                {
                    HighHumAlarm.Value = LowHumAlarm.Value + 0.1M;
                }
                HumTrackBar.Ranges[0].End = (float)HighHumAlarm.Value;
                HumTrackBar.Ranges[0].Start = (float)LowHumAlarm.Value;
                spinactive = false;
            }
        }

        /// <summary>
        /// Pushes low down when high comes within 0.1 of it. Here Start is written first so a
        /// falling End never briefly sits below the old Start.
        /// </summary>
        private void HighHumAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (HumTrackBar.Ranges.Count > 0 && !slideractive)
            {
                spinactive = true;
                if ((HighHumAlarm.Value < LowHumAlarm.Value + 0.1M))
                {
                    LowHumAlarm.Value = HighHumAlarm.Value - 0.1M;
                }
                HumTrackBar.Ranges[0].Start = (float)LowHumAlarm.Value;
                HumTrackBar.Ranges[0].End = (float)HighHumAlarm.Value;
                spinactive = false;
            }
        }
        
        /// <summary>
        /// Keeps consecutive no larger than accumulative: consecutive 6 against accumulative 4
        /// raises accumulative to 6.
        /// </summary>
        private void ConsecutiveCountHum_ValueChanged(object sender, EventArgs e)
        {
            if (ConsecutiveCountHum.Value > AccumulativeCountHum.Value)
            {
                AccumulativeCountHum.Value = ConsecutiveCountHum.Value;
            }
            SetDelayedAlarmTextHum();
        }

        /// <summary>
        /// Lowering accumulative below consecutive pulls consecutive down to match, e.g.
        /// accumulative 3 against consecutive 5 sets consecutive to 3.
        /// </summary>
        private void AccumulativeCountHum_ValueChanged(object sender, EventArgs e)
        {
            if (AccumulativeCountHum.Value < ConsecutiveCountHum.Value)
            {
                ConsecutiveCountHum.Value = AccumulativeCountHum.Value;
            }
            SetDelayedAlarmTextHum();
        }

        private void LeaveEnabledCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            //ignored
        }

    }
}
