/*
 * Builds a ribbon trail behind a followed transform on a separate hidden mesh object, using a
 * fixed ring of segment slots. The head slot tracks the current position each frame, and at a
 * fixed interval AddNewSegment freezes it and starts the next slot. UpdateGeometry ages every
 * slot, derives width and colour from remaining lifetime and alpha from smoothed speed, writes two
 * vertices per slot, and clears the triangles of dead slots. LateUpdate then uploads the arrays,
 * and ResetTrail, called from OnEnable, restarts the ring.
 */
using UnityEngine;

public class HMTrail : MonoBehaviour {
    /// <summary>
    /// One ring slot. Its two vertices sit at Pos plus and minus Normal times half the width, and
    /// its six triangle indices join it to the next slot.
    /// </summary>
    private struct Segment {
        /// <summary>
        /// Remaining seconds, counting down from _startSegmentLifeTime to zero.
        /// </summary>
        public float LifeTime;
        public float PrevLifeTime;
        /// <summary>
        /// Alpha multiplier in the range 0 to 1, taken from smoothed speed.
        /// </summary>
        public float Intensity;
        /// <summary>
        /// Set when LifeTime reaches zero; the slot is switched off only once the next slot is also
        /// dying or inactive.
        /// </summary>
        public bool ShouldDeactivate;
        public bool Active;
        public Vector3 Pos;
        public Vector3 Normal;
    }

    [SerializeField]
    private int _maxSegments = 30;
    [SerializeField]
    private float _startWidth = 0.1f;
    [SerializeField]
    private float _endWidth = 0.5f;
    [SerializeField]
    private float _startSegmentLifeTime = 0.7f;
    [SerializeField]
    private float _addNewSegmentTimeInterval = 0.05f;
    [SerializeField]
    private float _speedSmooth = 3.0f;
    [SerializeField]
    private float _speedSensitivity = 0.1f;
    [SerializeField]
    private float _speedOffset = 0.1f;
    [SerializeField]
    private Transform _followTransform = null;
    [SerializeField]
    private Gradient _gradient = null;
    [SerializeField]
    private Material _material = null;

    private Mesh _mesh;
    private Vector3 _prevPos;
    /// <summary>
    /// Exponentially smoothed speed in units per second, used for Intensity.
    /// </summary>
    private float _filteredSpeed;

    /// <summary>
    /// Slot frozen by the most recent AddNewSegment.
    /// </summary>
    private int _prevSegmentNum;
    /// <summary>
    /// Head slot that follows the transform.
    /// </summary>
    private int _lastSegmentNum;

    private Segment[] _segments;

    private Vector3[] _vertices;
    private int[] _triangles;
    private Color32[] _colors;
    private Vector2[] _uv;

    /// <summary>
    /// After ResetTrail, the first two updates only record the position.
    /// </summary>
    private int _numberOfFramesSinceReset;
    private float _addNewSegmentTimer;
    private GameObject _trailGameObject;
    /// <summary>
    /// Marks that _triangles must be re-uploaded in this LateUpdate.
    /// </summary>
    private bool _trianglesChanged;

    private void Awake() {
        // The mesh lives on its own unparented object, so vertices are written in world space; it
        // is hidden and not saved with the scene.
        _trailGameObject = new GameObject("HMTrailMeshRenderer");
        _trailGameObject.layer = gameObject.layer;
        _trailGameObject.hideFlags = HideFlags.HideAndDontSave;
        var filter = _trailGameObject.AddComponent<MeshFilter>();
        var renderer = _trailGameObject.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = _material;
        renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        renderer.receiveShadows = false;

        // Falls back to this object when no transform is assigned.
        if (_followTransform == null) _followTransform = transform;

        _segments = new Segment[_maxSegments];

        // Two vertices, colours and UVs per slot; slot i uses indices i*2 and i*2+1.
        _vertices = new Vector3[_maxSegments * 2];
        _colors = new Color32[_maxSegments * 2];
        _uv = new Vector2[_maxSegments * 2];
        for (int i = 0; i < _maxSegments; i++) {
            // The left edge vertex gets UV (0,0) and the right edge gets (1,1).
            _uv[i * 2] = new Vector2(0.0f, 0.0f);
            _uv[i * 2 + 1] = new Vector2(1.0f, 1.0f);
        }
        // Six indices (two triangles) per slot; all zeros form degenerate triangles that draw
        // nothing.
        _triangles = new int[_maxSegments * 6];
        for (int i = 0; i < _triangles.Length; i++) {
            _triangles[i] = 0;
        }
        _mesh = new Mesh();
        filter.mesh = _mesh;
        _mesh.vertices = _vertices;
        _mesh.triangles = _triangles;
        _mesh.colors32 = _colors;
        _mesh.uv = _uv;
        // Very large bounds keep the mesh from being culled wherever the trail goes.
        _mesh.bounds = new Bounds(
            new Vector3(0.0f, 0.0f, 0.0f),
            new Vector3(10000.0f, 10000.0f, 10000.0f));
    }
	
