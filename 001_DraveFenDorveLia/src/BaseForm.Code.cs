/*
 * Sorts a panel of ConfigureControl entries by comparing each control's DeviceModel with a
 * requested DEVICE_TYPE, and records the chosen category in configtype. ActivateType walks the
 * panel's controls once. Each ConfigureControl is hidden and disconnected, then passed to
 * ListOfConfiguras.ShowConfigure or ListOfConfiguras.ClearConfigure by a chain of separate Type
 * checks. In profile mode, several families store the first matching model in firstType, where EEE
 * means nothing is stored yet; later controls are kept only if they fit that model. Outside
 * profile mode, repeatconfigure makes the TP, TP_X and TP_2_3 families read the same stored value,
 * so calls share that state.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DraveFen;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using static DraveFen.DorveLia.Errors;

using Telerik.WinControls;
using Telerik.WinControls.UI;
namespace DraveFen.DorveLia
{
  public partial class BaseForm : RadForm
  {

    #region Functions

    /// <summary>
    /// Hides and disconnects every ConfigureControl on the panel, then keeps or clears each one by
    /// comparing its DeviceModel with Type. Profile switches the TP, TP_X and TP_2_3 families from
    /// exact pairing to storing the first matching model in firstType. The method returns nothing:
    /// its results are the ShowConfigure and ClearConfigure calls and the value left in configtype.
    /// If the panel holds no ConfigureControl, or only EEE ones, configtype keeps whatever value it
    /// had before the call.
    /// </summary>
    protected void ActivateType(DraveFen.SDK.DraveFenIO.DEVICE_TYPE Type, RadScrollablePanel Panel, bool Profile = false)
    {
      // This keeps true as true and turns any other value into false; it does not depend on Type
      // or on the panel.
      configcontinue = (configcontinue == true) ? true : false;

      // The loop runs once per child of the panel's inner container, in that collection's order.
      // The order matters in profile mode, because the first qualifying control decides firstType
      // for the rest.
      foreach (Control c in Panel.PanelContainer.Controls)
      {
        // Children that are not ConfigureControl give null here and are skipped entirely, so they
        // stay as visible and connected as they were.
        ConfigureControl Selectedcontrol = c as ConfigureControl;
        if (Selectedcontrol != null)
        {
          // Every ConfigureControl is hidden before any type test. A control that no branch below
          // matches therefore stays hidden from this method's point of view.
          Selectedcontrol.Visible = false;
          // Disconnect is requested for every ConfigureControl, including ones that a branch below
          // will show again, so no control keeps its connection across a change of type.
          Selectedcontrol.CallDisconnect(true);

          // The type checks below are plain ifs, not else-ifs. Every block whose Type test passes
          // runs in order, and each one sets configtype again. TP_2_3 is tested both in the
          // TP_2_3/TPH_2_3 block and in the later TP_2_3/TPO_2_3/TP_2_3_redchip block, so for that
          // Type both blocks act on the same control. A Type that no block names leaves the
          // control hidden, with neither ShowConfigure nor ClearConfigure called.
          if (Selectedcontrol.DeviceModel != DraveFen.SDK.DraveFenIO.DEVICE_TYPE.EEE)
          {
            // A Sample request keeps only controls whose model is Humidity_Sample; every other
            // model on the panel is cleared.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Humidity_Sample)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.Sample;
            }

            // Three sample Types share one accepted set of models, so any of them keeps a
            // TP_2_3_Contact, Sample_2_3_New or Sample_maginal control. All three map to the same
            // Sample configtype.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample_2_3 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample_maginal || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample_2_3_new)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_Contact || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample_2_3_New || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Sample_maginal)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.Sample;
            }

            // Both sides of the non-short-circuit | are plain comparisons, so it gives the same
            // result as ||.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_1_1_2)
            {
              // Profile mode accepts TP and TP_1_1_2 controls together, but only the model seen
              // first is then shown. For example, with controls TP, TP_1_1_2, TP in that order and
              // firstType at EEE, firstType becomes TP, the first and third are shown and the
              // second is cleared.
              if (Profile)
              {
                if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_1_1_2)
                {
                  // EEE acts as the "nothing stored yet" marker for firstType. This method only
                  // writes firstType while it still equals EEE and never sets it back, so a value
                  // stored by an earlier call stays in force.
                  if (firstType == DEVICE_TYPE.EEE)
                  {
                    firstType = Selectedcontrol.DeviceModel;
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else if (firstType == Selectedcontrol.DeviceModel)
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else
                  {
                    ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }
                // In profile mode the configtype is TP whether the request was TP or TP_1_1_2.
                configtype = (byte)DeviceTypes.TP;
              }
              else
              {
                // Without Profile, the pairing is exact: a TP request keeps only TP controls and a
                // TP_1_1_2 request keeps only TP_1_1_2 controls.
                if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP && Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP) | (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_1_1_2 && Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_1_1_2))
                {
                  // When repeatconfigure is set, an exact match must also equal the stored
                  // firstType. For example, a TP request with firstType TP_1_1_2 clears every TP
                  // control.
                  if (repeatconfigure)
                  {
                    if (firstType != Selectedcontrol.DeviceModel)
                    {
                      ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                    }
                    else
                    {
                      ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                    }
                  }
                  else
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }

                // Non-profile mode keeps the requested variant in configtype, so TP_1_1_2 gives
                // DeviceTypes.TP_1_1_2, unlike the profile branch.
                configtype = (byte)((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP) ? DeviceTypes.TP : DeviceTypes.TP_1_1_2);

              }
            }
            // Any of the four 2_3 Types keeps any of the four matching models, so a TP_2_3 request
            // also keeps TPH_2_3 controls here. The later TP_2_3 block then runs again for the
            // same control.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_2_3 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_new || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_2_3_new)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_2_3 | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_New | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_2_3_New)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_1_1_2)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_1_1_2)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TPH_1_1_2;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TPH;
            }
            // These four Types form one group. Any of them keeps a control of any of the four
            // models and yields configtype TP_TPH.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Sample | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Standard | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Contact | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_LCD)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Sample | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Standard | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Contact | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPH_LCD)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_TPH;
            }
            // A DraveFen_HAL_RHT type shows controls that report Humidity, not DraveFen_HAL_RHT.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_HAL_RHT)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Humidity)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.DraveFen_HAL_RHT;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_LD;
            }
            // LDR, LDR_Marginal and TP_LIR_1 share one group, and all of them map to configtype
            // LDR.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_Marginal | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LIR_1)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_Marginal | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LIR_1)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.LDR;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_L)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_L)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_L;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD_standard)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD_standard)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_LD_standard;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD_NTC)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_LD_NTC)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_LD_NTC;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_mA)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_mA)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.mx1x_mA;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Voltage_0to3V)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Voltage_0to3V)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_Voltage_0to3V;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_010V)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_010V)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.mx1x_010V;
            }
            
            // TP_X_DPDT is accepted as a request here, but the profile branch below does not list
            // it among the control models it keeps.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2 | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_DPDT | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2)
            {
              if (Profile)
              {
                // Only TP_X, TP_X_1_2 and TP_X_1_1_2 controls can set or match firstType here; a
                // TP_X_DPDT control always goes to the clear branch in profile mode.
                if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2 | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2)
                {
                  if (firstType == DEVICE_TYPE.EEE)
                  {
                    firstType = Selectedcontrol.DeviceModel;
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else if (firstType == Selectedcontrol.DeviceModel || firstType == DEVICE_TYPE.TP_X_DPDT && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2))
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else
                  {
                    ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }
                // In profile mode every TP_X-family request gives configtype TP_X.
                configtype = (byte)DeviceTypes.TP_X;
              }
              else
              {
                // Since | binds tighter than &&, each half reads as (request in pair) && (control
                // in same pair). The pairs are {TP_X, TP_X_1_2} and {TP_X_DPDT, TP_X_1_1_2}. For
                // example, a TP_X_1_2 request keeps TP_X controls but clears TP_X_1_1_2 ones.
                if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2 && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2)) | (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_DPDT | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2 && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_DPDT | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2)))
                {
                  if (repeatconfigure)
                  {
                    // With repeatconfigure set, a control passes when it equals firstType, or when
                    // firstType is anything but TP_X and the control is TP_X_1_2 or TP_X_1_1_2.
                    // For example, firstType TP_X clears a TP_X_1_2 control, while firstType
                    // TP_X_DPDT keeps it.
                    if (firstType == Selectedcontrol.DeviceModel || firstType != DEVICE_TYPE.TP_X && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_1_2))
                    {
                      ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                    }
                    else
                    {
                      ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                    }
                  }
                  else
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }
                // The pair decides the stored category: TP_X and TP_X_1_2 give TP_X, while
                // TP_X_DPDT and TP_X_1_1_2 give TP_X_DPDT.
                configtype = (byte)((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_X_1_2) ? DeviceTypes.TP_X : DeviceTypes.TP_X_DPDT);

              }
            }

            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_NTC)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_NTC)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_NTC;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.LDR_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_N)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_N)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_N;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_DDDT)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_DDDT)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_DDDT;
            }
            // This block runs after the 2_3 block above, so for a TP_2_3 request its Show or Clear
            // call comes second for the same control.
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip)
            {
              if (Profile)
              {
                if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip)
                {
                  if (firstType == DEVICE_TYPE.EEE)
                  {
                    firstType = Selectedcontrol.DeviceModel;
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else if (firstType == Selectedcontrol.DeviceModel || firstType != DEVICE_TYPE.TPO_2_3 && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip))
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                  else
                  {
                    ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }
                // The profile branch stores TP_2_3 for all three requests in this family.
                configtype = (byte)DeviceTypes.TP_2_3;
              }
              else
              {
                // Read with | before &&, TP_2_3 and TPO_2_3 requests accept either of those two
                // models, while TP_2_3_redchip accepts only its own model.
                if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 | Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3 && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3 | Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3)) | (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip && Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip))
                {
                  if (repeatconfigure)
                  {
                    // With repeatconfigure set, a control passes when it equals firstType, or when
                    // firstType is not TP_2_3 and the control is TPO_2_3 or TP_2_3_redchip. For
                    // example, firstType TP_2_3 clears a TPO_2_3 control.
                    if (firstType == Selectedcontrol.DeviceModel || firstType != DEVICE_TYPE.TP_2_3 && (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TPO_2_3 || Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3_redchip))
                    {
                      ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                    }
                    else
                    {
                      ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                    }
                  }
                  else
                  {
                    ListOfConfiguras.ShowConfigure(this, Selectedcontrol);
                  }
                }
                else
                {
                  ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
                }

                // Only a TP_2_3 request stores TP_2_3; TPO_2_3 and TP_2_3_redchip both store
                // TPO_2_3. For example, a TP_2_3_redchip request gives DeviceTypes.TPO_2_3.
                configtype = (byte)((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_2_3) ? DeviceTypes.TP_2_3 : DeviceTypes.TPO_2_3);

              }
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_010V_2_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_010V_2_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.mx1x_010V_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_mA_2_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.Mx1x_mA_2_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.mx1x_mA_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_NTC_2_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_NTC_2_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_NTC_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Voltage_0to3V_2_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_Voltage_0to3V_2_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_Voltage_0to3V_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_3_2_3)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LDR_3_2_3)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.LDR_3_2_3;
            }
            if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_DPDT)
            {
              if (Selectedcontrol.DeviceModel == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TP_DPDT)
              {
                ListOfConfiguras.ShowConfigure(this, Selectedcontrol);

              }
              else
              {
                ListOfConfiguras.ClearConfigure(this, Selectedcontrol);

              }
              configtype = (byte)DeviceTypes.TP_DPDT;
            }

          }
          else
          {
            // A control whose model is EEE, the value used as "not set" for firstType, is always
            // cleared, whatever Type or Profile is.
            ListOfConfiguras.ClearConfigure(this, Selectedcontrol);
          }
        }
      }
    }


    #endregion
  }
}
