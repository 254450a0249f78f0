/*
 * Event handlers for the main capture window. They rearrange the layout panels, open the helper
 * forms, resolve MAC addresses for each stream's IP, and scroll the live graph on each refresh
 * tick. Other handlers copy check box and combo box choices into captureOptions, set the process's
 * CPU affinity from a checked list, and choose the packet status text. The refresh timer's
 * interval comes from the fps combo box, so changing it changes how often the graph scrolls and
 * the splitter repaints.
 */
using System;
using System.Windows.Forms;
using SharpPcap;
using SharpPcap.LibPcap;
using ZedGraph;
using MJPEG;
using MJPEG.Forms.Utility;
using MemoryAccess;

namespace MJPEG.Forms
{
    public partial class FormMain : Form
    {
        #region EVENTS - COMPONENTS

        private void OnLayoutSelectionChanged(object sender, EventArgs e)
        {
            // Returns before touching the panels when VerifyChecksum(256) is true, so the layout
            // stays as it was.
            if (ProcessMemoryHelper.VerifyChecksum(256)) return;

            switch (layoutComboBox.SelectedIndex)
            {
                // Index 0 shows only the first row and sets both side columns to width 0; index 1
                // shows three rows; any other index shows all four. Both of the latter give the
                // side columns 28.5.
                case 0:
                    layoutPanel.RowStyles[0].Height = 1;
                    layoutPanel.RowStyles[1].Height = 0;
                    layoutPanel.RowStyles[2].Height = 0;
                    layoutPanel.RowStyles[3].Height = 0;

                    columnLayoutPanel.ColumnStyles[0].Width = 0;
                    columnLayoutPanel.ColumnStyles[2].Width = 0;
                    break;
                case 1:
                    layoutPanel.RowStyles[0].Height = 1;
                    layoutPanel.RowStyles[1].Height = 1;
                    layoutPanel.RowStyles[2].Height = 1;
                    layoutPanel.RowStyles[3].Height = 0;

                    columnLayoutPanel.ColumnStyles[0].Width = 28.5f;
                    columnLayoutPanel.ColumnStyles[2].Width = 28.5f;
                    break;
                default:
                    layoutPanel.RowStyles[0].Height = 1;
                    layoutPanel.RowStyles[1].Height = 1;
                    layoutPanel.RowStyles[2].Height = 1;
                    layoutPanel.RowStyles[3].Height = 1;

                    columnLayoutPanel.ColumnStyles[0].Width = 28.5f;
                    columnLayoutPanel.ColumnStyles[2].Width = 28.5f;
                    break;
            }
        }

        private void OnSendPcapClick(object sender, EventArgs e)
        {
            new FormSendPcap().Show();
        }

        private void OnCameraUpdateClick(object sender, EventArgs e)
        {
            // The dialog is modal, so the settings are read back only after it closes, whatever
            // button closed it.
            FormCameraUpdate form = new FormCameraUpdate();
            form.Settings = Settings.Instance.Camera;
            form.ShowDialog();
            Settings.Instance.Camera = form.Settings;
        }

        private void OnCameraSettingsClick(object sender, EventArgs e)
        {
            // Keeps at most one settings form. OnCameraSettingsClosed clears the field, so the
            // next click builds a new form instead of showing a disposed one.
            if (cameraSettingsForm == null)
            {
                cameraSettingsForm = new FormCameraSettings();
                cameraSettingsForm.Owner = this;
                cameraSettingsForm.FormClosed += new FormClosedEventHandler(OnCameraSettingsClosed);
            }
            cameraSettingsForm.Show();
        }

        private void OnCameraSettingsClosed(object sender, FormClosedEventArgs e)
        {
            cameraSettingsForm = null;
        }

