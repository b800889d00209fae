/*
 * Designer half of the settings form. It creates each control, applies its localized properties
 * from the form's resources, places the date-mode and date-format radios in two group boxes, and
 * wires the events handled in the other half. Layout is suspended during setup and resumed at the
 * end.
 */
using System.ComponentModel;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
	partial class ExportSettings
	{
		private IContainer components;
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Must run before any control field is used; both constructors call it after setting the
		/// thread cultures.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSettings));
            this.IncludePreStartCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.IncludeHeadingsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ShowSummaryCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ExcludeOutOfRangeCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.StandardSeparator = new Telerik.WinControls.UI.RadRadioButton();
            this.CustomSeparator = new Telerik.WinControls.UI.RadRadioButton();
            this.SeparatorString = new Telerik.WinControls.UI.RadTextBox();
            this.OKButton = new Telerik.WinControls.UI.RadButton();
            this.CancelButton = new Telerik.WinControls.UI.RadButton();
            this.HelpButton = new Telerik.WinControls.UI.RadButton();
            this.CSVExtension = new Telerik.WinControls.UI.RadTextBox();
            this.CSVExtensionLabel = new System.Windows.Forms.Label();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.ExportBoth = new Telerik.WinControls.UI.RadRadioButton();
            this.ExportElapsed = new Telerik.WinControls.UI.RadRadioButton();
            this.ExportRealTime = new Telerik.WinControls.UI.RadRadioButton();
            this.DaySummaryCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.DTExportFormat = new Telerik.WinControls.UI.RadGroupBox();
            this.CustomBuilderDropDown = new Telerik.WinControls.UI.RadDropDownButton();
            this.CustomDateTimeFormat = new Telerik.WinControls.UI.RadTextBox();
            this.CustomDateTime = new Telerik.WinControls.UI.RadRadioButton();
            this.StandardDateTime = new Telerik.WinControls.UI.RadRadioButton();
            this.ShowIndexColCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ShowSmartProbeSerialCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.IncludePreStartCheck.BeginInit();
            this.IncludeHeadingsCheck.BeginInit();
            this.ShowSummaryCheck.BeginInit();
            this.ExcludeOutOfRangeCheck.BeginInit();
            this.StandardSeparator.BeginInit();
            this.CustomSeparator.BeginInit();
            this.SeparatorString.BeginInit();
            this.OKButton.BeginInit();
            this.CancelButton.BeginInit();
            this.HelpButton.BeginInit();
            this.CSVExtension.BeginInit();
            this.radGroupBox1.BeginInit();
            this.radGroupBox1.SuspendLayout();
            this.ExportBoth.BeginInit();
            this.ExportElapsed.BeginInit();
            this.ExportRealTime.BeginInit();
            this.DaySummaryCheck.BeginInit();
            this.DTExportFormat.BeginInit();
            this.DTExportFormat.SuspendLayout();
            this.CustomBuilderDropDown.BeginInit();
            this.CustomDateTimeFormat.BeginInit();
            this.CustomDateTime.BeginInit();
            this.StandardDateTime.BeginInit();
            this.ShowIndexColCheck.BeginInit();
            this.ShowSmartProbeSerialCheck.BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // IncludePreStartCheck
            resources.ApplyResources(this.IncludePreStartCheck, "IncludePreStartCheck");
            this.IncludePreStartCheck.Name = "IncludePreStartCheck";
            // IncludeHeadingsCheck
            resources.ApplyResources(this.IncludeHeadingsCheck, "IncludeHeadingsCheck");
            this.IncludeHeadingsCheck.Name = "IncludeHeadingsCheck";
            // ShowSummaryCheck
            resources.ApplyResources(this.ShowSummaryCheck, "ShowSummaryCheck");
            this.ShowSummaryCheck.Name = "ShowSummaryCheck";
            this.ShowSummaryCheck.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ShowSummaryCheck_ToggleStateChanged);
            // ExcludeOutOfRangeCheck
            resources.ApplyResources(this.ExcludeOutOfRangeCheck, "ExcludeOutOfRangeCheck");
            this.ExcludeOutOfRangeCheck.Name = "ExcludeOutOfRangeCheck";
            // StandardSeparator
            resources.ApplyResources(this.StandardSeparator, "StandardSeparator");
            this.StandardSeparator.Name = "StandardSeparator";
            // CustomSeparator
            resources.ApplyResources(this.CustomSeparator, "CustomSeparator");
            this.CustomSeparator.Name = "CustomSeparator";
            // SeparatorString
            resources.ApplyResources(this.SeparatorString, "SeparatorString");
            this.SeparatorString.Name = "SeparatorString";
            this.SeparatorString.TextChanged += new System.EventHandler(this.SeparatorString_TextChanged);
            // OKButton
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // CancelButton
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // HelpButton
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // CSVExtension
            resources.ApplyResources(this.CSVExtension, "CSVExtension");
            this.CSVExtension.Name = "CSVExtension";
            this.CSVExtension.TextChanged += new System.EventHandler(this.CSVExtension_TextChanged);
            // CSVExtensionLabel
            resources.ApplyResources(this.CSVExtensionLabel, "CSVExtensionLabel");
            this.CSVExtensionLabel.Name = "CSVExtensionLabel";
            // radGroupBox1
            resources.ApplyResources(this.radGroupBox1, "radGroupBox1");
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.ExportBoth);
            this.radGroupBox1.Controls.Add(this.ExportElapsed);
            this.radGroupBox1.Controls.Add(this.ExportRealTime);
            this.radGroupBox1.Name = "radGroupBox1";
            // ExportBoth
            resources.ApplyResources(this.ExportBoth, "ExportBoth");
            this.ExportBoth.Name = "ExportBoth";
            // ExportElapsed
            resources.ApplyResources(this.ExportElapsed, "ExportElapsed");
            this.ExportElapsed.Name = "ExportElapsed";
            // ExportRealTime
            resources.ApplyResources(this.ExportRealTime, "ExportRealTime");
            this.ExportRealTime.Name = "ExportRealTime";
            // DaySummaryCheck
            resources.ApplyResources(this.DaySummaryCheck, "DaySummaryCheck");
            this.DaySummaryCheck.Name = "DaySummaryCheck";
            // DTExportFormat
            this.DTExportFormat.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.DTExportFormat.Controls.Add(this.CustomBuilderDropDown);
            this.DTExportFormat.Controls.Add(this.CustomDateTimeFormat);
            this.DTExportFormat.Controls.Add(this.CustomDateTime);
            this.DTExportFormat.Controls.Add(this.StandardDateTime);
            resources.ApplyResources(this.DTExportFormat, "DTExportFormat");
            this.DTExportFormat.Name = "DTExportFormat";
            // CustomBuilderDropDown
            resources.ApplyResources(this.CustomBuilderDropDown, "CustomBuilderDropDown");
            this.CustomBuilderDropDown.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.CustomBuilderDropDown.Image = global::DraveFen.DorveLia.Properties.Resources.FuncPaste1Image;
            this.CustomBuilderDropDown.Name = "CustomBuilderDropDown";
            this.CustomBuilderDropDown.Click += new System.EventHandler(this.CustomBuilderDropDown_Click);
            // CustomDateTimeFormat
            resources.ApplyResources(this.CustomDateTimeFormat, "CustomDateTimeFormat");
            this.CustomDateTimeFormat.Name = "CustomDateTimeFormat";
            this.CustomDateTimeFormat.TextChanged += new System.EventHandler(this.CustomDateTimeFormat_TextChanged);
            this.CustomDateTimeFormat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CustomDateTimeFormat_KeyDown);
            // CustomDateTime
            resources.ApplyResources(this.CustomDateTime, "CustomDateTime");
            this.CustomDateTime.Name = "CustomDateTime";
            // StandardDateTime
            resources.ApplyResources(this.StandardDateTime, "StandardDateTime");
            this.StandardDateTime.Name = "StandardDateTime";
            // ShowIndexColCheck
            resources.ApplyResources(this.ShowIndexColCheck, "ShowIndexColCheck");
            this.ShowIndexColCheck.Name = "ShowIndexColCheck";
            // ShowSmartProbeSerialCheck
            resources.ApplyResources(this.ShowSmartProbeSerialCheck, "ShowSmartProbeSerialCheck");
            this.ShowSmartProbeSerialCheck.Name = "ShowSmartProbeSerialCheck";
            // ExportSettings
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ShowSmartProbeSerialCheck);
            this.Controls.Add(this.ShowIndexColCheck);
            this.Controls.Add(this.DTExportFormat);
            this.Controls.Add(this.DaySummaryCheck);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.CSVExtensionLabel);
            this.Controls.Add(this.CSVExtension);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.SeparatorString);
            this.Controls.Add(this.CustomSeparator);
            this.Controls.Add(this.StandardSeparator);
            this.Controls.Add(this.ExcludeOutOfRangeCheck);
            this.Controls.Add(this.ShowSummaryCheck);
            this.Controls.Add(this.IncludeHeadingsCheck);
            this.Controls.Add(this.IncludePreStartCheck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportSettings";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.ExportSettings_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportSettings_KeyDown);
            this.IncludePreStartCheck.EndInit();
            this.IncludeHeadingsCheck.EndInit();
            this.ShowSummaryCheck.EndInit();
            this.ExcludeOutOfRangeCheck.EndInit();
            this.StandardSeparator.EndInit();
            this.CustomSeparator.EndInit();
            this.SeparatorString.EndInit();
            this.OKButton.EndInit();
            this.CancelButton.EndInit();
            this.HelpButton.EndInit();
            this.CSVExtension.EndInit();
            this.radGroupBox1.EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            this.ExportBoth.EndInit();
            this.ExportElapsed.EndInit();
            this.ExportRealTime.EndInit();
            this.DaySummaryCheck.EndInit();
            this.DTExportFormat.EndInit();
            this.DTExportFormat.ResumeLayout(false);
            this.DTExportFormat.PerformLayout();
            this.CustomBuilderDropDown.EndInit();
            this.CustomDateTimeFormat.EndInit();
            this.CustomDateTime.EndInit();
            this.StandardDateTime.EndInit();
            this.ShowIndexColCheck.EndInit();
            this.ShowSmartProbeSerialCheck.EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		private RadCheckBox IncludePreStartCheck;
		private RadCheckBox IncludeHeadingsCheck;
		private RadCheckBox ShowSummaryCheck;
		private RadCheckBox ExcludeOutOfRangeCheck;
		private RadRadioButton StandardSeparator;
		private RadRadioButton CustomSeparator;
		private RadTextBox SeparatorString;
		private RadButton OKButton;
		private RadButton CancelButton;
		private RadButton HelpButton;
		private RadTextBox CSVExtension;
		private System.Windows.Forms.Label CSVExtensionLabel;
        private RadGroupBox radGroupBox1;
		private RadRadioButton ExportBoth;
		private RadRadioButton ExportElapsed;
		private RadRadioButton ExportRealTime;
		private RadCheckBox DaySummaryCheck;
		private RadGroupBox DTExportFormat;
		private RadRadioButton CustomDateTime;
		private RadRadioButton StandardDateTime;
		private RadTextBox CustomDateTimeFormat;
		private RadDropDownButton CustomBuilderDropDown;
		private RadCheckBox ShowIndexColCheck;
		private RadCheckBox ShowSmartProbeSerialCheck;
	}
}
