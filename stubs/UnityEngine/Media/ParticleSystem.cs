// Stand-in for Unity's ParticleSystem: counts the particles emitted and holds the emission switch; nothing is simulated or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct EmitParams
        {
            public Vector3 position, velocity, axisOfRotation;
            public float startSize, startLifetime, rotation;
            public Color32 startColor;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system._emissionEnabled; set => system._emissionEnabled = value; }
        }

        bool _emissionEnabled = true;
        int _count;

        public EmissionModule emission => new EmissionModule { system = this };
        /// <summary>Every particle emitted so far (none expire here).</summary>
        public int particleCount => _count;

        public void Play() { }
        public void Emit(int count) => _count += System.Math.Max(count, 0);
        public void Emit(EmitParams emitParams, int count) => _count += System.Math.Max(count, 0);
    }
}
