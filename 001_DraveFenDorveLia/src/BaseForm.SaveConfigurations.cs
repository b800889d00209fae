/*
 * Holds two BaseForm members: a background handler that saves one logger's data to a file, and a
 * routine that starts configuration work for the interfaces chosen in a panel. RegisterLoggerLTO
 * looks up the logger whose handle matches an interface, saves its data and appends the file path
 * to MainForm.Files2LTO. Every failure is written to MainForm.WriteErrorLog rather than thrown.
 * SaveConfigurations resets the shared counters and flags, then for each qualifying, checked
 * interface starts a BackgroundWorker running WizardSetInfo with the interface index. Interfaces
 * that cannot be configured are marked in red and disabled in their panel control instead.
 */
using System;
using System.Net.NetworkInformation;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Net.Security;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.Licensing;
using System.Management;

using MimeKit;
using System.Net.Mail;
using MimeKit.Text;
using DraveFen.SDK.DraveFenIO;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : RadForm
    {

        /// <summary>
        /// Runs as a DoWork handler, so it runs off the UI thread. It expects e.Argument to be an
        /// index into the settings' Interfaces list.
        /// </summary>
        protected void RegisterLoggerLTO(object sender, DoWorkEventArgs e)
        {

            int index;
            String filename;
            int cnt;
            Boolean found = false;
            ERROR_CODES error_code;

            try
            {

                // Unboxing cast: a non-int argument throws here and is logged by the catch below
                // as lto_failed.
                index = (int)e.Argument;

                // GetTempFileName creates an empty file and returns its path, and that path
                // becomes the first segment of the Path.Combine call below.
                filename = Path.GetTempFileName();

                cnt = 0;

                // Linear scan that stops at the first logger with the same handle, leaving cnt on
                // it; with no match, cnt ends equal to loggers.Count and found stays false.
                while (cnt < loggers.Count)
                {

                    // The logger is matched by the handle it was read through.
                    if (loggers[cnt].Handle == InterfaceControllerInstanceGetter.GetSettings().Interfaces[index].Handle)
                    {
                        found = true;
                        break;
                    }

                    cnt += 1;
                }

                if (found == true)
                {

                    // Each match of Globals.explodedcharpattern in the serial number is replaced
                    // by the current date with a space on each side, written year, day, month in
                    // that order. The cast to InterfaceProduct throws for other logger types, and
                    // that exception is logged by the catch.
                    filename = Path.Combine(
                        filename,
                        Regex.Replace(
                            ((InterfaceProduct)loggers[cnt]).ProductInfo.SerialNumber,
                            Globals.explodedcharpattern,
                            string.Format(" {0:yyyy.dd.MM} ", DateTime.Now),
                            RegexOptions.IgnoreCase));

                    error_code = DraveFen.SDK.DraveFenIO.DraveFenIO.LT_SaveData(InterfaceControllerInstanceGetter.GetSettings().Interfaces[index].Handle, filename);

                    // RESTRICTED_FILE_NAME counts as a usable result, so its path is queued just
                    // as on SUCCESS.
                    if (error_code == ERROR_CODES.SUCCESS || error_code == ERROR_CODES.RESTRICTED_FILE_NAME)
                    {
                        MainForm.Files2LTO.Add(filename);
                    }
                    else
                    {
                        // Log entries are key=value parts joined with InternalConstants.S and
                        // ended by InternalConstants.Kmeansageeol; the other two branches use the
                        // same shape.
                        string[] cleanfile = new string[] {
                                "function=clean_file",
                                string.Format("date={0:yyyy-MM-dd HH:mm:ss.fff}", DateTime.Now),
                                "message=" + error_code.ToString(),
                                InternalConstants.Kmeansageeol
                                };

                        MainForm.WriteErrorLog(string.Join(InternalConstants.S, cleanfile));
                    }
                }
                else
                {
                    // No logger shares this interface's handle, so nothing is saved.
                    string[] lto_failed = new string[] {
                            "function=lto_failed",
                            string.Format("date={0:yyyy-MM-dd HH:mm:ss.fff}", DateTime.Now),
                            "message=Cannot initialize device",
                            InternalConstants.Kmeansageeol
                            };

                    MainForm.WriteErrorLog(string.Join(InternalConstants.S, lto_failed));
                }

            }
            catch (Exception exc)
            {
                // Any exception, including a failed cast or a throwing save, is logged with its
                // message under function=lto_failed.
                string[] message = new string[] {
                        "function=lto_failed",
                        string.Format("date={0:yyyy-MM-dd HH:mm:ss.fff}", DateTime.Now),
                        "message=" + exc.Message,
                        InternalConstants.Kmeansageeol
                        };

                MainForm.WriteErrorLog(string.Join(InternalConstants.S, message));
            }

        }

        /// <summary>
        /// Empty virtual hook; subclasses override it to supply their own configure step.
        /// </summary>
        protected virtual void RunConfigure()
        {
        }

        protected virtual void SaveConfigurations(RadScrollablePanel Panel)
        {
            // LEDs are switched off and the wait cursor is shown before any work starts.
            // operations then counts only the workers started by this call.
            InterfaceStatusUpdater.SetLedMode(LED_MODE.NONE);
            ControlCursorSetter.Apply(this, CursorsWaitCursorGetter.Get());
            operations = 0;
            processed = 0;

            pollinterfaces = false;

            for (int cnt = 0; cnt < InterfaceControllerInstanceGetter.GetSettings().Interfaces.Count; cnt++)
            {

                // An interface must pass every gate in turn: selected, descriptive text longer
                // than a table constant, a substring of that text equal to a resource string, and
                // status flags.
                if (AttachedInterfaceAttachedGetter.IsSelected(InterfaceControllerInstanceGetter.GetSettings().Interfaces[cnt]))
                {
                    if (ObjectToString.GetText(InterfaceControllerInstanceGetter.GetSettings().Interfaces[cnt].Interface).Length > ConstantTable.GetEnumValue(4964))
                    {
                        if (ObjectToString.GetText(InterfaceControllerInstanceGetter.GetSettings().Interfaces[cnt].Interface).Substring(ConstantTable.GetEnumValue(4968), ConstantTable.GetEnumValue(4972)) == StringResources.GetString(17884))
                        {
                            // The panel control is taken by the same index cnt, so
                            // PanelContainer.Controls must be in the same order as Interfaces. The
                            // cast is not guarded here.
                            ConfigureControl infoctrl = (ConfigureControl)Panel.PanelContainer.Controls[cnt];

                            // Four outcomes follow. If OK, IP configured and checked, a worker is
                            // started. If OK and IP configured but unchecked, the LED is only
                            // cleared. If OK but NOT_CONFIGURED_IP, or if not OK, a red message is
                            // shown and the control is unselected and disabled.
                            if (InterfaceControllerInstanceGetter.GetSettings().Interfaces[cnt].Interface.StatusFlags.HasFlag(INTERFACE_STATUS.OK))
                            {
                                if (!InterfaceControllerInstanceGetter.GetSettings().Interfaces[cnt].Interface.StatusFlags.HasFlag(INTERFACE_STATUS.NOT_CONFIGURED_IP))
                                {
                                    if (ConfigureControlSelectedGetter.IsChecked(infoctrl))
                                    {
                                        operations += 1;

                                        // The device mode picks the time-to-complete value. One
                                        // mode gets its own value, five modes share a second
                                        // value, and every other mode falls back to a third.
                                        int mode = (int)ConfigureControlDeviceModelGetter.GetMode(infoctrl);
                                        if (mode == ConstantTable.GetEnumValue(4988))
                                        {
                                            ConfigureControlSetTimeToComplete.SetMode(infoctrl, ConstantTable.GetEnumValue(5020));
                                        }
                                        else if (mode == ConstantTable.GetEnumValue(4992) || mode == ConstantTable.GetEnumValue(4996) || mode == ConstantTable.GetEnumValue(5000) || mode == ConstantTable.GetEnumValue(5004) || mode == ConstantTable.GetEnumValue(5008))
                                        {
                                            ConfigureControlSetTimeToComplete.SetMode(infoctrl, ConstantTable.GetEnumValue(5016));
                                        }
                                        else
                                        {
                                            ConfigureControlSetTimeToComplete.SetMode(infoctrl, ConstantTable.GetEnumValue(5012));
                                        }

                                        ConfigureControlStart.Apply(infoctrl);
                                        // A new worker is created for each interface, and
                                        // WizardSetInfo receives cnt as its argument.
                                        // RunWorkerAsync returns at once, so the workers run
                                        // alongside one another and alongside this loop.
                                        BackgroundWorker worker = new BackgroundWorker();
                                        worker.DoWork += new DoWorkEventHandler(WizardSetInfo);
                                        worker.RunWorkerAsync(cnt);
                                    }
                                    else
                                    {
                                        // The interface is not checked, so only its LED is cleared
                                        // and no work is counted.
                                        ERROR_CODES error_code = InterfaceControllerUpdateLedMode.Configure(cnt, LED_MODE.NONE, false);
                                    }
                                }
                                else
                                {
                                    // The text is a resource format filled with the product name.
                                    // It is shown in red and repeated in the tooltip, and the
                                    // control is then unselected and disabled so it cannot be
                                    // rerun.
                                    string message = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(17887)), StringResources.GetString(14765), InternalConstants.ProductName);
                                    TextSetter.SetText(infoctrl, message);
                                    ControlForeColorSetter.SetColor(infoctrl, ColorRedGetter.GetColor());
                                    ConfigureControlShowNotApplied.Reset(infoctrl);
                                    ConfigureControlLoggerToolTipSetter.SetToolTip(infoctrl, StringConcatThree.FormatMessage(InternalConstants.ProductName, StringResources.GetString(17924), message));
                                    Singletons.ConfigureControlSelectedSetter.SetValue(infoctrl, false);
                                    ControlEnabledSetter2.SetEnabled(infoctrl, false);

                                    ERROR_CODES error_code = InterfaceControllerUpdateLedMode.Configure(cnt, LED_MODE.NONE, false);
                                }
                            }
                            else
                            {
                                // The interface status lacks OK, so the same red, disabled
                                // treatment is applied with a different resource message.
                                string message = InternalConstants.ResM.GetString(StringResources.GetString(17927));
                                TextSetter.SetText(infoctrl, message);
                                ControlForeColorSetter.SetColor(infoctrl, ColorRedGetter.GetColor());
                                ConfigureControlShowNotApplied.Reset(infoctrl);
                                ConfigureControlLoggerToolTipSetter.SetToolTip(infoctrl, StringConcatThree.FormatMessage(InternalConstants.ProductName, StringResources.GetString(17924), message));
                                Singletons.ConfigureControlSelectedSetter.SetValue(infoctrl, false);
                                ControlEnabledSetter2.SetEnabled(infoctrl, false);

                                InterfaceControllerUpdateLedMode.Configure(cnt, LED_MODE.NONE, false);
                            }
                        }
                    }
                }
            }

            // Set once the loop has queued its workers; because RunWorkerAsync does not block,
            // workers may still be running at this point.
            complete = true;
        }
    }
}
