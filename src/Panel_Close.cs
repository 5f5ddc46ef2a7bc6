/*
 * Runs a stored close callback at most once, then deactivates this panel's object.
 */
using System;
using UnityEngine;

public class Panel_Close : MonoBehaviour {
    private Action PanelClose;
    public void moveCompleted()
    {
        if(PanelClose != null) {
            PanelClose();
            // Cleared after the call so a second moveCompleted does not fire it again.
            PanelClose = null;
        }
        gameObject.SetActive(false);
    }
}
