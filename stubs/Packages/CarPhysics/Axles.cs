// Stand-in for the car physics package: the car's axles and their grip and brake settings.
using System;
using UnityEngine;

public class Axles : MonoBehaviour
{
    public Axle frontAxle = new Axle();
    public Axle rearAxle = new Axle();
    public Axle[] otherAxles = new Axle[0];
}

[Serializable]
public class Axle
{
    public float sidewaysGripFactor = 1f;
    public float brakeFrictionTorque = 1000f;
}
