/*
 * Destroys the UtilsPanel object that ShowUtilsPanelCommand attaches under the context view.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

public class HideUtilsPanelCommand : Command {

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject ContextView { get; set; }

    public override void Execute() {        
        Debug.Log("HideUtilsPanelCommand: Execute.");
        // Throws if no child named UtilsPanel exists, for instance when the panel was already
        // hidden.
        MonoBehaviour.Destroy(ContextView.transform.FindChild("UtilsPanel").gameObject);
    }
}
