// Stand-in for the Volumetric Light Beam package: a light beam's settings; nothing is drawn.
using UnityEngine;

namespace VLB
{
    public class VolumetricLightBeam : MonoBehaviour
    {
        public float alphaInside = 1f;
        public float alphaOutside = 1f;
        public bool colorFromLight = true;

        // Nothing is drawn, so there is no geometry to rebuild.
        public void GenerateGeometry()
        {
        }
    }
}
