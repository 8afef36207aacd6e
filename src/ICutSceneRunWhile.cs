/*
 * Contract for objects answering through canRun with a boolean result.
 */
using UnityEngine;

public interface ICutSceneRunWhile {
    bool canRun();
}
