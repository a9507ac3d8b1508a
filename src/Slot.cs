using UnityEngine;

//This class is attached to a card slot, so it knows if it's empty or not. This class acts as a reference when creating cards with CreateCardAtIndex function
public class Slot : MonoBehaviour
{

    public int SlotNum;

    public bool isEmpty;

    /// <summary>
    /// Called when this slot's animation finishes, which chains the training screen on to its next
    /// column.
    /// </summary>
    public void DoneAnimating()
    {
        UI.GetInstance().trainingScreen.AnimateNextTrainingColumn();
    }
}
