/*
 * Sets up the main window's command bar and opens its About, configuration and hibernation
 * windows. FormatCommandStrips formats the strips in the first command bar row and locks them in
 * place. The three Get…Window methods share one pattern: a per-window flag blocks re-entry, a form
 * field holds the single instance, and that instance is either recreated and centred on this form
 * or restored and raised. The configuration and hibernation windows open only when
 * ControlExtensions.IsOpen returns true for their FORMTYPE.
 */
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using System.Windows.Forms;
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using DraveFen.DorveLia;
using System.Drawing.Printing;

namespace DraveFen.DorveLia
{
    public partial class MainForm
    {
		/// <summary>
		/// Only the strips in the first row are handled; with no rows nothing happens.
		/// </summary>
		internal void FormatCommandStrips(bool FirstShown)
		{
			if (MenuStripCommands.Rows.Count > 0)
			{
				for (var i = 0; i <= MenuStripCommands.Rows[0].Strips.Count - 1; i += 1)
				{
					var commandBarStripElement = MenuStripCommands.Rows[0].Strips[i] as CommandBarStripElement;
					if (commandBarStripElement != null)
					{
						// A strip whose Text is exactly "-" (binary, case-sensitive compare) gets
						// no overflow button; every other strip keeps the button but with a
						// trimmed menu.
						if (Operators.ConditionalCompareObjectEqual(commandBarStripElement.Text, "-", false))
						{
							commandBarStripElement.OverflowButton.Visibility = ElementVisibility.Collapsed;
						}
						else
						{
							// Hides the separators and the add/remove and customize entries, so
							// the overflow menu shows only the overflowed buttons, stacked
							// vertically.
							foreach (var item in commandBarStripElement.OverflowButton.DropDownMenu.Items)
							{
								var radMenuSeparatorItem = item as RadMenuSeparatorItem;
								if (radMenuSeparatorItem != null)
								{
									radMenuSeparatorItem.Visibility = ElementVisibility.Collapsed;
								}
							}
							commandBarStripElement.OverflowButton.AddRemoveButtonsMenuItem.Visibility = ElementVisibility.Collapsed;
							commandBarStripElement.OverflowButton.CustomizeButtonMenuItem.Visibility = ElementVisibility.Collapsed;
							((RadCommandBarOverflowPanel)commandBarStripElement.OverflowButton.HostMenuItem.ContentElement).Orientation = System.Windows.Forms.Orientation.Vertical;
						}
						// Dragging is turned off, and the LineChanging handler cancels every move
						// to another line, so the layout cannot be changed.
						commandBarStripElement.EnableDragging = false;
						commandBarStripElement.LineChanging += Element_LineChanging;
						// Item captions are shortened for every culture except Japanese. A caption
						// over 12 characters keeps its first 12 and gains "...", so
						// "Synchronization" becomes "Synchronizat..."; captions of 12 or fewer
						// characters are left as they are.
						if (!Operators.ConditionalCompareObjectEqual(InternalConstants.Culture.TwoLetterISOLanguageName, "ja", false))
						{
							var radCommandBarBaseItemEnumerator = commandBarStripElement.Items.GetEnumerator();
							try
							{
								while (radCommandBarBaseItemEnumerator.MoveNext())
								{
									var radCommandBarBaseItem = radCommandBarBaseItemEnumerator.Current;
									if (radCommandBarBaseItem != null)
									{
										if (radCommandBarBaseItem.Text.Length > 12)
										{
											radCommandBarBaseItem.Text = radCommandBarBaseItem.Text.Substring(0, 12) + "...";
										}
									}
								}
							}
							finally
							{
								if (radCommandBarBaseItemEnumerator != null)
								{
									((IDisposable)radCommandBarBaseItemEnumerator).Dispose();
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Cancelling keeps a strip on its current command bar line.
		/// </summary>
		private void Element_LineChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

		/// <summary>
		/// The aboutopening flag ignores calls made while one is still in progress and is cleared
		/// at the end.
		/// </summary>
		private void GetAboutWindow()
        {
            if (!aboutopening)
            {
                aboutopening = true;
                // A new AboutBox is built when there is none, or when the old one is disposed or
                // has an empty title; otherwise the open one is restored.
                if (aboutwindow == null)
                {
                    aboutwindow = new AboutBox(true);
                    aboutwindow.Owner = this;
                    aboutwindow.StartPosition = FormStartPosition.Manual;
                    // Centres horizontally on this form and places it 200 pixels above the
                    // vertical centre. Example: form at X=100, width 800, box width 400 gives X =
                    // 100 + 400 − 200 = 300.
                    aboutwindow.Location = new Point(this.Location.X + this.Width / 2 - aboutwindow.Width / 2, this.Location.Y + this.Height / 2 - aboutwindow.Height / 2 - 200);
                    aboutwindow.BringToFront();
                    aboutwindow.Show();
                }
                else if (Operators.ConditionalCompareObjectEqual(aboutwindow.Text, "", false) || aboutwindow.IsDisposed)
                {
                    aboutwindow = new AboutBox(true);
                    aboutwindow.Owner = this;
                    aboutwindow.StartPosition = FormStartPosition.Manual;
                    aboutwindow.Location = new Point(this.Location.X + this.Width / 2 - aboutwindow.Width / 2, this.Location.Y + this.Height / 2 - aboutwindow.Height / 2 - 200);
                    aboutwindow.BringToFront();
                    aboutwindow.Show();
                }
                else
                {
                    aboutwindow.WindowState = FormWindowState.Normal;
                    aboutwindow.BringToFront();
                    aboutwindow.Show();
                }
                aboutopening = false;
            }
        }

        /// <summary>
        /// Runs only when ControlExtensions.IsOpen returns true for FORMTYPE.Config.
        /// </summary>
        private void GetConfigWindow()
        {
            if (!ControlExtensions.IsOpen(this, FORMTYPE.Config))
            {
                return;
            }
            if (!configureopening)
            {
                configureopening = true;
                // A wait cursor is shown while the form is built or restored, and reset before the
                // flag is cleared.
                Cursor = Cursors.WaitCursor;
                if (configwindow == null)
                {
                    configwindow = new ConfigForm();
                    configwindow.Owner = this;
                    configwindow.StartPosition = FormStartPosition.Manual;
                    // Centred on this form both ways, with no vertical offset as the About box
                    // has.
                    configwindow.Location = new Point(this.Location.X + this.Width / 2 - configwindow.Width / 2, this.Location.Y + this.Height / 2 - configwindow.Height / 2);
                    configwindow.Focus();
                    configwindow.BringToFront();
                    configwindow.Show();
                }
                else if (Operators.ConditionalCompareObjectEqual(configwindow.Text, "", false) || configwindow.IsDisposed)
                {
                    configwindow = new ConfigForm();
                    configwindow.Owner = this;
                    configwindow.StartPosition = FormStartPosition.Manual;
                    configwindow.Location = new Point(this.Location.X + this.Width / 2 - configwindow.Width / 2, this.Location.Y + this.Height / 2 - configwindow.Height / 2);
                    configwindow.Focus();
                    configwindow.BringToFront();
                    configwindow.Show();
                }
                else
                {
                    configwindow.WindowState = FormWindowState.Normal;
                    configwindow.BringToFront();
                    configwindow.Focus();
                    configwindow.Show();
                }
                Cursor = Cursors.Default;
                configureopening = false;
            }
        }

		/// <summary>
		/// Runs only when ControlExtensions.IsOpen returns true for FORMTYPE.Hibernation, and is
		/// guarded by hibernateopening like the other windows.
		/// </summary>
		private void GetHibernateWindow()
		{
			if (!ControlExtensions.IsOpen(this, FORMTYPE.Hibernation))
			{
				return;
			}
			if (!hibernateopening)
			{
				hibernateopening = true;
				if (hibernatewindow == null)
				{
					hibernatewindow = new HibernateForm();
					hibernatewindow.Owner = this;
					hibernatewindow.StartPosition = FormStartPosition.Manual;
					hibernatewindow.Location = new Point(this.Location.X + this.Width / 2 - hibernatewindow.Width / 2, this.Location.Y + this.Height / 2 - hibernatewindow.Height / 2);
					hibernatewindow.BringToFront();
					hibernatewindow.Show();
				}
				else if (Operators.ConditionalCompareObjectEqual(hibernatewindow.Text, "", false) || hibernatewindow.IsDisposed)
				{
					hibernatewindow = new HibernateForm();
					hibernatewindow.Owner = this;
					hibernatewindow.StartPosition = FormStartPosition.Manual;
					hibernatewindow.Location = new Point(this.Location.X + this.Width / 2 - hibernatewindow.Width / 2, this.Location.Y + this.Height / 2 - hibernatewindow.Height / 2);
					hibernatewindow.BringToFront();
					hibernatewindow.Show();
				}
				else
				{
					// When the existing window is reused, PopulateUnitsGrid is called before it is
					// brought to the front.
					hibernatewindow.WindowState = FormWindowState.Normal;
					hibernatewindow.PopulateUnitsGrid();
					hibernatewindow.BringToFront();
					hibernatewindow.Show();
				}
				hibernateopening = false;
			}
		}
	}
}
