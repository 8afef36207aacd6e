/*
 * Contract for an object reporting a boolean end state through isEnd.
 */
using UnityEngine;

public interface ICutGame {
    bool isEnd();
}
