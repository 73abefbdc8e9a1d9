/*
 * Keeps a list form in step with the connected DPM device: once a device reports ready, the list
 * box is locked and set to the entry for that device's type, and it is unlocked when the device
 * disconnects. The constructor subscribes both handlers to the DPM object of the DPMController.I
 * singleton, and Dispose removes them again. The handlers change only the listBox inherited from
 * FrmList.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.UICommon.Win;
using Zentevik.GALNENIA.SpeechExec.Shared.WL.PubUtils;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Containers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Models;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dialogs;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Functionality;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.GlobSettPages;
using Zentevik.GALNENIA.SpeechExec.Common.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Properties;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.SR.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Common.Progress;
using Zentevik.GALNENIA.SpeechExec.CoreUI;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.UICommon.Wpf.Controls.ToolTip;
using Zentevik.GALNENIA.SpeechExec.Shared.WL.UserSettings;
using SpExec.Property.Interface;
using Zentevik.GALNENIA.SpeechExec.SpeechMikeConfiguration;
using Zentevik.GALNENIA.SpeechExec.Delivery.Controllers;
using Zentevik.GALNENIA.SpeechExec.Enroll.Controllers;
using Delivery;
using Zentevik.GALNENIA.SpeechExec.SpeechRecognition;
using Zentevik.GALNENIA.SpeechExec.Delivery.Managers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Distribution;
using Zentevik.GALNENIA.SpeechExec.Worklist.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Common.Container;

#endregion // using

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Forms
{
  #region FrmDPMDeviceList

  public class FrmDPMDeviceList : FrmList
  {
    private System.ComponentModel.IContainer components;

    #region  Constructor & Destructor

    /// <summary>
    /// InitializeComponent runs before the subscriptions. From then on the singleton's events hold
    /// a reference to this form until Dispose unsubscribes.
    /// </summary>
    public FrmDPMDeviceList()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      DPMController.I.DPM.DeviceReady += new Zentevik.GALNENIA.SpeechExec.DPM.DeviceReadyEvent(DPM_DeviceReady);
      DPMController.I.DPM.DeviceDisconnected += new Zentevik.GALNENIA.SpeechExec.DPM.DeviceDisconnectedEvent(DPM_DeviceDisconnected);        
    }

    #region DPM events

    /// <summary>
    /// The Id argument is not used; the entry to select comes from the DPM object's current
    /// DpmDeviceType. That value is cast to int, wrapped in an ExecId, and looked up in the list
    /// box's data source. The user cannot change the selection while the list box is disabled.
    /// </summary>
    void DPM_DeviceReady(Int64 Id)
    {
      //lock on the device
      listBox.Enabled = false;

      // The DataSource must be an EnumValueCollection, or this cast throws InvalidCastException.
      listBox.SelectedIndex = ((EnumValueCollection)listBox.DataSource).GetIndexToValue(new ExecId((int)DPMController.I.DPM.DpmDeviceType));
    }

    /// <summary>
    /// Re-enables the list box but leaves the current selection in place, so the last device type
    /// stays selected.
    /// </summary>
    void DPM_DeviceDisconnected(Int64 Id)
    {
      //release the device
      listBox.Enabled = true;      
    }
    #endregion 

    /// <summary>
    /// Clean up all the used resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Removing a freshly created delegate still detaches the handler, because delegate removal
      // matches on target and method. Without this step, the singleton would keep the form alive
      // and raise events into a disposed form.
      if (disposing)
      {
        DPMController.I.DPM.DeviceReady -= new Zentevik.GALNENIA.SpeechExec.DPM.DeviceReadyEvent(DPM_DeviceReady);
        DPMController.I.DPM.DeviceDisconnected -= new Zentevik.GALNENIA.SpeechExec.DPM.DeviceDisconnectedEvent(DPM_DeviceDisconnected);
      }

      //Check whether it is a valid object
      if (disposing && components != null)
      {
        //dispose the resources
        components.Dispose();
      }

      // Called last so that the base class tears down only after this form's own cleanup.
      base.Dispose(disposing);
    }
    #endregion  // Constructor & Destructor

    #region Designer generated code
    /// <summary>
    /// This method is required for Windows.Forms Designer to initialize the component. No screen modifications
    /// should be performed deep inside this method, please use Designer for these objectives
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Text = "FrmDPMDeviceList";
    }
    #endregion // Designer generated code
  }
  #endregion // FrmDPMDeviceList
}
