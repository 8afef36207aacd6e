/*
 * Internal contract for adding and removing ProcessHandler listeners per event-type string and
 * dispatching events by type.
 */
using UnityEngine;

internal interface IEventDispatcher
{
    void AddEventListener(string eventType, ProcessHandler processHandler);
    void RemoveEventListener(string eventType, ProcessHandler processHandler);
    void dispatchEvent(string eventType);
}
