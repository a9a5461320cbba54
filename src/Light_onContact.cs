/*
 * Runs a light pole that can be knocked down. Before contact it turns its point light on at random
 * moments at night and off by day. Contact is called when the pole is hit: it turns the lights
 * off, starts the spark effect, gives both pole parts a Rigidbody so they fall, and tells a parent
 * TrafficLihgt. From then on FixedUpdate only counts 3000 fixed steps, then stops the sparks and
 * disables the component.
 */
using UnityEngine;

public class Light_onContact : MonoBehaviour
{

    public GameObject Point_light;


    public GameObject trafic_light_down;
    public GameObject trafic_light_01;
    public GameObject trafic_light_02;
    public GameObject[] lightOn;

    public bool contact;

    public ParticleSystem electro;
    int timer;

    TrafficLihgt _TrafficLihgt;

    /// <summary>
    /// Caches whether Point_light was assigned, so FixedUpdate skips the night logic for poles
    /// without one.
    /// </summary>
    bool Point_light_null = true;
    bool IsEnable;
    int random_light_On;

    public void Start()
    {

        if (electro != null)
        {
            electro.enableEmission = false;
            electro.gameObject.SetActive(false);
        }

        contact = false;

        Point_light_null = true;

        if (Point_light != null)
        {
            Point_light_null = false;

            if (!Data.IsNight)
            {
                Point_light.SetActive(false);
                IsEnable = false;
            }
        }

        _TrafficLihgt = gameObject.GetComponentInParent<TrafficLihgt>();

    }

    void FixedUpdate()
    {
        if (contact)
        {
            timer++;

            if (timer > 3000)
            {
                timer = 0;
                if (electro != null)
                {
                    electro.enableEmission = false;
                    electro.gameObject.SetActive(false);
                }
                this.enabled = false;
            }

        }
        else if (!Point_light_null)
        {
            if (Data.IsNight && !IsEnable)
            {
                // Random.Range with int bounds excludes 60, so each step has a 1 in 60 chance. At
                // 50 steps per second the light comes on after about 1.2 seconds on average, so
                // the poles light up at different moments.
                random_light_On = Random.Range(0, 60);
                if (random_light_On == 10)
                {
                    Point_light.SetActive(true);
                    IsEnable = true;
                }

            }
            if (!Data.IsNight && IsEnable)
            {
                Point_light.SetActive(false);
                IsEnable = false;
            }
        }

    }


    public void Contact()
    {
        // Set first, so FixedUpdate stops the day and night switching and only runs the shutdown
        // countdown.
        contact = true;
        if (!Point_light_null)
        {

            Point_light.SetActive(false);
        }
        if (electro != null)
        {
            electro.gameObject.SetActive(true);
            electro.enableEmission = true;
        }
        // Retagging stops CarTriggerCounterForStars from taking car HP when this falling part
        // touches the car's trigger.
        trafic_light_02.gameObject.tag = "NoTriggerCheck";

        // Added only when missing, so a second Contact does not stack Rigidbodies; both parts must
        // be assigned.
        if (trafic_light_01.GetComponent<Rigidbody>() == null)
        {
            trafic_light_01.AddComponent<Rigidbody>();
            trafic_light_01.GetComponent<Rigidbody>().mass = 100;
            trafic_light_01.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        }
        if (trafic_light_02.GetComponent<Rigidbody>() == null)
        {
            trafic_light_02.AddComponent<Rigidbody>();
            trafic_light_02.GetComponent<Rigidbody>().mass = 100;
            trafic_light_02.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        }


        for (int i = 0; i < lightOn.Length; i++)
        {
            lightOn[i].SetActive(false);
        }
        if (_TrafficLihgt != null)
        {
            _TrafficLihgt.Light_onContact = true;
        }


    }





}
