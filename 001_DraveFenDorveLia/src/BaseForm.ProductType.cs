/*
 * Maps a logger's device type to display strings and decides whether profile saving is offered for
 * the selected logger. The two lookup methods follow the same pattern: they cast the device type
 * to int, compare it in turn against values fetched from ConstantTable, and return the
 * StringResources entry for the first match, or a fallback entry when nothing matches.
 * SaveProfileEnabled reads the form's shared selectedlogger index and loggers list, so it is only
 * meaningful after those have been filled.
 */
using System;
using System.Linq;
using System.Text;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using Singletons;


namespace DraveFen.DorveLia
{
    public partial class BaseForm : RadForm
    {
        /// <summary>
        /// Returns true only when the selected index points at an existing logger whose
        /// ProductInfo.DeviceType is TEMPTALE_4_GP; any other type, an out-of-range index or an
        /// empty list gives false.
        /// </summary>
        private bool SaveProfileEnabled()
        {
            bool show = false;

            // The index is checked against both ends before loggers is indexed, so an index past
            // the end never reaches the indexer. With an empty list the upper bound is 0, so no
            // index passes and the method returns false.
            if (selectedlogger >= 0 && selectedlogger < Convert.ToUInt32(loggers.Count))
            {
                if (loggers[selectedlogger].ProductInfo.DeviceType == DEVICE_TYPE.TEMPTALE_4_GP)
                {
                    show = true;
                }
            }
            return show;
        }

