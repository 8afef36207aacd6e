/*
 * Contract for objects exposing a settable boolean named enableScript.
 */
using UnityEngine;

public interface IActivable {
    bool enableScript { get; set; }
}
