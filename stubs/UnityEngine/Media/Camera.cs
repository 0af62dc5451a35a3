// Stand-in for Unity's Camera: holds its settings, maps world points to the viewport and, when it renders, sends OnPreRender and OnPostRender to its object; it draws nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, Forward = 1 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float aspect = (float)Screen.width / Screen.height;
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public int cullingMask = -1;
        public bool useOcclusionCulling = true;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

        /// <summary>The first enabled camera tagged MainCamera, else the first camera.</summary>
        public static Camera main
        {
            get
            {
                var cameras = Engine.Components<Camera>().ToArray();
                return cameras.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        // Nothing is drawn, so the target buffers are not kept.
        public void SetTargetBuffers(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }

        public void Render()
        {
            gameObject.SendMessage("OnPreRender", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("OnPostRender", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>x and y 0..1 across the view, z the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographic ? orthographicSize : MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f) * v.z;
            return new Vector3(0.5f + v.x / (2f * halfHeight * aspect), 0.5f + v.y / (2f * halfHeight), v.z);
        }

        // Called by the frame loop after LateUpdate: every enabled camera renders, lowest depth first;
        // then OnGUI runs.
        internal static void RenderAll()
        {
            foreach (var c in Engine.Components<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray())
                if (c && c.enabled && c.gameObject.activeInHierarchy) c.Render();
            GUI.Repaint();
        }
    }
}
