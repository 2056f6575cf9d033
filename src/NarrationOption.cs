/*
 * On click, plays the sound, stores argument as Global.currentRecord, then sends the action
 * message with argument to target.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NarrationOption : MonoBehaviour, IPointerClickHandler
{
    public Sound sound;
    public int argument = -1;
    public GameObject target;
    public string action;

    public void OnPointerClick(PointerEventData eventData)
    {
        sound.Play();
        Global.currentRecord = argument;
        target.SendMessage(action, argument);
    }
}
