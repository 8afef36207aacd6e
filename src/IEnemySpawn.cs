/*
 * Contract with Kill, which takes an EnemyController, and a parameterless Reset.
 */
using UnityEngine;

public interface IEnemySpawn {
    void Kill(EnemyController enemyController);
    void Reset();
}
