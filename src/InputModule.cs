using System;

/// <summary>
/// Relay of the battle controls' input messages: TriggerInputMSG hands (input type, id) to every
/// listener of NotifyInputMSGListEvent.
/// </summary>
public class InputModule
{
    public static InputModule instance = new InputModule();

    public static event Action<int, int> NotifyInputMSGListEvent;

    public void TriggerInputMSG(int inputType, int id)
    {
        if (NotifyInputMSGListEvent != null)
        {
            NotifyInputMSGListEvent(inputType, id);
        }
    }
}
