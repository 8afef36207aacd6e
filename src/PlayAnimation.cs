/*
 * On start, makes all clips except idle and walk one-shot on layer 1, then after one second
 * cross-fades through the animations list in order.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour
{
    public string[] animations;
    public float blending = 0.2f;

    // Use this for initialization
    void Start()
    {
        animation.Stop();
        animation.wrapMode = WrapMode.Loop;
        foreach (AnimationState aS in animation)
        {
            if (aS.name != "idle" && aS.name != "walk")
            {
                animation[aS.name].wrapMode = WrapMode.Once;
                // Layer 1 lets these one-shot clips override the looping layer-0 clips.
                animation[aS.name].layer = 1;
            }
        }
        StartCoroutine(PowerOn());
    }

    IEnumerator PowerOn()
    {
        yield return new WaitForSeconds(1f);
        for (int i=0; i < animations.Length; i++)
        {
            animation.CrossFade(animations[i],blending);
            // Waiting the length minus blending starts the next fade early, so a 1.5 s clip with
            // 0.2 blending waits 1.3 s.
            float length = animation[animations[i]].length - blending;
            yield return new WaitForSeconds(length);
        }
    }
}
