/*
 * Contract for objects that expose a readable and writable integer id.
 */
using UnityEngine;

public interface IAccion {
    int id { get; set; }
}
