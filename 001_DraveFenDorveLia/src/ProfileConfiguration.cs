/*
 * Runs the profile configuration window and its step-by-step wizard. The constructor lays out the
 * panels and buttons according to the display scale and the operating system, and resets the
 * wizard flags. CheckInterfaces shows a loading marker and reloads the logger list. It then either
 * starts the interface update or falls back to LabelPlugIn. CloseHideForm resets the same flags,
 * disposes the loggers and interface controls, and hands the window position and export-button
 * state back to MainForm.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
  /// <summary>
  /// A ProfileConfiguration.
  /// </summary>
  public partial class ProfileConfiguration : BaseForm
  {
    private static ProductInfo configprofile;
    private double firmware;
    private DEVICE_TYPE model;
    public Profiles ParentWindow;
    internal bool Active;
    private IContainer components;
    private RadGridView ConfigWizardStepsGrid;
    private RadScrollablePanel InterfaceScrollPanel;
    internal RadScrollablePanel MainScrollPanel;
    private RadButton ConfigureCancelButton;
    private RadButton ConfigureHelpButton;
    private RadButton ConfigureAgainButton;
    private RadButton ConfigureNextButton;
    private ToolTip ConfigTTControl;
    private RadCheckBox PreserveDescriptionCheck;
    private RadButton RecoverButton;

    /// <summary>
    /// Creates a new ProfileConfiguration.
    /// </summary>
    public ProfileConfiguration()
      : base()
    {
      ParentWindow = MainForm.CurrentProfiles;
      Profiles.SetStyle(InternalConstants.MainStyle, InternalConstants.Culture);
      MainForm.SetStyle(InternalConstants.WindowsStyle, InternalConstants.WindowsCulture);
      InitializeComponent();
      RecoverButton.Visible = InternalConstants.RecoveryEnabled;
      // uiscale starts at the current scale and is changed only in the cases below. It is used
      // only inside this block to shift both scroll panels.
      double uiscale = MainForm.ScaleValue;
      // The layout correction runs when NeedsUICorrection is set, when the Windows major version
      // is below 10, or when CurrentOS64 is false.
      if (InternalConstants.NeedsUICorrection || (Environment.OSVersion.Version.Major < 10 || !InternalConstants.CurrentOS64))
      {
        Top += (int)(10 * MainForm.ScaleValue);
        if (InternalConstants.NeedsUICorrection)
        {
          
          // For example, with NeedsUICorrection set and ScaleValue equal to MinScale, uiscale
          // becomes 169, so each panel moves down by (int)(169 * ScaleValue). If ScaleValue
          // matches neither bound, uiscale stays equal to ScaleValue, so the shift is ScaleValue
          // squared.
          if (MainForm.ScaleValue == InternalConstants.MaxScale)
          {
            if (InternalConstants.bt_keyword == "atf")
            {
              uiscale = 130;
            }
            else
            {
              uiscale = 140;
            }
          }
          else if (MainForm.ScaleValue == InternalConstants.MinScale)
          {
            uiscale = 169;
          }
        }
        else
        {
          // Without NeedsUICorrection, the "atf" keyword picks 290, 400 or 500 by scale. Any other
          // keyword always uses 185.
          if (InternalConstants.bt_keyword == "atf")
          {
            if (MainForm.ScaleValue == InternalConstants.MaxScale)
            {
              uiscale = 290;
            }
            else if (MainForm.ScaleValue == InternalConstants.MinScale)
            {
              uiscale = 400;
            }
            else if (MainForm.ScaleValue > InternalConstants.MaxScale)
            {
              uiscale = 500;
            }
          }
          else
          {
            uiscale = 185;
          }
        }
        InterfaceScrollPanel.Top += (int)(uiscale * MainForm.ScaleValue);
        MainScrollPanel.Top += (int)(uiscale * MainForm.ScaleValue);
        // After the panels shift, the buttons and the checkbox line up 10 pixels to the right of
        // the interface panel. Recover sits 25 pixels right of Next.
        ConfigureNextButton.Left = InterfaceScrollPanel.Right + 10;
        ConfigureAgainButton.Left = ConfigureNextButton.Left;
        PreserveDescriptionCheck.Left = ConfigureNextButton.Left;
        ConfigureHelpButton.Left = ConfigureNextButton.Left;
        ConfigureCancelButton.Left = ConfigureNextButton.Left;
        RecoverButton.Left = ConfigureNextButton.Right + 25;
      }
      LightenColors();
      AllowClose = false;
      quickconfigform = false;
      wizardform = false;
      FormClose = false;
      cancelclicked = false;
      Icon = InternalConstants.AppIcon;
      ConfigureAgainButton.Text = InternalConstants.ResM.GetString("RepeatConfigMessage");
      ConfigTTControl.SetToolTip(ConfigureAgainButton, InternalConstants.ResM.GetString("ConfigurationCompleteMessage") + Environment.NewLine + InternalConstants.ProductName);
      ConfigTTControl.SetToolTip(ConfigureNextButton, InternalConstants.ResM.GetString("ConfigurationCompleteMessage") + Environment.NewLine + InternalConstants.ProductName);
    }

    protected override void CloseHideForm()
    {
      // When abortclose is set, the whole teardown is skipped and the form keeps its current
      // state.
      if (!abortclose)
      {
        waiting = false;
        gettinginfo = false;
        waitinginfo = false;
        displayconfig = false;
        FormClose = false;
        pollinterfaces = false;
        updated = false;
        // The position is saved on MainForm so the next window can open in the same place.
        MainForm.Ftop = Top;
        MainForm.Fleft = Left;
        ConfigureAgainButton.Visible = false;
        finalscreen = false;
        if (firmwareavailable)
        {
          // Removes the last two panel controls, but only when there are at least two, so RemoveAt
          // never runs on an empty collection.
          if (MainScrollPanel.PanelContainer.Controls.Count > 1)
          {
            MainScrollPanel.PanelContainer.Controls.RemoveAt(MainScrollPanel.PanelContainer.Controls.Count - 1);
            MainScrollPanel.PanelContainer.Controls.RemoveAt(MainScrollPanel.PanelContainer.Controls.Count - 1);
          }
        }

        foreach (Control c in MainScrollPanel.PanelContainer.Controls)
        {
          c.Visible = false;
        }
        // Clears the status cells of rows 2, 3 and 12, so the grid must have at least 13 rows.
        ConfigWizardStepsGrid.Rows[2].Cells[0].Value = null;
        ConfigWizardStepsGrid.Rows[3].Cells[0].Value = null;
        ConfigWizardStepsGrid.Rows[12].Cells[0].Value = null;
        // Each non-null logger is disposed before the list is emptied, so no stale handles carry
        // over into the next CheckInterfaces.
        if (loggers != null)
        {
          foreach (InterfaceProduct l in loggers)
          {
            if (l != null)
            {
              l.Dispose();
            }
          }
          loggers.Clear();
        }
        MainForm.FormUpdate(this, 0);
        MainForm.MainFormInstance.pconfigwindow = null;
        if (InterfaceScrollPanel.PanelContainer.Controls != null)
        {
          // Walks backwards and disposes every ConfigureControl. Exceptions are swallowed so that
          // one failing control does not stop the rest, and Clear then empties the collection.
          for (int t = InterfaceScrollPanel.PanelContainer.Controls.Count - 1; t >= 0; t--)
          {
            try
            {
              ConfigureControl c = InterfaceScrollPanel.PanelContainer.Controls[t] as ConfigureControl;
              if (c != null)
              {
                c.Dispose();
              }
            }
            catch { }
          }
          InterfaceScrollPanel.PanelContainer.Controls.Clear();
        }
        MainForm.ToggleExportButton(this, MainForm.CheckLastDevice());
        Active = false;
        GC.Collect();
        WordAndExcelGenerator.MsExcel.SendClose();
      }
    }

    protected override void CheckInterfaces()
    {
      if (this != null)
      {
        MainForm.FormUpdate(this, 0);
      }
      // Row 0 shows the loading animation while the interfaces are checked.
      ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.LoadingAnimation;
      ConfigureAgainButton.Visible = false;
      finalscreen = false;
      // The logger list is replaced before the branch below decides between updating and prompting
      // for plug-in.
      loggers = InfoGetter.GetLoggers();
      InterfaceController.GottenCradles = false;
      waiting = false;
      gettinginfo = false;
      waitinginfo = false;
      // Updating needs all three conditions: every interface present, skipupdate false, and
      // firmware files loaded. If any is missing, the plug-in prompt is shown instead.
      if (AllInterfacesPresent() && !skipupdate && InternalConstants.FirmwareFiles != null)
      {
        ConfigureAgainButton.Visible = false;
        PreserveDescriptionCheck.Visible = false;
        UpdateInterfaces(this, MainScrollPanel.PanelContainer, ConfigureNextButton, ConfigureCancelButton);
      }
      else
      {
        LabelPlugIn();
      }
    }

  }

}
