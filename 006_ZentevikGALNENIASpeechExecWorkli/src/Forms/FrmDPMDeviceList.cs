/*
 * A form that ties its list box to the DPM controller's connection events. The constructor
 * subscribes to DeviceReady and DeviceDisconnected on the shared DPMController.I.DPM instance, and
 * Dispose removes both handlers. While a device is ready, the list is locked and shows that
 * device's type; after a disconnect the user can choose again.
 */
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
    public class FrmDPMDeviceList : FrmList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public FrmDPMDeviceList()
        {
            InitializeComponent();
            // The controller is a shared instance, so these subscriptions stay attached until
            // Dispose removes them.
            Worklist.Controllers.DPMController.I.DPM.DeviceReady += new GALNENIA.SpeechExec.DPM.DeviceReadyEvent(DPM_DeviceReady);
            Worklist.Controllers.DPMController.I.DPM.DeviceDisconnected += new GALNENIA.SpeechExec.DPM.DeviceDisconnectedEvent(DPM_DeviceDisconnected);
        }

        private void DPM_DeviceReady(Int64 Id)
        {
            // Locks user selection while a device is connected; the Id argument is not used, and
            // the device type is read from the controller instead.
            listBox.Enabled = false;
            object SelectedItem = listBox.SelectedItem;
            // Finds the position of the connected device type, wrapped as an ExecId, in the list's
            // EnumValueCollection data source; the cast throws if DataSource is of another type.
            int index = (int)((Common.Property.EnumValueCollection)(listBox.DataSource)).GetIndexToValue(new Common.IDs.ExecId((int)Worklist.Controllers.DPMController.I.DPM.DpmDeviceType));
            listBox.SelectedIndex = index;
        }

        private void DPM_DeviceDisconnected(Int64 Id)
        {
            // Only re-enables the list; the selection made in DPM_DeviceReady is kept.
            listBox.Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method; without this the shared controller would keep calling into a
                // disposed form.
                Worklist.Controllers.DPMController.I.DPM.DeviceReady -= new GALNENIA.SpeechExec.DPM.DeviceReadyEvent(DPM_DeviceReady);
                Worklist.Controllers.DPMController.I.DPM.DeviceDisconnected -= new GALNENIA.SpeechExec.DPM.DeviceDisconnectedEvent(DPM_DeviceDisconnected);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FrmDPMDeviceList";
        }

        #endregion
    }
}
