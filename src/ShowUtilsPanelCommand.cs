/*
 * Loads the UtilsPanel prefab from Resources, instantiates it and parents it under the context
 * view.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

public class ShowUtilsPanelCommand : Command {

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject ContextView { get; set; }

    public override void Execute() {        
        Debug.Log("ShowUtilsPanelCommand: Execute.");
        GameObject utilsPanel = MonoBehaviour.Instantiate(Resources.Load<GameObject>("Prefabs/Views/UtilsPanel")) as GameObject;
        // The fixed name lets HideUtilsPanelCommand find the panel; without it Unity would append
        // "(Clone)" to the instance name.
        utilsPanel.name = "UtilsPanel";
        utilsPanel.transform.parent = ContextView.transform;
    }
}
