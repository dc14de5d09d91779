/*
 * Keeps the camera at the offset from the target that it had at Start. Each frame it covers a
 * fraction _smoothFactor of the remaining gap and can also turn to face the target.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    [SerializeField][Range(0.01f,1.0f)] float _smoothFactor = 0.5f;
    
    Vector3 _cameraOffset;

    [SerializeField] Transform _objectFollow;
    [SerializeField] bool _lookAtPlayer;

    void Start()
    {
        _cameraOffset = transform.position - _objectFollow.position;
    }

    void Update()
    {
        Vector3 pos = _objectFollow.position + _cameraOffset;
        // With a factor of 0.5, each frame halves the gap: 4 units becomes 2, then 1.
        transform.position = Vector3.Lerp(transform.position, pos, _smoothFactor);

        if (_lookAtPlayer) {
            transform.LookAt(_objectFollow);
        }
    }
}
