/*
 * Moves a projectile toward the player across the ground plane and explodes it on contact with any
 * tagged collider; hitting the player applies magic damage.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {
    public Transform explosionParticles;
    public float speed = 1;
    public float farDistanceAutoTarget = 1f;

    private Transform _playerTransform;
    private Transform _transform;

    private Vector3 _direction;
    private bool _near;
    private bool _impact;

    private void Start() {
        _transform = transform;
        _playerTransform = GameManager.GetInstance().playerTransform;

        Vector3 target = _playerTransform.position;
        Vector3 pos = _transform.position;
        target.y = 0;
        pos.y = 0.25f;
        _direction = (target - pos).normalized;
    }

    private void Update() {
        if (!_impact) {
            float distance = Vector3.Distance(_playerTransform.position, _transform.position);
            // While farther than farDistanceAutoTarget it re-aims every frame; once within that
            // range _near is set and the last direction is kept, so if the ball later moves out of
            // range again it explodes.
            if (farDistanceAutoTarget<distance) {
                if (_near) {
                    Destruccion();
                }
                Vector3 target = _playerTransform.position;
                Vector3 pos = _transform.position;
                target.y = 0;
                pos.y = 0.25f;
                _direction = (target - pos).normalized;
            } else {
                _near = true;
            }

            // Movement is speed units per frame, not scaled by Time.deltaTime; the aim runs from
            // height 0.25 toward height 0, so the direction also tilts slightly downward.
            _transform.position += _direction * speed;
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            AnimationPlay ap = new AnimationPlay();
            ap.actionDirection = AnimationPlay.ActionDirection.RIGHT;
            GameManager.GetInstance().playerController.DamageMagic();
        } else if (other.tag == "Enemy") {
        }

        if (other.tag != "Untagged") {
            Destruccion();
        }
    }

    private void Destruccion() {
        Instantiate(explosionParticles, _transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

}