    private void Start () {
        _addNewSegmentTimer = _addNewSegmentTimeInterval;
    }
    
    private void OnEnable() {
        // Awake runs before OnEnable, so the trail object already exists here.
        _trailGameObject.SetActive(true);
        ResetTrail();
    }

    private void OnDisable() {
        // Only acts when the trail object still exists.
        if (_trailGameObject) {
            _trailGameObject.SetActive(false);
        }
    }

    private void OnDestroy() {
        Destroy(_trailGameObject);
        Destroy(_mesh);
    }

    private void LateUpdate () {
        UpdateGeometry(Time.deltaTime);
        
        _mesh.vertices = _vertices;
        _mesh.colors32 = _colors;

        // Triangle indices change only on add, deactivation or reset, so they are uploaded only on
        // those frames.
        if (_trianglesChanged) {
            _mesh.triangles = _triangles;
        }

        _trianglesChanged = false;
    }

    private void UpdateGeometry(float deltaTime) {
        _numberOfFramesSinceReset++;
        if (_numberOfFramesSinceReset < 3) {
            _prevPos = _followTransform.position;
            return;
        }

        var currSegmentNum = _lastSegmentNum;

        Vector3 pos = _followTransform.position;
        // Displacement this frame in X and Y only; the Vector2 casts drop Z.
        Vector3 velocity = (Vector2)pos - (Vector2)_prevPos;
        float speed = velocity.magnitude;

        // While the transform barely moves, the head keeps its last position and no segment is
        // added.
        if (speed > 0.001f) {
            // Moves the filtered speed toward displacement divided by deltaTime, closing a
            // fraction deltaTime*_speedSmooth of the gap.
            _filteredSpeed = Mathf.LerpUnclamped(_filteredSpeed, speed / deltaTime, deltaTime * _speedSmooth);
            // Perpendicular to the motion in the XY plane, and unit length because it is divided
            // by the same magnitude.
            Vector2 normal = new Vector2(velocity.y, -velocity.x) / speed;
            
            _addNewSegmentTimer -= deltaTime;
            if (_addNewSegmentTimer < 0.0f) {
                _addNewSegmentTimer = _addNewSegmentTimeInterval;
                AddNewSegment(pos, normal);
                // On a frame that adds a segment, the slot just frozen takes the gradient's end
                // colour instead of the head.
                currSegmentNum = _prevSegmentNum;
                _trianglesChanged = true;
            }

            // The head slot tracks the current position and direction.
            _segments[_lastSegmentNum].Normal = normal;
            _segments[_lastSegmentNum].Pos = pos;
            // E.g. with sensitivity 0.1 and offset 0.1, a filtered speed of 5.1 gives intensity
            // 0.5, and 10.1 or more gives 1.
            _segments[_lastSegmentNum].Intensity = Mathf.Clamp01(_speedSensitivity * (_filteredSpeed - _speedOffset));
        }
        
        for(int i = 0; i < _maxSegments; i++) {
            if (!_segments[i].Active) continue;
            _segments[i].PrevLifeTime = _segments[i].LifeTime;
            float lifeTime = _segments[i].LifeTime;
            // Slots whose lifetime has already reached zero keep their last vertices and colours.
            if (lifeTime > 0.0f) {
                lifeTime -= deltaTime;
                if (lifeTime <= 0.0f) {
                    lifeTime = 0.0f;
                    _segments[i].ShouldDeactivate = true;
                }
                _segments[i].LifeTime = lifeTime;

                // 0 at birth, rising to 1 at death; e.g. 0.35 s left of 0.7 gives 0.5.
                float normLifeTime = 1.0f - (lifeTime / _startSegmentLifeTime);
                Color color;
                if (i == currSegmentNum) {
                    color = _gradient.Evaluate(1.0f);
                } else {
                    color = _gradient.Evaluate(normLifeTime);
                }
                color.a *= _segments[i].Intensity;

                _colors[i * 2] = color;
                _colors[i * 2 + 1] = color;

                // Halved because it is applied on both sides of Pos; with the defaults at
                // normLifeTime 0.5 the full width is 0.3, so each vertex sits 0.15 from the
                // centre.
                float width = Mathf.LerpUnclamped(_startWidth, _endWidth, normLifeTime) * 0.5f;

                _vertices[i * 2] = _segments[i].Pos + _segments[i].Normal * width;
                _vertices[i * 2 + 1] = _segments[i].Pos - _segments[i].Normal * width;
            }
        }
        
        for (int i = 0; i < _maxSegments; i++) {
            if (!_segments[i].Active) continue;
            // The triangles of slot i reach into slot nextI, wrapping from the last slot to slot
            // 0.
            int nextI = (i + 1) % _maxSegments;
            if (_segments[i].ShouldDeactivate) {
                // A dying slot stays drawn while the next slot is still alive, so the quad joining
                // the two stays visible.
                if (_segments[nextI].ShouldDeactivate || !_segments[nextI].Active) {
                    _segments[i].ShouldDeactivate = false;
                    _segments[i].Active = false;
                    int ti = i * 6;
                    _triangles[ti] = 0;
                    _triangles[ti + 1] = 0;
                    _triangles[ti + 2] = 0;
                    _triangles[ti + 3] = 0;
                    _triangles[ti + 4] = 0;
                    _triangles[ti + 5] = 0;
                }
            }
        }

        // Kept for next frame's displacement.
        _prevPos = pos;
    }

