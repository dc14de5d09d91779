/*
 * Spawns one worker from the prefab at the spawner position, with no rotation, on each
 * CreateWorker call.
 */
using UnityEngine;

public class WorkerManager : MonoBehaviour
{
    [SerializeField] Worker _worker;
    [SerializeField] Transform _spawnerLoc;

    public void CreateWorker () {
        Instantiate(_worker, _spawnerLoc.position, Quaternion.identity);
    }
}
