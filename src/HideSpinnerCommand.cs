/*
 * Logs, then asks the injected native UI to hide the spinner, passing the string "test".
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using Branono;
using Branono.Views;
using UnityEngine;

public class HideSpinnerCommand : EventCommand {

    [Inject]
    public INativeUI nativeUI { get; set; }

    public override void Execute() {
        Debug.Log("HideSpinnerCommand: Execute");
        nativeUI.HideSpinner("test");
    }
}