    /// <summary>
    /// Freezes the head at pos, advances the head index around the ring and gives the new head full
    /// lifetime. It then writes the frozen slot's two triangles to link its vertices with the new
    /// head's.
    /// </summary>
    private void AddNewSegment(Vector3 pos, Vector2 normal) {
        _prevSegmentNum = _lastSegmentNum;
        _segments[_prevSegmentNum].Pos = pos;
        _segments[_prevSegmentNum].Normal = normal;
        _lastSegmentNum = (_lastSegmentNum + 1) % _maxSegments;
        
        _segments[_lastSegmentNum].LifeTime = _startSegmentLifeTime;
        _segments[_lastSegmentNum].PrevLifeTime = _startSegmentLifeTime;
        _segments[_lastSegmentNum].Active = true;
        _segments[_lastSegmentNum].ShouldDeactivate = false;

        int ti = _prevSegmentNum * 6;
        int vi = _prevSegmentNum * 2;
        _triangles[ti] = vi;
        _triangles[ti + 1] = vi + 1;
        // The modulo wraps the last slot's quad onto slot 0's vertices; e.g. with 30 slots, slot
        // 29 uses vertices 58, 59, 1 and 58, 1, 0.
        _triangles[ti + 2] = (vi + 3) % (_maxSegments * 2);

        _triangles[ti + 3] = vi;
        _triangles[ti + 4] = (vi + 3) % (_maxSegments * 2);
        _triangles[ti + 5] = (vi + 2) % (_maxSegments * 2);
    }

    /// <summary>
    /// Clears all triangles and lifetimes, makes slot 0 the head with full lifetime, and rebases
    /// the previous position on the followed transform.
    /// </summary>
    public void ResetTrail() {
        for (int i = 0; i < _triangles.Length; i++) {
            _triangles[i] = 0;
        }
        _trianglesChanged = true;
        for (int i = 0; i < _maxSegments; i++) {
            _segments[i].LifeTime = 0.0f;
            _segments[i].PrevLifeTime = 0.0f;
        }
        _segments[0].Active = true;
        _segments[0].ShouldDeactivate = false;
        _segments[0].LifeTime = _startSegmentLifeTime;
        _segments[0].PrevLifeTime = _startSegmentLifeTime;
        _prevPos = _followTransform.position;
        _lastSegmentNum = 0;

        // Restarts the two-frame warm-up in UpdateGeometry.
        _numberOfFramesSinceReset = 0;
    }
}