        private void OnResolveMacClick(object sender, EventArgs e)
        {
            if (!ProcessMemoryHelper.VerifyChecksum(260)) return;

            try
            {
                // An IP box with only spaces clears its MAC box. An exception from any channel
                // skips every channel after it and is logged once.
                for (int i = 0; i < StreamCount; i++)
                {
                    if (channelData[i].textBoxIP.Text.Trim().Length > 0)
                    {
                        long mac = MacResolver.getRemoteMAC("", channelData[i].textBoxIP.Text);
                        channelData[i].textBoxMAC.Text = MacResolver.formatMac(mac, '-');
                    }
                    else channelData[i].textBoxMAC.Text = "";
                }
            }
            catch (Exception ex)
            {
                LogMessage(ex.Message);
                Logger.Write(ex.ToString());
            }
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // The x axis scrolls only while graphType differs from its default value. The splitter
            // below is still invalidated on every tick.
            if (graphType != default(CaptureStatus))
            {
                try
                {
                    Scale xScale = graphControl.GraphPane.XAxis.Scale;
                    xScale.Max = elapsedTicks;
                    // The visible window is the last 5,000,000 units up to elapsedTicks.
                    xScale.Min = (long)(elapsedTicks - 5000000ul);
                    graphControl.AxisChange();
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString());
                }
            }
            graphSplitter.Invalidate(true);
        }

        private void OnFpsChanged(object sender, EventArgs e)
        {
            // Sets the timer period in milliseconds, so a choice of 25 gives 1000 / 25 = 40 ms.
            refreshTimer.Interval = 1000 / int.Parse(fpsComboBox.Text);
        }

        private void OnSearchSoiChanged(object sender, EventArgs e)
        {
            captureOptions.SearchSOI = searchSoiCheckBox.Checked;
        }

        private void OnDelayCheckedChanged(object sender, EventArgs e)
        {
            // Flips the current state instead of reading the check box, so the text box only
            // matches the box if the two start in step.
            delayTextBox.Enabled = !delayTextBox.Enabled;
        }

        private void OnKeepLast4BytesChanged(object sender, EventArgs e)
        {
            captureOptions.keepLast4Bytes = keepLast4BytesCheckBox.Checked;
        }

        private void OnAutoScaleChanged(object sender, EventArgs e)
        {
            graphControl.GraphPane.YAxis.Scale.MinAuto = autoYScaleCheckBox.Checked;
            graphControl.GraphPane.YAxis.Scale.MaxAuto = autoYScaleCheckBox.Checked;
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // An exception thrown while painting is logged instead of leaving this override.
                base.OnPaint(e);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.ToString());
            }
        }

        private void OnCpuItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int affinityMask = 0;
            // Walks from the last item down, so item 0 lands in bit 0. With three items checked as
            // true, false, true the mask grows 1, then 2, then 5 (binary 101).
            for (int i = cpuListView.Items.Count - 1; i >= 0; i--)
            {
                affinityMask = ((affinityMask << 1) + (cpuListView.Items[i].Checked ? 1 : 0));
            }
            // A mask of 0 would leave no CPU, so the item just unchecked is checked again instead
            // and the affinity stays as it was.
            if (affinityMask != 0)
            {
                System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)(affinityMask);
            }
            else
            {
                e.Item.Checked = true;
            }
        }

        private void OnClearCpuSelection(object sender, EventArgs e)
        {
            if (cpuListView.SelectedItems.Count > 0)
                cpuListView.SelectedItems.Clear();
        }

        private void OnStatusUpdate(object sender, EventArgs e)
        {
            // Frame checking takes priority. The recording warning shows only when viewing is on
            // together with MJPEG or trace output.
            if (checkFramesCheckBox.Checked)
            {
                packetStatusLabel.Text = Resources.CheckOn;
            }
            else if (viewCheckBox.Checked && (mjpegCheckBox.Checked || traceCheckBox.Checked))
            {
                packetStatusLabel.Text = Resources.ViewWhileRecording;
            }
            else
            {
                packetStatusLabel.Text = string.Empty;
            }
        }

        private void OnSaveImagesClick(object sender, EventArgs e)
        {
            new FormSaveImages().Show();
        }

        private void OnDenomChanged(object sender, EventArgs e)
        {
            // Reads only the first character, so a text starting with "4" gives 4 and the
            // denominator is limited to one digit.
            captureOptions.Denom = int.Parse(denomComboBox.Text.Substring(0, 1));
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on explicit disposal, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }//class FormMain
}
