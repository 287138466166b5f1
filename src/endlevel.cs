/*
 * Any trigger entry on this object reports a level win to the manager.
 */
using UnityEngine;

public class endlevel : MonoBehaviour
{
    public gamemanager manager;
    void OnTriggerEnter() {
        manager.won();
    }
}