        /// <summary>
        /// Each check compares the int value of Type with a value that ConstantTable supplies at
        /// run time, and the first check that matches decides the result. If two lookups produce
        /// the same value, the earlier check wins and the later one can never be reached, so
        /// reordering these lines can change the output. Several branches return the same resource:
        /// the checks at 32 and 34 both give 15617, and those at 36 and 38 both give 15654.
        /// </summary>
        protected string GetTypeString(DEVICE_TYPE Type)
        {
            if ((int)Type == ConstantTable.GetEnumValue(4392) || (int)Type == ConstantTable.GetEnumValue(4396))
                return StringResources.GetString(15602);
            if ((int)Type == ConstantTable.GetEnumValue(4400))
                return StringResources.GetString(15617);
            if ((int)Type == ConstantTable.GetEnumValue(4404) || (int)Type == ConstantTable.GetEnumValue(4408))
                return StringResources.GetString(15617);
            if ((int)Type == ConstantTable.GetEnumValue(4412))
                return StringResources.GetString(15654);
            if ((int)Type == ConstantTable.GetEnumValue(4416))
                return StringResources.GetString(15654);
            if ((int)Type == ConstantTable.GetEnumValue(4420))
                return StringResources.GetString(15671);
            if ((int)Type == ConstantTable.GetEnumValue(4424))
                return StringResources.GetString(15688);
            if ((int)Type == ConstantTable.GetEnumValue(4428))
                return StringResources.GetString(15705);
            if ((int)Type == ConstantTable.GetEnumValue(4432) || (int)Type == ConstantTable.GetEnumValue(4436))
                return StringResources.GetString(15726);
            if ((int)Type == ConstantTable.GetEnumValue(4440))
                return StringResources.GetString(15763);
            if ((int)Type == ConstantTable.GetEnumValue(4444))
                return StringResources.GetString(15776);
            // The result also depends on InternalConstants.Branding, not only on Type. When
            // Branding matches, only the first group of three checks runs and the second group is
            // skipped entirely. A type that appears only in the skipped group falls through to the
            // checks after the block, and to the fallback at 94 if none of them match.
            if ((int)InternalConstants.Branding == ConstantTable.GetEnumValue(4448))
            {
                if ((int)Type == ConstantTable.GetEnumValue(4452) || (int)Type == ConstantTable.GetEnumValue(4456) || (int)Type == ConstantTable.GetEnumValue(4460))
                    return StringResources.GetString(15807);
                if ((int)Type == ConstantTable.GetEnumValue(4464) || (int)Type == ConstantTable.GetEnumValue(4468))
                    return StringResources.GetString(15870);
                if ((int)Type == ConstantTable.GetEnumValue(4472) || (int)Type == ConstantTable.GetEnumValue(4476))
                    return StringResources.GetString(15907);
            }
            else
            {
                // These checks are reached only when Branding does not match the value tested at
                // 52. They mirror the first group with a three-way, a two-way and a two-way test,
                // but return different resource entries.
                if ((int)Type == ConstantTable.GetEnumValue(4480) || (int)Type == ConstantTable.GetEnumValue(4484) || (int)Type == ConstantTable.GetEnumValue(4488))
                    return StringResources.GetString(15942);
                if ((int)Type == ConstantTable.GetEnumValue(4492) || (int)Type == ConstantTable.GetEnumValue(4496))
                    return StringResources.GetString(15961);
                if ((int)Type == ConstantTable.GetEnumValue(4500) || (int)Type == ConstantTable.GetEnumValue(4504))
                    return StringResources.GetString(15986);
            }
            if ((int)Type == ConstantTable.GetEnumValue(4508) || (int)Type == ConstantTable.GetEnumValue(4512))
                return StringResources.GetString(16007);
            if ((int)Type == ConstantTable.GetEnumValue(4516))
                return StringResources.GetString(16026);
            if ((int)Type == ConstantTable.GetEnumValue(4520))
                return StringResources.GetString(16061);
            if ((int)Type == ConstantTable.GetEnumValue(4524))
                return StringResources.GetString(16078);
            if ((int)Type == ConstantTable.GetEnumValue(4528) || (int)Type == ConstantTable.GetEnumValue(4532))
                return StringResources.GetString(16095);
            if ((int)Type == ConstantTable.GetEnumValue(4536) || (int)Type == ConstantTable.GetEnumValue(4540))
                return StringResources.GetString(16116);
            if ((int)Type == ConstantTable.GetEnumValue(4544))
                return StringResources.GetString(16141);
            if ((int)Type == ConstantTable.GetEnumValue(4548))
                return StringResources.GetString(16156);
            if ((int)Type == ConstantTable.GetEnumValue(4552))
                return StringResources.GetString(16179);
            if ((int)Type == ConstantTable.GetEnumValue(4556))
                return StringResources.GetString(16196);
            if ((int)Type == ConstantTable.GetEnumValue(4560))
                return StringResources.GetString(16213);
            if ((int)Type == ConstantTable.GetEnumValue(4564))
                return StringResources.GetString(16230);
            // Reached when no check above matches, including any device type this method does not
            // list, so every input yields a string.
            return StringResources.GetString(16247);
        }
        /// <summary>
        /// Reads DeviceType from the given ProductInfo and resolves it the same way GetTypeString
        /// does: the first matching ConstantTable value selects the StringResources entry. Unlike
        /// GetTypeString, this mapping does not depend on Branding.
        /// </summary>
        protected string GetProductURL(ProductInfo Info)
        {
            DEVICE_TYPE Type = Info.DeviceType;

            // This first check is a separate if and the rest form an else-if chain, but each
            // branch returns, so the behaviour is the same as one chain: checks are tried top to
            // bottom and the first match returns.
            if ((int)Type == ConstantTable.GetEnumValue(4568) || (int)Type == ConstantTable.GetEnumValue(4572))
                return StringResources.GetString(16270);
            if ((int)Type == ConstantTable.GetEnumValue(4576) || (int)Type == ConstantTable.GetEnumValue(4580) || (int)Type == ConstantTable.GetEnumValue(4584))
                return StringResources.GetString(16311);
            else if ((int)Type == ConstantTable.GetEnumValue(4588) || (int)Type == ConstantTable.GetEnumValue(4592))
                return StringResources.GetString(16352);
            else if ((int)Type == ConstantTable.GetEnumValue(4596))
                return StringResources.GetString(16393);
            else if ((int)Type == ConstantTable.GetEnumValue(4600))
                return StringResources.GetString(16434);
            else if ((int)Type == ConstantTable.GetEnumValue(4604))
                return StringResources.GetString(16475);
            else if ((int)Type == ConstantTable.GetEnumValue(4608) || (int)Type == ConstantTable.GetEnumValue(4612) || (int)Type == ConstantTable.GetEnumValue(4616))
                return StringResources.GetString(16516);
            else if ((int)Type == ConstantTable.GetEnumValue(4620))
                return StringResources.GetString(16557);
            else if ((int)Type == ConstantTable.GetEnumValue(4624) || (int)Type == ConstantTable.GetEnumValue(4628))
                return StringResources.GetString(16598);
            else if ((int)Type == ConstantTable.GetEnumValue(4632))
                return StringResources.GetString(16639);
            else if ((int)Type == ConstantTable.GetEnumValue(4636) || (int)Type == ConstantTable.GetEnumValue(4640) || (int)Type == ConstantTable.GetEnumValue(4644))
                return StringResources.GetString(16680);
            else if ((int)Type == ConstantTable.GetEnumValue(4648))
                return StringResources.GetString(16721);
            else if ((int)Type == ConstantTable.GetEnumValue(4652))
                return StringResources.GetString(16762);
            else if ((int)Type == ConstantTable.GetEnumValue(4656) || (int)Type == ConstantTable.GetEnumValue(4660))
                return StringResources.GetString(16803);
            else if ((int)Type == ConstantTable.GetEnumValue(4664))
                return StringResources.GetString(16844);
            else if ((int)Type == ConstantTable.GetEnumValue(4668))
                return StringResources.GetString(16885);
            else if ((int)Type == ConstantTable.GetEnumValue(4672))
                return StringResources.GetString(16926);
            else if ((int)Type == ConstantTable.GetEnumValue(4676))
                return StringResources.GetString(16967);
            else if ((int)Type == ConstantTable.GetEnumValue(4680) || (int)Type == ConstantTable.GetEnumValue(4684))
                return StringResources.GetString(17008);
            else if ((int)Type == ConstantTable.GetEnumValue(4688))
                return StringResources.GetString(17049);
            else if ((int)Type == ConstantTable.GetEnumValue(4692))
                return StringResources.GetString(17090);
            else if ((int)Type == ConstantTable.GetEnumValue(4696))
                return StringResources.GetString(17131);
            else if ((int)Type == ConstantTable.GetEnumValue(4700))
                return StringResources.GetString(17172);
            else if ((int)Type == ConstantTable.GetEnumValue(4704))
                return StringResources.GetString(17213);
            else if ((int)Type == ConstantTable.GetEnumValue(4708))
                return StringResources.GetString(17256);
            else if ((int)Type == ConstantTable.GetEnumValue(4712))
                return StringResources.GetString(17299);
            else if ((int)Type == ConstantTable.GetEnumValue(4716))
                return StringResources.GetString(17342);
            else
                return StringResources.GetString(16516);
        }
        /// <summary>
        /// Click handler with an empty body, so the base form does nothing when it fires. A derived
        /// form must override it to react to the click.
        /// </summary>
        protected virtual void Interface_Clicked(object sender, EventArgs e)
        {
        }

    }
}
