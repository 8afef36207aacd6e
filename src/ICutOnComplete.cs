/*
 * Contract for a callback method that receives a CutScenePlaying instance.
 */
using UnityEngine;

public interface ICutOnComplete
{
    void OnCompleteCutScene(CutScenePlaying csp);
}
