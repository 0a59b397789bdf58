/*
 * Shows a native test alert and keeps the command alive with Retain until the dismissal callback.
 * That callback clears the delegate, dispatches ALERT_VIEW_DID_DISMISS and calls Release.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using Branono;
using Branono.Views;
using UnityEngine;

public class ShowAlertViewCommand : EventCommand, IAlertViewDelegate {

    [Inject]
    public INativeUI nativeUI { get; set; }

    public override void Execute() {
        Debug.Log("ShowAlertViewCommand: Execute.");
        nativeUI.ShowAlertView("Alert !", "This is a test alert", "Dismiss");
        nativeUI.AlertViewDelegate = this;
        Retain();
    }

    public void AlertViewDidDismiss() {
        Debug.Log("ShowAlertViewCommand: Alert View Did Dismiss.");
        // Clearing the delegate keeps later alert callbacks from reaching a released command.
        nativeUI.AlertViewDelegate = null;
        dispatcher.Dispatch(UtilsEvent.ALERT_VIEW_DID_DISMISS);
        Release();
    }
}
