/*
 * Spawns coloured debris from a ground hit, with more pieces for harder hits. The first overload
 * works out each piece's position, velocity and torque and passes them to the second. The second
 * takes a pooled piece of the matching colour and sets up its rigidbody.
 */
using UnityEngine;
using ExtensionMethods;

public class GroundHitDebrisManager : MonoBehaviour {

  #region Public Methods
  public void SpawnGroundDebris(ChameleonColor color, Vector3 contactPoint, Vector3 contactNormal, float hitVelocity, Vector2 playerVelocity) {
    // Perpendicular to the normal in the xy plane; projecting onto it keeps the part of the
    // player's velocity that slides along the surface.
    Vector3 tangentVector = new Vector3(contactNormal.y, -contactNormal.x, 0);
    Vector3 v = Vector3.Project(playerVelocity, tangentVector);

    if (tangentVector.x < 0f || tangentVector.y < 0f) {
      tangentVector *= -1;
    }

    // Piece count is (hitVelocity - 1.5) x 2, truncated: 4 gives 5 pieces, 2 gives 1, and anything
    // below 2 gives none.
    for (int i = 0; i < (int)((hitVelocity - 1.5f) * 2); i++) {
      Vector3 vel = Random.onUnitSphere;
      // Absolute x and y push each piece up and toward +x before the normal is added.
      vel.y = Mathf.Abs(vel.y);
      vel.x = Mathf.Abs(vel.x);
      Vector3 point = contactPoint + (vel + contactNormal) * 0.1f;
      Vector3 velocity = (vel + contactNormal) * (hitVelocity * 0.23f + 0.3f) + v * 0.7f;
      // A random z of plus or minus 0.7 spreads the pieces both ways in depth.
      velocity.z = Random.Range(0, 2) == 0 ? -0.7f : 0.7f;
      Vector3 torque = Random.insideUnitCircle * 6f;
      SpawnGroundDebris(color, point, velocity, torque);
    }
  }

  public void SpawnGroundDebris(ChameleonColor color, Vector3 pos, Vector3 velocity, Vector3 torque) {
    // Any colour other than Blue uses the red prefab.
    GameObject groundHitDebrisPrefab = (color == ChameleonColor.Blue) ? _blueGroundHitDebrisPrefab : _redGroundHitDebrisPrefab;
    GameObject newObj = groundHitDebrisPrefab.Spawn(_transform, pos);
    Rigidbody rigibody = newObj.GetComponent<Rigidbody>();
    rigibody.velocity = velocity;
    rigibody.AddTorque(torque);
  }
  #endregion

  #region MonoBehaviours
  private void Start() {
    _transform = transform;
  }
  #endregion

  #region Editor Variables
  public GameObject _blueGroundHitDebrisPrefab;
  public GameObject _redGroundHitDebrisPrefab;
  #endregion

  #region Private Variables
  private Transform _transform;
  #endregion
}
