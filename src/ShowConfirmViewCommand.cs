/*
 * Shows a native confirm/cancel test dialog and retains the command until the user answers. Either
 * callback clears the delegate, dispatches its matching event and releases the command, so the
 * first answer ends the command's life.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using Branono;
using Branono.Views;
using UnityEngine;

public class ShowConfirmViewCommand : EventCommand, IConfirmViewDelegate {

    [Inject]
    public INativeUI nativeUI { get; set; }

    public override void Execute() {
        Debug.Log("ShowConfirmViewCommand: Execute.");
        nativeUI.ShowConfirmView("Confirm !", "This is a confirm test dialog", "Confirm", "Cancel");
        nativeUI.ConfirmViewDelegate = this;
        // Without Retain the command could be released before the user answers.
        Retain();
    }

    public void ConfirmViewDidConfirm() {
        Debug.Log("ShowConfirmViewCommand: Confirm View Did Confirm.");
        nativeUI.ConfirmViewDelegate = null;
        dispatcher.Dispatch(UtilsEvent.CONFIRM_VIEW_DID_CONFIRM);
        Release();
    }

    public void ConfirmViewDidCancel() {
        Debug.Log("ShowConfirmViewCommand: Confirm View Did Cancel.");
        nativeUI.ConfirmViewDelegate = null;
        dispatcher.Dispatch(UtilsEvent.CONFIRM_VIEW_DID_CANCEL);
        Release();
    }
}
