/*
 * Logs, then asks the injected native UI to show a spinner, passing the same "test" string that
 * HideSpinnerCommand uses.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using Branono;
using Branono.Views;
using UnityEngine;

public class ShowSpinnerCommand : EventCommand {

    [Inject]
    public INativeUI nativeUI { get; set; }

    public override void Execute() {
        Debug.Log("ShowSpinnerCommand: Execute");
        nativeUI.ShowSpinner("test");
    }
}
