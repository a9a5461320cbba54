// Stand-in for the Volumetric Light Beam package: a light beam's settings; nothing is drawn.
using UnityEngine;

namespace VLB
{
    public class VolumetricLightBeam : MonoBehaviour
    {
        public float alphaInside = 1f;
        public float alphaOutside = 1f;
        public bool colorFromLight = true;

        // How many times the beam's geometry was rebuilt.
        public int GeometryGenerations { get; private set; }

        public void GenerateGeometry()
        {
            GeometryGenerations++;
        }
    }
}
