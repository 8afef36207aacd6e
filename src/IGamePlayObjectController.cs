/*
 * Contract for objects exposing a single parameterless PlayGO method.
 */
using UnityEngine;

public interface IGamePlayObjectController {
    void PlayGO();
}
